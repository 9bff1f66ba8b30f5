/*
 * A player's own monthly card: its ID and remaining time. dataConfig looks up the matching
 * MonthlyData in VipDataList on every read.
 */
using UnityEngine;
using WelroTro;
using WelroTro.Data.PlayerData;

/// <summary>
/// 玩家自己的月卡数据
/// </summary>

public class MyMonthlyData
{
    public enum MonthlyID
    {
        MonthlyID_None = 1000,
        MonthlyID_Normal = 1001,
        MonthlyID_Senior = 1002,
    }
    public int Item_ID;
    public int RemainTime;


    public MonthlyData dataConfig
    {
        get
        {
            return VipDataList.GetInstance().GetMonthlyConfigByID(Item_ID);
        }
    }
    
}
