/*
 * Describes the star-reward boxes on the map: each line of starbox.csv becomes one
 * MapBoxRewardData holding the stars needed, the reward items, and the box's area and transform.
 * MapBoxRewardDataList is a shared table that parses the file once into an array and answers
 * lookups by box id or by area. MapBoxRewardPlayerData links a box id to that table entry and
 * tracks whether the box is unavailable, available or already received.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using WelroTro;

public class MapBoxRewardData
{
    public int boxID;
    public int needStar;
    public List<AwardData> awardList;

    public int Area;
    public Vector3 Pos, Rotation, Scale;

    static char[] connectorChar = { ';' };
    static char[] connectorCharProp = { '|' };
    
    /// <summary>
    /// Row columns: 0 is the box id and 1 the stars needed. Columns 2 and 3 hold item ids and
    /// counts as '|' lists, and 4 is the area. Columns 5 to 7 hold position, rotation and scale,
    /// each as "x|y|z".
    /// </summary>
    public MapBoxRewardData(string dataString)
    {
        string[] strArr1 = dataString.Split(connectorChar);
        this.boxID = int.Parse(strArr1[0]);
        this.needStar = int.Parse(strArr1[1]);

        string propIDStr = strArr1[2];
        string propCountStr = strArr1[3];

        string[] stringArray = propIDStr.Split(connectorCharProp);
        string[] stringArrayCount = propCountStr.Split(connectorCharProp);
        awardList = new List<AwardData>();
        AwardData propData;
        // Ids and counts pair by index, so the count list needs at least as many entries as the id
        // list, and extra counts are ignored. For example, "3|5" with "10|2" gives item 3 ×10 and
        // item 5 ×2.
        for (int i = 0; i < stringArray.Length; i++)
        {
            propData = new AwardData(int.Parse(stringArray[i]),int.Parse(stringArrayCount[i]));
            awardList.Add(propData);

        }

        this.Area = int.Parse(strArr1[4]);
        this.Pos = GetVecFromStr(strArr1[5]);
        this.Rotation = GetVecFromStr(strArr1[6]);
        this.Scale = GetVecFromStr(strArr1[7]);
    }
	
	/// <summary>
	/// A string without exactly three '|' parts logs an error and yields Vector3.one instead of
	/// throwing. For example, "1|2|3" gives (1, 2, 3).
	/// </summary>
	public Vector3 GetVecFromStr(string str)
	{
	    string[] v3Strs = str.Split(connectorCharProp);
        if (v3Strs.Length != 3)
        {
            Debuger.LogError("Not Vector3");
            return Vector3.one;
        }
        float v3x = float.Parse(v3Strs[0]);
        float v3y = float.Parse(v3Strs[1]);
        float v3z = float.Parse(v3Strs[2]);
	    return new Vector3(v3x,v3y,v3z);
	}
}

public class MapBoxRewardDataList
{

    public MapBoxRewardData[] elementList;

    string CSVName = "starbox.csv";

    public MapBoxRewardDataList()
    {
        LoadData(this.CSVName);
    }

    private static MapBoxRewardDataList _instance = null;

    public static MapBoxRewardDataList GetInstance()
    {
        if (_instance == null)
        {
            _instance = new MapBoxRewardDataList();
        }
        return _instance;
    }

    void LoadData(string _fileName)
    {
        string data = TextFileReader.ReadFile (_fileName,"common/");
        InitData(data);
    }

    void InitData(string data)
    {
        if (data.Equals(string.Empty))
        {
            WelrotroLog.Debug("ElementDataList  InitData : Data initialization failed!");
            return;
        }

        data = data.Replace("\r\n", "\r");
        data = data.Replace("\n", "\r");

        string[] infoSigleC商户 = data.Split('\r');
        // Sized to every line minus the header. Blank lines leave null slots at their index, which
        // GetData and GetAreaDataList skip.
        elementList = new MapBoxRewardData[infoSigleC商户.Length-1];
        MapBoxRewardData mapBoxData;
        for (int i = 1; i < infoSigleC商户.Length; i++)
        {
            if (infoSigleC商户[i] == null || infoSigleC商户[i] == string.Empty)
                continue;
            mapBoxData = new MapBoxRewardData(infoSigleC商户[i]);
            elementList[i - 1] = mapBoxData;
        }
    }

    /// <summary>
    /// Returns the first box with the id, or null.
    /// </summary>
    public MapBoxRewardData GetData(int boxID_)
    {
        for (int i = 0; i < elementList.Length; i++)
        {
            if (elementList[i] == null)
                continue;

            if (elementList[i].boxID == boxID_)
            {
                return elementList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Returns a new list of every box in the area in file order, empty if there are none.
    /// </summary>
    public List<MapBoxRewardData> GetAreaDataList(int area)
    {
        List<MapBoxRewardData> DataList = new List<MapBoxRewardData>();
        for (int i = 0; i < elementList.Length; i++)
        {
            if (elementList[i] == null)
            {
                continue;
            }
            if (elementList[i].Area == area)
            {
                DataList.Add(elementList[i]);
            }
        }
        return DataList;
    }
}

public class MapBoxRewardPlayerData
{
    public enum MapBoxRewardStatue
    {
        MapBoxRewardStatueUnable = 0,
        MapBoxRewardStatueEnable = 1,
        MapBoxRewardStatueReceived = 2
    }

    public MapBoxRewardStatue boxStatue;

    public int boxID;

    public MapBoxRewardData boxRewardData;

    public MapBoxRewardPlayerData()
    {

    }

    /// <summary>
    /// Without explicit data, this looks the box up in the shared table. For an unknown id,
    /// boxRewardData becomes null.
    /// </summary>
    public void SetIndex(int boxID_,MapBoxRewardData rewardData = null)
    {
        boxID = boxID_;
        if (rewardData == null)
        {
            boxRewardData = MapBoxRewardDataList.GetInstance().GetData(this.boxID);
        }
        else
        {
            boxRewardData = rewardData;
        }
    }

    public void SetStatue(MapBoxRewardStatue statue)
    {
        boxStatue = statue;
    }

    /// <summary>
    /// Call SetIndex first, because this reads boxRewardData.needStar. Received is never changed.
    /// Otherwise the box is enabled once the star count reaches needStar: with needStar 30, 30
    /// stars enables it and 29 leaves it unable.
    /// </summary>
    public void CheckBoxStatueWithStart(int starNumber)
    {
        if (boxStatue == MapBoxRewardStatue.MapBoxRewardStatueReceived)
            return;

        if (boxRewardData.needStar <= starNumber)
        {
            boxStatue = MapBoxRewardPlayerData.MapBoxRewardStatue.MapBoxRewardStatueEnable;
        }
        else
        {
            boxStatue = MapBoxRewardPlayerData.MapBoxRewardStatue.MapBoxRewardStatueUnable;
        }
    }
}
