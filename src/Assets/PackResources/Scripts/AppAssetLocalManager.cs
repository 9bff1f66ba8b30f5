using UnityEngine;
using System.Collections;
using System.IO;
using LitJson;
using System;


public class AppAssetLocalManager
{

    private static AppAssetLocalManager _instance;
    private string assetInfoUrl = "http://203.0.113.10/game_server/game_data/asset_info_20160615/";
    public static AppAssetLocalManager instance { get { if (_instance == null) _instance = new AppAssetLocalManager(); return _instance; } }

    public string AssetInfoJsonName
    {
        get
        {
            string p = string.Empty;
            
			#if UNITY_IPHONE
			p = "asset_info_ios.json";
			#elif UNITY_ANDROID
			p = "asset_info_android.json";
			#else
			p = "asset_info_android.json";
			#endif
            
			return p;
        }
    }

    
    void ReadLocalVersionFile()
    {
        string versionName = string.Empty;
        #if UNITY_IPHONE
        versionName = "asset_info_ios";
        #elif UNITY_ANDROID
        versionName = "asset_info_android";
        #else
        versionName = "asset_info_android";
        #endif
		string data = Resources.Load("Version/" + versionName).ToString();
		AssetResources.instance.SetPackageAssetInfo (data);
    }
    /// <summary>
    /// 加载资源AssetInfo,先加在网上有没有，有的话放到本地去，没就去加载本地的
    /// </summary>
    /// <param name="_callback"></param>
    public void LoadAssetInfo(Action<string> _callback=null)
    {
        string data = null;
        ReadLocalVersionFile();

		if (!LinesDefine.IsConnnet) {
			string versionName = string.Empty;
			#if UNITY_IPHONE
			versionName = "asset_info_ios";
			#elif UNITY_ANDROID
			versionName = "asset_info_android";
			#else
			versionName = "asset_info_android";
			#endif
			string localVersionString = Resources.Load("Version/" + versionName).ToString();
			data = localVersionString;
		}

        if (data == null)
        {
            LoadServerAssetInfo((_data) =>
            {
                AssetResources.instance.SetAssetInfo(_data);
                if (_callback != null)
                    _callback(_data);
            });
        }
        else
        {
            AssetResources.instance.SetAssetInfo(data);   
            if (_callback != null)
                _callback(data);
        }
    }

	/// <summary>
	/// 加载本地记录的AssetInfo
	/// </summary>
	/// <returns>The local asset info.</returns>
    private JSONObject LoadLocalFile(string fileName)
    {
        string path = GetLocalFilePath(fileName);
        JSONObject info = null;
        if (File.Exists(path))
            info = new JSONObject(File.ReadAllText(path));
        return info;
    }

    /// <summary>
    /// 加载服务器上的AssetInfo
    /// </summary>
    /// <param name="_callback"></param>
    private void LoadServerAssetInfo(Action<string> _callback)
    {
        string url = string.Empty;
        #if UNITY_IPHONE
		url = LinesDefine.AssetInfoUrlDes;
		#elif UNITY_ANDROID
		url = LinesDefine.AssetInfoUrlAndroid;
        #else
		url = LinesDefine.AssetInfoUrlAndroid;
        #endif

		AssetResources.instance.StartCoroutine(LoadFile(url, (_text) => {
			bool failed = _text == null;
			if (failed)
				_text = LoadLocalFileText(AssetInfoJsonName) ?? Resources.Load("Version/" + Path.GetFileNameWithoutExtension(AssetInfoJsonName)).ToString();
			if (_callback != null)
				_callback(_text);
			if (!failed)
				WriteFileToLocal(AssetInfoJsonName, _text, AssetResources.instance.assetInfoVersion);

		}));
    }


	/// <summary>
	/// 加载外网文件
	/// </summary>
	/// <returns>The file.</returns>
	/// <param name="_url">URL.</param>
	/// <param name="_action">Action.</param>
    private IEnumerator LoadFile(string _url, Action<string> _action)
    {
        float _time = Time.realtimeSinceStartup;
        WWW _www = new WWW(_url);
        while (!_www.isDone)
        {
            yield return 0;
        }
        string _text = string.IsNullOrEmpty(_www.error) ? _www.text : null;
        float _speed = _www.size / 1024 / (Time.realtimeSinceStartup - _time);
        AssetResources.instance.currentLoadSpeed = _speed;
        _action(_text);
    }
    private void WriteFileToLocal(string fileName, string content, long version)
    {
        string path = GetLocalFilePath(fileName);
        File.WriteAllText(path, content);
        FileUtils.SetNoBackupFlag(path);
        AssetResources.instance.localMd5.SetField(fileName, version.ToString());
    }





    public void CleanLocalAssetInfoAndAppConf()
    {
        string path = GetLocalFilePath(AssetInfoJsonName);
        if (File.Exists(path))
            File.Delete(path);

    }




    
    /// <summary>
    /// 获取本地路径
    /// </summary>
    /// <param name="fileName">File name.</param>
    private string GetLocalFilePath(string fileName)
    {
        string path = Application.persistentDataPath + "/" + fileName;
        return path;
    }



    private string LoadLocalFileText(string fileName)
    {
        string path = GetLocalFilePath(fileName);
        string info = null;
        if (File.Exists(path))
            info = File.ReadAllText(path);
        return info;
    }
}
