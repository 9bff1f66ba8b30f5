/*
 * Holds the VIP level table and the monthly plan configuration, loaded once from two CSV files
 * when the single instance is first requested, plus the player's bought monthly plans and VIP
 * progress. Setting CurExValue recomputes CurLv against the ExMaxValue thresholds, so the table
 * must be loaded before the value is set; the shop adds to it after money purchases. Lookups are
 * linear scans returning null when nothing matches.
 */
using UnityEngine;
using WelroTro.Data.Shop;
using System.Collections.Generic;
public class VipDataList {

    private static VipDataList _instace = null; //单例
    public List<VipData> VipList;
    public List<MonthlyData> MonthlyConfigList;
    public List<MyMonthlyData> MyMonthlyDataList;
    private float _curExValue;            //v值
    /// <summary>
    /// Starts at 0 and is only raised by the CurExValue setter, never lowered.
    /// </summary>
    public int CurLv;
    public bool isReceive;                //本月领取
    

    public int NormalMonlythReceiveReward;
    public int SeniorMonlythReceiveReward;
    public int[] ReceiveReward;
 
    public float CurExValue
    {
        get
        {
            return _curExValue;
        }
        set
        {
 
            // Each assignment marks the value as changed, even if equal, then raises CurLv while
            // the next level's ExMaxValue is reached. E.g. thresholds 0, 100, 500 for levels 1 to
            // 3, CurLv 1, value 600: level 2 needs 100, so 2; level 3 needs 500, so 3; CurLv
            // equals VipList.Count, so the loop stops.
            _curExValue = value;
            CurExValueIsChange = true;
            if (GetVipDataByLevel(CurLv + 1) != null)
            {
                while (CurLv < VipList.Count && _curExValue >= GetVipDataByLevel(CurLv + 1).ExMaxValue)   //判断Vip等级
                {
                    CurLv += 1;
                }
            }
        }
    }

    public static VipDataList GetInstance()
    {
        if (_instace == null)
        {
            _instace = new VipDataList();
        }
        return _instace;
    }


    private string CSVName = "Vip_data.csv";
    private VipDataList()
    {
        VipList = new System.Collections.Generic.List<VipData>();
        MonthlyConfigList = new List<MonthlyData>();
        MyMonthlyDataList = new List<MyMonthlyData>();
        InitLocalData();
    }

    public void InitLocalData()
    {
        InitData(WelroTro.WelrotroCSVFile.GetInstance().LoadFile(CSVName));
        InitMonthlyData(WelroTro.WelrotroCSVFile.GetInstance().LoadFile("Monthly_data.csv"));

    }


    /// <summary>
    /// Set on every CurExValue assignment; nothing in this class clears it.
    /// </summary>
    public bool CurExValueIsChange = true;
    public void InitData(string data)
    {
     

        // Returns on empty text or an already filled table, so repeated loads never duplicate
        // levels.
        if (data.Equals(string.Empty))
        {
            Debuger.Log("Vip_data InitData : Data initialization failed!");
            return;
        }
        if (VipList.Count > 0)
        {
            return;
        }
        Debuger.Log("Vip_data =======" + data);
        data = data.Replace("\r\n", "\r");
        data = data.Replace("\n", "\r");

        string[] line = data.Split('\r');
        // Skips two header lines. Columns: 0 level, 2 welfare texts, 3 and 4 parallel '|' lists of
        // reward ids and counts, 5 to 7 prices, 8 threshold; every numeric cell must be present,
        // as int.Parse throws on an empty one.
        for (int i = 2; i < line.Length; i++)
        {
            //空行跳过
            if (line[i] == string.Empty) { continue; }
            string[] row = line[i].Split(';');

            VipData vipinfo = new VipData();
            vipinfo.Lv = int.Parse(row[0]);                         //等级
            string[] rewardFile = row[2].Split('|');
            vipinfo.Welfare = new string[rewardFile.Length];
            for (int j = 0; j < rewardFile.Length; j++)//每日福利（个数不定）
            {
                vipinfo.Welfare[j] = rewardFile[j];
            }
            rewardFile = row[3].Split('|');
            vipinfo.RewardID = new int[rewardFile.Length];
            for (int j = 0; j < rewardFile.Length; j++)     //奖励道具ID
            {
                vipinfo.RewardID[j] = int.Parse(rewardFile[j]);
            }
            rewardFile = row[4].Split('|');
            vipinfo.RewardCount = new int[rewardFile.Length];
            for (int j = 0; j < rewardFile.Length; j++)//奖励道具数量
            {
                vipinfo.RewardCount[j] = int.Parse(rewardFile[j]);
            }
            // First positive of diamond, gold and money wins, as in the shop table.
            int diamondValue = int.Parse(row[5]);
            int goldValue =  int.Parse(row[6]);
            int moneyValue = int.Parse(row[7]);
            vipinfo.SpendData = new SpendData();
            if (diamondValue > 0)
            {
                vipinfo.SpendData.Types = SpendType.Type_Diamond;
                vipinfo.SpendData.Value = diamondValue;
            }
            else if(goldValue > 0)
            {
                vipinfo.SpendData.Types = SpendType.Type_Gold;
                vipinfo.SpendData.Value = goldValue;
            }
            else if(moneyValue > 0)
            {
                vipinfo.SpendData.Types = SpendType.Type_Money;
                vipinfo.SpendData.Value = moneyValue;
            }
          
            vipinfo.ExMaxValue = int.Parse(row[8]);                  //达到Vip等级需求的值
            VipList.Add(vipinfo);
        }
    }


