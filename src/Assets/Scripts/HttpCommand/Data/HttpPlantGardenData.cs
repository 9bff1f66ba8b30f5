/*
 * Parses garden payloads for the player and for a visited friend, records any reward that came
 * with them, and notifies a callback for each kind. The player's garden goes to
 * PlayerPlantDataManager, replacing its previous gardenData. A friend's garden is kept here in
 * friendGardenData along with the friend's ID. Both kinds share the reward fields, and
 * friednGardenReward tells which kind filled them last. Neither callback is cleared after it runs.
 */
using UnityEngine;
using WelroTro;
using WelroTro.Data;
using WelroTro.Data.PlayerData;

namespace WelroTro.HttpCommand.Data
{
    public class HttpPlantGardenData
    {
        private static HttpPlantGardenData _instance = new HttpPlantGardenData();
        public static HttpPlantGardenData GetInstance()
        {
            return _instance;
        }

        //玩家花园数据回调
        public DataComeDel playerGardenDataCome;
        //朋友花园数据回调
        public DataComeDel friendGardenDataCome;

        public PlayerGardenData friendGardenData = null; //朋友花园的数据

        public int friendGardenID = -1;

        public bool hasReward = false;   	//是否有奖励         

        public int rewardGerm;                	//奖励的病菌数量         
        public int rewardVirus;               //奖励的病毒数量 
        public int rewardDiamond;             //奖励的钻石数量
        public int rewardKey;                 //奖励的钥匙数量	
        public bool friednGardenReward; 	//朋友花园是否有奖励

        public delegate void DataComeDel(bool success);

        /// <summary>
        /// 初始化玩家自己的花园数据
        /// </summary>
        /// <param name="welrotroByte"></param>
        /// <param name="hasReward">有奖励的话 添加一些额外的记录</param>
        public void InitPlayerGardenData(WelrotroByte welrotroByte, bool hasReward = false)
        {
            PlayerPlantDataManager.GetInstance().gardenData = new PlayerGardenData();
            // InitGardenData reads from the same reader, so the four reward ints are read only
            // after the garden data and only when it reports success.
            if (PlayerPlantDataManager.GetInstance().gardenData.InitGardenData(welrotroByte))
            {
                if (hasReward)
                {
                    //拿到奖励的数据	
                    this.hasReward = true;

                    // This class only ever sets hasReward to true; a parse without a reward leaves
                    // the earlier reward values in place.
                    this.friednGardenReward = false;

                    this.rewardGerm = welrotroByte.ReadInt();
                    this.rewardVirus = welrotroByte.ReadInt();
                    this.rewardDiamond = welrotroByte.ReadInt();
                    this.rewardKey = welrotroByte.ReadInt();
                }
                InitPlayerOver(true);
            }
            else
            {
                // A failed parse still reports true to the callback and then shows the no-garden
                // prompt.
                InitPlayerOver(true);
                SystemPopUpBox.GetInstance().ShowPromptInfo("没有花园数据", "PlayerInfoUICanvas");
            }
        }

        /// <summary>
        /// 初始化朋友花园数据
        /// </summary>
        /// <param name="welrotroByte"></param>
        /// <param name="hasReward">有奖励的话 添加一些额外的记录</param>
        public void InitFriendGardenData(WelrotroByte welrotroByte, bool hasReward = false)
        {
            // friendGardenData is replaced before anything is read, so the previous friend's data
            // is gone even if parsing fails.
            friendGardenData = new PlayerGardenData();

            //访问花园的玩家ID
            this.friendGardenID = welrotroByte.ReadInt();

            // The friend payload starts with the visited player's ID, then the garden data, then
            // the optional reward ints.
            if (friendGardenData.InitGardenData(welrotroByte))
            {
                //判断是否有奖励
                if (hasReward)
                {
                    //拿到奖励的数据	
                    this.hasReward = true;

                    this.friednGardenReward = true;

                    this.rewardGerm = welrotroByte.ReadInt();
                    this.rewardVirus = welrotroByte.ReadInt();
                    this.rewardDiamond = welrotroByte.ReadInt();
                    this.rewardKey = welrotroByte.ReadInt();
                }
                InitFriendOver(true);
            }
            else
            {
                InitFriendOver(true);
                SystemPopUpBox.GetInstance().ShowPromptInfo("没有花园数据", "PlayerInfoUICanvas");
            }
        }
  
        public void InitPlayerOver(bool success)
        {
            if (this.playerGardenDataCome != null)
            {
                this.playerGardenDataCome(success);
            }
        }
  
        public void InitFriendOver(bool success)
        {
            if (this.friendGardenDataCome != null)
            {
                this.friendGardenDataCome(success);
            }
        }
    }
}
