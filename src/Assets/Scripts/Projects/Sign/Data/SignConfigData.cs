/*
 * Keeps the sign-in configuration: per-day rewards in the inherited dataList and repair costs per
 * month card in cardRepairDataList. Both come from one JSON object with dailyReward and
 * repairReward arrays, received through InitDataWithJsonData or restored at construction from the
 * string saved under SignData. The last applied JSON text is remembered and saved, so identical
 * data is skipped.
 */
using UnityEngine;
using LitJson;
using WelroTro;
using System.Collections.Generic;

public class SignConfigData : GameDataManagerBase
{
    private string lastDataString;

    public List<SignMonthCardCell> cardRepairDataList;

    public SignConfigData()
    {
        // Must be set before InitWithLocalData, which reads the saved string under this key.
        this.LocalDataSaveKey = "SignData";

        this.InitWithLocalData();
    }

    public SignDataCell InitDataCellWithJson(int i, JsonData jsonData)
    {
        SignDataCell dataCell = new SignDataCell();
        dataCell.InitWithJson(jsonData);
        return dataCell;
    }

    public void InitDailyReward(JsonData jsonData)
    {
        // Updates the list in place: surplus cells are removed from the end, existing ones
        // re-read, missing ones appended. E.g. 5 cells and 3 entries: cells 4 and 3 go, 0 to 2 are
        // re-read.
        int existedCount = this.dataList.Count;
        int newListCount = jsonData.Count;

        if (newListCount < existedCount)
        {
            for (int i = existedCount - 1; i >= newListCount; i--)
            {
                this.dataList.RemoveAt(i);
            }
        }

        for (int i = 0; i < newListCount; i++)
        {
            if (i >= existedCount)
            {
                SignDataCell typeDataCell = this.InitDataCellWithJson(i, jsonData[i]);
                this.dataList.Add(typeDataCell);
            }
            else
            {
                this.dataList[i].InitWithJson(jsonData[i]);
            }
        }
    }

    public SignMonthCardCell GetMonthCardData(int cardType)
    {
        for (int i = 0; i < this.cardRepairDataList.Count; i++)
        {
            if ((int)this.cardRepairDataList[i].cardType == cardType)
            {
                return this.cardRepairDataList[i];
            }
        }

        return null;
    }

    public void AddCardRepairData(int cardType, int totalDay, int diamondsNum)
    {
        SignMonthCardCell monthCardCell = this.GetMonthCardData(cardType);
        if (monthCardCell == null)
        {
            monthCardCell = new SignMonthCardCell((SignMonthCardCell.MonthCardType)cardType);
            this.cardRepairDataList.Add(monthCardCell);
        }

        monthCardCell.AddDayAndDiamond(totalDay, diamondsNum);
    }

    public void InitMonthData(JsonData jsonData)
    {
        // Rebuilt each time; entries with the same monthCard merge into one SignMonthCardCell.
        // Fields must be JSON strings.
        this.cardRepairDataList.Clear();
        for (int i = 0; i < jsonData.Count; i++)
        {
            int cardType = int.Parse((string)jsonData[i]["monthCard"]);
            int totalDay = int.Parse((string)jsonData[i]["totalDay"]);
            int diamondsNum = int.Parse((string)jsonData[i]["diamondsNum"]);
            this.AddCardRepairData(cardType, totalDay, diamondsNum);
        }
    }

    public bool InitDataWithJsonData(JsonData jsonData)
    {
        // Equal text returns false and changes nothing; otherwise both lists are rebuilt and the
        // text stored before SaveDataToLocal, which writes lastDataString.
        string nextDataString = jsonData.ToJson();
        if (this.lastDataString == nextDataString)
        {
            return false;
        }

        this.InitDailyReward(jsonData["dailyReward"]);
        this.InitMonthData(jsonData["repairReward"]);

        this.lastDataString = nextDataString;
        this.SaveDataToLocal();
        return true;
    }

    public virtual void InitWithLocalData()
    {
        // Resets both lists first, so missing or unparsable saved data leaves them empty, not
        // null; clearing lastDataString makes the saved JSON apply.
        this.lastDataString = string.Empty;
        this.dataList = new List<GameDataCellBase>();
        this.cardRepairDataList = new List<SignMonthCardCell>();
        string localSignDataString = WelrotroSave.GetString(this.LocalDataSaveKey);
        if (localSignDataString == null || localSignDataString.Equals(string.Empty))
        {
            return;
        }

        JsonData jsonData = null;
        try
        {
            jsonData = JsonMapper.ToObject(localSignDataString);
        }
        catch (System.Exception ex)
        {
            Debuger.Log("=======SignConfigData InitWithLocalData error ========= " + ex.ToString());
            return;
        }

        this.InitDataWithJsonData(jsonData);
    }

    public override void SaveDataToLocal()
    {
        WelrotroSave.SetString(this.LocalDataSaveKey, this.lastDataString, true);
    }

    public SignDataCell GetData(int day)
    {
        for (int i = 0; i < this.dataList.Count; i++)
        {
            if (((SignDataCell)this.dataList[i]).Day == day)
            {
                return (SignDataCell)this.dataList[i];
            }
        }

        return null;
    }

    /// <summary>
    /// Returns a one-element list for the matching day, or null rather than an empty list.
    /// </summary>
    public List<AwardData> GetRewardData(int day)
    {
        for (int i = 0; i < this.dataList.Count; i++)
        {
            if (((SignDataCell)this.dataList[i]).Day == day)
            {
                List<AwardData> rewardsList = new List<AwardData>();
                AwardData rewardData = new AwardData(((SignDataCell)this.dataList[i]).rewardPropID,
                    ((SignDataCell)this.dataList[i]).rewardPropNumber);
                rewardsList.Add(rewardData);
                return rewardsList;
            }
        }

        return null;
    }

    /// <summary>
    /// Highest day registered for that card, or 0 for an unknown card.
    /// </summary>
    public int GetCardRepairTimes(int cardType)
    {
        SignMonthCardCell monthCardCell = this.GetMonthCardData(cardType);
        if (monthCardCell != null)
        {
            return monthCardCell.maxRepairDay;
        }
        return 0;
    }

    /// <summary>
    /// Cost for that exact repair count, or 0 when the card or count is not configured.
    /// </summary>
    public int GetCardRepairDiamond(int cardType, int repairTimes)
    {
        SignMonthCardCell monthCardCell = this.GetMonthCardData(cardType);
        if (monthCardCell != null)
        {
            int diamond;
            if (monthCardCell.repairDiamond.TryGetValue(repairTimes, out diamond))
            {
                return diamond;
            }
            return 0;
        }
        return 0;
    }
}
