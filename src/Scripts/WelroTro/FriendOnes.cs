/*
 * One friend row in a scrolling list, showing the name, level and pet count of its HttpFriendData
 * and offering help and gift-request buttons. A row gets its data either directly from FriendList
 * or through IndexChange when the scroll view reuses the cell for another index.
 */
using UnityEngine;
using UnityEngine.UI;
using WelroTro.HttpCommand;
using WelroTro.Data;
using WelroTro.Data.PlayerData;
using WelroTro.HttpCommand.Data;


public class FriendOnes : ScrollCell {

	public HttpFriendData friendData;
	public Text playerName;
	public Text levelID;
	public Text petNum;

	void Start () {
	
	}
	

	void Update () {
	
	}

	public void ClickHelpButton(GameObject obj)
	{
		// The remaining count decides the path. Above zero sends the help request with the
		// player's highest level. Below zero shows a popup asking to connect to the network, and
		// zero shows an out-of-attempts popup.
		if (PlayerInfo.instance.playerData.seekHelpFriendNum > 0)
		{
			LinesGameHttp.GetInstance().HelpForFriend(null, PlayerInfo.instance.playerData.playerID, friendData.playerID, PlayerInfo.instance.playerData.maxLevel);

		}
		else if (PlayerInfo.instance.playerData.seekHelpFriendNum < 0)
		{
			SystemPopUpBox.GetInstance().ShowOneBtn("请连接网络!");
		}
		else
		{
			SystemPopUpBox.GetInstance().ShowOneBtn("次数已用尽!");
		}
	}

	public void ClickRequestButton(GameObject obj)
	{
		if (PlayerInfo.instance.playerData.requestFriendNum > 0)
		{
			// Same three-way check as the help button, using requestFriendNum.
			LinesGameHttp.GetInstance().AskForGift(null, PlayerInfo.instance.playerData.playerID, friendData.playerID, 0, 1);
		}
		else if (PlayerInfo.instance.playerData.requestFriendNum < 0)
		{
			SystemPopUpBox.GetInstance().ShowOneBtn("请连接网络!");
		}
		else
		{
			SystemPopUpBox.GetInstance().ShowOneBtn("次数已用尽!");
		}
	}

	public override void IndexChange(int indexCell_)
	{
		// An index past the end of the shared friend list leaves the cell's old data in place.
		if (indexCell_ > HttpFriendDataList.GetInstance().friendList.Count - 1)
		{
			return ;
		}
		friendData = (HttpFriendData)HttpFriendDataList.GetInstance().friendList[indexCell_];
		ReloadShow();
	}

	public void ReloadShow()
	{
		// Lets the row be refreshed before any data is assigned without touching the labels.
		if(friendData == null)return ;
		playerName.text = friendData.playerName;
		levelID.text = "level:" + friendData.playerLevel;
		petNum.text = "petNum:" + friendData.petNum;
	}
}
