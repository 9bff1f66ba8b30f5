/*
 * Lazily created singleton that runs the copy battle flow around the screen. It derives the
 * current copy level from the pass records, converts between level IDs and copy IDs, loads, shows
 * and tears down the copy battle prefab and the entry dialog, and stores extra rewards per copy.
 * It is not a MonoBehaviour, so its loading coroutines run on MainMap_Change.changeInstance.
 * Opening goes from EnterCopyLevel to a server request to a callback that reuses or loads the
 * prefab; DestroyCopy or ShowOrHideCopyLevel(false) undo it.
 */
using UnityEngine;
using System.Collections;

using System.Collections.Generic;

using WelroTro.Data.Level;
using WelroTro.Data.Customs;

public class CopyBattleManager

{
    #region ====== 单例

    private static CopyBattleManager _instace;
    /// <summary>
    /// Cached copy battle instance. After GameObject.Destroy, Unity's overloaded null comparison
    /// makes it read as null, so the next entry loads the prefab again.
    /// </summary>
    private GameObject CopyLevel;
    /// <summary>
    /// Prop ID of the reset item whose count CopyBattleMain shows and decrements.
    /// </summary>
    public static int ResetItemID = 20;
    public static int CopyBattleOpenLevel = 35;
    /// <summary>
    /// Set by ShowOrHideCopyLevel and cleared once the entry dialog has loaded or the screen is
    /// destroyed. CopyBattleMain.Start reads it to jump straight into the current level.
    /// </summary>
    public bool isNextLevel = false;

    public static CopyBattleManager GetInstance() {
        if (_instace == null) {
            _instace = new CopyBattleManager();
        }
        return _instace;
    }
    #endregion

    #region ===<<<<< 成员变量
    #region >>>>> 时间
    // 转化时间倒计时字符串

    public int LeftSecond = 1;
    /// <summary>
    /// The getter formats the seconds GlobleTime reports for copyBattleLeftTime. The setter ignores
    /// its value and registers that key with LeftSecond.
    /// </summary>
    public string LeftTime
    {
		get {
			int time = GlobleTime.instance.GetTimeValue("copyBattleLeftTime");
			return GlobleTime.GetyTimeStringTypeOne(time);
		}
		set{
			GlobleTime.instance.AddTimeKey("copyBattleLeftTime", LeftSecond);
		}
    }
    #endregion
    #endregion

    #region >>>>>updateView
    // 是否刷新
    private bool _isChange;
    public bool isChange
    {
        get { return _isChange; }
        set { _isChange = value; }
    }

    // 当前进行关卡
    private int _curLevel;
    /// <summary>       
    /// 当前进行关卡
    /// </summary>
    public int curLevel
    {
        // Reading has side effects. The cached level is replaced by the highest passed copy level
        // from the records, raised to at least 1001, and isChange is set when it grew past the
        // previous cached value. For example, a cache of 1003 and a record of 1004 returns 1004
        // and sets isChange; the next read finds no growth.
        get
        {
            int oldLevel = _curLevel;
            _curLevel = LevelRecordDataList.GetInstance().GetCopyPassMaxLevel();
            if (_curLevel < 1001)
            {
                _curLevel = 1001;
            }
			if (_curLevel != 1001 && _curLevel > oldLevel){
				_isChange = true;
			}
			return _curLevel;
        }
        set { _curLevel = value; }
    }

    /// <summary>
    /// 关卡ID转化为 副本ID
    /// </summary>
    /// <param name="temp"></param>
    /// <returns>返回副本ID</returns>
    public int LevelIdToCopyID(int temp)
    {
        // Copy IDs are level IDs minus 1000, so 1005 becomes 5; any ID of 1000 or less returns -1.
        if (temp <= 1000)
        {
            return -1;
        }
        return temp - 1000;
    }

    /// <summary>
    /// 副本ID转化为 关卡ID
    /// </summary>
    /// <param name="temp"></param>
    /// <returns>返回关卡ID</returns>
    public int CopyIdToLevelID(int temp)
    {
        // Adds 1000 to IDs up to 1000, so 5 becomes 1005; larger values are returned unchanged.
        if (temp <= 1000)
        {
            return 1000 + temp;
        }
        return temp;
    }

    /// <summary>
    /// 副本玩法是否开启
    /// </summary>
    /// <returns></returns>
    public bool IsOpenCopyBattle()
    {
        // Opens once the highest opened level reaches 35, the same number CopyBattleOpenLevel
        // holds.
        int passlevel = LevelRecordDataList.GetInstance().GetMaxOpenLevel();
        if (passlevel >= 35)
        {
            return true;
        }
        return false;
    }

    #endregion


    /// <summary>
    /// 进入副本关卡
    /// </summary>
    public void EnterCopyLevel()
    {
        // The main map is removed before the request goes out. The callback ignores the success
        // flag and shows the copy level either way.
        NetLoading.GetInstance().ShowGameLoading(true);

        ChangeScene.RemoveNowMainMapStatic();

        RQOrderCopyRward rqOrder = new RQOrderCopyRward();
        RPOrderCopyReward data = new RPOrderCopyReward(EnterCopyLevelCallBack);
        HttpManager.GetInstance().SendPost(rqOrder, data);
        
    }

    private void EnterCopyLevelCallBack(bool issuc,object[] objs)
    {
        if (CopyLevel != null)
        {
            CopyLevel.SetActive(true);
        }
        else
        {
            MainMap_Change.changeInstance.StartCoroutine(LoadAsset());
        }
    }

