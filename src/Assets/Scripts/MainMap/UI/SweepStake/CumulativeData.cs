using System.Collections.Generic;

/// <summary>
/// One reward step of a cumulative activity (recharge, spending, online time)
/// </summary>
public class CumulativeData
{
    public int CurState; //0 not reached, 1 can receive, 2 received
    public int MaxValue;
    public string Des;
    public List<RewardData> rewardDatas = new List<RewardData>();
}
