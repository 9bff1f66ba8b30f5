/*
 * Tracks one asset bundle through a status lifecycle and holds the objects taken from it in
 * contentsCache, keyed by asset name, with the empty string used for a single main object.
 * Loaded(AssetBundle) fills the cache by choosing an AssetResourceInitializer routine from
 * asset.type. GetContents and GetContentsByAssetBundle read from that cache, and Unload releases
 * the cached assets and the bundle before clearing both. Callers poll isRequestDone and
 * isRequestFailed to learn when a request has finished.
 */
using UnityEngine;
using System.Collections.Generic;

public class BundleFile
{
	public enum Status
	{
		Waiting = 1,
		Downloading = 2,
		Extracting = 3,
		Loaded = 4,
		Timeout = 8,
		Error = 9
	}

	/// <summary>
	/// The status setters below only overwrite this field; no order of transitions is enforced.
	/// </summary>
	public Status status = Status.Waiting;
	public Asset asset;
	public AssetBundle assetBundle = null;
	public bool isVersionCached;

	public Object mainAsset;
	/// <summary>
	/// Null until a Loaded overload runs and again after Unload; GetContents treats null as a miss,
	/// while GetContentsByAssetBundle reads it directly.
	/// </summary>
	public Dictionary<string, Object> contentsCache = null;

	/// <summary>
	/// AddPageNames keeps these entries unique.
	/// </summary>
	public List<string> pageNames = new List<string>();

    private static Dictionary<string, int> lr = null;

    public BundleFile(Asset _asset, bool _isVersionCached = false)
	{
		asset = _asset;
		isVersionCached = _isVersionCached;
	}

	#region 

	public bool isWaiting
	{
		get { return status == Status.Waiting; }
	}

	public bool isDownloading
	{
		get { return status == Status.Downloading; }
	}

	public bool isExtracting
	{
		get { return status == Status.Extracting; }
	}

	public bool isLoaded
	{
		get { return status == Status.Loaded; }
	}

	public bool isTimeout
	{
		get { return status == Status.Timeout; }
	}

	public bool isError
	{
		get { return status == Status.Error; }
	}

	public void Waiting()
	{
		status = Status.Waiting;
	}

	public void Downloading()
	{
		status = Status.Downloading;
	}

	public void Extracting()
	{
		status = Status.Extracting;
	}

	public void Loaded()
	{
		status = Status.Loaded;
	}

	public void Timeout()
	{
		status = Status.Timeout;
	}

	public void Error()
	{
		status = Status.Error;
	}

	/// <summary>
	/// True only while downloading or extracting; Waiting does not count as loading.
	/// </summary>
	public bool isLoading
	{
		get { return (status == Status.Extracting || status == Status.Downloading); }
    }
	#endregion

	#region 

	/// <summary>
	/// Stores a single object under the empty-string key, which is the default name GetContents
	/// looks up.
	/// </summary>
	public void Loaded(Object _obj)
	{
		status = Status.Loaded;

		contentsCache = new Dictionary<string, Object>();

		contentsCache.Add(string.Empty, _obj);
    }

	public void SetLoadedFlag()
	{
		status = Status.Loaded;
    }

