/*
 * Plain record for one friend entry, filled by HttpFriendDataList in the order ID, head code,
 * name, level, pet count.
 */
using UnityEngine;
using WelroTro;
using WelroTro.HttpCommand;
using WelroTro.HttpCommand.Data;
using WelroTro.Data.PlayerData;

namespace WelroTro.HttpCommand.Data{
	public class HttpFriendData {
		public int playerID ;				//玩家ID
		public string headSprCode ;		    //头像
		public string playerName ;			//本服玩家名字
		public int playerLevel ;			    //等级
		public int petNum;					//宠物数量
		public HttpFriendData () {
		}
	
	}
}
