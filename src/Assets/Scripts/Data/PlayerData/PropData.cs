/*
 * Defines the static prop table. PropData describes one item row, and PropID names the numeric ID
 * ranges other code routes on. PropDataList loads every row once from a semicolon-separated CSV
 * into a singleton list. When a row's skill is one of three bomb kinds, loading also builds a
 * BlockSpecial grid from the skill value. Copy returns a new PropData whose BlockSpecial comes
 * from BlockSpecial.Copy, so fields set on the returned object do not change the table row.
 */
using System.Collections;
using UnityEngine;

namespace WelroTro.Data.PlayerData
{
    public class PropData
    {
        public int Item_ID;           // 物品ID
        public string Item_Name;       // 物品名称
        public string Item_Description;// 物品说明
        public int Item_Cost_Diamond;    // 价格
        public int Item_Skill_ID;     // 技能ID
        public int Item_Skill_Value;  // 效果：消除值
        public int Item_Unlock_Level;//物品奖励条件（等级）
        public int Item_Unlock_Diamond;//物品奖励条件（钻石）
        public string Item_IconFileName;//物品的图片名

        /// <summary>
        /// Built during loading from Item_Skill_ID and Item_Skill_Value; it stays null for skills
        /// that are not one of the three bomb kinds.
        /// </summary>
        public BlockSpecial Item_Skill_SpecialData; // 意义是一样的，防止Skill_Value从client端改动

        /// <summary>
        /// PlayerInfo.AddInfoDataByPropID branches on these values and ranges, using ID_RolePropMax
        /// as an exclusive upper bound for character IDs.
        /// </summary>
        public enum PropID
        {
            ID_None = 0,  //无（会展示为黑色帽子的主角）

            ID_BattleProp1 = 1,  //增加时间
            ID_BattleProp2 = 2, //颜色炸弹道具
            ID_BattleProp3 = 3,  //3X3炸弹
            ID_BattleProp4 = 4,  //5X5炸弹
            ID_BattleProp5 = 5,  //移除道具
            ID_BattleProp6 = 6, //横行直列的十字炸弹
            ID_BattlePropMax = 10,  

            ID_otherPropGold = 11,    //金币
            ID_otherPropDiamond = 12, //钻石
            ID_otherPropRemainEnergy = 13, //直接剩余能量
            ID_otherPropHoodle = 14, //普通豆子
            ID_otherPropGoldHoodle = 15, //金色豆子

            ID_AddEnery1=16,   //添加电池
            ID_AddEnery2=17,   //超级充电
            ID_AddEnery3=18,   //神秘充电

            ID_Hospitalityvolume=19,   //好客者

            ID_CopyBattleVolume = 20,    //副本战斗卷

            ID_RolePropYingtaoziStone = 21, //樱桃姐皮肤
            ID_RolePropXiaoyuStone = 22, //小雨皮肤
            ID_RolePropWanweimonanStone = 23, //莞尔帽娘
            ID_RolePropBinqixianxiaoStone = 24, //冰淇齐仙肖
            ID_RolePropYekouxiaoziStone = 25, //野口小子机
            ID_RolePropHualunheyanStone = 26, //花轮和艷
            ID_RolePropFutiantailangStone = 27, //芙田态浪
            ID_RolePropshuizejunnanStone = 28, //水泽郡楠
            ID_RolePropdongtianmeilingStone = 29, //东田俚铃
            ID_RolePropshishanheziStone = 30, //狮杉瓤子
            ID_RolePropshankouxiaotaiStone = 31, //山口小太
            ID_RolePropchengqijiziStone = 32, //撑骑己子
            ID_RolePropxiaoshantaiStone = 33, //晓杉态

            ID_otherPropMax = 99,

            ID_RolePropYingtaozi = 100,//角色道具
                                       //小雨
            ID_RolePropXiaoyu = 101,
            ID_RolePropWanweimonan = 102,
                                       //冰淇齐
            ID_RolePropBinqixianxiao = 103,
                                       //野口小子
            ID_RolePropYekouxiaozi = 104,
                                       //花轮和
            ID_RolePropHualunheyan = 105,
                                       //富田志
            ID_RolePropFutiantailang = 106,
                                       //水泽田南
            ID_RolePropshuizejunnan = 107,
                                       //东田俚铃
            ID_RolePropdongtianmeiling = 108,
                                        //狮杉和
            ID_RolePropshishanhezi = 109,
                                       //山口小胎
            ID_RolePropshankouxiaotai = 110,
                                       //撑起子
            ID_RolePropchengqijizi = 111,
                                      //小杉态
            ID_RolePropxiaoshantai = 112,

            ID_RolePropMax = 113
        };

