/*
 * Shows the player's friends as a pool of reusable row objects under one parent. GetFriendList
 * sends the friend request through LinesGameHttp and points the HttpFriendDataList singleton's
 * dataCome delegate at StartShowFriend. StartShowFriend rebuilds the rows through ShowFriend only
 * on success. Rows are trimmed or created to fit the list, and the grid is given the full list
 * length. Other buttons add or invite a friend by the ID typed into inputField, or open the
 * recommended-friends panel.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using WelroTro;
using WelroTro.HttpCommand;
using WelroTro.HttpCommand.Data;
using WelroTro.Data.PlayerData;


public class FriendList : MonoBehaviour {

	public Transform friendOnesTrans;
	public Transform friendOnesParentTrans;
	public InputField inputField;

	public Transform addFriendTrans;

	void Start () {
	
	}
	

	void Update () {
	
	}

	/// <summary>
	/// Toggles this panel's own active state, so the exit button would also reopen the panel if it
	/// were hidden; the obj argument is not used.
	/// </summary>
	public void ClickExitButton(GameObject obj)
	{
		GameObject go = transform.gameObject;
		go.SetActive(!go.activeSelf);
	}

	public void ClickReloadButton()
	{
		GetFriendList ();
	}

	public void GetFriendList()
	{
		LinesGameHttp.GetInstance().GetFriendList(null, PlayerInfo.instance.playerData.playerID);
		// Each call replaces the delegate, so only this panel is notified when the friend list
		// data arrives.
		HttpFriendDataList.GetInstance().dataCome = new HttpFriendDataList.DataComeDel(StartShowFriend);
	}
	public void StartShowFriend(bool success)
	{
		if(success == true)
		{
			ShowFriend();
		}
	}
	public void ShowFriend()
	{
		ArrayList list = HttpFriendDataList.GetInstance().friendList;
		
		// Example: 7 existing rows and 4 friends gives destroyNum 3, which removes rows 4 to 6;
		// when there are more friends than rows, it clamps to 0. Unity's Destroy is deferred to
		// the end of the frame, so childCount stays fixed during this loop and in the fill loop
		// below.
		int destroyNum = friendOnesParentTrans.childCount - list.Count;
		destroyNum = Mathf.Max(0, destroyNum);
		for (int i = friendOnesParentTrans.childCount - destroyNum; i < friendOnesParentTrans.childCount; i++)
		{
			Destroy(friendOnesParentTrans.GetChild(i).gameObject);
		}
		
		int listCount = list.Count;
		// At most 10 rows are filled here; FriendListGrid still gets the full count through
		// showMaxNum.
		listCount = Mathf.Min(10, listCount);
		for (int i = 0; i < listCount; i++)
		{
			if (i >= friendOnesParentTrans.childCount)
			{
				Transform tt = Instantiate(friendOnesTrans) as Transform;
				tt.parent = friendOnesParentTrans;
				tt.localScale = new Vector3(1f, 1f, 1f);
				FriendOnes friendOnesInstantiate = tt.GetComponent<FriendOnes>();
				friendOnesInstantiate.friendData = (HttpFriendData)list[i];
				friendOnesInstantiate.ReloadShow();
				tt.gameObject.SetActive(true);
			}
			else
			{
				Transform tt = friendOnesParentTrans.GetChild(i);
				FriendOnes friendOnesInstantiate = tt.GetComponent<FriendOnes>();
				friendOnesInstantiate.friendData = (HttpFriendData)list[i];
				friendOnesInstantiate.ReloadShow();
			}
		}
		FriendListGrid friendListGrid = friendOnesParentTrans.GetComponent<FriendListGrid>();
		friendListGrid.showMaxNum = list.Count;
	}

	public void ClickAddFriend()
	{
		// int.Parse throws on empty or non-numeric text. Passing GetFriendList as the callback
		// refreshes the list after the add request.
		LinesGameHttp.GetInstance().AddFriend(this.GetFriendList, PlayerInfo.instance.playerData.playerID, int.Parse(inputField.text));
	}
	public void ClickAddInviteFriend()
	{
		LinesGameHttp.GetInstance().InviteFriendSucess(null, PlayerInfo.instance.playerData.playerID, int.Parse(inputField.text));//第二个为被邀请者
	}

	public void InviteFriendTP()
	{
		WelrotroSNGAndroid.GetInstance().invateUI("邀请测试", string.Empty);
	}

	public void InviteFriend()
	{
		addFriendTrans.gameObject.SetActive(true);
		RecommendFriendList r = addFriendTrans.GetComponent<RecommendFriendList>();
		r.GetRecommendFriendList();
	}
}
