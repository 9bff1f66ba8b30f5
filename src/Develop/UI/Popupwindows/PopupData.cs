/*
 * Parses a config value of the form appear:level,level,... into appear and levels. For example,
 * 1:5,10 gives appear 1 and levels {5, 10}. A value with no ':' or with a non-numeric part throws
 * an exception.
 */
using UnityEngine;
using WelroTro;

public class PopupData  {
    /// <summary>
    /// 是否出现
    /// </summary>
    public int appear;
    /// <summary>
    /// 弹出窗口对应出现的通关关卡数组
    /// </summary>
    public int[] levels;
    public void pupData(string data) {
        string Shuzu = WelrotroConfig.instance().getConfigValue(data);
        string[] arr = Shuzu.Split(':');
        string[] arr1 = arr[1].Split(',');
        appear = int.Parse(arr[0]);
        levels = new int[arr1.Length];
        for (int i = 0; i < levels.Length; i++)
        {
            levels[i] = int.Parse(arr1[i]);
        }
    }
}
