/*
 * Loads per-level colour weights from LevelDifficult.csv once, through a lazily created singleton,
 * and looks them up by level ID. Each line is separated by semicolons, and any line that fails to
 * parse, such as a header or the empty line after a trailing newline, is logged and skipped.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class LevelDifficultDataList
{
    IList<LevelDifficultDataCell> dataList;
    string fileName = "LevelDifficult.csv";

    static private LevelDifficultDataList _instance = null;
    static public LevelDifficultDataList GetInstance()
    {
        if (_instance == null)
        {
            _instance = new LevelDifficultDataList();
        }

        return _instance;
    }

    public LevelDifficultDataList()
    {
        // Assigning here means that constructing the class directly also replaces the shared
        // instance and rereads the file.
        _instance = this;

        LoadData(fileName);
    }

    void LoadData(string _fileName)
    {
        InitData(TextFileReader.ReadFile(_fileName, "common/"));
    }

    void InitData(string dataString)
    {
        // "\r\n" must be converted first: replacing "\n" alone would turn each Windows line ending
        // into "\r\r" and add an empty line.
        dataString = dataString.Replace("\r\n", "\r");
        dataString = dataString.Replace("\n", "\r");

        string[] tableLines = dataString.Split('\r');

        dataList = new List<LevelDifficultDataCell>();
        for (int i = 0; i < tableLines.Length; i ++ )
        {
            LevelDifficultDataCell cell;

            try
            {
                cell = new LevelDifficultDataCell(tableLines[i]);

            } catch (Exception e)
            {
                Debuger.Log("=======InitSynchronousData error ========= " + e.ToString());
                continue;
            }

            dataList.Add(cell);
        }


    }

    /// <summary>
    /// Linear scan that returns the first row with that ID, or null when none matches.
    /// </summary>
    public LevelDifficultDataCell GetData(int LevelID)
    {
        for(int i=0; i<dataList.Count; i++)
        {
            if(dataList[i].LevelID == LevelID)
            {
                return dataList[i];
            }
        }

        return null;
    }
}

public class LevelDifficultDataCell
{
    public int LevelID;

    public int PurpleWeight;
    public int GreenWeight;
    public int RedWeight;
    public int BlueWeight;
    public int YellowWeight;

    static int ReadDataIndex = 0;

    public LevelDifficultDataCell(string dataString)
    {
        // Fields are read in order: ID, then the purple, green, red, blue and yellow weights;
        // extra fields are ignored, and fewer than six throw.
        string[] dataArray = dataString.Split(';');

        ReadDataIndex = 0;
        LevelID = int.Parse(dataArray[ReadDataIndex++]);

        PurpleWeight = int.Parse(dataArray[ReadDataIndex++]);
        GreenWeight = int.Parse(dataArray[ReadDataIndex++]);
        RedWeight = int.Parse(dataArray[ReadDataIndex++]);
        BlueWeight = int.Parse(dataArray[ReadDataIndex++]);
        YellowWeight = int.Parse(dataArray[ReadDataIndex++]);
    }
}


/// <summary>
/// 用于本地记录关卡数据
/// </summary>
public class LevelRecordData
{
    public int LevelID;
    public int LevelStar;
    public int Score;

    /// <summary>
    /// Note the argument order: score comes before star.
    /// </summary>
    public LevelRecordData(int _levelID, int _levelScore, int _levelStar)
    {
        LevelID = _levelID;
        LevelStar = _levelStar;
        Score = _levelScore;
    }

    public LevelRecordData()
    {
    }
}
