/*
 * Keeps a queue of game actions (level results, lucky draws, pet upgrades, sign-ins) that is saved
 * to WelrotroSave under "PLAYER_ACTION_INFO" on every add and loaded when the singleton is first
 * built. Each action is a command id plus a comma-separated data string, stored as "id^data"
 * records joined by "#". GetPlayerGameActionInfoData turns the queue into binary: a count followed
 * by each record's encoding. DeleteAllAction empties both memory and storage.
 */
using UnityEngine;
using System.Collections;
using System;
using WelroTro.HttpCommand.Data;


namespace WelroTro.HttpCommand
{

	public class PlayerGameActionInfo
	{

		public ArrayList actionList;
		public enum PLAYER_ACTION_INFO 
		{	
			LEVELOVER,
			PETUPLEVEL ,
			LUCKYDROW,

		}


		
		public PlayerGameActionInfo ()
		{
			this.actionList=null;
			this.InitActionInfo ();
		}
		
		/// <summary>
		/// Created lazily, so the saved queue is read on the first GetInstance call.
		/// </summary>
		private static PlayerGameActionInfo  _instance =null ;
		public static PlayerGameActionInfo GetInstance()
		{
			if (_instance == null)
			{				
				_instance =new PlayerGameActionInfo ();			
			}
			return _instance;
		}


	 
		/*  更新关卡结束数据
		*/
		public void CreateLevelOverAction(long playerID_,int levelID_,HttpLevelOverReward httpLevelOverReward)
		{

			PlayerGameActionOnes playerGameActionOnes=new PlayerGameActionOnes();
			playerGameActionOnes.commondID=120001;
			// The data becomes "player,level,<reward string>". Every piece is read back later with
			// int.Parse, so the reward string must hold only comma-separated integers and the
			// player id must fit in an int.
			playerGameActionOnes.saveData=string.Empty+playerID_+","+levelID_+','+httpLevelOverReward.GetLevelOverString();		
			this.AddActionList(playerGameActionOnes);
		}  

		private byte[] GetLevelOverByte(PlayerGameActionOnes playerGameActionOnes)
		{

			WelrotroByte welrotroByte = new WelrotroByte (256);
			welrotroByte.WriteInt(playerGameActionOnes.commondID);
			// Every comma piece is written as an int; a piece that is not an integer, or is out of
			// int range, makes int.Parse throw.
			string[] dataStr=playerGameActionOnes.saveData.Split(',');		
			for(int i = 0; i < dataStr.Length;i++)
			{
				welrotroByte.WriteInt(int.Parse(dataStr[i]));			
			}

			return welrotroByte.GetBytes();

		}







		/*  更新抽奖结束数据
		*/
		public void CreateLuckyDataOverAction(int playerID_)
		{		
			if(HttpLuckyDrawReward.GetInstance().luckyDrawList==null||HttpLuckyDrawReward.GetInstance().luckyDrawList.Count<=0)
			{return;}

			PlayerGameActionOnes playerGameActionOnes=new PlayerGameActionOnes();
			playerGameActionOnes.commondID=120002;
			playerGameActionOnes.saveData=string.Empty+playerID_+","+HttpLuckyDrawReward.GetInstance().GetLuckyDrawRewardStr();		
			// The draw list is cleared after its string is captured, so the same draws are not
			// queued twice.
			HttpLuckyDrawReward.GetInstance().DeleAllLuckuDrawReward();
			this.AddActionList(playerGameActionOnes);
		}

		private byte[] GetLuckyDataOverByte(PlayerGameActionOnes playerGameActionOnes)
		{
			WelrotroByte welrotroByte = new WelrotroByte (1280);
			welrotroByte.WriteInt(playerGameActionOnes.commondID);
			string[] dataStr=playerGameActionOnes.saveData.Split(',');		
			for(int i = 0; i < dataStr.Length;i++)
			{
				welrotroByte.WriteInt(int.Parse(dataStr[i]));			
			}
			
			return welrotroByte.GetBytes();
		}






		/*  更新宠物升级数据
		*/
			public void CreatePetUpLevel(int playerID_,int petID_ ,int petLevel_)
			{	
			
			
			
			PlayerGameActionOnes playerGameActionOnes=new PlayerGameActionOnes();
			playerGameActionOnes.commondID=120003;
			playerGameActionOnes.saveData=string.Empty+playerID_+","+petID_+"," +petLevel_;		
			
			AddActionList(playerGameActionOnes);
			
			
			}


		private byte[] GetPetUpLevelByte(PlayerGameActionOnes playerGameActionOnes)
		{
			
			WelrotroByte welrotroByte = new WelrotroByte (256);
			welrotroByte.WriteInt(playerGameActionOnes.commondID);
					
			// For example, the data "1001,5,3" encodes as the ints 120003, 1001, 5, 3.
			string[] dataStr=playerGameActionOnes.saveData.Split(',');		
			for(int i = 0; i < dataStr.Length;i++)
			{
				welrotroByte.WriteInt(int.Parse(dataStr[i]));			
			}
			return welrotroByte.GetBytes();

		}



