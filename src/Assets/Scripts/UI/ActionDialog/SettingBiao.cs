using UnityEngine;
using System.Collections;

/// <summary>
/// One row of SettingBiao.csv; cishu and SilpDays are never filled from the file.
/// </summary>
public class SettingBiao 
{
    public int ID; //id
    public string Number; //兑换码
    public int Only;  //是否唯一
    public int Type;  //类型
    public int Exchangereward; //兑换奖励
    public int Exchangeparameter;  //兑换参数
    public int cishu;

    public ArrayList SilpDays;
}