    //初始化月度计划的配置后台
    public void InitMonthlyData(string data)
    {
        if (data.Equals(string.Empty))
        {
            Debuger.Log("Monthly_data InitData : Data initialization failed!");
            return;
        }
        if (MonthlyConfigList.Count > 0)
        {
            return;
        }
        Debuger.Log("Monthly_data =======" + data);
        data = data.Replace("\r\n", "\r");
        data = data.Replace("\n", "\r");

        string[] line = data.Split('\r');
        // Also skips two header lines; columns 3 and 4 are '|' lists of which only the second part
        // is read, e.g. "x|30" gives 30, so each needs at least two parts.
        for (int i = 2; i < line.Length; i++)
        {
            //空行跳过
            if (line[i] == string.Empty) { continue; }
            string[] row = line[i].Split(';');

            MonthlyData monthlyData = new MonthlyData();
            monthlyData.Item_ID = int.Parse(row[0]);
            monthlyData.Item_Name = row[1];
            string[] rewardFile = row[3].Split('|');
            monthlyData.Item_WelfareEveryDay = int.Parse(rewardFile[1]);                                 //每日奖励钻石
            string[] rewardFile2 = row[4].Split('|');
            monthlyData.Item_WelfareBuy = int.Parse(rewardFile2[1]);                               //购买获得钻石
            monthlyData.Item_DurationDay = int.Parse(row[5]);
            monthlyData.Item_Price = int.Parse(row[6]);
            monthlyData.Item_AppleID = row[7];
            MonthlyConfigList.Add(monthlyData);
        }
    }
    public VipData GetVipDataByLevel(int lv)
    {
        // Indexes by position, not by the Lv column, so level n is the nth loaded row and the file
        // must list levels in order; 0 or out-of-range levels return null.
        if (lv <= VipList.Count && lv > 0)
        {
            return VipList[lv - 1];
        }
        return null;
    }


    /// <summary>
    /// //根据ID获取月度计划的配置表
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public MonthlyData GetMonthlyConfigByID(int id)
    {
        for (int i = 0; i < MonthlyConfigList.Count; i++ )
        {
            if (MonthlyConfigList[i].Item_ID == id)
            {
                return MonthlyConfigList[i];
            }
        }
        return null;
    }


    //购买了月度计划后得到的数据
    public MyMonthlyData AddMyMonthlyDataByID(int id,int remainTime)
    {
        // Keeps one entry per id; a repeat purchase only overwrites RemainTime.
        MyMonthlyData monthlydata = null;
        monthlydata = GetMyMonthlyDataByID(id);
        if (monthlydata == null)
        {
             monthlydata = new MyMonthlyData();
             monthlydata.Item_ID = id;
             monthlydata.RemainTime = remainTime;
            MyMonthlyDataList.Add(monthlydata);
        }
        else
        {
            monthlydata.RemainTime = remainTime;
        }
        return monthlydata;
    }


    //得到月度计划的购买数据
    public MyMonthlyData GetMyMonthlyDataByID(int id)
    {
        for (int i = 0; i < MyMonthlyDataList.Count; i++)
        {
            if (MyMonthlyDataList[i].Item_ID == id)
            {
                return MyMonthlyDataList[i];
            }
        }
        return null;
    }

}
