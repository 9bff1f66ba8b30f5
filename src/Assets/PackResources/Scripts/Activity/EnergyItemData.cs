using UnityEngine;

/// <summary>
/// One interval row. describles and tips are read by index 0 to 3.
/// </summary>
public class EnergyItemData {

    /// <summary>
    /// 区间记录ID
    /// </summary>
    public string id;

    /// <summary>
    /// 1.红色
    /// 2.黄色
    /// 3.绿色
    /// 4.蓝色
    /// </summary>
  
    public int color;

    /// <summary>
    /// 1.条件未达成
    /// 2.条件达成，未领取
    /// 3.条件达成，且已经领取
    /// 4.周末
    /// </summary>
    public int type;

    public string starttime;

    public string endtime;

    /// <summary>
    /// Held as text and parsed with int.Parse when claimed.
    /// </summary>
    public string energy;

    /// <summary>
    /// 文本显示
    /// </summary>
    public string[] describles;


    public string[] tips;
}
