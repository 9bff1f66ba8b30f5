/*
 * Claims the first-recharge reward; the int constructor chains to the default one, then replaces
 * activityID 15.
 */
using UnityEngine;

public class RPQrderFirstChargeGetAward : RQOrderBase
{
    public int activityID = 15;

    public RPQrderFirstChargeGetAward() : base()
    {
        this.m_strAction = "PlayerRechargActivityAction/receiveFirstReward/";
    }

    public RPQrderFirstChargeGetAward(int code) : this()
    {
        activityID = code;
    }
}
