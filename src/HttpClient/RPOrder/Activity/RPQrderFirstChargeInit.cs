/*
 * Requests first-recharge status with activityID 15, unless the int constructor supplies another.
 */
using UnityEngine;

public class RPQrderFirstChargeInit : RQOrderBase
{
    public int activityID = 15;

    public RPQrderFirstChargeInit() : base()
    {
        this.m_strAction = "PlayerRechargActivityAction/getFirstReward/";
    }

    public RPQrderFirstChargeInit(int code) : this()
    {
        activityID = code;
    }
}
