/*
 * Loads the shop table from Shop_Data.csv into one shared list of ShopData entries, answers
 * lookups over it, and runs the purchase flow. GetInstance creates the single instance on first
 * use, and its constructor parses the file once. BuyCallBack routes a purchase by spend type:
 * diamond and gold entries are checked against the player's balance and confirmed by a server
 * request, while other entries go through native payment, possibly after a panel picks the
 * channel. Every confirmed purchase ends in BuyShopSuccess, which charges, grants props, updates
 * purchase limits and visibility flags, and raises successEventCallBack.
 */
using UnityEngine;
using System.Collections;
using WelroTro.Data.PlayerData;
using WelroTro.Data.Shop;
using WelroTro.HttpCommand;
using System.Collections.Generic;
namespace WelroTro.Data.Shop
{
    public class ShopDataList
    {
        public delegate void SuccessEventCallBack(ShopData data);       //定义一个购买回调事件
        /// <summary>
        /// Raised at the end of BuyShopSuccess, after currency, props and flags are updated, so
        /// listeners see the post-purchase state; ClearBuyDelegate removes every subscriber.
        /// </summary>
        public event SuccessEventCallBack successEventCallBack;         //购买道具成功触发事件
        private static ShopDataList _instace = null;
        /// <summary>
        /// Holds ShopData objects, with activity rows stored as ActivityShopData; readers cast
        /// elements back to ShopData, and the order follows the file rows, which decides what
        /// first-match lookups return.
        /// </summary>
        public ArrayList Shoplist;
        private string CSVName = "Shop_Data.csv";                       //本地数据
        /// <summary>
        /// The list must exist before InitLocalData runs, because InitData checks and fills it.
        /// </summary>
        private ShopDataList()
        {
            Shoplist = new ArrayList();
            InitLocalData();
        }
        //单例
        public static ShopDataList GetInstance()
        {
            if (_instace == null)
            {
                _instace = new ShopDataList();
            }

            return _instace;
        }

        //初始化本地数据   
        public void InitLocalData()
        {
            InitData(TextFileReader.ReadFile(CSVName, "common/"));
        }
        //一系列的读取文件操作
        public void InitData(string data)
        {
            // Empty text is rejected, and a list that already holds entries is kept as is, so
            // calling InitData again never duplicates or replaces rows.
            if (data.Equals(string.Empty))
            {
                Debuger.Log("PropDataList InitData : Data initialization failed!");
                return;
            }
            if (Shoplist.Count > 0)
            {
                return;
            }
            Debuger.Log("ShopDataList =======" + data);
            // Normalises line endings so the split works for either style, e.g. "h\r\na\nb"
            // becomes "h\ra\rb" and splits into three lines; the \r\n replacement must come first,
            // or each \r\n would turn into two separators.
            data = data.Replace("\r\n", "\r");
            data = data.Replace("\n", "\r");

            string[] line = data.Split('\r');


            // Starts at 1 because the first line is a header. A row with too few
            // semicolon-separated columns, or with non-numeric text where a number is parsed,
            // throws out of InitData, keeping the rows already added.
            for (int i = 1; i < line.Length; i++)
            {
                //空行跳过
                if (line[i] == string.Empty)
                {
                    continue;
                }
                string[] row = line[i].Split(';');

                ShopData Shopinfo;
                // Column 1 holds the ShopType as an integer and decides the concrete class, since
                // activity rows need the array fields of ActivityShopData.
                ShopType types = (ShopType)int.Parse(row[1]);
                if (types == ShopType.Type_Activity)
                {
                    Shopinfo = new ActivityShopData();
                }
                else
                {
                    Shopinfo = new ShopData();
                }

                Shopinfo.Item_Id = int.Parse(row[0]);
                Shopinfo.Item_Type = types;
                Shopinfo.Item_Name = row[2];
                Shopinfo.Item_Description = row[3];
                Shopinfo.Item_SpendData = new SpendData();
                /////////////////消耗配置/////////////
                int diamondValue = GetIntValue(row, 4);
                // Columns 4 to 6 hold diamond, gold and money prices; the first positive one wins
                // in that order, e.g. 0;50;6 gives gold 50. When all are 0 or empty,
                // Item_SpendData keeps the defaults of a new SpendData.
                int goldValue = GetIntValue(row, 5);
                int moneyValue = GetIntValue(row, 6);
                Shopinfo.Item_SpendData = new SpendData();
                if (diamondValue > 0)
                {
                    Shopinfo.Item_SpendData.Types = SpendType.Type_Diamond;
                    Shopinfo.Item_SpendData.Value = diamondValue;
                }
                else if (goldValue > 0)
                {
                    Shopinfo.Item_SpendData.Types = SpendType.Type_Gold;
                    Shopinfo.Item_SpendData.Value = goldValue;
                }
                else if (moneyValue > 0)
                {
                    Shopinfo.Item_SpendData.Types = SpendType.Type_Money;
                    Shopinfo.Item_SpendData.Value = moneyValue;
                }

                /////////////////消耗配置/////////////
                Shopinfo.Item_AppleID = row[7];
                // Activity rows read columns 8 to 10 as '|' lists: column 8 needs at least three
                // parts (image, line and icon file names), and columns 9 and 10 become parallel
                // arrays paired by index, e.g. "3|7" and "10|1" pair prop 3 with 10 and prop 7
                // with 1. Other rows read one icon name, prop id and count.
                if (Shopinfo.Item_Type == ShopType.Type_Activity)
                {
                    string[] activityShowFile = row[8].Split('|');
                    ActivityShopData data_activity = (ActivityShopData)Shopinfo;
                    data_activity.Item_ImageFileName = activityShowFile[0];
                    data_activity.Item_LineFileName = activityShowFile[1];
                    data_activity.Item_IconFileName = activityShowFile[2];

                    activityShowFile = row[9].Split('|');
                    data_activity.Item_PropID = System.Array.ConvertAll(activityShowFile, s => int.Parse(s));
                    activityShowFile = row[10].Split('|');
                    data_activity.Item_PropCount = System.Array.ConvertAll(activityShowFile, s => int.Parse(s));
                }
                else
                {
                    Shopinfo.Item_IconFileName = row[8];
                    Shopinfo.Item_PropID = GetIntValue(row, 9);
                    Shopinfo.Item_PropCount = GetIntValue(row, 10);
                }

                // Columns 11 to 16 go through GetIntValue, so empty cells become 0; Item_Purchase
                // and Item_IsShow are later changed in place by BuyShopSuccess.
                Shopinfo.Item_Purchase = GetIntValue(row, 11);
                Shopinfo.Item_IsShow = GetIntValue(row, 12);
                Shopinfo.Item_Discount = GetIntValue(row, 13);
                Shopinfo.Item_DiscountPrice = GetIntValue(row, 14);
                Shopinfo.Item_NextShopID = GetIntValue(row, 15);
                Shopinfo.ItemSort = GetIntValue(row, 16);
                Shopinfo.ItemGiveDiamond = GetIntValue(row, 13);
                Shoplist.Add(Shopinfo);
            }
        }

