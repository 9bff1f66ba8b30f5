using System.Collections.Generic;

/// <summary>
/// Rewards of one login day
/// </summary>
public class LoginRewardData
{
    public int DayID;
    public int curState; //0 not reached, 1 can receive, 2 received
    public List<RewardData> LoginRewardDatas = new List<RewardData>();
}
