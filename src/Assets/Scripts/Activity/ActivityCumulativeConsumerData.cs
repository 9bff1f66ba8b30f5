using System.Collections.Generic;

/// <summary>
/// Cumulative spending activity: amount spent and the reward steps
/// </summary>
public class ActivityCumulativeConsumerData : ActivityData
{
    public int nowValue;
    public List<CumulativeData> dataList = new List<CumulativeData>();
}
