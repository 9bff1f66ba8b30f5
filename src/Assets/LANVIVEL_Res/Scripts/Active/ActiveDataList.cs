/*
 * Loads ActiveList.csv once into a shared list of ActiveData rows and finds rows by ID.
 * GetInstance builds the instance lazily, and its constructor parses the file. ActiveUI reads
 * ActiveList directly and sets each row's Activegetreward flag on these same shared objects.
 */
using System.Collections;
using System.Collections.Generic;
using WelroTro;
using System;

public class ActiveDataList  {
     public IList<ActiveData> ActiveList;

    string csvName = @"ActiveList.csv";

    private ActiveDataList() {

        InitData(WelrotroCSVFile.GetInstance().LoadFile(csvName));
    }

    private static ActiveDataList _instance = null;
    public static ActiveDataList GetInstance()
    {
        if (_instance == null)
        {
            _instance = new ActiveDataList();
        }
        return _instance;
    }

    void InitData(string text)
    {
        // On null or empty text, ActiveList stays null; ActiveUI.InitializeActiveReward checks for
        // that before building cards.
        if (text == null || text.Equals(String.Empty))
        {
            WelrotroLog.Debug("ActiveDataList 数据初始化失败");
            return;
        }


        ActiveList = new List<ActiveData>();
        text = text.Replace("\r\n", "\r");
        text = text.Replace("\n", "\r");

        ActiveData p;
        string[] rows = text.Split('\r');

        for (int i = 1; i < rows.Length; ++i)              //第一行为表头，从第二行开始读取
        {
            if (rows[i] == string.Empty)
                continue;
            p = new ActiveData();
            // Five semicolon-separated integer columns in field order; Activegetreward is not read
            // from the file, so it starts false.
            string[] cols = rows[i].Split(';');



            p.ID = int.Parse(cols[0]);
            p.Activedegree = int.Parse(cols[1]);
            p.ActiveType = int.Parse(cols[2]);
            p.ActiveReward = int.Parse(cols[3]);
            p.Activenumber = int.Parse(cols[4]);

            ActiveList.Add(p);
        }
    }

    public ActiveData GetActiveData(int  sum)
    {
        ActiveData p;
        // Returns the first row whose ID matches, or null if none does.
        for (int i = 0; i < ActiveList.Count; i++)
        {
            p = ActiveList[i];
            if (p.ID == sum)
            {
                return p;
            }
        }
        return null;
    }



}