        // 复制出当前实体
        public static PropData Copy(PropData baseData)
        {
            // A null input returns null.
            if (baseData == null) { return baseData; }

            PropData ret = new PropData();
            ret.Item_ID = baseData.Item_ID;
            ret.Item_Name = baseData.Item_Name;
            ret.Item_Description = baseData.Item_Description;
            ret.Item_Cost_Diamond = baseData.Item_Cost_Diamond;
            ret.Item_Skill_ID = baseData.Item_Skill_ID;
            ret.Item_Skill_Value = baseData.Item_Skill_Value;
            ret.Item_Unlock_Level = baseData.Item_Unlock_Level;
            ret.Item_Unlock_Diamond = baseData.Item_Unlock_Diamond;
            ret.Item_IconFileName = baseData.Item_IconFileName;
            ret.Item_Skill_SpecialData = BlockSpecial.Copy(baseData.Item_Skill_SpecialData);
            return ret;
        }
    }

    public class PropDataList
    {
        public ArrayList Proplist;            //存储所有商店物品数据
        /// <summary>
        /// Read through TextFileReader from the common/ folder.
        /// </summary>
        private string CSVName = "Item_Data.csv";//商店物品数据表名

        /// <summary>
        /// Construction loads the table at once, so GetInstance returns a filled list unless the
        /// file was empty.
        /// </summary>
        public PropDataList() { InitLocalData(); }
        private static PropDataList _instace = null;

        /// <summary>
        /// 取得PropDataList的实例
        /// </summary>
        public static PropDataList GetInstance()
        {
            if (_instace == null)
            {
                _instace = new PropDataList();
            }
            return _instace;
        }

        //CSV获取数据
        public void InitLocalData() { InitData(TextFileReader.ReadFile(CSVName, "common/")); }

        //数据整理
        public void InitData(string data)
        {
            // On empty data the method returns before Proplist is created, so Proplist stays null.
            if (data.Equals(string.Empty))
            {
                WelrotroLog.Debug("PropDataList InitData : Data initialization failed!");
                return;
            }
            // A new list replaces any earlier one, so calling InitData again reloads instead of
            // appending.
            Proplist = new ArrayList();
            data = data.Replace("\r\n", "\r");
            data = data.Replace("\n", "\r");
            string[] parm = data.Split('\r');
            // Parsing starts at index 2, so the first two lines are treated as headers; empty
            // lines after them are skipped.
            for (int i = 2; i < parm.Length; i++)
            {
                if (parm[i] == string.Empty)
                {
                    continue;
                }
                PropData playerStoreData = new PropData();
                //依次载入数值，顺序参见CSV表格
                string[] paramOneline = parm[i].Split(';');
                // Columns in order: ID, name, description, icon, cost, skill ID, skill value,
                // unlock level, unlock diamond. A short row or a non-number in a numeric column
                // throws and stops the load partway.
                playerStoreData.Item_ID = int.Parse(paramOneline[0]);
                playerStoreData.Item_Name = paramOneline[1];
                playerStoreData.Item_Description = paramOneline[2];
                playerStoreData.Item_IconFileName = paramOneline[3];
                playerStoreData.Item_Cost_Diamond = int.Parse(paramOneline[4]);
                playerStoreData.Item_Skill_ID = int.Parse(paramOneline[5]);
                playerStoreData.Item_Skill_Value = int.Parse(paramOneline[6]);
                playerStoreData.Item_Unlock_Level = int.Parse(paramOneline[7]);
                playerStoreData.Item_Unlock_Diamond = int.Parse(paramOneline[8]);
                
                BlockSpecial special = null;
                // For the three bomb skills the grid is square with side Item_Skill_Value.
                // ITEM_SKILL_BOMB_ALL widens it by 2 and sets hasVertex false, so a value of 3
                // gives 5x5.
                if (playerStoreData.Item_Skill_ID == LinesDefine.ITEM_SKILL_BOMB_ALL || playerStoreData.Item_Skill_ID == LinesDefine.ITEM_SKILL_BOMB_PLUS ||
                    playerStoreData.Item_Skill_ID == LinesDefine.ITEM_SKILL_BOMB_X)
                {
                    special = new BlockSpecial(BlockSpecial.BlockSpecialCategory.BlockSpecialBombGrid);
                    special.Grid_rows = playerStoreData.Item_Skill_Value;
                    special.Grid_columns = playerStoreData.Item_Skill_Value;
                    special.isColorBomb = false;

                    if (playerStoreData.Item_Skill_ID == LinesDefine.ITEM_SKILL_BOMB_ALL)
                    {
                        special.Grid_rows = playerStoreData.Item_Skill_Value + 2;
                        special.Grid_columns = playerStoreData.Item_Skill_Value + 2;
                        special.hasVertex = false;
                    }
                }
                playerStoreData.Item_Skill_SpecialData = special;
                this.Proplist.Add(playerStoreData);

            }
            
        }

        /// <summary>
        /// 从玩家商店数据表中搜索与该道具ID相对应的数据
        /// </summary>
        /// <returns>与该道具ID相对应的数据</returns>
        public PropData GetPropdata(int itemID)
        {
            // Linear search that returns the first row with the ID, or null.
            for (int i = 0; i < Proplist.Count; i++)
            {
                PropData p = (PropData)Proplist[i];

                if (p.Item_ID == itemID)
                {
                    return p;
                }
            }
            return null;
        }
    }
}
