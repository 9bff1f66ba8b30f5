/*
 * Loads the rows of Box_Reward.csv into a singleton list of LuckDrawData and finds rows by item
 * ID. RewardData is a separate holder for an item ID, counts and a list of rewards.
 */
using System.Collections;
using UnityEngine;

namespace WelroTro.Data.PlayerData
{
    /// <summary>
    /// One table row; the fields are filled in the column order read by InitData.
    /// </summary>
    public class LuckDrawData
    {
        public int itemsID;      //物品ID
        public int UnlockLevel;  //物品解锁条件（解锁等级）（连接）（最低：0）
        public int InvalidLevel;//该物品失效等级，当玩家超过时就失效（连接）（最高：99）
        public string Remind;     //提示文本
        public string itemsType;//奖品类型（物品类型）
        public int TypeFigure; //奖品类型根据的数值（出现个数）
        public int Limit;   //抽取上限
        public int Possible;//出现概率
        public int Ensure_LevelMin; //保底最低出现关卡（最低：0）（重要）
        public int Ensure_LevelMax; //保底最高出现关卡（最高：99）（重要）
      
    }

    public class LuckDrawDataList
    {
        public ArrayList LuckDrawList;//抽奖数据列表
        private string CSVName = "Box_Reward.csv"; //文件名

        /// <summary>
        /// Read through WelrotroCSVFile and parsed as soon as the object is constructed.
        /// </summary>
        public LuckDrawDataList() { InitData(WelrotroCSVFile.GetInstance().LoadFile(CSVName)); }
        private static LuckDrawDataList _instance = null;

        /// <summary>
        /// 取得LuckDrawDataList的实例
        /// </summary>
        public static LuckDrawDataList GetInstance()
        {
            if (_instance == null)
            {
                _instance = new LuckDrawDataList();
            }
            return _instance;
        }

        public void InitData(string data)
        {
            // Empty data logs and returns before LuckDrawList is created, leaving it null.
            if (data.Equals(string.Empty))
            {
                WelrotroLog.Debug("PlayerLuckDrawDataList InitData : Data initialization failed!");
                return;
            }
            LuckDrawList = new ArrayList();
            data = data.Replace("\r\n", "\r");
            data = data.Replace("\n", "\r");
            string[] parm = data.Split('\r');
            // Only the first line is skipped as a header here, unlike the two skipped by
            // PropDataList; whitespace-only lines are skipped as well.
            for (int i = 1; i < parm.Length; i++)
            {
                if (string.IsNullOrEmpty(parm[i].Trim())) continue;
                LuckDrawData playerLuckDrawData = new LuckDrawData();
                //依次载入数值，顺序参见CSV表格
                string[] paramOneline = parm[i].Split(';');
                // Each row needs ten semicolon-separated columns in field order. A short row or a
                // non-number in a numeric column throws and stops the load.
                playerLuckDrawData.itemsID = int.Parse(paramOneline[0]);
                playerLuckDrawData.UnlockLevel = int.Parse(paramOneline[1]);
                playerLuckDrawData.InvalidLevel = int.Parse(paramOneline[2]);
                playerLuckDrawData.Remind = paramOneline[3];
                playerLuckDrawData.itemsType = paramOneline[4];
                playerLuckDrawData.TypeFigure = int.Parse(paramOneline[5]);
                playerLuckDrawData.Limit = int.Parse(paramOneline[6]);
                playerLuckDrawData.Possible = int.Parse(paramOneline[7]);
                playerLuckDrawData.Ensure_LevelMin = int.Parse(paramOneline[8]);
                playerLuckDrawData.Ensure_LevelMax = int.Parse(paramOneline[9]);
                LuckDrawList.Add(playerLuckDrawData);
            }
            // Reached only when every row parsed without throwing.
            WelrotroLog.Debug("PlayerLuckDrawDataList InitData Sucess");
        }

        /// <summary>
        /// 搜索商品ID对应数据
        /// </summary>
        public LuckDrawData GetPlayerLuckDraw(int itemsID)
        {
            // Returns the first row whose itemsID matches, or null; a later row with the same ID
            // is never returned.
            for (int i = 0; i < LuckDrawList.Count; i++)
            {
                LuckDrawData p = (LuckDrawData)LuckDrawList[i];

                if (p.itemsID == itemsID)
                {
                    return p;
                }
            }
            return null;
        }

    }
    public class RewardData
    {
        public int itemID;
        public int num;
        public int appearNum;
        public ArrayList rewardList;

        /// <summary>
        /// rewardList starts empty rather than null.
        /// </summary>
        public RewardData()
        {
            rewardList = new ArrayList();
        }
    }
}
