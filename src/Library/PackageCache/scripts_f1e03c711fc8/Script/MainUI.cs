/*
 * Plain data holder for a backpack entry; the constructor zeroes the numbers, empties the
 * description and creates the list.
 */
using WelroTro.Data.PlayerData;
using System.Collections;
using WelroTro;
using WelroTro.HttpCommand;
using WelroTro.Data.Level;
using WelroTro.Data.Customs;
using LitJson;
using UnityEngine;
public class BackPackBiao
{
    public int type;
    public int sum;
    public int ID;
    public string miaoshu;
    /// <summary>
    /// Icon is not set by the constructor and stays null.
    /// </summary>
    public string Icon;
    public ArrayList backpackbiaolist;
    public BackPackBiao()
    {
        type = 0;
        sum = 0;
        ID = 0;
        miaoshu = string.Empty;
        backpackbiaolist = new ArrayList();
    }
}
