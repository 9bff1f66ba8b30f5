/*
 * Loads the "Sweek_data.csv" table into a list of SweepsTakedata rows through a lazily created
 * singleton and looks rows up by id. Each line holds id, icon and number separated by ';'. The
 * first line is skipped as a header.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using WelroTro;

public class SweepStakedatalist {
    public DateTime day;
    public IList<SweepsTakedata> SweepStakedataList;
    public int dayNumber;
    private const string csvName = "Sweek_data.csv";

    /// <summary>
    /// Private, so the table is parsed once, on the first GetInstance call.
    /// </summary>
    private SweepStakedatalist() {
        InitData(WelrotroCSVFile.GetInstance().LoadFile(csvName));
    }

    private static SweepStakedatalist _instance = null;
    public static SweepStakedatalist GetInstance() {
        if (_instance == null) {
            _instance = new SweepStakedatalist();
        }
        return _instance;
    }

    private void InitData(string text) {
        // On null or empty text, it logs and returns, leaving SweepStakedataList null.
        if (text == null || text.Equals(string.Empty)) {
            WelrotroLog.Debug("PetDataList 数据初始化失败");
            return;
        }

        SweepStakedataList = new List<SweepsTakedata>();
        // Normalising CRLF and LF to CR lets files with any of the three line endings split the
        // same way.
        text = text.Replace("\r\n", "\r");
        text = text.Replace("\n", "\r");
        SweepsTakedata data;
        string[] lines = text.Split('\r');
        dayNumber = 0;
        for (int i = 1; i < lines.Length; i++) {
            if (lines[i] == string.Empty) {
                continue;
            }
            data = new SweepsTakedata();
            string[] colums = lines[i].Split(';');
            // int.Parse throws on a non-numeric cell, and a line with fewer than three fields
            // throws on indexing.
            data.id = int.Parse(colums[0]);
            data.icon = int.Parse(colums[1]);
            data.number = int.Parse(colums[2]);
            SweepStakedataList.Add(data);
            // dayNumber ends up as the count of non-blank data lines.
            dayNumber++;
        }
    }

    /// <summary>
    /// Linear search that returns the first row with a matching id, or null if there is none.
    /// </summary>
    public SweepsTakedata GetSilpDay(int PropId) {
        SweepsTakedata data = null;
        for (int i = 0; i < SweepStakedataList.Count; i++) {
            data = SweepStakedataList[i];
            if (data.id == PropId) {
                return data;
            }
        }
        return null;
    }
}
