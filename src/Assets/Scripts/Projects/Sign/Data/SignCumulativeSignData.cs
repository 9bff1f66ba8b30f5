/*
 * Holds the cumulative sign-in goal and its rewards read from JSON and turns the rewards into
 * SignPlayerDataCell entries; also defines a cell reading one reward by configurable keys.
 */
using UnityEngine;
using LitJson;
using System.Collections.Generic;
public class SignCumulativeSignData  {

    public int CumulativeSignState;                  //累计签到状态
    public int NeedSignDay;     
    public int completeSignDay;
    public List<AwardData> rewards;
    public SignCumulativeSignData()
    {
     
    }
    public void SetDataWithJson(JsonData jsonData)
    {
        // An empty totalRecord array changes nothing. The goal day comes from the first record
        // only; each record adds one reward.
        if (jsonData["totalRecord"].Count <=0)
        {
            return;
        }
        this.NeedSignDay = int.Parse((string)jsonData["totalRecord"][0]["totalDay"]);
        this.completeSignDay = int.Parse((string)jsonData["totalDay"]);
        this.rewards = new List<AwardData>();
        for (int i = 0; i < jsonData["totalRecord"].Count; i++)
        {
            AwardData data = new AwardData(int.Parse((string)jsonData["totalRecord"][i]["propID"]), int.Parse((string)jsonData["totalRecord"][i]["propNum"]));
            rewards.Add(data);
        }
    }
    /// <summary>
    /// Needs rewards set by SetDataWithJson first; each cell starts as SignStateUnEnable with Day
    /// at its default 1.
    /// </summary>
    public List<SignPlayerDataCell> GetDataParse()
    {
        List<SignPlayerDataCell> playerDatalist = new List<SignPlayerDataCell>();
        for (int i = 0; i < rewards.Count; i++)
        {
            SignDataCell data = new SignDataCell();
            data.rewardPropID = rewards[i].ItemId;
            data.rewardPropNumber = rewards[i].Num;
            SignPlayerDataCell playerData = new SignPlayerDataCell(data, SignPlayerDataCell.SignState.SignStateUnEnable);
            playerDatalist.Add(playerData);
        }

        return playerDatalist;
    }

}
public class SignCumulativeSignDataCell
{
   
    public int rewardPropNumber;

    public int rewardPropID = 1;
    public SignCumulativeSignDataCell()
    {
        
    }

  public virtual void InitWithJson(JsonData jsonData)
  {
      // ToString before parsing accepts values given as JSON numbers or strings.
      this.rewardPropID = int.Parse(jsonData[WelroTroSignAndGift.RewardPropIdString].ToString());
      this.rewardPropNumber = int.Parse(jsonData[WelroTroSignAndGift.RewardPropNumString].ToString());
  }
}
