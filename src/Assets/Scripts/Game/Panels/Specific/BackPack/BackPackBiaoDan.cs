/*
 * Keeps the backpack item list in memory as BackPackBiao entries and mirrors it to the save store
 * under the key PROPS_DATA_BACK. A single static instance is built when the class is first used,
 * and its constructor loads the saved string. If no saved string exists, it builds one from the
 * SignPropBattleList entries, saves it and loads again. The saved form is records joined by ';'
 * with fields joined by ',' in the order ID, sum, type, description, icon. BackPackAdd changes
 * counts in memory and then has BackPackSet write the whole list back.
 */
using System;
using System.Collections;
using System.Text;
using LitJson;

public class BackPackBiaoDan
{
    public BackPackBiao backpackbiao;
    public ArrayList backpackbiaolist;
    SignPropbattle signprop;
    public BackPackBiaoDan()
    {
        InitPlayerData();
    }
    static BackPackBiaoDan backpackdata = new BackPackBiaoDan();
    public static BackPackBiaoDan GetInstance()
    {
        return backpackdata;
    }
    private void InitPlayerData()
    {
        string propData = WelroTro.WelrotroSave.GetString("PROPS_DATA_BACK");
        // Missing or empty data leads to seeding; InitPlayerint then calls back here, and the
        // second pass finds the string it just saved.
        if (propData == null || propData.Equals(string.Empty))
        {
            InitPlayerint();
            return;
        }

        string[] propsDataSplit = propData.Split(';');
        backpackbiaolist = new ArrayList();
        for (int i = 0; i < propsDataSplit.Length; i++)
        {
            // Each record needs five comma-separated fields with integers in the first three, or
            // Parse or the index throws; "3,10,0,text,icon" gives ID 3, sum 10, type 0.
            string[] dataProp = propsDataSplit[i].Split(',');
            backpackbiao = new BackPackBiao();
            backpackbiao.ID = int.Parse(dataProp[0]);
            backpackbiao.sum = int.Parse(dataProp[1]);
            backpackbiao.type = int.Parse(dataProp[2]);
            backpackbiao.miaoshu = dataProp[3];
            backpackbiao.Icon = dataProp[4];
            backpackbiaolist.Add(backpackbiao);
        }
    }
    private void InitPlayerint()
    {
        string data = string.Empty;
        for (int i = 0; i < SignPropBattleList.GetInstance().SignPropList.Count; i++)
        {
            SignPropbattle tempPropData = SignPropBattleList.GetInstance().GetSilp(i);
            // The last record gets no trailing ';', so splitting on load yields no empty record at
            // the end.
            if (i == SignPropBattleList.GetInstance().SignPropList.Count - 1)
            {
                // Type comes from a freshly built BackPackBiao, so every seeded entry gets that
                // default type.
                data = data + string.Empty + tempPropData.PropId + ","
                     + tempPropData.PropSum + ","
                     + new BackPackBiao().type + ","
                     + tempPropData.PropExplain + ","+ tempPropData.PropIcon;
            }
            else
            {
                data = data + string.Empty + tempPropData.PropId + ","
                     + tempPropData.PropSum + ","
                     + new BackPackBiao().type + ","
                     + tempPropData.PropExplain + "," + tempPropData.PropIcon + ";";
            }
        }
        WelroTro.WelrotroSave.SetString("PROPS_DATA_BACK", data, true);

        InitPlayerData();
    }
    //背包增加道具
    public void  BackPackAdd(int id,int sum)
    {
        for (int i = 0; i < backpackbiaolist.Count; i++)
        {
            backpackbiao = (BackPackBiao)backpackbiaolist[i];
            // Adds to every entry whose ID matches; if none matches, nothing changes, but the list
            // is still saved.
            if(id== backpackbiao.ID)
            {
                backpackbiao.sum += sum;
            }
        }
        BackPackSet();
    }
    //重新保存
    public void BackPackSet()
    {
        string data = string.Empty;
        for (int i = 0; i < backpackbiaolist.Count; i++)
        {
            BackPackBiao item = (BackPackBiao)backpackbiaolist[i];
            if (i == backpackbiaolist.Count - 1)
            {
                data = data + string.Empty + item.ID + ","
                     + item.sum + ","
                     + item.type + ","
                     + item.miaoshu + ","
                     + item.Icon;
            }
            else
            {
                data = data + string.Empty + item.ID + ","
                     + item.sum + ","
                     + item.type + ","
                     + item.miaoshu + ","
                     + item.Icon + ";";
            }
        }
        WelroTro.WelrotroSave.SetString("PROPS_DATA_BACK", data, true);
    }
}
