using System.Collections.Generic;

/// <summary>
/// Login days activity: the rewards of each login day
/// </summary>
public class ActivityLoginRewardData : ActivityData
{
    public List<LoginRewardData> LoginRewardDatas = new List<LoginRewardData>();
}
