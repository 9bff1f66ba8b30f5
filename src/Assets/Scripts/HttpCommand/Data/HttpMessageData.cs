using UnityEngine;
using WelroTro;
using WelroTro.Data;
using WelroTro.HttpCommand;
using WelroTro.Data.PlayerData;

namespace WelroTro.HttpCommand.Data
{
    /// <summary>
    /// 消息信息 基类
    /// </summary>
    public class HttpMessageData
    {
	    public enum MESSAGE_TYPE
	    {
		    HELP = 0,			  //求助
		    REQUSET_GIFT,		  //赠送活力点请求
		    REWARD_GIFT,		  //赠送活力点奖励
		    ADD_FRIEND,           //邀请好友
	    }
	
	    /// <summary>
	    /// Only the field matching messageType is set. messageGift serves both REQUSET_GIFT and
	    /// REWARD_GIFT.
	    /// </summary>
	    public MESSAGE_TYPE messageType;  //消息的类型
	
	
	    //保存不同 类型数据的 类
	    public HttpMessageGiftData  messageGift;
	    public HttpMessageHelpData  messageHelp;
	    public HttpMessageAddFriend messageAddFriend;
    }
}