        // 获取Int值
        public int GetIntValue(string[] one_Data, int index)
        {
            // Empty cells read as 0; any other text must parse as an int and index must lie within
            // the row, otherwise an exception is thrown.
            if (one_Data[index] == string.Empty)
            {
                return 0;
            }
            else
            {
                return int.Parse(one_Data[index]);
            }
        }

        //根据ID找到某条物品
        public ShopData GetShopdata(int itemID)
        {
            // Linear scan returning the first entry whose Item_Id matches; BuyShopSuccess uses it
            // to find the next entry of a limited-purchase chain.
            ShopData temp;
            for (int i = 0; i < Shoplist.Count; i++)
            {
                temp = (ShopData)Shoplist[i];
                if (temp.Item_Id == itemID)
                {
                    return temp;
                }
            }
            return null;      //如果没找到则返回null
        }
        //根据类型和物品的ID找某条物品
        public ShopData GetShopdataByTypeAndPropID(ShopType type, int propID)
        {
            // For activity rows the prop ids live in ActivityShopData's own arrays, which this
            // comparison through a ShopData reference does not read.
            ShopData temp;
            for (int i = 0; i < Shoplist.Count; i++)
            {
                temp = (ShopData)Shoplist[i];
                if (temp.Item_Type == type && temp.Item_PropID == propID)
                {
                    return temp;
                }
            }
            return null;      //如果没找到则返回null
        }
        //根据物品的ID找某条物品
        public ShopData GetShopdataByPropID(int propID)
        {
            // Ignores the type, so when several rows share a prop id the earliest row in the file
            // wins.
            ShopData temp;
            for (int i = 0; i < Shoplist.Count; i++)
            {
                temp = (ShopData)Shoplist[i];
                if (temp.Item_PropID == propID)
                {
                    return temp;
                }
            }
            return null;      //如果没找到则返回null
        }
        //根据类型获得物品
        public List<ShopData> GetShopdataByType(ShopType type)
        {
            // Returns a new list, empty when nothing matches, in file order; the entries
            // themselves are the shared objects.
            List<ShopData> dataList = new List<ShopData>();
            ShopData temp;
            for (int i = 0; i < Shoplist.Count; i++)
            {
                temp = (ShopData)Shoplist[i];
                if (temp.Item_Type == type)
                {
                    dataList.Add(temp);
                }
            }
            return dataList;
        }


