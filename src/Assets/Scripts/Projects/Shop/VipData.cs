/*
 * One VIP level row parsed by VipDataList: rewards, welfare, price, threshold.
 */
using UnityEngine;
public class VipData
{
    public int Lv;
    public int[] RewardID;
    public int[] RewardCount;
    public string[] Welfare;
    public WelroTro.Data.Shop.SpendData SpendData;
    public int ExMaxValue;
}
