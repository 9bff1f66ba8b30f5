/*
 * Loads and tracks the game's asset bundles through one MonoBehaviour instance. SetAssetInfo
 * parses a JSON manifest into Asset records, md5 tables, description texts and a release list.
 * LoadAssetBundleByNameCoroutine then queues each request under a connection limit. It chooses
 * between a verified copy in persistent storage, a server download checked against the manifest
 * md5, or the streaming-assets file. Each name's progress and result is kept in a BundleFile
 * inside bundleFiles. Pages register names in usePageNameDic, and ClearUnUseAssets unloads flagged
 * bundles that no page holds. A separate advance path downloads flagged assets to disk without
 * loading them.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using LitJson;
public class AssetResources : MonoBehaviour
{
    /// <summary>
    /// Shared by every running load: each download loop writes its WWW progress here every frame,
    /// so with several loads in flight it shows whichever loop polled last.
    /// </summary>
    public float currentAssetProgress = 0.0f;	//当前资源加载进度
    public int currentAssetSize = 0;
	// 同时建立连接数量
	const int MAX_CONNECTION_COUNT = 10;
	// 实例
	protected static AssetResources classInstance;
	/// <summary>
	/// Filled by SetAssetInfo; a name missing here and in embeddedAssets cannot be loaded and gets
	/// a timed-out placeholder entry.
	/// </summary>
	public Dictionary<string, Asset> nameAssets = new Dictionary<string, Asset>();
	/// <summary>
	/// Filled by SetPackageAssetInfo and compared with nameAssets by md5 in HasSameVersion.
	/// </summary>
	public Dictionary<string, Asset> packageNameAssets = new Dictionary<string, Asset>();
	/// <summary>
	/// Names here are loaded synchronously with Resources.Load instead of as bundles.
	/// </summary>
	public Dictionary<string, Asset> embeddedAssets = new Dictionary<string, Asset>();
	/// <summary>
	/// One entry per requested name holding its load state and contents; entries are replaced on a
	/// fresh request and removed by Unload, retries, cancellation and the release sweeps.
	/// </summary>
	public Dictionary<string, BundleFile> bundleFiles = new Dictionary<string, BundleFile>();

	// 超时时间
	public int assetLoadingTimeoutSec = 3600;
	public float currentLoadSpeed=0f;			//当前下载速度
	public int totalCount = 0;
	public int nowCount=0;
	public string currentMainMapMusicName = string.Empty;	//当前音乐的名称
	/// <summary>
	/// Written by both SetAssetInfo and SetPackageAssetInfo, so the last parse wins.
	/// </summary>
	public long assetInfoVersion = -1;
	public string loadAssetDescription=string.Empty;			//当前加载
	public string serverUrl = string.Empty;					//服务器地址
	public string channelName = string.Empty;				//渠道名称(平台标识)
	/// <summary>
	/// Each share text is read from GameConfig on every access, so it reflects the data given to
	/// InitGameConfig.
	/// </summary>
	public string shareMessage1{get{
		return GameConfig.instance().getConfigValue("shareMessage1");
	}}
	public string shareMessage2{get{
		return GameConfig.instance().getConfigValue("shareMessage2");
	}}
	public string shareMessage3{get{
		return GameConfig.instance().getConfigValue("shareMessage3");
	}}
	public string shareMessage4{get{
		return GameConfig.instance().getConfigValue("shareMessage4");
	}}
	public bool isFirstLoadStep=false;
	/// <summary>
	/// Must be true for failed downloads of assets with needReTryDownload to be retried.
	/// </summary>
	public bool openAssetNetLock{get{
		return GameConfig.instance().getConfigValueBool("openAssetNetLock");
	}}
	public string weChatShareMessage{get{
		return GameConfig.instance().getConfigValue("weChatShareMessage");
	}}
	public string fiveStarComments{get{
		return GameConfig.instance().getConfigValue("fiveStarComments");
	}}
	public string guideConfig{get{
		return GameConfig.instance().getConfigValue("guideConfig");
	}}
	/// <summary>
	/// Used as a set: key and value are the same name, and only key membership is checked.
	/// </summary>
	public Dictionary<string, string> usePageNameDic = new Dictionary<string, string>();//记录当前哪些PAGE 用这个资源
	/// <summary>
	/// Failure count per name while retrying; the entry is removed on success, timeout, md5
	/// mismatch or once the limit is passed, so the next request starts counting from one.
	/// </summary>
	public Dictionary<string, int> assetsReTryLoadedCount = new Dictionary<string, int>();
	/// <summary>
	/// Set by any failed load and never cleared automatically; only ClearError resets it.
	/// </summary>
	private bool isError = false;					//是否出现了错误
	public bool isUseTD=false;						//是否启用TD
	public bool assetInfoLoaded = false;
	public bool needGc{get{return GameConfig.instance().getConfigValueBool("needGc");}}	//是否在回收资源的时候清除内存
	public bool isForceCnageCopy{get{return GameConfig.instance().getConfigValueBool("isForceCnageCopy");}}//是否更新新副本

	public ArrayList tempBattleAssetList = new ArrayList();			//保存战斗需要的ASSETS
	//在页面里添加名字，防止自动释放资源
	public void AddAssetName(string _name)
	{
		// Adding a name twice has no effect.
		if(!usePageNameDic.ContainsKey(_name))
		{
			usePageNameDic[_name]=_name;
		}
	}
	//清除使用过的资源
	public void RemoveUseAsseteName(string _name)
	{
		if(usePageNameDic.ContainsKey(_name))
		{
			usePageNameDic.Remove(_name);
		}
		// Runs the release sweep on every call, even when the name was not registered.
		ClearUnUseAssets();
	}
	//该资源是否被使用
	public bool iUseAsset(string _name)
	{
		if(usePageNameDic.ContainsKey(_name))
		{
			return true;
		}
		return false;
	}
	/// <summary>
	/// Returns false only when the name is on the release list and no page holds it. For example, a
	/// flagged "x" that is absent from usePageNameDic gives false, and the loaders then skip
	/// storing its bundle.
	/// </summary>
	public bool HasFlagAssetAndRecord(string _name)
	{
		if(needReleaseMemoryLoadDic.ContainsKey(_name))
		{
			if(iUseAsset(_name))
			{
				return true;
			}
			else
			{
				return false;
			}
		}
		return true;
	}
	public Dictionary<string,string> md5 = new Dictionary<string,string>();
	public Dictionary<string,string> packageMd5=new Dictionary<string, string>();
	/// <summary>
	/// Only key membership matters here; the stored bool is not read in this class.
	/// </summary>
	public Dictionary<string,bool> needReleaseMemoryLoadDic =new Dictionary<string, bool>();//是否要立即释放资源
	/// <summary>
	/// Texts shown in loadAssetDescription during a network download (Load) or a local install
	/// (Install), keyed by bundle name.
	/// </summary>
	public Dictionary<string,string> assetDesLoadDic = new Dictionary<string,string>();
	public Dictionary<string,string> assetDesInstallDic = new Dictionary<string,string>();
	/// <summary>
	/// Holds the md5 recorded for each bundle written to persistent storage; a match with md5 lets
	/// a load read the local file instead of the network.
	/// </summary>
	public LocalRecodMd5 localMd5;
	public bool isMustNeedResourceLoaded
	{
		get
		{
			// True only when all six bundles are present; IsDownloaded reports assets not served
			// from the server as present.
			return IsDownloaded("atlas/Blocks") && IsDownloaded("atlas/PublicTexture") && IsDownloaded("sound/Sound") && IsDownloaded("petPrefabs/PetPrefabs") && IsDownloaded("mapElementsGuide/MapElementsGuide") && IsDownloaded("guideMapElement/GuideMapElement");
		}
	}
	ArrayList needFirstPreLoadAssets = new ArrayList();
	public bool showLoadingProgress=true;
	/// <summary>
	/// With _strict only an active load counts; otherwise a queued (Waiting) entry counts too.
	/// </summary>
	public bool IsLoading(string _name,bool _strict=false)
	{
		if(!bundleFiles.ContainsKey(_name))
		{
			return false;
		}

		if (_strict)
		{
			return bundleFiles[_name].isLoading;
		}
		return bundleFiles[_name].isWaiting || bundleFiles[_name].isLoading;
	}
	
	/// <summary>
	/// Without a name this means nothing is waiting or loading, not that every bundle loaded.
	/// </summary>
	public bool IsLoaded(string _name = null)
	{
		if (_name != null)
		{
			return bundleFiles.ContainsKey(_name) && bundleFiles[_name].isLoaded;
		}

		return !IsWaitingForLoad();
	}
	
	public bool IsRequestDone(string _name = null)
	{
		if (_name != null)
		{
			return bundleFiles.ContainsKey(_name) && bundleFiles[_name].isRequestDone;
		}
		
		return !IsWaitingForLoad();
	}
	
	/// <summary>
	/// A name never requested is treated as an error.
	/// </summary>
	public bool IsRequestError(string _name)
	{
		if(!bundleFiles.ContainsKey(_name))
		{
			return true;
		}

		return bundleFiles[_name].isRequestFailed;
	}
	
	public bool IsWaitingForLoad()
	{
		foreach(KeyValuePair<string, BundleFile> bundleFile in bundleFiles)
		{
			if (IsLoading(bundleFile.Key))
			{
				return true;
			}
		}
		
		return false;
	}
	
	public bool isHasLoadingAsset
	{
		get
		{
			return DownloadingOrExtractingFileCount() > 0 && showLoadingProgress ? true : false;
		}
	}

	/// <summary>
	/// With _countAll false, bundles already in Unity's version cache are skipped; each bundle adds
	/// at most one per matching status.
	/// </summary>
	private int BundleFileCount(List<BundleFile.Status> _statusList, bool _countAll = true)
	{
		int _result = 0;

		foreach (KeyValuePair<string, BundleFile> bundleFile in bundleFiles)
		{
			bool _calculate = _countAll ? true : !bundleFile.Value.isVersionCached;

			foreach (BundleFile.Status _status in _statusList)
			{
				if (_status == bundleFile.Value.status && _calculate)
				{
					_result ++;
				}
			}
		}

		return _result;
	}
	
	public int DownloadingOrExtractingFileCount()
	{
		List<BundleFile.Status> _statusList = new List<BundleFile.Status>();
		_statusList.Add(BundleFile.Status.Downloading);
		_statusList.Add(BundleFile.Status.Extracting);
		return BundleFileCount(_statusList, true);
	}

	// 实例
	public static AssetResources instance
	{
		get
		{
			return classInstance;
		}
	}
	public BundleFile GetBundleFile(string _name)
	{
		if(bundleFiles.ContainsKey(_name))
		{
			return bundleFiles[_name];
		}
		return null;
	}

	public bool IsError()
	{
		return isError;
	}

	public void ClearError()
	{
		isError = false;
	}

	/// <summary>
	/// The first instance becomes the singleton and later copies destroy their GameObject.
	/// Caching.CleanCache empties Unity's bundle cache on each start, so cached versions do not
	/// survive a restart. The md5 record is then loaded and written back.
	/// </summary>
	public void Awake()
	{
		if (classInstance != null)
		{
			Destroy(this.gameObject);
			return;
		}
		classInstance = this;
		Caching.CleanCache();
		if(localMd5==null)
		{
			localMd5=new LocalRecodMd5();
			localMd5.LoadLocalMd5AndInitialize();
			localMd5.StartWatchWriteToFile();
		}
	}
	public void SetAssetInfo(string _assetContent)
	{
		JSONObject _assetData = new JSONObject(_assetContent);
		if(_assetData==null)
		{
			isError=true;
			return;
		}
		// The whole name table is rebuilt; md5 is rebuilt only if the manifest has a group_assets
		// key.
		nameAssets = new Dictionary<string, Asset>();
		for (int i = 0; i < _assetData.Count; i++)
		{
			string _infoKey = _assetData.keys[i].ToString();
			switch (_infoKey)
			{
			case "version":
				// JSON numbers arrive as floating point and are truncated to long.
				assetInfoVersion = (long)_assetData.list[i].n;
				break;
				
			case "group_assets":
				md5 = new Dictionary<string,string>();
                foreach (JSONObject _groupAsset in _assetData.list[i].list)
				{
					string _groupType = _groupAsset.GetField("type").str;
					double _groupVersion = _groupAsset.GetField("version").n;
					bool _groupPreload = false;
					if(_groupAsset.HasField("preload"))
					{
						_groupPreload = _groupAsset.GetField("preload").b;
					}
					bool _groupAdvance = false;
					if(_groupAsset.HasField("advance"))
					{
						_groupAdvance = _groupAsset.GetField("advance").b;
					}
					bool _groupServer = false;
					if(_groupAsset.HasField("server"))
					{
						_groupServer = _groupAsset.GetField("server").b;
					}
					bool _needRelease=false;
					if(_groupAsset.HasField("releaseMemory"))
					{
						_needRelease = _groupAsset.GetField("releaseMemory").b;
					}
					bool _needReTryDownload=false;
					if(_groupAsset.HasField("needReTryDownload"))
					{
						_needReTryDownload = _groupAsset.GetField("needReTryDownload").b;
					}
					// A group without reTryCount allows five retries.
					int _reTryCount=5;
					if(_groupAsset.HasField("reTryCount"))
					{
						_reTryCount = (int)_groupAsset.GetField("reTryCount").n;
					}
					JSONObject _groupAssetNames = _groupAsset.GetField("names");
					if (_groupAssetNames.Count > 0)
					{
						for (int j = 0; j < _groupAssetNames.Count; j++)
						{
							// Each names entry is a single-key object whose key is the asset name
							// and whose value is its md5 string.
							string _assetName = _groupAssetNames[j].keys[0];
							
							string _assetMd5 = _groupAssetNames[j].list[0].str;

							// If a name appears in several groups, the first occurrence keeps its
							// md5 and settings and later ones are ignored.
							if(!md5.ContainsKey(_assetName)){
								md5.Add(_assetName, _assetMd5);
								Asset _asset = new Asset(_assetName, _groupType, _groupVersion,
								                         _groupPreload, _groupAdvance, _groupServer,_needRelease,_reTryCount,_needReTryDownload);
								nameAssets.Add(_asset.name, _asset);
								// Preload assets are queued for AutoPreLoadAssets; the list is
								// appended to and not reset here.
								if(_groupPreload){
									needFirstPreLoadAssets.Add(_asset);
								}
							}
						}
					}
				}
				break;
			case "descriptionLoad":
				assetDesLoadDic=new Dictionary<string, string>();
                foreach (JSONObject _groupAsset in _assetData.list[i].list)
                {
					string _fileName=_groupAsset.keys[0];
					string _name=_groupAsset.list[0].str;
					// Dictionary.Add throws on a duplicate key, which aborts the parse before
					// assetInfoLoaded is set.
					assetDesLoadDic.Add(_fileName,_name);
				}
				break;
			case "descriptionInstall":
				assetDesInstallDic=new Dictionary<string, string>();
                foreach (JSONObject _groupAsset in _assetData.list[i].list)
                {
					string key=_groupAsset.keys[0];
					string _name=_groupAsset.list[0].str;
					assetDesInstallDic.Add(key,_name);
				}
				break;
			case "needReleaseMemory":
				needReleaseMemoryLoadDic=new Dictionary<string, bool>();
                foreach (JSONObject _groupAsset in _assetData.list[i].list)
                {
					string _fileName=_groupAsset.keys[0];
					bool _name=_groupAsset.list[0].b;
					needReleaseMemoryLoadDic.Add(_fileName,_name);
				}
				break;
			}
		}
		// Set only after every key parsed without an exception.
		assetInfoLoaded = true;
	}
	/// <summary>
	/// Parses the same manifest format into the package tables. Retries are always off, and no
	/// preload queue, descriptions or release list are built.
	/// </summary>
	public void SetPackageAssetInfo(string _assetContent)
	{
		JSONObject _assetData = new JSONObject(_assetContent);
		
		packageNameAssets = new Dictionary<string, Asset>();
		
		for (int i = 0; i < _assetData.Count; i++)
		{
			string _infoKey = _assetData.keys[i].ToString();
			switch (_infoKey)
			{
			case "version":
				assetInfoVersion = (long)_assetData.list[i].n;
				break;
				
			case "group_assets":
				packageMd5 = new Dictionary<string,string>();
				foreach (JSONObject _groupAsset in _assetData.list[i].list)
				{
					string _groupType = _groupAsset.GetField("type").str;
					double _groupVersion = _groupAsset.GetField("version").n;
					bool _groupPreload = false;
					if(_groupAsset.HasField("preload"))
					{
						_groupPreload = _groupAsset.GetField("preload").b;
					}
					bool _groupAdvance = false;
					if(_groupAsset.HasField("advance"))
					{
						_groupAdvance = _groupAsset.GetField("advance").b;
					}
					bool _groupServer = false;
					if(_groupAsset.HasField("server"))
					{
						_groupServer = _groupAsset.GetField("server").b;
					}
					bool _needRelease=false;
					if(_groupAsset.HasField("releaseMemory"))
					{
						_needRelease = _groupAsset.GetField("releaseMemory").b;
					}
					int _reTryCount=5;
					if(_groupAsset.HasField("reTryCount"))
					{
						_reTryCount = (int)_groupAsset.GetField("reTryCount").n;
					}

					JSONObject _groupAssetNames = _groupAsset.GetField("names");
					if (_groupAssetNames.Count > 0)
					{
						for (int j = 0; j < _groupAssetNames.Count; j++)
						{
							string _assetName = _groupAssetNames[j].keys[0];
							string _assetMd5 = _groupAssetNames[j].list[0].str;
							
							if(!packageMd5.ContainsKey(_assetName)){
								packageMd5.Add(_assetName, _assetMd5);
								
								Asset _asset = new Asset(_assetName, _groupType, _groupVersion,
								                         _groupPreload, _groupAdvance, _groupServer,_needRelease,_reTryCount,false);
								
								packageNameAssets.Add(_asset.name, _asset);
							}
						}
					}
				}
				break;
			}
		}
	}
	/// <summary>
	/// True when the manifest knows the asset and the package copy differs. For example, an asset
	/// in nameAssets but absent from packageNameAssets makes HasSameVersion false, so this returns
	/// true.
	/// </summary>
	public bool isNeedLoadByAssetName(string _assetName)
	{
		bool ret=false;
		bool thisIsHave=(GetAssetByName(_assetName)==null)?false:true;
		bool hasSameVersion=HasSameVersion(_assetName);
		if(thisIsHave&&!hasSameVersion)
		{
			ret=true;
		}
		return ret;
	}
	public bool HasSameVersion(string _assetName)
	{
		bool ret=false;
		// Indexing both md5 maps assumes they hold the same names as their asset dictionaries,
		// which the parsers keep by adding to both together.
		if(packageNameAssets.ContainsKey(_assetName)&&nameAssets.ContainsKey(_assetName))
		{
			if(packageMd5[_assetName]==md5[_assetName])
			{
				ret=true;
			}
		}
		return ret;
	}
	/// <summary>
	/// Starts "activity/Activity" at once and clears showLoadingProgress so isHasLoadingAsset stays
	/// false while the preload queue runs in the background.
	/// </summary>
	public void AutoPreLoadAssets()
	{
		LoadAssetBundleByName("activity/Activity");
		showLoadingProgress=false;
		foreach (Asset _asset in needFirstPreLoadAssets)
		{
			StartCoroutine(preloadAssetBundle(_asset));
		}
	}
	string baseSourceUrl = "http://assets.example/bundles/20160615/";
	/// <summary>
	/// For a server asset on iPhone with urlName "atlas/Blocks" and version 3, this gives
	/// AssetResourceUrl + "atlas/Blocks.iPhone.unity3d?nocache=3". Other assets resolve to the
	/// streaming-assets file.
	/// </summary>
	string GetBundUrlUrl(Asset asset){
		string url = string.Empty;
		
		if (asset.server) {
			url = LinesDefine.AssetResourceUrl + asset.urlName + GetPlatformSuffix() + ".unity3d?nocache=" + asset.version;
		} else {
			url = GetBundleLocalUrl(asset.name);
		}
		return url;
	}	
	string GetBundleLocalUrl(string bundleName){
		// The folder is always "unity/Android/", while the file suffix follows GetPlatformSuffix.
		string url = System.IO.Path.Combine(Application.streamingAssetsPath, "unity/Android/" + bundleName + GetPlatformSuffix() + ".unity3d");
		return url;
	}
	public static string GetPlatformSuffix()
	{
		string platformSuffix;
		// Every platform other than iPhone uses the ".Android" suffix.
		switch(Application.platform){
		case RuntimePlatform.IPhonePlayer:
			platformSuffix = ".iPhone";
			break;
		case RuntimePlatform.Android:
			platformSuffix = ".Android";
			break;
		default:
			platformSuffix = ".Android";
			platformSuffix = ".Android";
			break;
		}
		return platformSuffix;
	}
	/// <summary>
	/// Waits for Unity's cache, then stops early when this url and version are already cached,
	/// marking them used. Otherwise it runs the full load, so _isVersionCached is always false at
	/// that call.
	/// </summary>
	private IEnumerator preloadAssetBundle(Asset _asset,bool _enableCache = true,bool _justLoad = false)
	{
		while (!Caching.ready && _enableCache)
		{
			yield return null;
		}

		string _url = GetBundUrlUrl(_asset);
		int _version = (int)_asset.version;
		bool _isVersionCached = false;

		if (_enableCache && Caching.IsVersionCached(_url, _version))
		{
			Caching.MarkAsUsed(_url,_version);
			_isVersionCached = true;
			yield break;
		}

		yield return StartCoroutine(LoadAssetBundleByNameCoroutine(_asset.name, _isVersionCached,_enableCache,_justLoad));
	}
	public Asset GetAssetByName(string _name)
	{
		if(!nameAssets.ContainsKey(_name))
		{
			return null;
		}
		
		return nameAssets[_name];
	}
	public void LoadAssetBundleByName(string _name)
	{
		StartCoroutine(LoadAssetBundleByNameCoroutine(_name));
	}
	public bool IsDownloaded(string _name)
	{
		string _url = LinesDefine.AssetResourceUrl + _name + GetPlatformSuffix() + ".unity3d";
		bool _isDown=false;
		// Only the persistent-storage path is checked; assets not served from the server return
		// true earlier because they ship inside the app.
		_url=GetBundlePersistentUrl(_name);
		Asset _asset=null;
		if(nameAssets.ContainsKey(_name))
		{
			_asset=nameAssets[_name];
			if(_asset!=null)
			{
				if(!_asset.server)
				{
					return true;
				}
			}
		}
		_isDown=System.IO.File.Exists(_url.Replace("file://",string.Empty));
		return _isDown;
	}
	public IEnumerator LoadAssetBundleByNameCoroutine(string _name,bool isVersionCached = false,bool enableCache = true,bool justload = false)
	{
		// Unknown names still get an entry with an outcome, so callers polling IsRequestDone or
		// IsRequestError do not wait forever. Embedded names load synchronously; anything else
		// times out at once.
		if (!nameAssets.ContainsKey(_name))
		{
			if(embeddedAssets.ContainsKey(_name)){
				bundleFiles[_name] = new BundleFile(embeddedAssets[_name], false);
				bundleFiles[_name].AddPageNames(lastPageName);
				bundleFiles[_name].Loaded(Resources.Load(_name));
				yield break;
			}
			bundleFiles[_name] = new BundleFile(new Asset(_name,""), false);
			bundleFiles[_name].Timeout();
			yield break;
		}
		Asset _asset = nameAssets[_name];
		bool shouldLoad = true;
		// A repeat request for a bundle already loaded or in flight only records the current page
		// name.
		if (IsLoaded(_name) || IsLoading(_name))
		{
			shouldLoad = false;
		}
		else
		{
			bundleFiles[_name] = new BundleFile(_asset, isVersionCached);
		}
		bundleFiles[_name].AddPageNames(lastPageName);
		if (!shouldLoad)
		{
			yield break;
		}
		// Waiting counts as loading for IsLoading, so duplicates that arrive while this one is
		// queued stop at the check above.
		bundleFiles[_name].Waiting();
		//---添加排队等候------
		while (DownloadingOrExtractingFileCount() >= MAX_CONNECTION_COUNT)
		{
			yield return new WaitForSeconds(0.1f);
		}
		
		// The strict check ignores this request's own Waiting state and stops only if something
		// else has progressed the entry meanwhile.
		if (IsLoaded(_name) || IsLoading(_name, true))
		{
			yield break;
		}
		// CancelAllLoading can remove the entry while this request waits in the queue.
		if(!bundleFiles.ContainsKey(_name))
		{
			yield break;
		}
		bundleFiles[_name].Downloading();
		string _url = GetBundUrlUrl(_asset);
		//----预先进行 判断下加载URL  服务器资源保存的路径是文件本身的md5值，记录的是AB包的md5值
		string nameSuffix = _asset.nameReal;
		// Without an md5 entry, this branch is skipped and _url stays the server or streaming url,
		// which is then loaded through Unity's cache below.
		if(md5.ContainsKey(nameSuffix))
		{
			bool _hasDown=false;
			// The local file is used only when its recorded md5 equals the manifest md5 and the
			// file exists.
			if(localMd5.HasField(nameSuffix))
			{
				if(localMd5.GetField(nameSuffix).Equals(md5[nameSuffix]))
				{
					_url=GetBundlePersistentUrl(_name);
					_hasDown=System.IO.File.Exists(_url.Replace("file://",string.Empty));
				}
			}
			// Assets not served from the server always go through the WWW path, which reads their
			// streaming-assets file.
			if(_hasDown&&!_asset.server)
			{
				_hasDown=false;
			}
			if(!_hasDown)
			{
				_url = GetBundUrlUrl(_asset);
				if (_asset.server)
				{
					// Appending the md5 makes the url change whenever the content changes.
					_url = _url+"&rand="+md5[nameSuffix];
				}

				using (WWW _www = new WWW(_url))
				{
					float _startAt = Time.realtimeSinceStartup;
					float _timeoutAt = _startAt + assetLoadingTimeoutSec;
					//----------------开始下载----------------	
					while (!_www.isDone)
					{
						float progress = currentAssetProgress = _www.progress;
						if (assetDesLoadDic.ContainsKey(_name))
						{
							if(_asset.server)
							{
								loadAssetDescription = assetDesLoadDic[_name];						
							}
							else if(assetDesInstallDic.ContainsKey(_name))
							{
								loadAssetDescription = assetDesInstallDic[_name];						
							}
						}

						// A timeout marks the entry, raises isError and resets the retry count.
						if (_timeoutAt < Time.realtimeSinceStartup && progress < 1f)
						{
							if(bundleFiles.ContainsKey(_name)){
								bundleFiles[_name].Timeout();
							}
							isError=true;
							if(assetsReTryLoadedCount.ContainsKey(_name)){
								assetsReTryLoadedCount.Remove(_name);
							}
							_www.Dispose();
							yield break;
						}
						
						// Near completion the status becomes Extracting, which still counts toward
						// the connection limit.
						if (progress > 0.9999f)
						{
							if (bundleFiles.ContainsKey(_name))
							{
								BundleFile _bundleFile = bundleFiles[_name];
								_bundleFile.Extracting();
							}
						}
						
						yield return 0;
					}
					// Removing the entry before restarting lets the new coroutine pass the
					// loaded-or-loading check. With reTryCount 5, failures one to five restart the
					// load, and the sixth marks an error.
					if (_www.error != null)
					{
						//***********************这是重试错误资源的代码******************************
						if(openAssetNetLock&&_asset!=null&&_asset.needReTryDownload)
						{
							if(!assetsReTryLoadedCount.ContainsKey(_name))
							{
								assetsReTryLoadedCount[_name]=1;
							}
							else
							{
								int _v=assetsReTryLoadedCount[_name];
								_v++;
								assetsReTryLoadedCount[_name]=_v;
							}
							int _reTryCount=assetsReTryLoadedCount[_name];
							_www.Dispose();
							if(_reTryCount>_asset.reTryCount)
							{
								if(bundleFiles.ContainsKey(_name)){
									bundleFiles[_name].Error();
								}
								isError=true;
								assetsReTryLoadedCount.Remove(_name);
							}
							else
							{
								bundleFiles.Remove(_name);
								StartCoroutine(LoadAssetBundleByNameCoroutine(
									_name, isVersionCached, enableCache, justload));
								yield return new WaitForSeconds(1);
							}
						}
						else
						{
							if(bundleFiles.ContainsKey(_name))
							{
								bundleFiles[_name].Error();							
							}
							isError=true;
						}
						yield break;
					}
					// Only server downloads are verified; GetMd5 gives lowercase hex and the
					// comparison ignores case.
					string hash = md5[nameSuffix];
					if (_asset.server && !string.Equals(GetMd5(_www.bytes), hash, StringComparison.OrdinalIgnoreCase))
					{
						if(bundleFiles.ContainsKey(_name))
						{
							bundleFiles[_name].Error();
						}
						isError=true;
						if(assetsReTryLoadedCount.ContainsKey(_name))
						{
							assetsReTryLoadedCount.Remove(_name);
						}
						_www.Dispose();
						yield break;
					}
					// The result is in KB per second with integer division first: 2,560,000 bytes
					// over 2 s gives 2500 / 2 = 1250.
					currentLoadSpeed=_www.size/1024/(Time.realtimeSinceStartup-_startAt);
					//**************************************
					if (_asset.server)
					{
						// For "atlas/Blocks" the file is
						// "<persistentDataPath>/atlas/Blocks.Android.unity3d", and the immediate
						// parent folder name "atlas" is created under persistentDataPath.
						string _filePath=GetBundlePersistentUrl(_name).Replace("file://",string.Empty);
						string[] token = _filePath.Split('/');
						string dir=token[token.Length-2];
						dir = Path.Combine(Application.persistentDataPath, dir);
						if (!Directory.Exists(dir))
						{
							Directory.CreateDirectory(dir);
						}
						FileUtils.SetNoBackupFlag(dir);
						File.WriteAllBytes(_filePath,_www.bytes);
						FileUtils.SetNoBackupFlag(_filePath);
						// The md5 is recorded after the file is written, then
						// StartWatchWriteToFile persists it; an exception there marks the load
						// failed.
						if(!localMd5.HasField(nameSuffix))
						{
							localMd5.AddField(nameSuffix,hash);
						}
						else
						{
							localMd5.SetField(nameSuffix,hash);
						}
						try{
							localMd5.StartWatchWriteToFile();
						}
						catch
						{
							if(bundleFiles.ContainsKey(_name))
							{
								bundleFiles[_name].Error();
							}
							isError=true;
							yield break;
						}
					}
					// justload stops after the download and save: the entry is marked Loaded
					// without an AssetBundle.
					if(justload)
					{	
						if(bundleFiles.ContainsKey(_name))
						{	
							bundleFiles[_name].Loaded();
						}
					}
					else
					{
						// When HasFlagAssetAndRecord is false, no bundle is created, and the
						// ClearUnUseAssets call below removes the entry.
						if(HasFlagAssetAndRecord(_asset.name))
						{
							var abr = AssetBundle.CreateFromMemory(_www.bytes);
							yield return abr;
							
							if(bundleFiles.ContainsKey(_name))
							{
								bundleFiles[_name].Loaded(abr.assetBundle);
							}
							abr = null;
						 }
					}
					if(assetsReTryLoadedCount.ContainsKey(_name))
					{
						assetsReTryLoadedCount.Remove(_name);
					}
					ClearUnUseAssets();
					_www.Dispose();
					yield break;
				}
			}
			_url = GetBundlePersistentUrl(_name);
		}

		if (justload)
		{	
			if(bundleFiles.ContainsKey(_name))
			{	
				bundleFiles[_name].Loaded();
			}
			yield break;
		}
		// LoadFromCacheOrDownload keys the cache on url and the integer version; with caching off
		// a plain WWW is used.
		using (WWW _www = enableCache ? WWW.LoadFromCacheOrDownload(_url, (int)_asset.version) : new WWW(_url))
		{
			float _startAt = Time.realtimeSinceStartup;
			float _timeoutAt = _startAt + assetLoadingTimeoutSec;
			//----------------开始下载----------------
			while (!_www.isDone)
			{
				float progress = currentAssetProgress = _www.progress;
				if (assetDesInstallDic.ContainsKey(_name))
				{
					loadAssetDescription = assetDesInstallDic[_name];						
				}
				if (_timeoutAt < Time.realtimeSinceStartup && progress < 1f)
				{
					if(bundleFiles.ContainsKey(_name))
					{
						bundleFiles[_name].Timeout();						
					}
					isError=true;
					yield break;
				}
				
				if (progress > 0.9999f)
				{
					if (bundleFiles.ContainsKey(_name))
					{
						bundleFiles[_name].Extracting();
					}
				}
				
				yield return 0;
			}
			if (_www.error != null)
			{
				if(openAssetNetLock&&_asset!=null&&_asset.needReTryDownload)
				{
					if(!assetsReTryLoadedCount.ContainsKey(_name))
					{
						assetsReTryLoadedCount[_name]=1;
					}
					else
					{
						int _v=assetsReTryLoadedCount[_name];
						_v++;
						assetsReTryLoadedCount[_name]=_v;
					}
					int _reTryCount=assetsReTryLoadedCount[_name];
					_www.Dispose();
					if(_reTryCount>_asset.reTryCount)
					{
						if(bundleFiles.ContainsKey(_name)){
							bundleFiles[_name].Error();
						}
						isError=true;
						assetsReTryLoadedCount.Remove(_name);
					}
					else
					{
						bundleFiles.Remove(_name);
						StartCoroutine(LoadAssetBundleByNameCoroutine(
							_name, isVersionCached, enableCache, justload));
						yield return new WaitForSeconds(1);
					}
				}
				else
				{
					if(bundleFiles.ContainsKey(_name))
					{
						bundleFiles[_name].Error();							
					}
					isError=true;
				}
				yield break;
			}

			// The bundle is released at once with Unload(false), and the entry is marked Loaded
			// without content.
			if (justload)
			{
				_www.assetBundle.Unload(false);
				if(bundleFiles.ContainsKey(_name))
				{
					bundleFiles[_name].Loaded();					
				}
			}
			else
			{
				if (bundleFiles.ContainsKey(_name))
				{
					// Same release rule as the download path: flagged bundles that no page uses
					// are not stored.
					if(HasFlagAssetAndRecord(_asset.name))
					{
						bundleFiles[_name].Loaded(_www.assetBundle);
					}
				}

				ClearUnUseAssets();
			}
			if(assetsReTryLoadedCount.ContainsKey(_name))
			{
				assetsReTryLoadedCount.Remove(_name);
			}
			_www.Dispose();
		}
	}
	private void CheckResourceuseAndUnLoad(Asset _asset)
	{
		// Runs the full sweep only when this asset is unused and on the release list.
		if (!iUseAsset(_asset.name) && needReleaseMemoryLoadDic.ContainsKey(_asset.name))
		{
			ClearUnUseAssets();
		}
	}

	//获取资源 子资源
	public Dictionary<string, UnityEngine.Object> GetAllContents(string _name)
	{
		// Every getter records lastPageName on the bundle and returns null for names never
		// requested.
		if(!bundleFiles.ContainsKey(_name))
		{
			return null;
		}
		bundleFiles[_name].AddPageNames(lastPageName);
		return bundleFiles[_name].contentsCache;
	}
	
	public T GetContents<T>(string _name, string _assetName = "") where T : UnityEngine.Object
	{
		
		if(!bundleFiles.ContainsKey(_name))
		{
			return null;
		}
		bundleFiles[_name].AddPageNames(lastPageName);
		return bundleFiles[_name].GetContents<T>(_assetName);
	}
	
	public T GetContentsByMainAssete<T>(string _name, string _assetName = "") where T : UnityEngine.Object
	{
		if(!bundleFiles.ContainsKey(_name))
		{
			return null;
		}
		bundleFiles[_name].AddPageNames(lastPageName);
		// _assetName is ignored; the main asset is cast with as, giving null on a type mismatch.
		return bundleFiles[_name].mainAsset as T;
	}
	
	public T GetContentsByAssetBundle<T>(string _name, string _assetName = "") where T : UnityEngine.Object
	{
		if(!bundleFiles.ContainsKey(_name))
		{
			return null;
		}
		bundleFiles[_name].AddPageNames(lastPageName);
		bundleFiles[_name].AddPageNames(lastPageName);

		return bundleFiles[_name].GetContentsByAssetBundle<T>(_assetName);
	}
	
	public AssetBundle GetAssetBundle(string _name)
	{
		if(!bundleFiles.ContainsKey(_name))
		{
			return null;
		}
		bundleFiles[_name].AddPageNames(lastPageName);
		return bundleFiles[_name].assetBundle;
	}
	
	public void Unload(string _name)
	{
		// NameAfterFilter returns the name unchanged.
		_name = NameAfterFilter(_name);

		if(!bundleFiles.ContainsKey(_name))
		{
			return;
		}
		bundleFiles[_name].Unload();
		bundleFiles.Remove(_name);
	}
	
	/// <summary>
	/// Attached to a bundle whenever it is requested or read.
	/// </summary>
	public string lastPageName = string.Empty;
	
	List<string> GetPageNames()
	{
		return new List<string>();
	}
	
	/// <summary>
	/// One MD5 instance is reused for every hash.
	/// </summary>
	static MD5 md5Service = MD5.Create();
	string GetMd5(byte[] bytes)
	{
		byte[] _hash = md5Service.ComputeHash(bytes);
		// BitConverter gives dash-separated pairs; removing the dashes and lowercasing leaves 32
		// lowercase hex characters, matching the manifest format compared above.
		return BitConverter.ToString(_hash).Replace("-", string.Empty).ToLowerInvariant();
	}
	
	public static string GetBundlePersistentUrl(string bundleName){
		string url = "file://" + Application.persistentDataPath + "/"+ bundleName + GetPlatformSuffix() + ".unity3d";
		return url;
	}
	
	string NameAfterFilter(string _name){
		return _name;
	}	
	private int advanceLoadingCount = 0; // 点击主菜单蓝色按钮 预加载多少个（永远不能超出连接数）
	private int __advanceLoadedCount = 0; // 预加载进度
	public int advanceLoadedCount{ get { return __advanceLoadedCount; } }
	
	public int GetAdvanceNeedLoadCount ()
	{
		// Zero before the first AdvanceLoad and after CancelAllLoading.
		return advanceNeedLoadList == null ? 0 : advanceNeedLoadList.Count;
	}
	
	private List<Asset> advanceNeedLoadList;
	/// <summary>
	/// The loaded count is reset after the list is built because GetNeedAdvanceAssets also
	/// increments it; AdvanceReadyLoad counts the current files again.
	/// </summary>
	public void AdvanceLoad ()
	{
		advanceLoadingCount = 0;
		advanceNeedLoadList = GetNeedAdvanceAssets ();
		__advanceLoadedCount = 0;
		StartCoroutine (AdvanceReadyLoad ());
	}
	
	/// <summary>
	/// Handles one item per frame. Files whose recorded md5 matches count as done at once, and the
	/// rest wait until fewer than ten advance downloads are in flight.
	/// </summary>
	private IEnumerator AdvanceReadyLoad ()
	{
		foreach (var item in advanceNeedLoadList) {
			if (localMd5.HasField (item.nameReal) && localMd5.GetField (item.nameReal) == md5 [item.nameReal]) {
				__advanceLoadedCount ++;
			} else {
				while (advanceLoadingCount >= MAX_CONNECTION_COUNT) {
					yield return 0;
				}
				advanceLoadingCount ++;
				StartCoroutine (JustLoadAsset (item));
			}
			yield return 0;
		}
	}
	
	private List<Asset> GetNeedAdvanceAssets ()
	{
		List<Asset> _list = new List<Asset> ();
		foreach (Asset _asset in nameAssets.Values) {
			// Selects advance assets that are neither loaded nor loading and have a manifest md5.
			if (_asset.advance && !IsLoaded (_asset.nameReal) && !IsLoading (_asset.nameReal) && md5.ContainsKey (_asset.nameReal)) {
				_list.Add (_asset);
				if (localMd5.HasField (_asset.nameReal) &&
				    localMd5.GetField (_asset.nameReal) == md5 [_asset.nameReal]) {
					__advanceLoadedCount ++;
				}
			}
		}
		return _list;
	}
	public void CancelAllLoading ()
	{
		// Deactivating the GameObject stops every coroutine running on this component, including
		// queued loads and advance downloads.
		this.gameObject.SetActive (false);
		this.gameObject.SetActive (true);
		//----- 清空正在等待加载的资源计数器--------
		advanceLoadingCount = 0;
		__advanceLoadedCount = 0;
		advanceNeedLoadList = null;
		//---------------
		localMd5.StartWatchWriteToFile ();
		//这里是添加了处理 可能还没回来的下载 清掉了状态。
		List<string> _needReMoveKeyList = new List<string>();
		foreach (KeyValuePair<string, BundleFile> value in bundleFiles) {
			if(value.Value.status==BundleFile.Status.Waiting||value.Value.status==BundleFile.Status.Downloading||value.Value.status==BundleFile.Status.Extracting){
				// Entries left mid-load would never finish once their coroutines stop, so they are
				// dropped. Map scene entries are kept.
				if(value.Value.asset.type!="mapScence"){
					_needReMoveKeyList.Add(value.Key);
				}
			}
		}
		foreach (string _asset in _needReMoveKeyList) {
			if (bundleFiles.ContainsKey (_asset)) {
				bundleFiles.Remove(_asset);
			}
		}
	}
	/// <summary>
	/// Downloads to disk only. Every exit decrements the in-flight count and increments the loaded
	/// count, so timeouts and errors still count as finished.
	/// </summary>
	private IEnumerator JustLoadAsset (Asset _asset)
	{
		string _name = _asset.nameReal;
		if (IsLoaded (_name) || IsLoading (_name)) {//别被掉包了  已经被加载了
			advanceLoadingCount --;
			__advanceLoadedCount ++;
			yield break;
		}
		
		string _url = GetBundUrlUrl (_asset);
		if (_asset.server) {
			_url = _url + "&rand=" + md5 [_name];
		}
		WWW _www = new WWW (_url);
		float _startAt = Time.realtimeSinceStartup;
		float _timeoutAt = _startAt + assetLoadingTimeoutSec;
		while (!_www.isDone) {
			// Unlike the main loader, this timeout does not check progress.
			if (_timeoutAt < Time.realtimeSinceStartup) {
				advanceLoadingCount --;
				__advanceLoadedCount ++;
				_www = null;
				yield break;
			}
			yield return 0;
		}
		
		if (_www.error != null) {
			advanceLoadingCount --;
			__advanceLoadedCount ++;
			_www.Dispose ();
			_www = null;
			yield break;
		}
		string hash = GetMd5 (_www.bytes);
		// Unlike the main loader, this speed is in bytes per second.
		currentLoadSpeed = _www.size /
			(Time.realtimeSinceStartup - _startAt);
		// The file is saved only when its hash matches the manifest.
		if (string.Equals (hash, md5 [_name], StringComparison.OrdinalIgnoreCase)) {
			SaveFileToLocal (_name, _www.bytes, md5 [_name]);
		}
		__advanceLoadedCount ++;
		advanceLoadingCount --;
		_www = null;
		yield return 0;
	}
	/// <summary>
	/// Any exception is swallowed; the md5 record changes only after the write succeeded.
	/// </summary>
	private void SaveFileToLocal (string _name, byte[] _data, string _hash)
	{
		string _filePath = GetBundlePersistentUrl (_name).Replace ("file://", string.Empty);
		try {
			string[] token = _filePath.Split ('/');
			string dir = token [token.Length - 2];
            dir = System.IO.Path.Combine(Application.persistentDataPath, dir);
			if (!Directory.Exists (dir)) {
				Directory.CreateDirectory (dir);
				// The no-backup flag is set on the folder only when this call creates it.
				FileUtils.SetNoBackupFlag(dir);
			}
			File.WriteAllBytes (_filePath, _data);
			FileUtils.SetNoBackupFlag(_filePath);
			if (!localMd5.HasField (_name)) {
				localMd5.AddField (_name, _hash);
			} else {
				localMd5.SetField (_name, _hash);
			}
		} catch (Exception) {
		}
	}
	
	public void ClearMapAssetBundle()
	{
		// Keys are collected first because removing from a Dictionary while enumerating it throws.
		ArrayList _tempList=new ArrayList();
		foreach(KeyValuePair<string, BundleFile> _bundle in bundleFiles)
		{
			BundleFile _bundleFile=_bundle.Value;
			if(_bundleFile!=null&&_bundleFile.asset.type=="mapScence")
			{
				_bundleFile.Unload();
				_tempList.Add(_bundle.Key);
				_bundleFile=null;
			}
		}
		foreach(string _v in _tempList)	
		{
			if(bundleFiles.ContainsKey(_v))
			{
				bundleFiles.Remove(_v);
			}
		}
	}

	/// <summary>
	/// Unloads every bundle on the release list that no page uses, then always calls
	/// Resources.UnloadUnusedAssets.
	/// </summary>
	public void ClearUnUseAssets()
	{
		ArrayList _tempList=new ArrayList();
		foreach(KeyValuePair<string, BundleFile> _bundle in bundleFiles)
		{
			BundleFile _bundleFile=_bundle.Value;
			if(_bundleFile!=null&&!iUseAsset(_bundleFile.asset.name)&&needReleaseMemoryLoadDic.ContainsKey(_bundleFile.asset.name))
			{
				_bundleFile.Unload();
				_tempList.Add(_bundle.Key);
				_bundleFile=null;
			}
		}
		foreach(string _v in _tempList)	
		{
			if(bundleFiles.ContainsKey(_v))
			{
				bundleFiles.Remove(_v);
			}
		}
        Resources.UnloadUnusedAssets();
	}
	public void InitLoadSet()
	{
		nowCount=1;
		totalCount=1;
		showLoadingProgress=true;
	}

	/// <summary>
	/// Makes sure the md5 record exists, lets it delete the local files, and removes the "Test"
	/// folder recursively; errors are ignored.
	/// </summary>
	public void DeleteLocalAssetAssets()
	{
		try
		{
	        if (localMd5 == null)
	        {
	            localMd5 = new LocalRecodMd5();
	            localMd5.LoadLocalMd5AndInitialize();
	            localMd5.StartWatchWriteToFile();
	        }
	        localMd5.DeleteAllLocalAssets();
	        string[] _test = { "Test" };
	        foreach (string _v in _test)
	        {
	            string _push = Path.Combine(UnityEngine.Application.persistentDataPath, _v);
	            if (Directory.Exists(_push))
	            {
	                Directory.Delete(_push, true);
	            }
	        }
		}
		catch (Exception)
		{
		}
	}
	public void InitLoadCount()
	{
		nowCount=1;
		totalCount=1;
	}
    public void ClearAssetGc(){
        Resources.UnloadUnusedAssets();
        // needGc comes from GameConfig, so a full collection runs only when that config flag is
        // set.
        if (needGc) {
            System.GC.Collect();
        }
    }
	public void InitGameConfig(string _gameConfig)
	{
		// Supplies the data that the share-text and flag properties above read.
		GameConfig.instance().InitConfigData(_gameConfig);
	}
	public void ClearBattleAssetList()
	{
		tempBattleAssetList=new ArrayList();
	}
}
