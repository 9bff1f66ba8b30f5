/*
 * Shows one invite reward slot as reached or not, by comparing the invitee's highest stage with
 * this slot's target; InviteFriendOnes sets both before calling ReloadShow.
 */
using UnityEngine;
using UnityEngine.UI;


public class InviteFriendRewardOnes : MonoBehaviour {

	public Text condition;

	/*-------客户端------*/
	[HideInInspector]
	public int targetMaxLevel;//本
	[HideInInspector]
	public int maxLevel;//对方
	
	void Start () {
	
	}

	void Update () {
	
	}

	public void ReloadShow()
	{
		// Equal values count as reached, so target 60 with maxLevel 60 shows the stage text.
		if(targetMaxLevel <= maxLevel)
		{
			condition.text = targetMaxLevel + "关";
		}
		else 
		{
			//目标段大于对方段，未完成
			condition.text = "未完成";
		}
	}

	public void ClickSureReward()
	{
		// Uses the same rule as ReloadShow, so the prompt always matches the label.
		if(targetMaxLevel <= maxLevel)
		{
			SystemPopUpBox.GetInstance().ShowPromptInfo("可以领取","PlayerInfoUICanvas");
		}
		else 
		{
			SystemPopUpBox.GetInstance().ShowPromptInfo("未完成","PlayerInfoUICanvas");
		}

	}
}
