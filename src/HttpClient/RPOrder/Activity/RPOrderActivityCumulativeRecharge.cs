/*
 * Handles the cumulative-recharge reply: the callback gets true when there is no error and a
 * result exists, and otherwise false after a logged warning. In both cases the data argument is
 * null.
 */
using UnityEngine;
using LitJson;
using WelroTro;

/// <summary>
/// 累计充值活动结果包
/// </summary>
public class RPOrderActivityCumulativeRecharge : RPOrderBase
{

	public RPOrderActivityCumulativeRecharge()
	{

	}

	public RPOrderActivityCumulativeRecharge(WelrotroGameLayerDelegate gameCallBack)
	{
		this.gameCallBack = gameCallBack;
	}

	public override void ParseJson()
	{
		bool rs = true;
		if (error == null && result != null) {
			JsonData jd = JsonMapper.ToObject(result);
		} else {
			rs = false;
			Debuger.LogWarning ("ActivityCumulativeRecharge call back error = " + error);
		}

		if (gameCallBack != null)
			gameCallBack (rs, null);
	}
}
