/*
 * Builds one binary request per server command and sends it. Each method fills a WelrotroByte with
 * an int command id followed by the command's fields, written back to back, then passes the
 * buffer, the callback and the command id to LoginGame on a new HttpCommand. Most methods start
 * with CreateByte, which adds the player id and the encoded pending-action queue from
 * PlayerGameActionInfo, so those requests also carry any queued progress. Command ids fall into
 * ranges: 100xxx for login and servers, 110xxx for the garden, 120xxx for game progress, 130xxx
 * for friends and gifts, and 140xxx for rewards and buffs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;



namespace WelroTro.HttpCommand
{
	public class LinesGameHttp
	{

		public LinesGameHttp ()
		{
		}

		/// <summary>
		/// Created together with the class; GetInstance returns this one object, though the public
		/// constructor still lets other instances be made.
		/// </summary>
		private static LinesGameHttp _instance=new LinesGameHttp();
		
		public static LinesGameHttp GetInstance()
		{
			return _instance;
		}



	
		//GM账号登陆
		public void LoginGameNoTP(CommandDelegate calBack_,long playerID_,int isChooseLocalData_)
		{
			HttpCommand httpCommand = new HttpCommand ();
			// Writes the same parts as CreateByte but in a different order: command, player id,
			// device id, local-data flag, and only then the queued actions. Capacity is the
			// queue's encoded length plus 256 bytes for the other fields.
			int commind = 100001;
			string deviceID = SystemInfo.deviceUniqueIdentifier;
			Debuger.Log("@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@"+deviceID);
			long playerID = playerID_;
			int isChooseLocalData = isChooseLocalData_;
			WelrotroByte playerGameActionByte=PlayerGameActionInfo.GetInstance().GetPlayerGameActionInfoData();

			int byteLenght = playerGameActionByte.GetBytes().Length+256;
			WelrotroByte welrotroByte = new WelrotroByte (byteLenght);
			welrotroByte.WriteInt (commind);
			welrotroByte.WriteLong (playerID);
			welrotroByte.WriteString (deviceID);
			welrotroByte.WriteInt (isChooseLocalData);
			welrotroByte.WriteBytes(playerGameActionByte.GetBytes());

			httpCommand.LoginGame (calBack_, welrotroByte, commind);
		}


		//   第三方sdk登陆
		public void LoginGameTP(CommandDelegate calBack_,long playerID_,string channel_,string channelID_)
		{
			HttpCommand httpCommand = new HttpCommand ();
			// After the standard prefix, the payload is the channel string followed by the channel
			// id string.
			int commind = 100002;
			long playerID = playerID_;
			string channel = channel_;
			string channelID = channelID_;

			WelrotroByte welrotroByte=CreateByte(commind,playerID);
			welrotroByte.WriteString (channel);
			welrotroByte.WriteString (channelID);
			
		
			httpCommand.LoginGame (calBack_, welrotroByte, commind);
		}


		//  第三方平台账号绑定
		public void AccountBindTP(CommandDelegate calBack_,long playerID_,string channel_,string channelID_, int data_)
		{
			HttpCommand httpCommand = new HttpCommand ();
			int commind = 100003;
			long playerID = playerID_;
			string channel = channel_;
			string channelID = channelID_;
			int data = data_;
			// This request carries no action queue, so a fixed 256-byte buffer holds the command,
			// player id, both strings and the data int, in that order.
			int byteLenght = 256;

			WelrotroByte welrotroByte = new WelrotroByte (byteLenght);
			welrotroByte.WriteInt (commind);
			welrotroByte.WriteLong (playerID);
			welrotroByte.WriteString (channel);
			welrotroByte.WriteString (channelID);
			welrotroByte.WriteInt (data);
			
			httpCommand.LoginGame (calBack_, welrotroByte, commind);
		}

		//获得服务器列表未使用
		public void GetServerAddress(CommandDelegate calBack_)
		{			
			HttpCommand httpCommand = new HttpCommand ();
			// The 100004 to 100008 requests send no player id and no action queue; 256 bytes is
			// their whole capacity.
			int commind = 100004;
			int byteLenght = 256;
			
			WelrotroByte welrotroByte = new WelrotroByte (byteLenght);
			welrotroByte.WriteInt (commind);
			
			httpCommand.LoginGame (calBack_, welrotroByte, commind);
		}

		public void GetServerAndBulletin(CommandDelegate calBack_)
		{			
			HttpCommand httpCommand = new HttpCommand ();
			int commind = 100005;
			int byteLenght = 256;
			
			WelrotroByte welrotroByte = new WelrotroByte (byteLenght);
			welrotroByte.WriteInt (commind);
			
			httpCommand.LoginGame (calBack_, welrotroByte, commind);
		}

		public void SetServerState(CommandDelegate calBack_, int serverID, int state)
		{			
			HttpCommand httpCommand = new HttpCommand ();
			int commind = 100006;
			int byteLenght = 256;
			
			WelrotroByte welrotroByte = new WelrotroByte (byteLenght);
			welrotroByte.WriteInt (commind);
			// After the command id, the payload is the server id followed by the new state.
			welrotroByte.WriteInt (serverID);
			welrotroByte.WriteInt (state);

			httpCommand.LoginGame (calBack_, welrotroByte, commind);
		}

		public void GetServerEmail(CommandDelegate calBack_)
		{			
			HttpCommand httpCommand = new HttpCommand ();
			int commind = 100007;
			int byteLenght = 256;
			
			WelrotroByte welrotroByte = new WelrotroByte (byteLenght);
			welrotroByte.WriteInt (commind);
			
			httpCommand.LoginGame (calBack_, welrotroByte, commind);
		}

		public void SetServerEmail(CommandDelegate calBack_ , IList<string> nowListData)
		{			
			HttpCommand httpCommand = new HttpCommand ();
			int commind = 100008;
			int byteLenght = 256;
			
			WelrotroByte welrotroByte = new WelrotroByte (byteLenght);
			welrotroByte.WriteInt (commind);

			// The list goes out as a count followed by each string in order; for example, two
			// entries write 2 and then both strings.
			welrotroByte.WriteInt(nowListData.Count);
			for(int i = 0; i < nowListData.Count;i++)
			{
				welrotroByte.WriteString(nowListData[i]);			
			}

			httpCommand.LoginGame (calBack_, welrotroByte, commind);
		}

		/*  更新关卡结束数据
		*/
		public void UpdatalevelOverData(CommandDelegate calBack_,long playerID_,int levelID_,WelroTro.HttpCommand.Data.HttpLevelOverReward httpLevelOverReward)
		{			
			HttpCommand httpCommand = new HttpCommand ();
			int commind = 120001;
			long playerID = playerID_;
			int levelID=levelID_;
			// After the prefix, the payload is the level id followed by the reward's own byte
			// encoding.
			WelrotroByte welrotroByte= CreateByte(commind,playerID);
			welrotroByte.WriteInt(levelID);
			welrotroByte.WriteBytes(httpLevelOverReward.GetLevelOverRewardByte().GetBytes());
	
			httpCommand.LoginGame (calBack_, welrotroByte, commind);
		}


		/*  更新抽奖结束数据
		*/
		public void UpdataLuckyDataOverData(CommandDelegate calBack_,long playerID_)
		{		
			// With no pending lucky draws, the method returns without sending anything, so
			// calBack_ is never called.
			if(WelroTro.HttpCommand.Data.HttpLuckyDrawReward.GetInstance().luckyDrawList==null||WelroTro.HttpCommand.Data.HttpLuckyDrawReward.GetInstance().luckyDrawList.Count<=0)
		    {return;}
			
			HttpCommand httpCommand = new HttpCommand ();
			int commind = 120002;
			long playerID = playerID_;
			// Reading the draws here leaves the list as it is, unlike CreateLuckyDataOverAction,
			// which clears it after queuing.
			WelrotroByte luckyByteData=WelroTro.HttpCommand.Data.HttpLuckyDrawReward.GetInstance().GetLuckyDrawRewardByte();
			// The action-queue prefix comes first and the draw bytes are appended after it.
			WelrotroByte welrotroByte= CreateByte(commind,playerID);
			welrotroByte.WriteBytes(luckyByteData.GetBytes());
			httpCommand.LoginGame (calBack_, welrotroByte, commind);
		}

		/*  更新宠物升级数据
		*/
		public void UpdataPetUpLevelData(CommandDelegate calBack_,long playerID_,int petID_ ,int petLevel_)
		{			
			HttpCommand httpCommand = new HttpCommand ();
			int commind = 120003;
			long playerID = playerID_;
			int petID =petID_;
			int petLevel =petLevel_;		

			// After the prefix, the payload is the pet id followed by the new level.
			WelrotroByte welrotroByte= CreateByte(commind,playerID);
			welrotroByte.WriteInt(petID);
			welrotroByte.WriteInt(petLevel);
		
			httpCommand.LoginGame (calBack_, welrotroByte, commind);
		}
		
		/*  领取签到信息
		*/
		public void SignBoard(CommandDelegate calBack_,long playerID_,int checkInType_)
		{			
			HttpCommand httpCommand = new HttpCommand ();
			int commind = 120004;
			long playerID = playerID_;
			int checkInType =checkInType_;			
			
			// The only field after the prefix is the check-in type.
			WelrotroByte welrotroByte= CreateByte(commind,playerID);
			welrotroByte.WriteInt(checkInType);
			
			httpCommand.LoginGame (calBack_, welrotroByte, commind);
		}


		/*   验证
		*/
   		public void VerificationBilling(CommandDelegate calBack_,long playerID_,string billingData_)
		{			
			HttpCommand httpCommand = new HttpCommand ();
			int commind = 120005;
			long playerID = playerID_;
            string billingData = billingData_;

            // The billing data goes out unchanged as one string after the prefix.
            WelrotroByte welrotroByte = CreateByte(commind, playerID);
            welrotroByte.WriteString(billingData);

			httpCommand.LoginGame (calBack_, welrotroByte, commind);
		}



        /*  买能力
		*/
        public void BuyMaxEnergy(CommandDelegate calBack_, long playerID_, int buyID_,int diamondNum_)
        {
            HttpCommand httpCommand = new HttpCommand();
            int commind = 120006;
            long playerID = playerID_;
            int buyID = buyID_;
            int diamondNum=diamondNum_;

            // After the prefix, the payload is the item being bought followed by the diamond
            // amount.
            WelrotroByte welrotroByte = CreateByte(commind, playerID);
            welrotroByte.WriteInt(buyID);
            welrotroByte.WriteInt(diamondNum);

            httpCommand.LoginGame(calBack_, welrotroByte, commind);
        }

		/*   减能量
		*/
		public void ReduceEnergy(CommandDelegate calBack_,long playerID_,int levelID_,int reduceEnergy_)
		{			
			HttpCommand httpCommand = new HttpCommand ();
			int commind = 120007;
			long playerID = playerID_;
			int levelID = levelID_;
			int reduceEnergy = reduceEnergy_;
			
			// After the prefix, the payload is the level id followed by the amount of energy to
			// take off.
			WelrotroByte welrotroByte= CreateByte(commind,playerID);
			welrotroByte.WriteInt(levelID);
			welrotroByte.WriteInt (reduceEnergy);
			
			httpCommand.LoginGame (calBack_, welrotroByte, commind);
		}
	
		/*   傲娇时间服务器
		*/
		public void TimeCountDown(CommandDelegateInt calBack_,long playerID_,string time_)
		{			
			// The callback here is a CommandDelegateInt rather than a CommandDelegate; the time
			// value is sent as a string.
			HttpCommand httpCommand = new HttpCommand ();
			int commind = 120008;
			long playerID = playerID_;
			string time = time_;

			
			WelrotroByte welrotroByte= CreateByte(commind,playerID);
			welrotroByte.WriteString(time);
			
			
			httpCommand.LoginGame (calBack_, welrotroByte, commind);
		}

		/*   挑战好友体力
		*/
		public void AskForGift(CommandDelegate calBack_,long playerID_,int inviteplayerID_,int giftID_, int giftNum_)
		{			
			HttpCommand httpCommand = new HttpCommand ();
			int commind = 130001;
			long playerID = playerID_;
			int inviteplayerID = inviteplayerID_;
			int giftID = giftID_;
			int giftNum = giftNum_;
			
			
			// The player id in the prefix is a long, but the invited player id is written as an
			// int, followed by the gift id and the gift count.
			WelrotroByte welrotroByte= CreateByte(commind,playerID);
			welrotroByte.WriteInt(inviteplayerID);
			welrotroByte.WriteInt(giftID);
			welrotroByte.WriteInt(giftNum);
			
			
			httpCommand.LoginGame (calBack_, welrotroByte, commind);
		}
		
		/*   处理体力请求
		*/
		public void AskForGiftProcessMode(CommandDelegate calBack_,long playerID_, string giftCode_, int processType_)
		{			
			HttpCommand httpCommand = new HttpCommand ();
			int commind = 130002;
			long playerID = playerID_;
			string giftCode = giftCode_;
			int processType = processType_;

			// After the prefix, the payload is the gift code string followed by the process type.
			WelrotroByte welrotroByte= CreateByte(commind,playerID);
			welrotroByte.WriteString(giftCode);
			welrotroByte.WriteInt(processType);

			httpCommand.LoginGame (calBack_, welrotroByte, commind);
		}
		
		/*   帮助好友选择关卡
		*/
		public void HelpForFriend(CommandDelegate calBack_,long playerID_ ,int inviteplayerID_ ,int levelID_)
		{			
			HttpCommand httpCommand = new HttpCommand ();
			int commind = 130003;
			long playerID = playerID_;
			int inviteplayerID = inviteplayerID_;
			int levelID = levelID_;
			
			// After the prefix, the payload is the invited player id followed by the level id.
			WelrotroByte welrotroByte= CreateByte(commind,playerID);
			welrotroByte.WriteInt(inviteplayerID);
			welrotroByte.WriteInt(levelID);

			httpCommand.LoginGame (calBack_, welrotroByte, commind);
		}
		
		/*   查看检查帮助码的状态
		*/
		public void InspectionHelpCodeState(CommandDelegate calBack_,long playerID_ ,string helpCode_)
		{			
			HttpCommand httpCommand = new HttpCommand ();
			int commind = 130004;
			long playerID = playerID_;
			string helpCode = helpCode_;
			
			// The only field after the prefix is the help code string.
			WelrotroByte welrotroByte= CreateByte(commind,playerID);
			welrotroByte.WriteString(helpCode);
			
			httpCommand.LoginGame (calBack_, welrotroByte, commind);
		}

		/*   帮助结果
		*/
		public void HelpResult(CommandDelegate calBack_, long playerID_ , string helpCode_, int resultType_)
		{			
			HttpCommand httpCommand = new HttpCommand ();
			int commind = 130005;
			long playerID = playerID_;
			string helpCode = helpCode_;
			int resultType = resultType_;
			// After the prefix, the payload is the help code followed by the result type.
			WelrotroByte welrotroByte= CreateByte(commind,playerID);
			welrotroByte.WriteString(helpCode);
			welrotroByte.WriteInt(resultType);
			
			httpCommand.LoginGame (calBack_, welrotroByte, commind);
		}
		
		/*   请求消息
        */
		public void RequestMessage(CommandDelegate calBack_,long playerID_)
		{			
			HttpCommand httpCommand = new HttpCommand ();
			int commind = 130006;
			long playerID = playerID_;		
			// No fields follow the standard prefix of command, player id and queued actions.
			WelrotroByte welrotroByte= CreateByte(commind,playerID);
			httpCommand.LoginGame (calBack_, welrotroByte, commind);
		}

		/*   领取好友信息
		*/
		public void GetFriendList(CommandDelegate calBack_,long playerID_)
		{			
			HttpCommand httpCommand = new HttpCommand ();
			int commind = 130007;
			long playerID = playerID_;		
			WelrotroByte welrotroByte= CreateByte(commind,playerID);
			httpCommand.LoginGame (calBack_, welrotroByte, commind);
		}
		
		/*   接受好友数量
		*/
		public void ReceiveGift(CommandDelegate calBack_,long playerID_,string giftCode_)
		{			
			HttpCommand httpCommand = new HttpCommand ();
			int commind = 130008;
			long playerID = playerID_;
			string giftCode = giftCode_;
			// The only field after the prefix is the gift code string.
			WelrotroByte welrotroByte= CreateByte(commind,playerID);
			welrotroByte.WriteString(giftCode);
			
			httpCommand.LoginGame (calBack_, welrotroByte, commind);
		}

	
		/*   加载好友消息未使用
		*/
		public void ReloadMessageState(CommandDelegate calBack_,long playerID_ ,WelrotroByte welrotroByte_)
		{			
			HttpCommand httpCommand = new HttpCommand ();
			int commind = 130009;
			long playerID = playerID_;
			WelrotroByte getbyte = welrotroByte_;
			// The caller's bytes are appended unchanged after the queued actions.
			WelrotroByte welrotroByte= CreateByte(commind,playerID);
			welrotroByte.WriteBytes(getbyte.GetBytes());
			
			httpCommand.LoginGame (calBack_, welrotroByte, commind);
		}


		/*   添加好友
		*/
		public void AddFriend(CommandDelegate calBack_,long playerID_,int inviteID_)
		{			
			HttpCommand httpCommand = new HttpCommand ();
			int commind = 130010;
			long playerID = playerID_;
			int inviteID = inviteID_;
			// Like the account binding request, this writes the command and player id by hand into
			// a fixed 256-byte buffer with no action queue, then adds the invited id.
			int byteLenght = 256;
			
			WelrotroByte welrotroByte = new WelrotroByte (byteLenght);
			welrotroByte.WriteInt (commind);
			welrotroByte.WriteLong (playerID);
			welrotroByte.WriteInt(inviteID);
			
			httpCommand.LoginGame (calBack_, welrotroByte, commind);
		}
		
		/*   获取邀请好友的列表
		*/
		public void GetInviteFriend(CommandDelegate calBack_,long playerID_)
		{			
			HttpCommand httpCommand = new HttpCommand ();
			int commind = 130011;
			long playerID = playerID_;

			WelrotroByte welrotroByte= CreateByte(commind,playerID);	
		
			httpCommand.LoginGame (calBack_, welrotroByte, commind);
		}

		/*   邀请好友成功
		*/
		public void InviteFriendSucess(CommandDelegate calBack_,long playerID_,int invitePlayerID_)
		{			
			HttpCommand httpCommand = new HttpCommand ();
			int commind = 130012;
			long playerID = playerID_;
			int invitePlayerID = invitePlayerID_;
			
			// The only field after the prefix is the invited player's id.
			WelrotroByte welrotroByte= CreateByte(commind,playerID);
			welrotroByte.WriteInt(invitePlayerID);
			
			httpCommand.LoginGame (calBack_, welrotroByte, commind);
		}

		/*   获取请求添加好友列表
		*/
		public void GetAddFriend(CommandDelegate calBack_,long playerID_)
		{			
			HttpCommand httpCommand = new HttpCommand ();
			int commind = 130013;
			long playerID = playerID_;
			
			WelrotroByte welrotroByte= CreateByte(commind,playerID);	
			
			httpCommand.LoginGame (calBack_, welrotroByte, commind);
		}
		
		/*   处理请求添加好友
		*/
		public void AddFriendProcessing(CommandDelegate calBack_,long playerID_,string messageCode_, int processingType_)
		{			
			HttpCommand httpCommand = new HttpCommand ();
			int commind = 130014;
			long playerID = playerID_;
			string messageCode = messageCode_;
			int processingType = processingType_;
			// After the prefix, the payload is the message code followed by the processing type.
			WelrotroByte welrotroByte= CreateByte(commind,playerID);
			welrotroByte.WriteString(messageCode);
			welrotroByte.WriteInt(processingType);
			
			httpCommand.LoginGame (calBack_, welrotroByte, commind);
		}



		/*  获取后院数据
		*/
		public void GetGardenData(CommandDelegate calBack_,long playerID_)
		{			
			HttpCommand httpCommand = new HttpCommand ();
			int commind = 110001;
			long playerID = playerID_;
			
			// Nothing follows the standard prefix; the player id alone selects whose garden data
			// comes back.
			WelrotroByte welrotroByte= CreateByte(commind,playerID);		
			httpCommand.LoginGame (calBack_, welrotroByte, commind);
		}

		//获取好友后背数据
		public void GetFriendGardenData (CommandDelegate calBack_, long playerID_, int firendID )
		{
			HttpCommand httpCommand = new HttpCommand ();
			int commind = 110002;
			long playerID = playerID_;
			
			// The friend's id follows the prefix and selects which garden to read.
			WelrotroByte welrotroByte= CreateByte(commind,playerID);				
			welrotroByte.WriteInt(firendID);

			httpCommand.LoginGame (calBack_, welrotroByte, commind);

		}
	


		/*   收一个果实
		*/
		public void ReapOnePlantFruit(CommandDelegate calBack_,long playerID_ , int plantID)
		{			
			HttpCommand httpCommand = new HttpCommand ();
			int commind = 110003;
			long playerID = playerID_;
			
			WelrotroByte welrotroByte= CreateByte(commind,playerID);	
			// The plant id follows the prefix and names the single plant to reap.
			welrotroByte.WriteInt(plantID);
			
			httpCommand.LoginGame (calBack_, welrotroByte, commind);
		}

		/*   收一个后院的果实
		*/
		public void ReapPlantsFruit(CommandDelegate calBack_,long playerID_)
		{			
			HttpCommand httpCommand = new HttpCommand ();
			int commind = 110004;
			long playerID = playerID_;
			
			WelrotroByte welrotroByte= CreateByte(commind,playerID);	
			
			httpCommand.LoginGame (calBack_, welrotroByte, commind);
		}


		/*   收割好友的果实
		*/
		public void ReapFriendPlantsFruit(CommandDelegate calBack_,long playerID_,int firendID)
		{			
			HttpCommand httpCommand = new HttpCommand ();
			int commind = 110005;
			long playerID = playerID_;
	
			WelrotroByte welrotroByte= CreateByte(commind,playerID);	
			// The friend's id follows the prefix and selects whose garden to reap.
			welrotroByte.WriteInt(firendID);

			httpCommand.LoginGame (calBack_, welrotroByte, commind);
		}

		/*   获取好友排行榜
		*/
		public void GetFriendGardenListData(CommandDelegate calBack_,long playerID_)
		{					
		
			HttpCommand httpCommand = new HttpCommand ();
			int commind = 110006;
			long playerID = playerID_;

			WelrotroByte welrotroByte= CreateByte(commind,playerID);	
			
			httpCommand.LoginGame (calBack_, welrotroByte, commind);
		}

		/*   购买花盆
		*/
		public void BuyGardenPot(CommandDelegate calBack_,long playerID_,int plantID)
		{			
			HttpCommand httpCommand = new HttpCommand ();
			int commind = 110007;
			long playerID = playerID_;
			
			WelrotroByte welrotroByte= CreateByte(commind,playerID);	
			// The plant id follows the prefix and names which pot to buy.
			welrotroByte.WriteInt(plantID);			
			httpCommand.LoginGame (calBack_, welrotroByte, commind);
		}

		/*   种一个植物
		*/
		public void PlantOnePlantOnPot(CommandDelegate calBack_,long playerID_ ,int plantID)
		{			
			HttpCommand httpCommand = new HttpCommand ();
			int commind = 110008;
			long playerID = playerID_;
			
			WelrotroByte welrotroByte= CreateByte(commind,playerID);	
			// The plant id follows the prefix and names what to plant.
			welrotroByte.WriteInt(plantID);
			httpCommand.LoginGame (calBack_, welrotroByte, commind);
		}




		/*   获取限时奖励数据
		*/
		public void LimitedTimeReward(CommandDelegate calBack_,long playerID_)
		{			
			HttpCommand httpCommand = new HttpCommand ();
			int commind = 140001;
			long playerID=playerID_;
			
			// Passes 256, which is the same as CreateByte's default extra capacity.
			WelrotroByte welrotroByte= CreateByte(commind,playerID,256);	
			httpCommand.LoginGame (calBack_, welrotroByte, commind);
		}


		/*   获取宠物BUFF
		*/
		public void PlayerPetBuff(CommandDelegate calBack_,long playerID_)
		{			
			HttpCommand httpCommand = new HttpCommand ();
			int commind = 140002;
			long playerID=playerID_;
			
			WelrotroByte welrotroByte= CreateByte(commind,playerID,256);	
			httpCommand.LoginGame (calBack_, welrotroByte, commind);
		}





		/// <summary>
		/// Standard request start: int command id, long player id, then the current encoded action
		/// queue. Capacity is the queue's length plus lenghtADd; for example, a 40-byte queue with
		/// the default gives a 296-byte buffer for the caller's fields that follow. Reading the
		/// queue here does not clear it.
		/// </summary>
		public static WelrotroByte CreateByte(int commondID,long playerID ,int lenghtADd=256)
		{

			WelrotroByte playerGameActionByte=PlayerGameActionInfo.GetInstance().GetPlayerGameActionInfoData();
			int byteLenght = playerGameActionByte.GetBytes().Length+lenghtADd;
			WelrotroByte welrotroByte = new WelrotroByte (byteLenght);
			welrotroByte.WriteInt (commondID);
			welrotroByte.WriteLong (playerID);
			welrotroByte.WriteBytes(playerGameActionByte.GetBytes());

			return welrotroByte;

		}

		
	}
}
