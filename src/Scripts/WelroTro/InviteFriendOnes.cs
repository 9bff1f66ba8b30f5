/*
 * One invited-player row, showing the player's ID and driving five reward slots that unlock at
 * stages 30, 60, 90, 120 and 150. Data arrives from InviteFriendList, or from IndexChange when the
 * scroll view reuses the cell. ReloadShow passes the invitee's maxLevel to every slot before each
 * slot redraws.
 */
using UnityEngine;
using UnityEngine.UI;
using WelroTro.HttpCommand;
using WelroTro.HttpCommand.Data;
using WelroTro.Data.PlayerData;


public class InviteFriendOnes : ScrollCell {

	public Text playerID;

	public InviteFriendRewardOnes reward0;
	public InviteFriendRewardOnes reward1;
	public InviteFriendRewardOnes reward2;
	public InviteFriendRewardOnes reward3;
	public InviteFriendRewardOnes reward4;

	public HttpInviteFriendData inviteFriendData;
	void Start () {
	
	}
	

	void Update () {
	
	}

	public override void IndexChange(int indexCell_)
	{
		// An index beyond the end of the shared invite list keeps the previous data.
		if (indexCell_ > HttpInviteFriendDataList.GetInstance().inviteFriendList.Count - 1)
		{
			return ;
		}
		inviteFriendData = (HttpInviteFriendData)HttpInviteFriendDataList.GetInstance().inviteFriendList[indexCell_];
		ReloadShow();
	}

	public void ReloadShow()
	{
		if(inviteFriendData == null)return ;
		playerID.text = "playerID:" + inviteFriendData.playerID;
		InitRewardShow();
	}

	public void InitRewardShow()
	{
		// Example: an invitee with maxLevel 75 meets the 30 and 60 targets, so two slots show
		// their stage and three show the not-done text.
		reward0.maxLevel = inviteFriendData.maxLevel;
		reward1.maxLevel = inviteFriendData.maxLevel;
		reward2.maxLevel = inviteFriendData.maxLevel;
		reward3.maxLevel = inviteFriendData.maxLevel;
		reward4.maxLevel = inviteFriendData.maxLevel;
		
		reward0.targetMaxLevel = 30;
		reward1.targetMaxLevel = 60;
		reward2.targetMaxLevel = 90;
		reward3.targetMaxLevel = 120;
		reward4.targetMaxLevel = 150;
		
		reward0.ReloadShow();
		reward1.ReloadShow();
		reward2.ReloadShow();
		reward3.ReloadShow();
		reward4.ReloadShow();
	}
}
