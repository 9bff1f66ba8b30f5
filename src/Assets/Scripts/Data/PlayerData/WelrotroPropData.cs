/*
 * Tracks per-item player counts for props and saves them as one string under PROPS_DATA_SAVED.
 * PropCkDataList loads that string when the type is initialized. When nothing is saved, it builds
 * defaults from PropDataList, saves them and parses them back. Each setter changes one PropCkData
 * in memory, and SetData then rewrites the whole saved string. Lookups scan the list by ItemID;
 * GetPropCkdata and SetBuyNum add an entry for an unknown ID, while the other members return -1 or
 * do nothing.
 */
using System;
using System.Text;
using System.Collections;
using WelroTro.Data.PlayerData;


namespace WelroTro.Data.PlayerData
{
    /// <summary>
    /// Groups a PropData row with a count and its item and skill IDs.
    /// </summary>
    public class PropBattleData
    {
        public PropData ItemData;

        public int ItemNum;

        public int ItemID;

        public int Item_Skill_ID;
    }

    /// <summary>
    /// Per-item state. BuyNumber is raised by purchases and rewards and lowered by UseProp.
    /// UseNumber counts uses not yet synced. Chose and Open are 0/1 flags for selected and
    /// unlocked.
    /// </summary>
    public class PropCkData
    {
        public int ItemID;

        public int BuyNumber;

        public int UseNumber;

        public int Chose;

        public int Open;

        /// <summary>
        /// These two fields are neither read nor written by PropCkDataList and are not part of the
        /// saved string.
        /// </summary>
        public int Item_Need_Diamond;
        public int Item_Need_Level;
    }

    public class PropCkDataList
    {
        public System.Collections.ArrayList PropCkList;
        /// <summary>
        /// Used by SetData as its loop variable, so afterwards it holds the last entry written.
        /// </summary>
        public PropCkData CkData;

        private PropData propData;

        public PropCkDataList() { InitPlayerData(); }

        /// <summary>
        /// Created by the static initializer, so saved data is loaded when the type initializes,
        /// before GetInstance first returns.
        /// </summary>
        private static PropCkDataList _instance = new PropCkDataList();
        public static PropCkDataList GetInstance()
        {
            return _instance;
        }

        /// <summary>
        /// 数据结构：PropId,NumBuy,Numuse,Chose,close/open(0/1);
        /// </summary>
        void InitPlayerData()
        {
            // A null or empty save leads to InitPlayerDefaultData, which writes defaults and calls
            // this method again to parse them.
            string cashapperear = WelrotroSave.GetString("PROPS_DATA_SAVED");
            if (cashapperear == null || cashapperear.Equals(string.Empty))
            {
                InitPlayerDefaultData();
                return;
            }
            PropCkList = new System.Collections.ArrayList();
            // Entries are separated by ';' and each is "ID,buy,use,chose,open", for example
            // "1,3,0,1,1". Every entry needs five integers, and an empty piece makes int.Parse
            // throw.
            string[] cacheswithapperear = cashapperear.Split(';');
            for (int i = 0; i < cacheswithapperear.Length; i++)
            {
                string[] splitWithapperear = cacheswithapperear[i].Split(',');
                PropCkData ckData = new PropCkData();
                ckData.ItemID = int.Parse(splitWithapperear[0]);
                ckData.BuyNumber = int.Parse(splitWithapperear[1]);
                ckData.UseNumber = int.Parse(splitWithapperear[2]);
                ckData.Chose = int.Parse(splitWithapperear[3]);
                ckData.Open = int.Parse(splitWithapperear[4]);
                PropCkList.Add(ckData);
            }
        }
        /// <summary>
        /// 数据结构：PropId,关闭;
        /// </summary>
        void InitPlayerDefaultData()
        {
            string cashdefault = string.Empty;
            for (int i = 0; i < PropDataList.GetInstance().Proplist.Count; i++)
            {
                PropData prop = (PropData)PropDataList.GetInstance().Proplist[i];
                
                // The last entry gets no trailing ';'. Items with any unlock diamond cost or
                // unlock level start locked (open 0), and the rest start unlocked (open 1).
                if (i == PropDataList.GetInstance().Proplist.Count-1)
                {
                    if (prop.Item_Unlock_Diamond > 0 || prop.Item_Unlock_Level >0 )
                    {
                        cashdefault += string.Empty + prop.Item_ID + ",0,0,0,0";
                    }
                    else
                    {
                        cashdefault += string.Empty + prop.Item_ID + ",0,0,0,1";
                    }
                    
                }
                else
                {
                    if (prop.Item_Unlock_Diamond > 0 || prop.Item_Unlock_Level > 0)
                    {
                        cashdefault += string.Empty + prop.Item_ID + ",0,0,0,0;";
                    }
                    else
                    {
                        cashdefault += string.Empty + prop.Item_ID + ",0,0,0,1;";
                    }
                }                
            }
            // The defaults are saved first; InitPlayerData then runs again and builds the list by
            // parsing them from storage.
            WelrotroSave.SetString("PROPS_DATA_SAVED", cashdefault, true);
            InitPlayerData();
        }
        /// <summary>
        /// 读写数据：PropCkList
        /// </summary>
        public void SetData()
        {
            // Rebuilds the whole string from every entry in list order and overwrites the save. An
            // empty list saves an empty string, which the next load treats as no save and replaces
            // with defaults.
            string cash = string.Empty;
            for (int item = 0; item < PropCkList.Count; item++)
            {
                CkData = (PropCkData)PropCkList[item];
                if (item == PropCkList.Count - 1)
                {
                    cash += string.Empty + CkData.ItemID + "," + CkData.BuyNumber + "," + CkData.UseNumber + "," + CkData.Chose + "," + CkData.Open;
                }
                else
                {
                    cash += string.Empty + CkData.ItemID + "," + CkData.BuyNumber + "," + CkData.UseNumber + "," + CkData.Chose + "," + CkData.Open + ";";
                }
            }
            WelrotroSave.SetString("PROPS_DATA_SAVED", cash, true);
        }

