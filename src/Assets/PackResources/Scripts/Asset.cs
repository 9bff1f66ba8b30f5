/*
 * Holds one asset record: name, type, version and loading flags. The fields are filled either from
 * constructor arguments or from a JSON object. nameReal and urlName both return name unchanged.
 */
using UnityEngine;
using LitJson;
using System.Collections.Generic;

/// <summary>
/// 纯底层资源信息类，具体内容在AssetBundleWithLoadInfo，战斗AssetBundleInBattle
/// </summary>
public class Asset
{
    public Asset(string _name, string _type)
    {
        name = _name;
        type = _type;
    }
    /// <summary>
    /// The optional flags default to false, with five retries.
    /// </summary>
    public Asset(string _name, string _type, double _version, bool _preload = false, bool _advance = false, bool _fromServer = false, bool _releaseMemory = false, int _reTryCount = 5, bool _needReTryDownload = false)
    {
        name = _name;
        type = _type;
        version = _version;
        preload = _preload;
        advance = _advance;
        server = _fromServer;
        releaseMemory = _releaseMemory;
        reTryCount = _reTryCount;
        needReTryDownload = _needReTryDownload;
    }
    public Asset(JSONObject json)
    {
        // Keys are matched by name, so unknown keys are skipped and missing ones keep their
        // defaults. releaseMemory, reTryCount and needReTryDownload are not read from JSON, so
        // reTryCount stays 0 here, unlike the default of 5 in the other constructor.
        for (int i = 0; i < json.Count; i++)
        {
            switch (json.keys[i].ToString())
            {
                case "name": name = json.list[i].str; break;
                case "type": type = json.list[i].str; break;
                case "version": version = json.list[i].n; break;
                case "advance": advance = json.list[i].b; break;
                case "preload": preload = json.list[i].b; break;
                case "server": server = json.list[i].b; break;
            }
        }
    }

    public string name { get; set; }
    public string type { get; set; }
    public double version { get; set; }
    public bool preload { get; set; }
    public bool advance { get; set; }
    public bool server { get; set; }
    public bool releaseMemory { get; set; }
    public int reTryCount { get; set; }
    public bool needReTryDownload { get; set; }

    public string nameReal
    {
        get { return name; }
    }
    public string urlName
    {
        get
        {
            string u = nameReal;
            return u;
        }
    }
    static Dictionary<string, int> errorCountById;
}
