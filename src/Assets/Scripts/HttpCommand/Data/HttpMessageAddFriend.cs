/*
 * Record for an invite-friend message as parsed by HttpMessageDataList, which reads ID, state,
 * name and head code after the message code.
 */
using UnityEngine;
using WelroTro;
using WelroTro.Data;
using WelroTro.HttpCommand;
using WelroTro.Data.PlayerData;

namespace WelroTro.HttpCommand.Data
{
    public class HttpMessageAddFriend
    {
        public int messageCode;		//邀请好友信息的编码
	
	    public int messageState;	//邀请好友信息的状态  0已读 1未读	  

	    public int playerID;			//玩家ID

	    public string playerName;	//玩家名字
	
	    public string playerHeadCode ; //玩家头像编码
    }
}