		/*  领取签到信息
		*/
			public void CreatSignBoardAction(HttpSignBoardData httpSignBoardData)
		 {	
		
		
		
		   PlayerGameActionOnes playerGameActionOnes=new PlayerGameActionOnes();
		   playerGameActionOnes.commondID=120004;
		   playerGameActionOnes.saveData=string.Empty+httpSignBoardData.GetSignBoardStr();		
		
		   this.AddActionList(playerGameActionOnes);
		 
		}

		private byte[] GetSignBoardByte(PlayerGameActionOnes playerGameActionOnes)
		{
			
				WelrotroByte welrotroByte = new WelrotroByte (256);
				welrotroByte.WriteInt(playerGameActionOnes.commondID);
				
				// Sign-in data has no leading player id and follows a fixed layout of int, int,
				// string, int, int; fewer than five pieces throws an IndexOutOfRangeException.
				string[] dataStr=playerGameActionOnes.saveData.Split(',');		
				welrotroByte.WriteInt(int.Parse(dataStr[0]));
				welrotroByte.WriteInt(int.Parse(dataStr[1]));
				welrotroByte.WriteString(dataStr[2]);
				welrotroByte.WriteInt(int.Parse(dataStr[3]));
				welrotroByte.WriteInt(int.Parse(dataStr[4]));	

				return welrotroByte.GetBytes();		
			

		}



		public WelrotroByte GetPlayerGameActionInfoData()
		{
			WelrotroByte welrotroByte = new WelrotroByte (1024);
			// A queue that is empty or was never loaded encodes as a single 0 count.
			if(this.actionList==null||this.actionList.Count<=0)
			{
				welrotroByte.WriteInt(0);
				return welrotroByte;
			}
			welrotroByte.WriteInt(this.actionList.Count);

			for(int i = 0; i < this.actionList.Count;i++)
			{
				PlayerGameActionOnes one=(PlayerGameActionOnes)this.actionList[i];
				// Only these four command ids have an encoder; records are appended after the
				// count in queue order.
				if(one.commondID==120001)
				{
					welrotroByte.WriteBytes(this.GetLevelOverByte(one));
			
				}

				if(one.commondID==120002)
				{					
					welrotroByte.WriteBytes(this.GetLuckyDataOverByte(one));	
				}							
				if(one.commondID==120003)
				{					
					welrotroByte.WriteBytes(this.GetPetUpLevelByte(one));	
				}							
				if(one.commondID==120004)
				{					
					welrotroByte.WriteBytes(this.GetSignBoardByte(one));	
				}							

			}

			return welrotroByte;
		}

		
		public void AddActionList(PlayerGameActionOnes playerGameActionOnes)
		{

			if(this.actionList==null)
			{
				this.actionList=new ArrayList();
			}
			this.actionList.Add(playerGameActionOnes);
			// The whole queue is rewritten on each add, so storage matches memory afterwards.
			this.SaveActionList();
		}

		public void SaveActionList()
		{
			PlayerGameActionOnes player;
			string saveStr=string.Empty;
			for(int i = 0; i < this.actionList.Count;i++)
			{
				player=(PlayerGameActionOnes)this.actionList[i];
				// No "#" follows the last record, so splitting on "#" gives one piece per action.
				if(i==this.actionList.Count-1)
				{
					saveStr+=player.GetActionOnesString();	
				}else{
					saveStr+=player.GetActionOnesString()+"#";	
				}		
				

			}

			WelrotroSave.SetString ("PLAYER_ACTION_INFO", saveStr, true);
			
		}

		//发送成功后
		public void DeleteAllAction()
		{
				this.actionList=null;
				WelrotroSave.SetString ("PLAYER_ACTION_INFO", string.Empty, true);

		}


		public void InitActionInfo()
		{
			string saveStr=WelrotroSave.GetString ("PLAYER_ACTION_INFO");
			// When nothing is saved, actionList stays null, which GetPlayerGameActionInfoData
			// treats as an empty queue.
			if(saveStr==string.Empty)
			{
				return;
			}
			this.actionList=new ArrayList();

			string[] actionStr=saveStr.Split('#');
			for(int i=0;i<actionStr.Length;i++)
			{
				// Data strings must not contain "#" or "^", because those characters split records
				// and fields here.
				string[] str=actionStr[i].Split('^');				
				PlayerGameActionOnes one=new PlayerGameActionOnes();
				one.commondID=int.Parse(str[0]);
				one.saveData=str[1];
				this.actionList.Add(one);
			}
		}

		
	}




	/// <summary>
	/// One queued action: its command id and its comma-separated data.
	/// </summary>
	public class PlayerGameActionOnes
	{
		public int commondID;
		public string saveData;
		public PlayerGameActionOnes()
		{}
		
		public string GetActionOnesString()
		{
			// For example, 120003 with "1001,5,3" gives "120003^1001,5,3".
			return commondID+"^"+saveData;
		}

		
	}






}
