using UnityEngine;
using UnityEngine.UI;
using WelroTro.HttpCommand.Data;


/// <summary>
/// One line of the message list: who sent it and what it asks or gives.
/// </summary>
public class MessageOnes : ScrollCell {

	public HttpMessageData messageData;
	public Text playerName;
	public Text messageText;

	public override void IndexChange(int indexCell_)
	{
		if (indexCell_ > HttpMessageDataList.GetInstance().messageList.Count - 1)
		{
			return ;
		}
		messageData = (HttpMessageData)HttpMessageDataList.GetInstance().messageList[indexCell_];
		ReloadShow();
	}

	public void ReloadShow()
	{
		if(messageData == null)return ;
		switch (messageData.messageType)
		{
			case HttpMessageData.MESSAGE_TYPE.REQUSET_GIFT:
				playerName.text = messageData.messageGift.playerName;
				messageText.text = "向你索要" + messageData.messageGift.giftNum + "点活力";
				break;
			case HttpMessageData.MESSAGE_TYPE.REWARD_GIFT:
				playerName.text = messageData.messageGift.playerName;
				messageText.text = "赠送你" + messageData.messageGift.giftNum + "点活力";
				break;
			case HttpMessageData.MESSAGE_TYPE.HELP:
				playerName.text = messageData.messageHelp.playerName;
				messageText.text = "请求你帮助通过第" + messageData.messageHelp.levelID + "关";
				break;
			case HttpMessageData.MESSAGE_TYPE.ADD_FRIEND:
				playerName.text = messageData.messageAddFriend.playerName;
				messageText.text = "请求加你为好友";
				break;
		}
	}
}
