/*
 * Shows the player's messages as reusable rows, in the same way as the friend list. GetMessageList
 * sends the message request and sets HttpMessageDataList's initOver delegate to InitMessageOver,
 * which calls ShowMessage only on success. ShowMessage trims surplus rows, fills up to ten rows
 * and gives FriendListGrid the full count. It then reports the message state back to the server
 * when newMessageNum is above zero.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using WelroTro.HttpCommand;
using WelroTro.HttpCommand.Data;
using WelroTro.Data.PlayerData;


public class MessageList : MonoBehaviour {

	public Transform messageOnesTrans;
	public Transform messageOnesParentTrans;

	public Text PromptMessageText;

	void Start () {
	
	}

	void Update () {
	
	}

	/// <summary>
	/// Toggles the panel's own active state; obj is not used.
	/// </summary>
	public void ClickExitButton(GameObject obj)
	{
		GameObject go = transform.gameObject;
		go.SetActive(!go.activeSelf);
	}

	public void ClickReloadButton()
	{
		GetMessageList ();
	}

	public void GetMessageList()
	{

		LinesGameHttp.GetInstance().RequestMessage(null, PlayerInfo.instance.playerData.playerID);
		// Each call overwrites the delegate with this panel's handler.
		HttpMessageDataList.GetInstance().initOver = new HttpMessageDataList.DataInitOver(InitMessageOver);
	}

	public void InitMessageOver(bool success)
	{
		if(success == true)
		{
			ShowMessage();
		}
	}

	public void ShowMessage()
	{
		ArrayList list = HttpMessageDataList.GetInstance().messageList;

		// Example: 6 rows and 9 messages gives -3, clamped to 0, so nothing is destroyed. Destroy
		// takes effect at the end of the frame, so childCount below still counts rows removed
		// here.
		int destroyNum = messageOnesParentTrans.childCount - list.Count;
		destroyNum = Mathf.Max(0, destroyNum);
		for (int i = messageOnesParentTrans.childCount - destroyNum; i < messageOnesParentTrans.childCount; i++)
		{
			Destroy(messageOnesParentTrans.GetChild(i).gameObject);
		}
		
		int listCount = list.Count;
		// Only the first 10 messages are shown as rows here, while the grid receives the full
		// count.
		listCount = Mathf.Min(10, listCount);
		for (int i = 0; i < listCount; i++)
		{
			if (i >= messageOnesParentTrans.childCount)
			{
				Transform tt = Instantiate(messageOnesTrans) as Transform;
				tt.parent = messageOnesParentTrans;
				tt.localScale = new Vector3(1f, 1f, 1f);
				MessageOnes messageOnesInstantiate = tt.GetComponent<MessageOnes>();
				messageOnesInstantiate.messageData = (HttpMessageData)list[i];
				messageOnesInstantiate.ReloadShow();
				tt.gameObject.SetActive(true);
			}
			else
			{
				Transform tt = messageOnesParentTrans.GetChild(i);
				MessageOnes messageOnesInstantiate = tt.GetComponent<MessageOnes>();
				messageOnesInstantiate.messageData = (HttpMessageData)list[i];
				messageOnesInstantiate.ReloadShow();
			}
		}
		FriendListGrid friendListGrid = messageOnesParentTrans.GetComponent<FriendListGrid>();
		friendListGrid.showMaxNum = list.Count;

		// Sent only when the list holds new messages, with the state encoded by GetMessageBytes.
		if(HttpMessageDataList.GetInstance().newMessageNum > 0)
		{
			LinesGameHttp.GetInstance().ReloadMessageState(null, PlayerInfo.instance.playerData.playerID, HttpMessageDataList.GetInstance().GetMessageBytes());
		}
	}
}
