/*
 * Lists the players this player has invited, reusing row objects under one parent.
 * GetInviteFriendList sends the request and sets the HttpInviteFriendDataList showData delegate to
 * ShowInviteFriendList, which calls initShow only on success. initShow removes surplus rows, fills
 * or creates up to ten rows from the shared list, and hands the full length to FriendListGrid.
 */
using UnityEngine;
using System.Collections;
using WelroTro.HttpCommand;
using WelroTro.HttpCommand.Data;
using WelroTro.Data.PlayerData;


public class InviteFriendList : MonoBehaviour {

	public Transform inviteFriendOnesTrans;
	public Transform inviteFriendOnesParentTrans;

	void Start () {
	
	}

	void Update () {
	
	}

	/// <summary>
	/// Toggles the panel's active state, so it works as an exit only while the panel is shown.
	/// </summary>
	public void ClickExitButton()
	{
		GameObject go = transform.gameObject;
		go.SetActive(!go.activeSelf);
	}

	public void ClickReloadButton()
	{
		GetInviteFriendList();
	}

	//获取邀请好友列表
	public void GetInviteFriendList()
	{
		LinesGameHttp.GetInstance().GetInviteFriend(null, PlayerInfo.instance.playerData.playerID);
		// Replaces any earlier delegate, so the latest caller is the one notified.
		HttpInviteFriendDataList.GetInstance().showData = new HttpInviteFriendDataList.StartShowInviteData(ShowInviteFriendList);
	}
	
	public void ShowInviteFriendList(bool success)
	{
		if(success == true)
		{
			initShow();
		}
	}

	public void initShow()
	{
		ArrayList list = HttpInviteFriendDataList.GetInstance().inviteFriendList;

		// Example: 5 rows and 2 entries gives destroyNum 3, which destroys rows 2 to 4. Destroy is
		// deferred to the end of the frame, so childCount does not shrink while these loops run.
		int destroyNum = inviteFriendOnesParentTrans.childCount - list.Count;
		destroyNum = Mathf.Max(0, destroyNum);
		for (int i = inviteFriendOnesParentTrans.childCount - destroyNum; i < inviteFriendOnesParentTrans.childCount; i++)
		{
			Destroy(inviteFriendOnesParentTrans.GetChild(i).gameObject);
		}
		
		int listCount = list.Count;
		// Only the first 10 entries get rows here, while showMaxNum below receives the whole
		// count.
		listCount = Mathf.Min(10, listCount);
		for (int i = 0; i < listCount; i++)
		{
			if (i >= inviteFriendOnesParentTrans.childCount)
			{
				Transform tt = Instantiate(inviteFriendOnesTrans) as Transform;
				// New rows are parented and then set to unit scale, and are activated only after
				// their data is shown.
				tt.parent = inviteFriendOnesParentTrans;
				tt.localScale = new Vector3(1f, 1f, 1f);
				InviteFriendOnes friendOnesInstantiate = tt.GetComponent<InviteFriendOnes>();
				friendOnesInstantiate.inviteFriendData = (HttpInviteFriendData)list[i];
				friendOnesInstantiate.ReloadShow();
				tt.gameObject.SetActive(true);
			}
			else
			{
				Transform tt = inviteFriendOnesParentTrans.GetChild(i);
				InviteFriendOnes friendOnesInstantiate = tt.GetComponent<InviteFriendOnes>();
				friendOnesInstantiate.inviteFriendData = (HttpInviteFriendData)list[i];
				friendOnesInstantiate.ReloadShow();
			}
		}
		FriendListGrid friendListGrid = inviteFriendOnesParentTrans.GetComponent<FriendListGrid>();
		friendListGrid.showMaxNum = list.Count;
	}
}