        //购买成功回调函数
        public void BuyCallBack(ShopData data, int count, float price, bool isTips = true)
        {
            // With LinesDefine.IsCheatVersion set, some hard-coded entries go to dedicated server
            // requests and the method returns without the normal checks; BuyShopSuccess runs only
            // when the server reports success. Entries 30 and 20, 21, 29 complete with price 0, so
            // nothing is deducted and no VIP value is added.
            if (LinesDefine.IsCheatVersion)
            {
                if (data.Item_Id == 30)      //解锁全部角色
                {
                    LinesGameHttpByPhp.GetInstance().openAllRoleByPHP((bool b) =>
                    {
                        if (b)
                        {
                            BuyShopSuccess(data, count, 0, isTips);
                        }

                    }, data.Item_Id, count);
                    return;
                }
                //解锁地图cheat
                else if (data.Item_PropID == 12)
                {
                    LinesGameHttpByPhp.GetInstance().CheatShopByPHP((bool b) =>
                    {
                        if (b)
                        {
                            BuyShopSuccess(data, count, price, isTips);
                        }

                    }, data.Item_Id, count);
                    return;
                }
                else if (data.Item_Id == 1001 || data.Item_Id == 1002)
                {
                    int cardType = 0;
                    if (data.Item_Id == 1001)
                    {
                        cardType = 1;
                    }
                    else if (data.Item_Id == 1002)
                    {
                        cardType = 2;
                    }
                    LinesGameHttpByPhp.GetInstance().BuyCardByPHP((bool b) =>
                    {
                        if (b)
                        {
                            BuyShopSuccess(data, count, price, isTips);
                        }

                    }, cardType);
                    return;
                }
                else if (data.Item_Id == 20 || data.Item_Id == 21 || data.Item_Id == 29)
                {
                    NetLoading.GetInstance().ShowLoading();
                    LinesGameHttpByPhp.GetInstance().CheatShopByPHP((bool b) =>
                    {
                        if (b)
                        {
                            BuyShopSuccess(data, count, 0, isTips);
                            ActivityShopData activityData = data as ActivityShopData;

                            // Builds one AwardData per index of the parallel prop id and count
                            // arrays and shows them under the CanvasChoose object.
                            List<AwardData> awardsList = new List<AwardData>();

                            for (int i = 0; i < activityData.Item_PropID.Length; ++i)
                            {
                                AwardData awardData = new AwardData(activityData.Item_PropID[i], activityData.Item_PropCount[i]);
                                awardsList.Add(awardData);
                            }
                            NetLoading.GetInstance().EndLoading();
                            AwardManager.GetInstance().ShowAward(awardsList, GameObject.Find("CanvasChoose").transform, 4);
                        }
                    }, data.Item_Id, count);
                    return;
                }
            }

            // Diamond and gold entries check the balance against price rather than
            // Item_SpendData.Value; every other spend type takes the payment branch below and
            // returns from it.
            bool conditionOk = false;
            if (data.Item_SpendData.Types == SpendType.Type_Diamond)
            {
                conditionOk = WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.CheckPlayerDiamonds(price);
            }
            else if (data.Item_SpendData.Types == SpendType.Type_Gold)
            {
                conditionOk = WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.CheckPlayerGolds(price);
            }
            else
            {
                // 2 lets the player pick a channel in a panel first; 0 and 1 pay at once with that
                // number as the channel. Any other value starts no payment but still logs the
                // click event.
                if (LinesDefine.IsPayChoose == 2)                                //web和sdk支付方式切换
                {
                    WelrotroEngineOld.instancer.StartCoroutine(LoadSmallPanelPrefabAndShow(data, count, price, isTips));
                }
                else
                {
                    if (LinesDefine.IsPayChoose == 0)
                    {
                        // Payment info has the form playerID|count|PayEnvironment|Item_Id, and
                        // price is sent in hundredths as a long, e.g. 6 becomes 600.
                        string m_payInfo = WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.playerID + "|" + count + "|" + LinesDefine.PayEnvironment + "|" + data.Item_Id;
                        GameProduct product = new GameProduct(data.Item_Id.ToString(), data.Item_Id.ToString(), data.Item_Name, data.Item_Description, (long)(price * 100), m_payInfo, data.Item_AppleID);
                        NativeManager.Instance.Pay(WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.SDKGameUser, product, (bool b) =>
                        {
                            if (b)
                            {
                                BuyShopSuccess(data, count, price, isTips);
                            }

                        }, 0);
                    }

                    else if (LinesDefine.IsPayChoose == 1)
                    {
                        string m_payInfo = WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.playerID + "|" + count + "|" + LinesDefine.PayEnvironment + "|" + data.Item_Id;
                        GameProduct product = new GameProduct(data.Item_Id.ToString(), data.Item_Id.ToString(), data.Item_Name, data.Item_Description, (long)(price * 100), m_payInfo, data.Item_AppleID);
                        NativeManager.Instance.Pay(WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.SDKGameUser, product, (bool b) =>
                        {
                            if (b)
                            {
                                BuyShopSuccess(data, count, price, isTips);
                            }

                        }, 1);
                    }

                }


                // Logged when payment starts, before its result is known; the purchase completes
                // later in the payment callback.
                TalkDataManager.getInstance().EventWithLevel("ClickBuy" + data.Item_Name);
                return;
            }

            // The server request is only sent after a passed balance check; a failed one shows a
            // shortage prompt and charges nothing.
            if (conditionOk)
            {
                LinesGameHttpByPhp.GetInstance().BuyShopByPHP((bool b) =>
                {
                    if (b)
                    {
                        BuyShopSuccess(data, count, price, isTips);
                    }

                }, data.Item_Id, count);
            }
            else
            {
                BuyShopField(data);
            }
        }



