/*
 * Plain data holder for one monthly card's configuration, looked up by ID through VipDataList.
 */
using UnityEngine;
using WelroTro;

/// <summary>
/// 月卡数据结构
/// </summary>

public class MonthlyData
{
    public int Item_ID;
    public string Item_Name;
    public string Item_Description;
    public int Item_WelfareBuy;
    public int Item_WelfareEveryDay;
    public int Item_DurationDay;
    public int Item_Price;

    public string Item_AppleID;
}
