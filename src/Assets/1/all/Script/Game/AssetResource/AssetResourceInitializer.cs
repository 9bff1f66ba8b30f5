/*
 * Turns a loaded Unity AssetBundle into a name-to-object dictionary, with one method per kind of
 * bundle. Each method builds and returns a new dictionary, and all but the effect method log
 * through Debuger and return it empty when the bundle is null. The methods that use LoadAll key
 * each object by its name, lowercased in all of them except the texture method, and keep the first
 * object when a key repeats. The fixed-list methods load only the names they list and use those
 * exact names as keys. No state is kept between calls.
 */
using UnityEngine;
using System.Collections.Generic;

//游戏共有资源解释方法
public static class AssetResourceInitializer
{

    //图片解析
    public static Dictionary<string, Object> InitTextureAssetBundle(AssetBundle _assetBundle) {
        Dictionary<string, Object> _temp = new Dictionary<string, Object>();
        if (_assetBundle == null)
        {
            Debuger.LogError("图片.InitAssetBundle: _assetBundle is null");
            return _temp;
        }
        // LoadAll returns every object in the bundle, so the dictionary can hold several entries
        // for one texture, one for each object inside it.
        Object[] __temp = _assetBundle.LoadAll();
        foreach (Object _tempObject in __temp) {
            string _name = _tempObject.name;
            // An object with an empty name is stored under "mainTexture", so only the first such
            // object is kept.
            if (_name==string.Empty)
            {
                _name = "mainTexture";
            }
            // Keys keep their original case here, so "Icon" and "icon" become two separate
            // entries. If the exact name repeats, the first object loaded wins.
            if (!_temp.ContainsKey(_name)) _temp.Add(_name, _tempObject);
        }
        return _temp;
    }


    //工具AB包解析
    public static Dictionary<string, Object> InitCommonAssetBundle(AssetBundle _assetBundle) {
        Dictionary<string, Object> _temp = new Dictionary<string, Object>();
        if (_assetBundle == null)
        {
            Debuger.LogError("解析资源AssetBundle Common AssetBundle为null");
            return _temp;
        }
        Object[] __temp = _assetBundle.LoadAll();
        foreach (Object _tempObject in __temp) {
            // Lowercasing merges names that differ only in case: if "Btn" comes before "btn", only
            // the object from "Btn" is stored, under the key "btn".
            if (!_temp.ContainsKey(_tempObject.name.ToLower()))
            {
                _temp.Add(_tempObject.name.ToLower(),_tempObject);
            }
            
        }
        return _temp;
    }

   
    //分时活动预设
    public static Dictionary<string, Object> InitTimeBattleAssetBundle(AssetBundle _assetBundle) {
        Dictionary<string, Object> _temp = new Dictionary<string, Object>();
        if (_assetBundle == null)
        {
            Debuger.LogError("解析资源AssetBundle timeBattle AssetBundle为null");
            return _temp;
        }
        Object[] __temp = _assetBundle.LoadAll();
        foreach (Object _tempObject in __temp)
        {
            // Only Sprite objects are kept. Any other asset in the bundle, such as the Texture2D a
            // sprite is cut from, is skipped.
            if (_tempObject is Sprite && !_temp.ContainsKey(_tempObject.name.ToLower()))
            {
                _temp.Add(_tempObject.name.ToLower(), _tempObject);
            }

        }
        return _temp;
    }
    //分享相关资源
    public static Dictionary<string, Object> InitShareAssetBundle(AssetBundle _assetBundle) {
        Dictionary<string, Object> _temp = new Dictionary<string, Object>();
        if (_assetBundle == null)
        {
            Debuger.LogError("解析资源AssetBundle Common AssetBundle为null");
            return _temp;
        }
        Object[] __temp = _assetBundle.LoadAll();
        foreach (Object _tempObject in __temp)
        {
            if (_tempObject is Sprite && !_temp.ContainsKey(_tempObject.name.ToLower()))
            {
                _temp.Add(_tempObject.name.ToLower(), _tempObject);
            }

        }
        return _temp;
    }

    //预设包
    public static Dictionary<string, Object> InitCopyPrefabAssetBundle(AssetBundle _assetBundle)
    {
        Dictionary<string, Object> _temp = new Dictionary<string, Object>();
        if (_assetBundle == null)
        {
            Debuger.LogError("解析资源AssetBundle Common AssetBundle为null");
            return _temp;
        }
        // Only these two names are loaded, whatever else the bundle contains.
        List<string> temp = new List<string>();
        temp.Add("CopyBattle");
        temp.Add("CopyItem");
        foreach (string item in temp )
        {
            // The result of Load is added as it comes back, and the key is the exact listed name,
            // not lowercased. The list holds no duplicates, so Add does not meet a repeated key.
            _temp.Add(item, _assetBundle.Load(item));        
        }
        return _temp;
    }


