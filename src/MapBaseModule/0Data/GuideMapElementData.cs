/*
 * Loads guide map element rows from a CSV. The CSV is read from an asset bundle when
 * GetAssetByName finds one under the bundle name, and from the CSV file otherwise. Each non-empty
 * line after the header becomes a GuideMapElementData parsed from five ';'-separated fields. The
 * resulting array is held by a singleton created on first use.
 */
using UnityEngine;
using System;

public class GuideMapElementData
{
    public enum GuideMapElementType
    {
        GuideMapElementTypeCharacter = 0,
        GuideMapElementTypeItem,
        GuideMapElementTypeMonster,
        GuideMapElementTypeVIP,

        GuideMapElementTypeMAX
    }

    public enum GuideMapElementImageReadType
    {
        GuideMapElementImageReadTypeResourceLoad = 0,
        GuideMapElementImageReadTypeAssetLoad,
    }

    public int levelID;
    public GuideMapElementType type;
    public string imageName;
    public GuideMapElementImageReadType imageReadType;
    public float fixY;

    /// <summary>
    /// Static, so it is shared by all instances; the constructor resets it to 0 before each parse.
    /// </summary>
    public static int readIndex = 0;
    /// <summary>
    /// Example: "5;1;img;0;1.5" gives level 5, type Item, image "img", ResourceLoad and fixY 1.5.
    /// </summary>
    public GuideMapElementData(string dataString)
    {
        readIndex = 0;
        string[] s = dataString.Split(';');

        levelID = int.Parse(s[readIndex++]); 
        type = ((GuideMapElementType)int.Parse(s[readIndex++]));
        imageName = s[readIndex++];
        imageReadType = ((GuideMapElementImageReadType)int.Parse(s[readIndex++]));
        fixY = float.Parse(s[readIndex++]); 
    }
}
public class GuideMapElementDataList
{
    public GuideMapElementData[] elementList;
    private string CSVName = "GuideMapElement.csv";
    public GuideMapElementDataList()
    {
        LoadData(CSVName);
    }


    static GuideMapElementDataList _instance = null;
    public static GuideMapElementDataList GetInstance()
    {
        if (_instance == null)
        {
            _instance = new GuideMapElementDataList();
        }
        return _instance;
    }

    void LoadData(string _fileName)
    {
        string data = string.Empty;
        string name = _fileName.Substring(0, _fileName.IndexOf("."));
        string bundleName = "guideMapElement/GuideMapElement";
        if (AssetResources.instance.GetAssetByName(bundleName) != null)
        {
            // Reads the bundle's asset by its lowercased name and takes the object's ToString as
            // the CSV text.
            data = AssetResources.instance.GetContents<UnityEngine.Object>(bundleName, "GuideMapElement".ToLower()).ToString();
        }
        else
        {
            data = WelroTro.WelrotroCSVFile.GetInstance().LoadFile(_fileName);
        }
        InitData(data);
        
    }

    void InitData(string data)
    {
        // Empty data leaves elementList unset.
        if (data.Equals(string.Empty))
        {
            WelrotroLog.Debug("ElementDataList  InitData : Data initialization failed!");
            return;
        }

        // Turning "\r\n" and "\n" into "\r" lets a single split handle either line ending.
        data = data.Replace("\r\n", "\r");
        data = data.Replace("\n", "\r");
        string[] dataStrLine = data.Split('\r');
        int num = 0;
        // Starting at 1 skips the header row. This first pass counts non-empty lines so the array
        // gets exactly that length.
        for (int i = 1; i < dataStrLine.Length; i++)
        {
            if (dataStrLine[i] == null || dataStrLine[i] == string.Empty) continue;
            num++;
        }

        elementList = new GuideMapElementData[num];
        int elementIndex = 0;
        for (int i = 1; i < dataStrLine.Length; i++)
        {
            if (dataStrLine[i] == null || dataStrLine[i] == string.Empty) continue;
            GuideMapElementData data_ = new GuideMapElementData(dataStrLine[i]);
            elementList[elementIndex++] = data_;
        }
    }
}
