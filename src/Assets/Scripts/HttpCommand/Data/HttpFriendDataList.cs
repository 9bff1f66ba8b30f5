/*
 * Parses a friend-list payload into HttpFriendData entries held on a shared instance, then fires a
 * one-shot completion callback. The addfriend_ flag picks which list is rebuilt: false replaces
 * friendList, true replaces addFriendList, and the other list stays as it was. Two counters stored
 * on the player data come before the entries.
 */
using UnityEngine;
using System.Collections;
using WelroTro;
using WelroTro.HttpCommand;
using WelroTro.Data.PlayerData;

namespace WelroTro.HttpCommand.Data
{
	public class HttpFriendDataList {
		
		static HttpFriendDataList _instance = new HttpFriendDataList();
		public static HttpFriendDataList GetInstance()
		{
			return _instance;
		}
		
		public  ArrayList friendList;
		public  ArrayList addFriendList;
		
		//解析数据型的回调
		public DataComeDel dataCome;
		
		public HttpFriendDataList () {
		}
		
		public delegate void DataComeDel(bool success);
		
		
		public void InitFriendData(byte[] data,bool addfriend_=false)
		{
			if(!addfriend_)
			{
				friendList  = new ArrayList();
			}
			else
			{
				addFriendList = new ArrayList();
			}
			WelrotroByte welrotroByte = new WelrotroByte(data);
			
			PlayerInfo.instance.playerData.requestFriendNum = welrotroByte.ReadInt();
			PlayerInfo.instance.playerData.seekHelpFriendNum = welrotroByte.ReadInt();
			int count  =welrotroByte.ReadInt();
			
			// With no entries the callback still reports success, and the empty-list prompt is
			// shown afterwards.
			if( count <= 0 )
			{
				InitOver( true );
				SystemPopUpBox.GetInstance().ShowPromptInfo( "暂无好友", "PlayerInfoUICanvas" );
				return ;
			}
			
			HttpFriendData hffdata;
			for( int i = 0 ; i < count ; i ++ )
			{
				hffdata = new HttpFriendData();
			
				hffdata.playerID = welrotroByte.ReadInt();
				hffdata.headSprCode = welrotroByte.ReadString();
				hffdata.playerName = welrotroByte.ReadString();
				hffdata.playerLevel = welrotroByte.ReadInt();
				hffdata.petNum = welrotroByte.ReadInt();
			
				
				if(!addfriend_)
				{
					friendList.Add(hffdata);
				}
				else
				{
					addFriendList.Add(hffdata);
				}			
			}
			InitOver(true);
		}
		
		//好友数据初始化完成的回调
		public void InitOver( bool success )
		{
			if( dataCome != null )
			{
				dataCome( success );
			}
			// The callback is dropped after one call, so each request must assign dataCome again.
			dataCome = null;
		}
	}
}
