/*
 * Keeps the daily sign-in feature in step with the server. SignDataManager is a lazily created
 * singleton that sends the config, list, sign, repair-sign and cumulative-reward requests through
 * HttpManager, and applies each successful reply to its SignConfigData and SignPlayerData.
 * SignPlayerData gives every configured day a state by comparing it with the server date, the
 * repair allowance of the player's card type and the registration date. Sign and repair requests
 * store the requested day in signDay so that their reply handler knows which day to complete and
 * reward. Every applied reply ends by raising cumulativeSignRefresh, and replies that grant
 * rewards also raise onReward first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using WelroTro.Data.PlayerData;

public class SignDataManager : GameDataManagerBase
{
	
// Start Singleton stuff
	public SignDataManager () 
	{
		LocalDataSaveKey = "SignData";
        configData = new SignConfigData();
        // playerData is built after configData because its constructor creates one player cell per
        // row already in configData.dataList.
        playerData = new SignPlayerData(configData);
	}
	
	private static SignDataManager _instace = null;
	
	/// <summary>
	/// 获取实例
	/// </summary>
	/// <returns></returns>
	public static SignDataManager GetInstance()
	{
		if(_instace == null)
		{
			_instace = new SignDataManager();
		}
		return _instace;
	}
// End Singleton stuff

    public delegate void CumulativeSignRefreshDelegate(SignDataManager dataManager);
    /// <summary>
    /// Raised after a successful reply has been applied, with this manager as the argument, so
    /// handlers can read configData and playerData from it.
    /// </summary>
    public event CumulativeSignRefreshDelegate cumulativeSignRefresh;

    public delegate void OnRewardDelegate(List<AwardData> awardList);
    /// <summary>
    /// Receives the rewards of a sign, repair-sign or cumulative claim before the player state is
    /// updated.
    /// </summary>
    public event OnRewardDelegate onReward;

    /// <summary>
    /// 签到表配置信息
    /// </summary>
    public SignConfigData configData;

    /// <summary>
    /// 玩家签到数据
    /// </summary>
    public SignPlayerData playerData;

    /// <summary>
    /// Day of the sign or repair request in flight, or -1 when none. The reply handlers read the
    /// day from here, not from the reply.
    /// </summary>
    private int signDay = -1;

	#region 实现基类方法

	/// <summary>
	/// Builds one SignDataCell from a saved row string; the row index i is not used.
	/// </summary>
	public override GameDataCellBase InitDataCellWithString(int i, string dataString)
	{
		SignDataCell dataCell = new SignDataCell();
		dataCell.InitWithString(dataString);

		return dataCell;
	}

	public override string GetDataCellSaveString(GameDataCellBase dataCell)
	{
		// A null cell saves as an empty string.
		if(dataCell == null)
		{
			return string.Empty;
		}
		return ((SignDataCell)dataCell).GetSaveString();
	}

	#endregion

    public void GetSignConfigData()
    {
        RQOrderSignConfig rq = new RQOrderSignConfig();
        HttpManager.GetInstance().SendPost(rq, new RPOrderSignConfig(ReceiveSignConfigData), true, null);
    }

    /// <summary>
    /// receiveData[0] holds the parsed JSON. If the config is unchanged the handler stops;
    /// otherwise the player list is resized to the new config before the refresh and the event.
    /// </summary>
    public void ReceiveSignConfigData(bool isSucess, object[] receiveData)
    {
        if (isSucess)
        {
            JsonData data = (JsonData)receiveData[0];
            bool isModify = configData.InitDataWithJsonData(data);
            if (!isModify)
                return;
            playerData.CheckNewConfigData(configData);
            RefreshData();

            if (cumulativeSignRefresh != null)
            {
                cumulativeSignRefresh(this);
            }
        }
    }

    public void GetSignData()
    {
        RQOrderSignList rq = new RQOrderSignList();
        HttpManager.GetInstance().SendPost(rq, new RPOrderSignList(ReceiveSignListData), true, null);
    }

    /// <summary>
    /// Nothing is refreshed or raised when the player JSON equals the last one applied, because
    /// InitDataWithJsonData returns false in that case.
    /// </summary>
    public void ReceiveSignListData(bool isSucess, object[] receiveData)
    {
        if (isSucess)
        {
            JsonData data = (JsonData)receiveData[0];
            bool isModify = playerData.InitDataWithJsonData(data);
            if (!isModify)
                return;
            RefreshData();

            if (cumulativeSignRefresh != null)
            {
                cumulativeSignRefresh(this);
            }
        }
    }

    public void SignOneDay(int dayNumber)
    {
        signDay = dayNumber;
        RQOrderSign rq = new RQOrderSign(dayNumber);
        HttpManager.GetInstance().SendPost(rq, new RPOrderSign(ReceiveSignData), true, null);
        
    }

    public void ReceiveSignData(bool isSucess, object[] receiveData)
    {
        if (isSucess)
        {
            JsonData data = (JsonData)receiveData[0];
            // The reward event fires first with the config reward for signDay. The reply then
            // updates cumulative progress, and SignSuccessOneDay marks the day complete and pays
            // it.
            onReward?.Invoke(configData.GetRewardData(signDay));
            playerData.cumulativeData.SetDataWithJson(data);
            playerData.SignSuccessOneDay(signDay);

            // Cleared only after SignSuccessOneDay has used it.
            signDay = -1;
            RefreshData();

            if (cumulativeSignRefresh != null)
            {
                cumulativeSignRefresh(this);
            }
        }
    }

    public void SignBeforeOneDay(int dayNumber)
    {
        signDay = dayNumber;
        RQOrderSignBefore rq = new RQOrderSignBefore(dayNumber);
        HttpManager.GetInstance().SendPost(rq, new RPOrderSignBefore(ReceiveSignBeforeData), true, null);

    }

    public void ReceiveSignBeforeData(bool isSucess, object[] receiveData)
    {
        if (isSucess)
        {
            JsonData data = (JsonData)receiveData[0];
            // Same order as a normal sign, except that SignRepairOneDay also charges diamonds and
            // counts the repair.
            onReward?.Invoke(configData.GetRewardData(signDay));
            playerData.cumulativeData.SetDataWithJson(data);
            playerData.SignRepairOneDay(signDay);

            signDay = -1;
            RefreshData();

            if (cumulativeSignRefresh != null)
            {
                cumulativeSignRefresh(this);
            }
        }
    }

    public void GetCumulativeReward()
    {
        // Claims the cumulative reward for the current NeedSignDay target.
        RQOrderSignCumulativeReward rq = new RQOrderSignCumulativeReward(SignDataManager.GetInstance().playerData.cumulativeData.NeedSignDay);
        HttpManager.GetInstance().SendPost(rq, new RPOrderSignCumulativeReward(ReceiveCumulativeReward), true, null);
    }

    public void ReceiveCumulativeReward(bool isSucess, object[] receiveData)
    {
        if (isSucess)
        {
            // The rewards are read and granted before SetDataWithJson applies the reply, so the
            // player gets the rewards that were held when the claim was made.
            onReward?.Invoke(playerData.cumulativeData.rewards);
            playerData.AddPlayerAward(playerData.cumulativeData.rewards);

            JsonData data = (JsonData)receiveData[0];
            playerData.cumulativeData.SetDataWithJson(data);

            if (cumulativeSignRefresh != null)
            {
                cumulativeSignRefresh(this);
            }
        }
    }
}

/// <summary>
/// Holds one SignPlayerDataCell per config row, in config order, plus the server date, repair count
/// and card type that decide each cell's state.
/// </summary>
public class SignPlayerData
{
    /// <summary>
    /// 要展示的列表数据，会根据配置表调整
    /// </summary>
    public IList<SignPlayerDataCell> dataList;
    /// <summary>
    /// 累计签到到某一天数据
    /// </summary>
    public SignCumulativeSignData cumulativeData;
    /// <summary>
    /// 自然现实中的时间
    /// </summary>
    public DateTime nowDate;

    /// <summary>
    /// 玩家注册时间
    /// </summary>
    public DateTime registDate;
    /// <summary>
    /// 玩家补签次数
    /// </summary>
    public int playerRepairTimes;
    /// <summary>
    /// 玩家卡片类型
    /// </summary>
    public int playerCardType;

    public SignPlayerData(SignConfigData configData)
    {
        // Device time is used until a player reply supplies the server time.
        nowDate = System.DateTime.Now;
        InitDataWithConfig(configData);
        cumulativeData = new SignCumulativeSignData();
    }

    /// <summary>
    /// Returns null when the config has no row for that day.
    /// </summary>
    public SignPlayerDataCell InitDataCell(int day, SignPlayerDataCell.SignState state)
    {
        SignDataCell cell = SignDataManager.GetInstance().configData.GetData(day);
        if (cell == null)
        {
            return null;
        }
        SignPlayerDataCell playerData = new SignPlayerDataCell(cell, state);

        return playerData;
    }

    public SignPlayerDataCell InitDataCellWithData(SignDataCell dataCell, SignPlayerDataCell.SignState state)
    {
        SignPlayerDataCell playerData = new SignPlayerDataCell(dataCell, state);
        return playerData;
    }

    /// <summary>
    /// Serialized form of the last player reply applied. It starts empty, so the first reply is
    /// always applied.
    /// </summary>
    private string lastDataString = string.Empty;

    public void InitDailyReward(JsonData jsonData)
    {
        // Example: today is the 15th, the player registered on the 10th of this month and has used
        // 2 of 3 repairs. Day 20 becomes UnEnable, day 15 becomes Enable, day 12 becomes Repair
        // and day 8 becomes TimeUnable. Signed days are then overwritten with Complete by the
        // second loop.
        for (int i = 0; i < dataList.Count; i++)
        {
            if (dataList[i].dataCell.Day > nowDate.Day)
            {
                dataList[i].ChangeState(SignPlayerDataCell.SignState.SignStateUnEnable);
            }
            else if (dataList[i].dataCell.Day == nowDate.Day)
            {
                dataList[i].ChangeState(SignPlayerDataCell.SignState.SignStateEnable);
            }
            else
            {
                // 判断补签次数
                if (playerRepairTimes >= SignDataManager.GetInstance().configData.GetCardRepairTimes(playerCardType))
                {
                    dataList[i].ChangeState(SignPlayerDataCell.SignState.SignStateUnEnable);
                }
                else
                {
                    dataList[i].ChangeState(SignPlayerDataCell.SignState.SignStateRepair);
                }

                // 判断注册时间
                if (registDate.Year == nowDate.Year && registDate.Month == nowDate.Month && dataList[i].dataCell.Day < registDate.Day)
                {
                    // This runs after the repair check, so it overrides it. In the registration
                    // month, a day before the registration day can be neither signed nor repaired.
                    dataList[i].ChangeState(SignPlayerDataCell.SignState.SignStateTimeUnable);
                }
            }


        }

        for (int i = 0; i < jsonData.Count; i++)
        {
            // Each record's "day" value is a string of epoch seconds.
            int timeStamp = int.Parse((string)jsonData[i]["day"]);
            // Converts to the UTC+8 date; for example 86400 gives 1970-01-02 08:00, which is Day
            // 2. nowDate is reused here, so after the loop it holds the last record's date
            // whenever there are records.
            nowDate = System.DateTime.Parse("1970-01-01 00:00:00").AddSeconds(timeStamp).AddHours(8);
            GetData(nowDate.Day)?.ChangeState(SignPlayerDataCell.SignState.SignStateComplete); // signed before: marked, not paid again
        }
    }

    public void InitTotalRewardData(JsonData jsonData)
    {
        for (int i = 0; i < jsonData.Count; i++)
        {
           
        }
    }

    public bool InitDataWithJsonData(JsonData jsonData)
    {
        // The registration date is taken from the player profile on every call, before the
        // duplicate check.
        registDate = WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.registerTime;
        string stringData = jsonData.ToJson();
        if (lastDataString == stringData)
        {
            return false;
        }
		
		// "time" is epoch seconds, shifted to UTC+8 the same way as the daily records.
		long timeStamp = (int)jsonData["time"];
		nowDate = System.DateTime.Parse("1970-01-01 00:00:00").AddSeconds(timeStamp).AddHours(8);
		
		
        // repairDay and monthCard arrive as strings and are parsed; a non-numeric value throws.
        playerRepairTimes = int.Parse((string)jsonData["repairDay"]);
        playerCardType = int.Parse((string)jsonData["monthCard"]);

        cumulativeData.SetDataWithJson(jsonData);
        InitDailyReward(jsonData["dailyRecord"]);
        // Stored only after every step above has succeeded, so a reply that throws part way is not
        // treated as applied.
        lastDataString = stringData;
        return true;
    }

    /// <summary>
    /// Linear search by day of month; returns null when no cell has that day.
    /// </summary>
    public SignPlayerDataCell GetData(int day)
    {
        for (int i = 0; i < dataList.Count; i++)
        {
            if (dataList[i].dataCell.Day == day)
            {
                return dataList[i];
            }
        }
        return null;
    }

    public void InitDataWithConfig(SignConfigData configData)
    {
        // Rebuilds the list from scratch, with every day UnEnable until a player reply sets the
        // states.
        dataList = new List<SignPlayerDataCell>();

        IList<GameDataCellBase> confData = configData.dataList;
        for (int i = 0; i < confData.Count; i++)
        {
            dataList.Add(InitDataCellWithData((SignDataCell)confData[i], SignPlayerDataCell.SignState.SignStateUnEnable));
        }
    }

    public void CheckNewConfigData(SignConfigData configData)
    {
        // Matches the list length to the new config. With 31 player cells and 28 config rows,
        // indices 30 to 28 are removed; with 28 and 31, rows 28 to 30 are appended as UnEnable.
        int playerLenth = dataList.Count;
        int configLenth = configData.dataList.Count;
        if (configLenth < playerLenth)
        {
            for (int i = playerLenth - 1; i >= configLenth; i--)
            {
                dataList.RemoveAt(i);
            }
        }

        for (int i = 0; i < configLenth; i++)
        {
            if (i >= playerLenth)
            {
                // Existing cells keep their old SignDataCell; only the new positions take rows
                // from the new config.
                dataList.Add(InitDataCellWithData((SignDataCell)configData.dataList[i], SignPlayerDataCell.SignState.SignStateUnEnable));
            }
        }
    }

    /// <summary>
    /// An unknown day is ignored, and nothing is granted.
    /// </summary>
    public void SignSuccessOneDay(int day)
    {
        SignPlayerDataCell signData = GetData(day);
        if (signData != null)
        {
            signData.ChangeState(SignPlayerDataCell.SignState.SignStateComplete);
            AddPlayerCurrency(signData.dataCell.rewardPropID, signData.dataCell.rewardPropNumber);           
        }
    }

    public void SignRepairOneDay(int day)
    {
        SignSuccessOneDay(day);

        // The cost is looked up for repair number playerRepairTimes + 1, so with a count of 0 the
        // first repair asks for the cost of repair 1.
        WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.addPlayerDiamonds(-SignDataManager.GetInstance().configData.GetCardRepairDiamond(playerCardType, playerRepairTimes + 1));

        playerRepairTimes++;
		
        // Once the allowance is used up, every remaining Repair cell becomes UnEnable.
        if (playerRepairTimes >= SignDataManager.GetInstance().configData.GetCardRepairTimes(playerCardType))
        {
			for (int i = 0; i < dataList.Count; i++)
            {
                if (dataList[i].state == SignPlayerDataCell.SignState.SignStateRepair)
                {
                    dataList[i].ChangeState(SignPlayerDataCell.SignState.SignStateUnEnable);
                }
            }
        }
    }

    public void AddPlayerAward(List<AwardData> awardList)
    {
        for (int i = 0; i < awardList.Count; i++)
        {
            AddPlayerCurrency(awardList[i].ItemId,awardList[i].Num);
        }
    }

    /// <summary>
    /// Maps a prop ID to one of four currencies: 11 gold, 12 diamonds, 14 germs, 15 virus. Any
    /// other ID adds nothing.
    /// </summary>
    public void AddPlayerCurrency(int propID, int num)
    {
        if (propID == 11)
        {
            WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.addPlayerGolds(num);
        }
        else if (propID == 12)
        {
            WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.addPlayerDiamonds(num);
        }
        else if (propID == 14)
        {
            WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.addPlayerGerms(num);
        }
        else if (propID == 15)
        {
            WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.addPlayerVirus(num);
        }
    }
}
