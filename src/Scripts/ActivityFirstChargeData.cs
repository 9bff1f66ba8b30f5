using System.Collections.Generic;

/// <summary>
/// First recharge activity
/// </summary>
public class ActivityFirstChargeData : ActivityData
{
    public int state; //0 not recharged, 1 can receive, 2 received
    public List<AwardData> awards = new List<AwardData>();
}
