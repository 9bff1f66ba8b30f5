using System.Collections.Generic;

/// <summary>
/// Cumulative recharge activity: amount recharged and the reward steps
/// </summary>
public class ActivityCumulativeRechargeData : ActivityData
{
    public int nowValue;
    public List<CumulativeData> dataList = new List<CumulativeData>();
}
