/*
 * Record for one invited friend; HttpInviteFriendDataList fills it in field order, reading
 * drawState last as an int.
 */
using UnityEngine;
using WelroTro;
using WelroTro.HttpCommand;
using WelroTro.Data.PlayerData;

namespace WelroTro.HttpCommand.Data
{
    public class HttpInviteFriendData
    {
	    public int playerID ;				//玩家ID
	    public string headCode ;		    //头像
	    public string playerName ;			//本服玩家名字
	    public int maxLevel ;			    //等级
	    public int drawState;					//是否领取了 奖励
	    public HttpInviteFriendData() 
        {
		
	    }
    }
}