        /// <summary>
        /// Coroutine that requests the PayChoose bundle, keeps the loading indicator up while
        /// polling IsRequestDone once per frame, then places the panel under PlayerInfoUICanvas at
        /// its local origin with unit scale. Payment starts only when the panel invokes
        /// UpdateMonthlyUICallBack, whose argument is passed to Pay as the channel.
        /// </summary>
        public IEnumerator LoadSmallPanelPrefabAndShow(ShopData data, int count, float price, bool isTips)
        {
            string _name = "common/PayChoose";
            AssetResources.instance.LoadAssetBundleByName(_name);
            AssetResources.instance.AddAssetName(_name);

            NetLoading.GetInstance().ShowLoading();
            while (!AssetResources.instance.IsRequestDone(_name))
                yield return 0;
            NetLoading.GetInstance().EndLoading();
            GameObject payPrefabs;
            payPrefabs = (GameObject)AssetResources.instance.GetContentsByMainAssete<Object>(_name, string.Empty);
            Transform parent = GameObject.Find("PlayerInfoUICanvas").transform;
            GameObject payChoose = Object.Instantiate(payPrefabs) as GameObject;
            payChoose.transform.SetParent(parent);
            payChoose.transform.localPosition = new Vector3(0, 0, 0);
            payChoose.transform.localScale = new Vector3(1, 1, 1);

            payChoose.GetComponent<PayChoose>().UpdateMonthlyUICallBack = (int type) =>
            {
                string m_payInfo = WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.playerID + "|" + count + "|" + LinesDefine.PayEnvironment + "|" + data.Item_Id;
                GameProduct product = new GameProduct(data.Item_Id.ToString(), data.Item_Id.ToString(), data.Item_Name, data.Item_Description, (long)(price * 100), m_payInfo, data.Item_AppleID);
                NativeManager.Instance.Pay(WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.SDKGameUser, product, (bool b) =>
                {
                    if (b)
                    {
                        BuyShopSuccess(data, count, price, isTips);
                    }
                }, type);
            };
        }



