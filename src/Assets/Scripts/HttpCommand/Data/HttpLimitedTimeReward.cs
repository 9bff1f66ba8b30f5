/*
 * Holds the single limited-time reward on a shared instance; InitLimitedTimeReward overwrites
 * every field from a new payload.
 */
using UnityEngine;
using WelroTro;
using WelroTro.Data;
using WelroTro.Data.PlayerData;

namespace WelroTro.HttpCommand.Data
{
	/// <summary>
    /// 限时奖励
    /// </summary>
    public class HttpLimitedTimeReward
    {		
		
		//关卡ID
		public int LevelID;
		//buff表ID
		public int BuffID;
		//奖励开启时间
		public string	RewardOpenTime;
		//奖励是否完成	0   没完成
		public int	CompleteTask;
		public string	RewardOverTime;//奖励截止时间
		public string	RewardNowTime;		//当前时间
		static HttpLimitedTimeReward _instance = new HttpLimitedTimeReward();
        public static HttpLimitedTimeReward GetInstance()
        {
            return _instance;
        }
		/// <summary>
		/// Reads in fixed order: int level ID, int buff ID, string open time, int completion flag,
		/// string end time, string current time. The times stay as raw strings; nothing here parses
		/// or compares them.
		/// </summary>
		public void InitLimitedTimeReward(byte[] bytes)
        {
            WelrotroByte welrotroByte = new WelrotroByte(bytes);

            //关卡ID
            LevelID = welrotroByte.ReadInt();

            //buff表ID
            BuffID = welrotroByte.ReadInt();

            //奖励开启时间
            RewardOpenTime = welrotroByte.ReadString();     

            //奖励是否完成	0   没完成
            CompleteTask = welrotroByte.ReadInt();  

            //奖励截止时间
            RewardOverTime = welrotroByte.ReadString();

            //当前时间
            RewardNowTime = welrotroByte.ReadString();
        }
    }
}