    /// <summary>
    /// Loads the fixed list of activity panel names below and keys each one by its exact name.
    /// </summary>
    public static Dictionary<string, Object> InitActivitySmallPanelAssetBundle(AssetBundle _assetBundle)
    {
        Dictionary<string, Object> _temp = new Dictionary<string, Object>();
        if (_assetBundle == null)
        {
            Debuger.LogError("解析资源AssetBundle Common AssetBundle为null");
            return _temp;
        }
        List<string> temp = new List<string>();
        temp.Add("ActivityChengqiSmallPanel");
        temp.Add("ActivityDailyLoginSmallPanel");
        temp.Add("ActivityHualunSmallPanel");
        temp.Add("ActivityMonthlySmallPanel");
        temp.Add("ActivityNoticeSmallPanel");
        temp.Add("ActivityRechargeSmallPanel");
        temp.Add("ActivityRechargeSmallPanelPrefabs");
        temp.Add("ActivityShakeTreeSmallPanel");
        temp.Add("ActivityShopSmallPanel");
        temp.Add("ActivityTaskSmallPanel");
        foreach (string item in temp)
        {
            _temp.Add(item, _assetBundle.Load(item));
        }
        return _temp;
    }

    //预设包
    public static Dictionary<string, Object> InitPrefabAssetBundle(AssetBundle _assetBundle)
    {
        Dictionary<string, Object> _temp = new Dictionary<string, Object>();
        if (_assetBundle == null)
        {
            Debuger.LogError("解析资源AssetBundle Common AssetBundle为null");
            return _temp;
        }
        // Lists the pet prefab names to load. Lookups must use these exact strings, since nothing
        // else in the bundle is read.
        List<string> temp = new List<string>();
        temp.Add("Pet_Prefab_0_1");
        temp.Add("Pet_Prefab_1_1");
        temp.Add("Pet_Prefab_1_1_2");
        temp.Add("Pet_Prefab_2_1");
        temp.Add("Pet_Prefab_3_1");
        temp.Add("Pet_Prefab_4_1");
        temp.Add("Pet_Prefab_5_1");
        temp.Add("Pet_Prefab_6_1");
        temp.Add("Pet_Prefab_7_1");
        temp.Add("Pet_Prefab_7_1_2");
        temp.Add("Pet_Prefab_8_1");
        temp.Add("Pet_Prefab_9_1");
        temp.Add("Pet_Prefab_10_1");
        temp.Add("Pet_Prefab_10_1_2");
        temp.Add("Pet_Prefab_11_1");
        temp.Add("Pet_Prefab_12_1");
        temp.Add("Pet_Prefab_14_1_2");

        
        foreach (string item in temp)
        {
            // Each listed name gets an entry, holding whatever Load returns for it.
            _temp.Add(item, _assetBundle.Load(item));
        }
        return _temp;
    }

    //地图数据
    public static Dictionary<string, Object> InitMapData(AssetBundle _assetBundle)
    {
        Dictionary<string, Object> _temp = new Dictionary<string, Object>();

        if (_assetBundle == null)
        {
            Debuger.LogError("解析资源AssetBundle Common AssetBundle为null");
            return _temp;
        }
        Object[] __temp = _assetBundle.LoadAll();
        foreach (Object _tempObject in __temp)
        {
            // Uses the same lowercase, first-wins keying as the common bundle method.
            if (!_temp.ContainsKey(_tempObject.name.ToLower())) {
                _temp.Add(_tempObject.name.ToLower(), _tempObject);
            }
            
        }
        return _temp;
    }

    //特效数据
    public static Dictionary<string, Object> InitEffectAssetBundle(AssetBundle _assetBundle,string _name)
    {
        Dictionary<string, Object> _temp = new Dictionary<string, Object>();
        // Only bundles whose given name starts with "Test" are read. For any other name, the empty
        // dictionary is returned.
        if (_name.StartsWith("Test"))
        {
            // The "Root" GameObject lists the effect entries: each direct child's name is used to
            // look up assets of the same name.
            GameObject _root = (GameObject)_assetBundle.Load("Root");
            foreach (Transform item in _root.transform)
            {
                // For each child of Root, loads a TextAsset and a Texture that share the child's
                // name. Only the texture is added to the result.
                TextAsset text = (TextAsset)_assetBundle.Load(item.gameObject.name, typeof(TextAsset));
                Texture _tex = (Texture)_assetBundle.Load(item.gameObject.name, typeof(Texture));
                // The texture is keyed by its own lowercased name, not by the child's name. For
                // example, a child "Fire01" whose texture is named "Fire01" gives the key
                // "fire01".
                _temp.Add(_tex.name.ToLower(), _tex);
            }
            // The Root object is added last under the key "main".
            _temp.Add("main", _root);
        

        }
      

        // The dictionary holds one entry per child texture plus "main", or nothing for a name
        // without the "Test" prefix.
        return _temp;
    }


}