        /// <summary>
        /// 同步成功后调用，如使用BoughtNumber同步给主机道具数量，在回调用时候重置一次 
        /// </summary>
        public void SynchronousSuccess()
        {
            // Zeroes both UseNumber and BuyNumber on every entry, then saves.
            for (int item = 0; item < PropCkList.Count; item++)
            {
                PropCkData ckData = (PropCkData)PropCkList[item];
                ckData.UseNumber = 0;
                ckData.BuyNumber = 0;
            }
            SetData();
        }
        /// <summary>
        /// 存储数据：BuyNumber，购买道具增加数量
        /// </summary>
        /// <param name="item_ID"></param>
        public void SetBuyNumber(int item_ID)
        {
            for (int i = 0; i < PropCkList.Count; i++)
            {
                PropCkData ckData = (PropCkData)PropCkList[i];
                if (item_ID == ckData.ItemID)
                {
                    ckData.BuyNumber++;
                    SetData();
                    return;
                }
            }
        }
        /// <summary>
        /// Adds num, which may be negative, to BuyNumber. An unknown ID first gets a new zeroed
        /// entry from GetPropCkdata, so the amount is recorded and saved in every case.
        /// </summary>
        public void SetBuyNum(int item_ID,int num)
        {
            PropCkData ckData = GetPropCkdata(item_ID);
            if (ckData != null)
            {
                ckData.BuyNumber = ckData.BuyNumber+num;
                SetData();
            }
            else
            {
                 ckData = new PropCkData();
                 ckData.ItemID = item_ID;
                 ckData.BuyNumber = num;
                 PropCkList.Add(ckData);
                 SetData();
            }
            
        }
        /// <summary>
        /// 查询数据：BuyNumber，查询购买道具增加数量
        /// </summary>
        /// <param name="item_ID"></param>
        public int GetBuyNumber(int item_ID)
        {
            for (int i = 0; i < PropCkList.Count; i++)
            {
                PropCkData ckData = (PropCkData)PropCkList[i];
                if (item_ID == ckData.ItemID)
                {
                    return ckData.BuyNumber;
                }
            }
            // -1 tells an unknown ID apart from a stored 0; GetChose and CloseOrOpen use the same
            // convention.
            return -1;
        }

