/*
 * Carries the rewards and progress reported at the end of a level and serializes them in two
 * forms.
 */
using UnityEngine;
using WelroTro;
using WelroTro.HttpCommand;
using WelroTro.HttpCommand.Data;
using WelroTro.Data;
using WelroTro.Data.PlayerData;
namespace WelroTro.HttpCommand.Data
{
	public class HttpLevelOverReward
	{
		public int addGerms;		//新获取的病菌
		public int addVirus ;		//新获取的病毒
		public int addKeyNum ;		//新获取的钥匙数量
		public int addDiamonds;	    //新获取的钻石
		public int maxLevel;        //闯关最大关卡数量
		public int allLevelNum;     //关卡总数
		public int playerRemainEnergy;	//玩家剩余活力点
   
        public int buffID = -1;          //限时奖励的关卡ID
	
		public WelrotroByte GetLevelOverRewardByte()
		{
			WelrotroByte b1 = new WelrotroByte(256);
			b1.WriteInt(addGerms);
			b1.WriteInt(addVirus);
			b1.WriteInt(addKeyNum);
			b1.WriteInt(addDiamonds);
			b1.WriteInt(maxLevel);
			b1.WriteInt(allLevelNum);
			b1.WriteInt(playerRemainEnergy);
            // buffID defaults to -1 and is written last, so the byte form holds eight ints.
            b1.WriteInt(buffID);
			return b1;
		}
		
		/// <summary>
		/// The string form has seven comma-separated values and leaves out buffID. For example, 5
		/// germs, 2 virus, 1 key, 0 diamonds, max level 12 of 40 and 30 energy give
		/// 5,2,1,0,12,40,30.
		/// </summary>
		public string GetLevelOverString()
		{
			string temp_ = string.Empty + addGerms + "," + addVirus + "," + addKeyNum + "," + addDiamonds + "," + maxLevel + ","+ allLevelNum + "," + playerRemainEnergy;
			return temp_;
		}
	}
}
