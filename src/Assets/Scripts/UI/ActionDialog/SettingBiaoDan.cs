/*
 * Lazily loaded singleton holding exchange-code records parsed from the SettingBiao.csv text,
 * which is loaded on the first GetInstance call. Fields are separated by semicolons. GetSilpDay
 * looks up a record by its code string.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SettingBiaoDan 
{
    public int dayNumber;
    public IList<SettingBiao> PetDataList;
    string csvName = "SettingBiao.csv";
    private SettingBiaoDan()
    {
        InitData(WelroTro.WelrotroCSVFile.GetInstance().LoadFile(csvName));
    }
    private static SettingBiaoDan _instance = null;
    public static SettingBiaoDan GetInstance()
    {
        if (_instance == null)
        {
            _instance = new SettingBiaoDan();
        }
        return _instance;
    }
    void InitData(string text)
    {
        // With null or empty text, PetDataList stays null and dayNumber stays 0.
        if (text == null || text.Equals(string.Empty))
        {
            WelrotroLog.Debug("PetDataList 数据初始化失败");
            return;
        }
        PetDataList = new List<SettingBiao>();
        // Line endings are normalised to \r so that both line-ending styles split the same way.
        text = text.Replace("\r\n", "\r");
        text = text.Replace("\n", "\r");
        SettingBiao ss;
        string[] rows = text.Split('\r');
        dayNumber = 0;
        // Starting at 1 skips the header row, and stopping before the last element drops whatever
        // follows the final line break. For example, "h\r1;x;0;1;2;3\r" splits into three parts
        // and yields one record.
        for (int i = 1; i < rows.Length - 1; i++)
        {
            if (rows[i] == string.Empty)
                continue;

            ss = new SettingBiao();

            string[] aa = rows[i].Split(';');
            ss.ID = int.Parse(aa[0]);
            ss.Number = aa[1];
            ss.Only = int.Parse(aa[2]);
            ss.Type = int.Parse(aa[3]);
            ss.Exchangereward = int.Parse(aa[4]);
            ss.Exchangeparameter = int.Parse(aa[5]);
            PetDataList.Add(ss);
            dayNumber++;
        }
    }
    public SettingBiao GetSilpDay(string setting)
    {
        for (int i = 0; i < PetDataList.Count; i++)
        {
            SettingBiao data = PetDataList[i];
            // Exact, case-sensitive match; the first hit wins, and null means the code is unknown.
            if (data.Number == setting)
                return data;
        }
        return null;
    }
}