        /// <summary>
        /// 存储数据:Chose,选中关卡道具UI变高亮,挑选物品增加该数据
        /// </summary>
        /// <param name="item_ID"></param>
        public void SetChose(int item_ID)
        {
            // Sets Chose to 1, and RemoveChose sets it back to 0; both ignore unknown IDs.
            for (int i = 0; i < PropCkList.Count; i++)
            {
                PropCkData ckData = (PropCkData)PropCkList[i];
                if (item_ID == ckData.ItemID)
                {
                    ckData.Chose = 1;
                    SetData();
                    return;
                }
            }
        }
        /// <summary>
        /// 查询是否选中数据：Chose,查询是否选中数据,选中物品返回为1,否则为0
        /// </summary>
        /// <param name="item_ID"></param>
        public int GetChose(int item_ID)
        {
            for (int i = 0; i < PropCkList.Count; i++)
            {
                PropCkData ckData = (PropCkData)PropCkList[i];
                if (item_ID == ckData.ItemID)
                {
                    return ckData.Chose;
                }
            }
            return -1;
        }
        /// <summary>
        /// 存储数据：Chose,取消选中关卡道具UI变灰，移除该数据
        /// </summary>
        /// <param name="item_ID"></param>
        public void RemoveChose(int item_ID)
        {
            for (int i = 0; i < PropCkList.Count; i++)
            {
                PropCkData ckData = (PropCkData)PropCkList[i];
                if (item_ID == ckData.ItemID)
                {
                    ckData.Chose = 0;
                    SetData();
                    return;
                }
            }
        }
        /// <summary>
        /// 存储数据：BuyNumber：道具UI数量减一，调用一次减一个数量,UseNumber用以同步服务器数量，
        /// </summary>
        /// <param name="item_ID">Item I.</param>
        public void UseProp(int item_ID, bool _isUseNumberPlus=true)
        {
            // BuyNumber is decremented with no lower bound. When _isUseNumberPlus is true, the use
            // is also counted in UseNumber for the next sync and reported to
            // SynchronousDataManager. When it is false, only BuyNumber changes.
            for (int i = 0; i < PropCkList.Count; i++)
            {
                PropCkData ckData = (PropCkData)PropCkList[i];
                if (item_ID == ckData.ItemID)
                {
                    ckData.BuyNumber--;
                    if (_isUseNumberPlus)
                    {
                        ckData.UseNumber++;
                    }               
                    SetData();
                    if (_isUseNumberPlus)
                    {
                        SynchronousDataManager.GetInstance().AddUseItemData(item_ID,1);
                    }
                    return;
                }
            }
        }
        /// <summary>
        /// 存储数据：open：道具解锁
        /// </summary>
        /// <param name="item_ID"></param>
        public void OpenProp(int item_ID)
        {
            // Open only moves from 0 to 1 here; no member of this class sets an existing entry
            // back to 0.
            for (int i = 0; i < PropCkList.Count; i++)
            {
                PropCkData ckData = (PropCkData)PropCkList[i];
                if (item_ID == ckData.ItemID)
                {
                    ckData.Open = 1;
                    SetData();
                    return;
                }
            }
        }
        /// <summary>
        /// 查询物品解锁:Open 若调用返回为0,物品关闭,返回为1,物品解锁
        /// </summary>
        /// <param name="item_ID"></param>
        public int CloseOrOpen(int item_ID)
        {
            for (int i = 0; i < PropCkList.Count; i++)
            {
                PropCkData ckData = (PropCkData)PropCkList[i];
                if (item_ID == ckData.ItemID)
                {
                    return ckData.Open;
                }
            }
            return -1;
        }

        /// <summary>
        /// Returns the matching entry, or appends a zeroed entry for the ID and returns that. The
        /// new entry is saved only when a later call runs SetData.
        /// </summary>
        public PropCkData GetPropCkdata(int itemID)
        {
            PropCkData ckData;
            for (int i = 0; i < PropCkList.Count; i++)
            {
                ckData = (PropCkData)PropCkList[i];
                if (ckData.ItemID == itemID)
                {
                    return ckData;
                }
            }
            ckData = new PropCkData();
            ckData.ItemID = itemID;
            ckData.BuyNumber = 0;
            ckData.UseNumber = 0;
            ckData.Chose = 0;
            ckData.Open = 0;
            PropCkList.Add(ckData);
            return ckData;
        }
    }
}