	/// <summary>
	/// The cache is created and the status set to Loaded before the null check, so a null bundle
	/// still leaves this Loaded with an empty cache and logs an error.
	/// </summary>
	public void Loaded(AssetBundle _assetBundle)
	{
		status = Status.Loaded;

		contentsCache = new Dictionary<string, Object>();
		bool isDestory = false;

        if (_assetBundle == null)
        {
            Debuger.LogError("BundleFile.Loaded Error! name : " + asset.name);
            return;
        }

		// Types not listed, such as "area", store the bundle's main asset under the empty key, so
		// GetContents<T>() with no name returns it.
		switch(asset.type)
		{
			// "background" and "font" leave the cache empty and keep the bundle in assetBundle, so
			// GetContentsByAssetBundle can load named assets on demand.
			case "background":
				break;

			case "effect":
				contentsCache = AssetResourceInitializer.InitEffectAssetBundle(_assetBundle, asset.name);
                
				break;

			case "atlas":
				contentsCache = AssetResourceInitializer.InitShareAssetBundle(_assetBundle);
                break;

			case "mapData":
				contentsCache = AssetResourceInitializer.InitMapData(_assetBundle);
                break;

			case "guideMapElement":
				contentsCache = AssetResourceInitializer.InitMapData(_assetBundle);
                break;

            case "activity":                
                contentsCache = AssetResourceInitializer.InitShareAssetBundle(_assetBundle);
                mainAsset = _assetBundle.mainAsset;
                break;

            case "mapScence":
                isDestory = false;
                contentsCache = AssetResourceInitializer.InitCommonAssetBundle(_assetBundle);
                break;

            case "sound":
				contentsCache = AssetResourceInitializer.InitCommonAssetBundle(_assetBundle);
                    mainAsset = _assetBundle.mainAsset;

                break;

            case "petPrefabs":                
                contentsCache = AssetResourceInitializer.InitPrefabAssetBundle(_assetBundle);
                break;

            case "copyBattle":
                contentsCache = AssetResourceInitializer.InitCopyPrefabAssetBundle(_assetBundle);
                break;
            case "timeBattle":
                contentsCache = AssetResourceInitializer.InitTimeBattleAssetBundle(_assetBundle);
                break;
            case "activitySmallPanel":
                contentsCache = AssetResourceInitializer.InitActivitySmallPanelAssetBundle(_assetBundle);
                break;

            case "mapElementsGuide":
				contentsCache = AssetResourceInitializer.InitShareAssetBundle(_assetBundle);
                break;

            case "fiveStar":
                contentsCache = AssetResourceInitializer.InitShareAssetBundle(_assetBundle);
                break;

            case "shareWeiBo":
                contentsCache = AssetResourceInitializer.InitShareAssetBundle(_assetBundle);
                break;

            case "battleUI":
				contentsCache = AssetResourceInitializer.InitShareAssetBundle(_assetBundle);
                mainAsset = _assetBundle.mainAsset;
                break;

            case "common":
                contentsCache = AssetResourceInitializer.InitCommonAssetBundle(_assetBundle);
                mainAsset = _assetBundle.mainAsset;
                break;

            case "font":
                isDestory = false;
                break;

            case "guide":
                isDestory = false;
                contentsCache.Add(string.Empty, _assetBundle.mainAsset);
                break;

            // Passes the main asset's string form to AssetResources and caches nothing.
            case "gameConfig":
                AssetResources.instance.InitGameConfig(_assetBundle.mainAsset.ToString());
                break;

            default:
				contentsCache.Add(string.Empty, _assetBundle.mainAsset);
				break;
		}

		if (isDestory)
		{
			_assetBundle.Unload(false);
			this.assetBundle = _assetBundle;
		}
		else
		{
			this.assetBundle = _assetBundle;
		}
	}
	#endregion

    #region 

    /// <summary>
    /// Done means finished either way (Loaded, Timeout or Error); isRequestFailed narrows this to
    /// the last two.
    /// </summary>
    public bool isRequestDone
    {
        get
        {
            switch (status)
            {
                case Status.Loaded:
                case Status.Timeout:
                case Status.Error:
                    return true;
                default:
                    break;
            }
            return false;
        }
    }

    public bool isRequestFailed
    {
        get
        {
            switch (status)
            {
                case Status.Timeout:
                case Status.Error:
                    return true;
                default:
                    break;
            }
            return false;
        }
    }

    public void AddPageNames(string _pageName)
    {
        if (!pageNames.Contains(_pageName))
        {
            pageNames.Add(_pageName);
        }
    }

    #endregion

    #region 

    /// <summary>
    /// Returns null for a missing cache or key, and also when the stored object is not a T, because
    /// of the as cast.
    /// </summary>
    public T GetContents<T>(string _assetName = "") where T : Object
	{
        if (contentsCache == null || !contentsCache.ContainsKey(_assetName))
        {
            if(typeof(T) == typeof(Texture))
            {
                return null as T;
            }
            return null as T;
        }

        return contentsCache[_assetName] as T;
	}

	/// <summary>
	/// On a miss, loads the asset, caches it under that name, then returns a second Load of the
	/// same name; later calls hit the cache. Both contentsCache and assetBundle must be non-null.
	/// </summary>
	public T GetContentsByAssetBundle<T>(string _assetName = "") where T : Object
	{
		if (!contentsCache.ContainsKey(_assetName))
		{
            Object obj = assetBundle.Load(_assetName);

            contentsCache.Add(_assetName, obj);

            return assetBundle.Load(_assetName) as T;
        }
		return contentsCache[_assetName] as T;
    }
    #endregion

    #region 

    /// <summary>
    /// Skips GameObjects when calling Resources.UnloadAsset, then unloads the bundle along with
    /// objects loaded from it, and nulls both fields so later GetContents calls return null.
    /// </summary>
    public void Unload()
	{
        if (contentsCache != null)
        {
            foreach (KeyValuePair<string, Object> item in contentsCache)
            {
                if (item.Value is GameObject)
                    continue;

                Resources.UnloadAsset(item.Value);
            }
        }

		if (assetBundle != null)
		{
			assetBundle.Unload(true);
        }
		assetBundle = null;

		contentsCache = null;
    }
	#endregion
}