        /// <summary>
        /// Money entries add price to the VIP value, whose setter may raise the VIP level; gold and
        /// diamond entries subtract price from the balance. The prompt is skipped when isTips is
        /// false.
        /// </summary>
        public void BuyShopSuccess(ShopData data, int buyCount, float price, bool isTips = true)
        {
            if (data.Item_SpendData.Types == SpendType.Type_Money)
            {
                VipDataList.GetInstance().CurExValue += price;
            }
            else if (data.Item_SpendData.Types == SpendType.Type_Gold)
            {
                WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.addPlayerGolds(-price);
            }
            else if (data.Item_SpendData.Types == SpendType.Type_Diamond)
            {
                WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.addPlayerDiamonds(-price);
            }

            if (isTips)
            {
                SystemPopUpBox.GetInstance().ShowPromptInfoBg("购买成功", "PlayerInfoUICanvas");
            }

            // Activity entries grant their prop arrays once, ignoring buyCount; others grant
            // Item_PropCount times buyCount, e.g. count 5 bought 3 times adds 15.
            if (data.Item_Type == ShopType.Type_Activity)
            {
                ActivityShopData newData = (ActivityShopData)data;
                WelroTro.Data.PlayerData.PlayerInfo.instance.AddInfoDataByPropID(newData.Item_PropID, newData.Item_PropCount);
            }
            else
            {

                WelroTro.Data.PlayerData.PlayerInfo.instance.AddInfoDataByPropID(data.Item_PropID, data.Item_PropCount * buyCount);
            }
            // Limited entries lose one remaining purchase; at 0 the entry gets Item_IsShow 2 and
            // the entry named by Item_NextShopID, unless -1, gets 1, so that id must exist in
            // Shoplist. Entries with -1 are never counted down.
            if (data.Item_Purchase >= 1)             //次数限购
            {
                data.Item_Purchase--;
                if (data.Item_Purchase == 0)
                {
                    data.Item_IsShow = 2;
                    if (data.Item_NextShopID != -1)
                    {
                        ShopData nextData = GetShopdata(data.Item_NextShopID);
                        nextData.Item_IsShow = 1;
                    }

                    // Recomputes unlimited entries (Item_Purchase -1) by name: each limited entry
                    // with Item_IsShow 1 sets unlimited entries of its name to 2 and all others to
                    // 1, and each entry with Item_Purchase 0, including rows with an empty column
                    // 11, sets the first unlimited entry of its name to 1. Later entries overwrite
                    // earlier ones, so the result follows list order; e.g. once limited L named A
                    // is used up and set to 2, unlimited A gets 1 again.
                    ShopData temp;
                    ShopData temp2;
                    for (int i = 0; i < GetInstance().Shoplist.Count; i++)
                    {
                        temp = (ShopData)GetInstance().Shoplist[i];
                        if (temp.Item_Purchase != -1 && temp.Item_IsShow == 1)
                        {
                            //查找无限购列表
                            for (int j = 0; j < GetInstance().Shoplist.Count; j++)
                            {
                                temp2 = (ShopData)GetInstance().Shoplist[j];
                                if (temp2.Item_Purchase == -1 )
                                {
                                    if (temp.Item_Name == temp2.Item_Name)
                                    {
                                        temp2.Item_IsShow = 2;
                                    }
                                    else
                                    {
                                        temp2.Item_IsShow = 1;
                                    }
                                }
                            }

                        }

                        if (temp.Item_Purchase == 0)
                        { 
                             //查找无限购列表
                            for (int j = 0; j < GetInstance().Shoplist.Count; j++)
                            {
                                temp2 = (ShopData)GetInstance().Shoplist[j];
                                if (temp2.Item_Purchase == -1 && temp.Item_Name == temp2.Item_Name)
                                {
                                    temp2.Item_IsShow = 1;
                                    break;
                                }
                            }
                        }


                    }
                }
            }
            // Listeners run after all state changes; the analytics record then uses the local time
            // of the call.
            if (successEventCallBack != null)
            {
                successEventCallBack(data);        //调用购买成功触发的事件
            }
            TalkDataManager.getInstance().BuyItem(data.Item_Id, buyCount, "商城界面", System.DateTime.Now.ToString());
            WelrotroAudioSource.GetInstance().PlaySoundOnName("UI_Diamond_Add_Mult");
        }

        /// <summary>
        /// Only reached when the balance check in BuyCallBack fails, which happens only for diamond
        /// or gold entries, so the else branch covers gold.
        /// </summary>
        public void BuyShopField(ShopData data)
        {
            if (data.Item_SpendData.Types == SpendType.Type_Diamond)
            {
                SystemPopUpBox.GetInstance().ShowPromptInfoBg("钻石不足", "PlayerInfoUICanvas");
            }
            else
            {
                SystemPopUpBox.GetInstance().ShowPromptInfoBg("金币不足", "PlayerInfoUICanvas");
            }
        }
        /// <summary>
        /// //清空购买回调的委托事件
        /// </summary>
        public void ClearBuyDelegate()
        {
            // Removes each delegate of the invocation list through the singleton, leaving no
            // listeners; does nothing when none are attached.
            if (ShopDataList.GetInstance().successEventCallBack != null)
            {
                System.Delegate[] AllDelegateArray = ShopDataList.GetInstance().successEventCallBack.GetInvocationList();
                if(AllDelegateArray == null)
                return;
                for (int i = 0; i < AllDelegateArray.Length; ++i)
                {
                     ShopDataList.GetInstance().successEventCallBack -= AllDelegateArray[i] as ShopDataList.SuccessEventCallBack;
                }
            }
        }
    }
}
