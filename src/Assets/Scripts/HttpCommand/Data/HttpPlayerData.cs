/*
 * A shared instance that turns the player's choices into LinesGameHttp requests: server or client
 * data after a repeated login, and binding or unbinding an account.
 */
using UnityEngine;
using WelroTro;
using WelroTro.HttpCommand;
using WelroTro.Data.PlayerData;

namespace WelroTro.HttpCommand.Data
{
	/// <summary>
	/// 玩家数据 与服务器的交互
	/// </summary>
	public class HttpPlayerData {
		
		//重复登录时 服务器端的玩家数据
		private WelroTro.Data.PlayerData.PlayerData repeatPlayerData;
		
		public HttpPlayerData()
		{
		
		}
		
		static HttpPlayerData _instance = new HttpPlayerData();
		
		public static HttpPlayerData GetInstance()
		{
			return _instance;
		}
		
		//得到玩家数据字节
		public WelrotroByte GetPlayerByte()
		{
			WelrotroByte b1 = new WelrotroByte(2048);
			return b1;
		}
		
		public void ReloadPlayerData(byte[] playerByte)
		{
			
		}
		
		public void InitRepeatPlayerData(byte[] playerByte, bool TP = false)
		{
			
		}
		
		//选择服务器端数据
		public void SelectionServer()
		{
			// Logs in as the stored server-side player with flag 1, clears the recorded player
			// actions, then drops the stored data.
			LinesGameHttp.GetInstance().LoginGameNoTP(null, repeatPlayerData.playerID, 1);
			PlayerGameActionInfo.GetInstance().DeleteAllAction();
			repeatPlayerData = null;
		}
		
		//选择客户端数据
		public void SelectionClient()
		{
			// Logs in as the local player with flag 0; recorded actions are kept.
			LinesGameHttp.GetInstance().LoginGameNoTP(null, PlayerInfo.instance.playerData.playerID, 0);
			repeatPlayerData = null;
		}
		
		//解除绑定
		public void SelectionUnbound()
		{
			// Unbinding passes 1 and binding passes 0 as the last argument; the channel ID is sent
			// as text by appending it to an empty string.
			LinesGameHttp.GetInstance().AccountBindTP(null, PlayerInfo.instance.playerData.playerID,
				PlayerInfo.instance.playerData.channel, string.Empty + PlayerInfo.instance.playerData.channelID, 1);
		}
		
		//绑定
		public void SelectionBound()
		{
			LinesGameHttp.GetInstance().AccountBindTP(null, PlayerInfo.instance.playerData.playerID,
				PlayerInfo.instance.playerData.channel, string.Empty + PlayerInfo.instance.playerData.channelID, 0);
		}
	}
}
