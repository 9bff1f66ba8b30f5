using UnityEngine;
using WelroTro;
using WelroTro.Data;
using WelroTro.HttpCommand;
using WelroTro.Data.PlayerData;

namespace WelroTro.HttpCommand.Data{
	/// <summary>
	/// Used for both gift requests and gift rewards, which share one payload layout.
	/// </summary>
	public class HttpMessageGiftData {
		public int messageCode;		//赠送活力点 信息的编码
		       
		public int messageState;	//赠送活力点 信息的状态  0已读 1未读	  

		public int playerID;			//玩家ID

		public string playerName;	//玩家名字
		
		public string  playerHeadCode ; //玩家头像编码
		 
		public int giftCode;			//玩家 赠送的 礼物编码
		
		public int giftNum;			//玩家 赠送的 礼物数量
		
		
	}
}
