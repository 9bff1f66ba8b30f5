using System.Collections.Generic;

/// <summary>
/// Sign-in activity: days signed and the reward of each day
/// </summary>
public class ActivityHualunData : ActivityData
{
    public int signDayNum;
    public List<SignData> SignRewardDatas = new List<SignData>();

    /// <summary>
    /// Days of the activity, one reward a day
    /// </summary>
    public int signDayMax
    {
        get { return SignRewardDatas.Count; }
    }
}
