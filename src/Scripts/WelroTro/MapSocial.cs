/*
 * Opens the social panels from the map. One button toggles the social menu. Each list button
 * activates its panel and then asks that panel's component to fetch its data from the server.
 */
using UnityEngine;

public class MapSocial : MonoBehaviour {

	public Transform socialListTrans;
	public Transform FriendListTrans;
	public Transform messageListTrans;
	public Transform inviteFriendListTrans;//邀请好友列表

	void Start () {
	
	}
	

	void Update () {
	
	}

	public void ClickSocialButton(GameObject obj)
	{
		socialListTrans.gameObject.SetActive(!socialListTrans.gameObject.activeSelf);
	}

	public void ClickFriendListBtn()
	{
		// The panel is made active before the request is sent, so it is on screen while the reply
		// is pending.
		FriendListTrans.gameObject.SetActive(true);
		FriendListTrans.GetComponent<FriendList>().GetFriendList();
	}

	public void ClickMessageListBtn()
	{
		messageListTrans.gameObject.SetActive(true);
		messageListTrans.GetComponent<MessageList>().GetMessageList();
	}

	public void ClickInviteFriendList()
	{
		inviteFriendListTrans.gameObject.SetActive(true);
		inviteFriendListTrans.GetComponent<InviteFriendList>().GetInviteFriendList();
	}
	public void Tips()
	{
	// Shows a prompt for features that are not yet available.
	SystemPopUpBox.GetInstance().ShowPromptInfoBg("该功能尚未开启", "PlayerInfoUICanvas");
	}
}
