/*
 * Requests cumulative-recharge data; the only constructor takes the activity ID, so one is always
 * supplied.
 */
using UnityEngine;

public class RQOrderActivityCumulativeRecharge : RQOrderBase {

	public int activityID;

	public RQOrderActivityCumulativeRecharge(int activityID_) : base()
	{
		this.m_strAction = "PlayerAction/getCumulativeRecharge/";
		this.activityID = activityID_;
	}
}