    /// <summary>
    /// Waits frame by frame for the bundle, then instantiates the CopyBattle prefab under
    /// Map_Change with an identity local transform. It hides the map, shows the player info panel,
    /// and closes the game loading overlay one frame later.
    /// </summary>
    private IEnumerator LoadAsset()
    {
        string copyBattleAssetName = "copyBattle/CopyBattlePrefabs";
        AssetResources.instance.AddAssetName(copyBattleAssetName);
        AssetResources.instance.LoadAssetBundleByName(copyBattleAssetName);
        while (!AssetResources.instance.IsRequestDone(copyBattleAssetName)) {
            yield return 0;
        }
        GameObject copy = AssetResources.instance.GetContentsByAssetBundle<GameObject>(copyBattleAssetName, "CopyBattle");
        
        CopyLevel = GameObject.Instantiate(copy) as GameObject;
        Transform trma = GameObject.Find("Map_Change").transform;
        if( trma != null)
        {
            CopyLevel.transform.SetParent(trma);
        }
        CopyLevel.transform.localScale = Vector3.one;
        CopyLevel.transform.localPosition = Vector3.zero;
        CopyLevel.transform.localEulerAngles = Vector3.zero;

        MainMap_Change.changeInstance.SetMapHide();
        MainMap_Change.changeInstance.playerInfo.VisibleInfoShow();

        yield return null;

        NetLoading.GetInstance().EndGameLoading();
    }


    public void EnterCopyLevelNewCheck()
    {
		NetLoading.GetInstance().ShowLoading();
        MainMap_Change.changeInstance.StartCoroutine(LoadCheckAsset());
    }

    private IEnumerator LoadCheckAsset()
    {
        string copyBattleAssetName = "common/EnterCopyDialogPrefab";
        AssetResources.instance.AddAssetName(copyBattleAssetName);
        AssetResources.instance.LoadAssetBundleByName(copyBattleAssetName);
        while (!AssetResources.instance.IsRequestDone(copyBattleAssetName))
        {
            yield return 0;
        }
        GameObject copy = AssetResources.instance.GetContentsByAssetBundle<GameObject>(copyBattleAssetName, "EnterCopyDialogPrefab");

        // If no CopyBattleMain is open, the dialog is still created but left unparented and
        // unpositioned.
        GameObject CheckpointDialogPrefabs = GameObject.Instantiate(copy) as GameObject;
        if (CopyBattleMain.instance != null)
        {
            CheckpointDialogPrefabs.transform.parent = CopyBattleMain.instance.gameObject.transform.FindChild("Canvas");
            CheckpointDialogPrefabs.transform.localPosition = new Vector3(0, -454, 0);
            CheckpointDialogPrefabs.transform.localScale = new Vector3(1, 1, 1);
        }
        GetInstance().isNextLevel = false;

        yield return null;
       
        NetLoading.GetInstance().EndLoading();

    }

    /// <summary>
    /// 回到主场景
    /// </summary>
    public void DestroyCopy()
    {
        // Reloads the main map, destroys the cached copy level and releases the bundle names of
        // the copy battle, its result prefabs and the battle scene before showing the map.
        ChangeScene.LoadNowMainMapStatic(false);
        MainMap_Change.changeInstance.Map1();
        if (CopyLevel != null)
        {
            GameObject.Destroy(CopyLevel.gameObject);
        }
        RemoveAsset();
        MainMap_Change.changeInstance.SetMapShow();
    }

    public void RemoveCopyAsset()
    {
        AssetResources.instance.RemoveUseAsseteName("copyBattle/CopyBattlePrefabs");
    }

    public void RemoveAsset()
    {        
        RemoveCopyAsset();      
        AssetResources.instance.RemoveUseAsseteName("common/DuplicateWinPrefabs");
        AssetResources.instance.RemoveUseAsseteName("common/DuplicateLosePrefabs");
        AssetResources.instance.RemoveUseAsseteName("common/BattleScene");
    }

    /// <summary>
    /// 显示隐藏副本关卡
    /// </summary>
    /// <param name="flag">True:显示 False:隐藏</param>
    public void ShowOrHideCopyLevel(bool flag,bool isnext = false)
    {
        // isNextLevel is stored before either branch so CopyBattleMain.Start can read it once the
        // screen loads.
        isNextLevel = isnext;
        if(flag) EnterCopyLevel();
        else{
            if (CopyLevel != null)
            {
                GameObject.Destroy(CopyLevel.gameObject);
            }	
            RemoveCopyAsset();
        }
    }

    #region ==== 额外奖励 =====>
    private Dictionary<string, RewardData> extraReward = new Dictionary<string, RewardData>();
    /// <summary>
    /// Keys are copy IDs as strings, matching how CopyItem builds them; adding an existing key
    /// replaces its reward.
    /// </summary>
    public void AddExtraReward(string key, RewardData data)
    {
		Debuger.Log ("========================="+key+"  "+data.PropID+"   "+data.PropNum);
        if (!extraReward.ContainsKey(key))
        {
            extraReward.Add(key, data);
        }
        else
        {
            extraReward[key] = data ;
        }
    }
	 /// <summary>
	 /// Returns null for a copy with no extra reward.
	 /// </summary>
	 public RewardData  GetExtraReward(string key)
    {
        if (extraReward.ContainsKey(key))
        {
			return extraReward[key];
        }
		return null;
    }
	
	#endregion

}
