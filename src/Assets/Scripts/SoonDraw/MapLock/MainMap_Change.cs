/*
 * Acts as the hub of the main map screen: it opens panels, switches between the map, the 3D scene
 * and the battle scene, and forwards requests to other managers. Awake stores the instance in a
 * static field, so the static helpers can reach it, and `battleScenePrefab` holds the current
 * battle object for later teardown. Most "Goto" methods follow one of two paths: a synchronous
 * Resources.Load and Instantiate, or a coroutine that registers an asset bundle, polls it each
 * frame until the request is done, and then instantiates the prefab. Either way the clone is
 * parented and its local position and scale are reset. Bundle loads are usually bracketed by
 * NetLoading's ShowLoading and EndLoading, and `bigmapminyesorno` is set to true whenever a panel
 * is opened over the map.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using WelroTro.Data.Shop;

public class MainMap_Change : MonoBehaviour
{
	#region 定义数据

	public GameObject ExiltShow;            // vip小卡
	public Canvas sweeppreats;              // 画布

	/// <summary>
	/// Static handle to the live instance. Awake sets it, and OnDestroy clears it only when it
	/// still points at the instance being destroyed, so the static helpers check it for null before
	/// using it.
	/// </summary>
	public static MainMap_Change changeInstance = null;

	public static void OpenUIWindow()
	{
		// When no instance exists this does nothing at all.
		if (changeInstance != null)
			changeInstance.SetThisScene(true);
	}

	public void ExlictShow()
	{
		ExiltShow.gameObject.SetActive(true);
	}

	public static void ClosUIWindow(GameObject battleScene = null)
	{
		// The reference is stored before the null check, so it is kept even when no instance
		// exists. Calling with no argument writes null, and the destroy helpers then have nothing
		// to remove.
		battleScenePrefab = battleScene;
		if (changeInstance != null)
			changeInstance.SetThisScene(false);
	}

	public GameObject catbutton;                    // 发财猫按钮
	public PlayerInfoManager playerInfo;
	/// <summary>
	/// Static, so it outlives the instance. GotoBattleScene and ClosUIWindow set it,
	/// DestoryBattleScene and DestoryUIWindow destroy it and null it, and OnDestroy only nulls it.
	/// </summary>
	public static GameObject battleScenePrefab;

	public static void DestoryBattleScene()
	{
		// 销毁战斗场景
		if (battleScenePrefab != null)
		{
			// RenderSettings.fog is global to the scene, so it stays on after the battle object is
			// gone unless it is switched off here.
			RenderSettings.fog = false;
			GameObject.Destroy(battleScenePrefab);
			// Nulling the reference makes a repeated call skip the destroy block. The player info
			// below is still shown either way.
			battleScenePrefab = null;
		}
		// 显示出角色信息
		if (changeInstance != null)
			changeInstance.playerInfo.VisibleInfoShow();
	}

	//销毁战斗场景
	public static void DuplicateDestoryBattleScene()
	{
		// Unlike DestoryBattleScene, this leaves fog and the static reference untouched. Once
		// Unity finishes the destroy at the end of the frame, its overloaded == makes later null
		// checks see the field as null.
		if (battleScenePrefab != null)
		{
			GameObject.Destroy(battleScenePrefab);
		}
	}

	public void AttackPrepare(int number1)
	{
		// Passes the number through unchanged to the big-map component.
		bigmapmain.AttackPrepare(number1);
	}

	public GameObject Mapsences;
	public GameObject Sences3D;
	public GameObject MainMap;
	public Transform AnimationBG;
	private GameObject CommonPass1;

	public GameObject firstpass1;                   // 关卡弹窗预制体

	public Big_Map_Main bigmapmain;

	public Camera sakuraCamera;         // UI摄像机
	public Setting settin;              // 设置窗口预制体
	public GameObject customerServicePerfab;    // 客服窗口预制体
	public Achievement achment;         // 成就窗口预制体
	public SettingPrefabs settingprefab;// 提示窗口预制体
	/// <summary>
	/// Set to true by every method here that opens a panel over the map, and set to false only by
	/// Tomap.
	/// </summary>
	public bool bigmapminyesorno;		// 大地图stop状态
	public Image load;
	public GameObject NeedHide;	        //需要隐藏的内容

	public void MapToSences()
	{

		// The scene is activated, and the main map shown, only when the scene is inactive; an
		// already active scene is left as it is.
		if (!Sences3D.active)
		{
			Sences3D.SetActive(true);
			ChangeScene.ShowMainMap();
		}
		// Requires a BigScene component on Sences3D; without one, the next line throws
		// NullReferenceException. The back reference lets that component call into this instance.
		BigScene bigscene = Sences3D.GetComponent<BigScene>();
		bigscene.mainmap = this;
		Sences3D = Sences3D;
	}

	public Transform Pet_Bg;

	public void Startgame()
	{
		Pet_Bg.active = true;
	}

	public ActiveUI activeObj;
	public RectTransform BagParent;

	public static void GotoBattleScene(GameObject battleScene)
	{
		// These first three lines dereference changeInstance directly, so a live instance must
		// exist; the later null check guards only the remaining lines.
		changeInstance.Sences3D.SetActive(false);
		ChangeScene.HiddenMainMap();
		changeInstance.playerInfo.HiddenInfoShow();
		// Stored so that DestoryBattleScene or DestoryUIWindow can later destroy this object and
		// turn fog off.
		battleScenePrefab = battleScene;
		if (changeInstance != null)
		{
			changeInstance.SetThisScene(false);
			changeInstance.playerInfo.gameObject.SetActive(false);

		}
	}

	public PlayerinfoPointcs StartAttackAnimationGameObject;
	// 世界地图回到游戏画面
	public void SetMapShow()
	{
		// Goes through the static instance rather than `this`; the two are the same object while
		// this is the registered instance.
		changeInstance.Sences3D.SetActive(true);
		ChangeScene.ShowMainMap();

	}

	// 游戏画面到世界地图
	public void SetMapHide()
	{
		changeInstance.Sences3D.SetActive(false);
		ChangeScene.HiddenMainMap();

	} 

	public void SetMapNeedShow()
	{
		// NeedHide is optional; the main map is shown whatever its value.
		if (NeedHide != null)
		{
			NeedHide.SetActive(true);
		}
		ChangeScene.ShowMainMap();
	}
	public void SetMapNeedHide()
	{
		if (NeedHide != null)
		{
			// Mirror of SetMapNeedShow: the optional object is hidden and the main map hidden.
			NeedHide.SetActive(false);
		}
		ChangeScene.HiddenMainMap();
	}


	//关闭窗口
	public static void DestoryUIWindow()
	{

		// Same teardown as DestoryBattleScene, but afterwards it calls SetThisScene(true) instead
		// of showing the player info.
		if (battleScenePrefab != null)
		{
			RenderSettings.fog = false;
			GameObject.Destroy(battleScenePrefab);
			battleScenePrefab = null;
		}
		if (changeInstance != null)
			changeInstance.SetThisScene(true);
	}
    
	void Awake()
	{
		Debuger.Log("MainMap_Change Awake 111");
		// If several instances wake, the last one to run Awake becomes the shared instance.
		changeInstance = this;
	}

	void OnDestroy()
	{
		// The guard keeps an older instance being destroyed from clearing a newer registration.
		// The battle object is only dereferenced here, not destroyed.
		if (changeInstance == this)
		{
			changeInstance = null;
			battleScenePrefab = null;

		}
	}
    
	public void generatePass()
	{
		CommonPass1 = Instantiate(Resources.Load("Prefabs/battlesences/testAudio") as GameObject) as GameObject;
		// Assigning transform.parent keeps the world position, so the local position and scale are
		// reset next to centre the clone in the canvas.
		CommonPass1.transform.parent = sweeppreats.transform;
		CommonPass1.transform.localPosition = new Vector3(0f, 0f, 0f);
		CommonPass1.transform.localScale = Vector3.one;
	}

	void Start()
	{
		// Start runs after every Awake, so changeInstance is already set by the time the scene is
		// wired up.
		MapToSences();
	}

	public TaskUIList taskUIListPrefab;
	[HideInInspector]
	public TaskUIList taskList;
	public RectTransform TaskRectTransParent;

	void Update()
	{
		//test
		if (Input.GetKeyDown(KeyCode.W))
		{
			// `name` here is the public string field declared below, which hides the object's own
			// name property, so the sound played is whatever that field holds.
			WelroTro.WelrotroAudioSource.GetInstance().PlaySoundOnName(name);
		}
	}
	#endregion

	public void SetThisScene(bool OnOff)
	{
	}

	public GameObject UIinfo;
	public string text;
	/**
	  * 跳转到农场
	  * */
	private GameObject Plant;

	public void GotoPlantScene()
	{
		SetThisScene(false);
		// A synchronous load that blocks the frame until the prefab is read. Unlike most panels
		// here, its world position, not its local position, is set to the origin.
		Plant = Instantiate(Resources.Load("Prefabs/GardenPrefab") as GameObject) as GameObject;
		Plant.transform.parent = this.transform;
		Plant.transform.position = new Vector3(0f, 0f, 0f);
		Plant.transform.localScale = new Vector3(1f, 1f, 1f);
	}

	public GameObject mapScene;
	public string name;
	private GameObject Pet;
	/**
	 * 跳转到宠物
	 * */
	public void GotoPet()
	{
		// 显示出选择角色面板

		SetThisScene(false);

		// The spinner is shown before the coroutine starts, so it covers every frame the bundle
		// takes to load.
		NetLoading.GetInstance().ShowLoading();
		StartCoroutine(LoadResutBoardAsset1("common/CharacterListPanel", "CharacterListPanel"));
		// Analytics event for the role click, sent as soon as the load starts rather than when the
		// panel appears.
		TalkDataManager.getInstance().EventWithLevelAndRole(TalkDataManager.ClickRole, 0);
	}
    
	/// <summary>
	/// Shared bundle pattern: register the name, start the load, then yield one frame per poll
	/// until IsRequestDone is true. For example, a load that finishes on the third check yields
	/// twice before reaching the instantiate step.
	/// </summary>
	IEnumerator LoadResutBoardAsset1(string assetName, string prefabName)
	{
		string copyBattleAssetName = assetName;
		AssetResources.instance.AddAssetName(assetName);
		AssetResources.instance.LoadAssetBundleByName(copyBattleAssetName);
        
		while (!AssetResources.instance.IsRequestDone(copyBattleAssetName))
		{
			yield return 0;
		}

		GameObject copy = AssetResources.instance.GetContentsByMainAssete<GameObject>(copyBattleAssetName, prefabName);
		Pet = Instantiate(copy) as GameObject;
		Pet.transform.parent = transform;
		// World x of 20 sets the panel apart from the map objects that sit at the origin.
		Pet.transform.position = new Vector3(20, 0, 0);
		Pet.transform.localScale = new Vector3(1f, 1f, 1f);

		bigmapminyesorno = true;
	}
    /**
 * 跳转到Gold
 * */
    [HideInInspector]
    public GameObject Shop;

    public void GotoGold()
    {
        // When there is no connection, the tip with key 10000 is shown and the method returns
        // before any loading starts.
        if (!LinesDefine.IsConnnet)
        {
            SystemPopUpBox.GetInstance().ShowPromptInfoBg(WelroTro.Data.PlayerData.PlayerInfo.instance.GetTipbyKey(10000), "PlayerInfoUICanvas");
            return;
        }

        // These static settings are written before the coroutine starts, so they are already in
        // place when the panel is instantiated.
        ActivityCenter.IsOnlyPackage = 2;
        ActivityCenter.OpenType = ActivityData.ActivityType.Type_ShakeTreeNew;


        NetLoading.GetInstance().ShowLoading();
        StartCoroutine(LoadGoldResutBoardAsset("common/ActivityCenterPanel", "ActivityCenterPanel"));
    }

    IEnumerator LoadGoldResutBoardAsset(string assetName, string prefabName)
    {
        string AssetName = assetName;
        AssetResources.instance.AddAssetName(AssetName);
        AssetResources.instance.LoadAssetBundleByName(AssetName);

        while (!AssetResources.instance.IsRequestDone(AssetName))
        {
            yield return 0;
        }

        // The spinner is ended as soon as the bundle is ready, before the panel is built.
        NetLoading.GetInstance().EndLoading();

        GameObject prefab = AssetResources.instance.GetContentsByMainAssete<GameObject>(AssetName, prefabName);
        // The spawn pose is taken from this object, but the local position is reset right after
        // parenting.
        GameObject go = Instantiate(prefab, transform.position, transform.rotation) as GameObject;

        // The parent is found by object name; GameObject.Find only returns active objects.
        GameObject Parent = GameObject.Find("CanvasMainMap");
        if (Parent != null) { go.transform.SetParent(Parent.transform); }
        go.transform.localScale = new Vector3(1, 1, 1);
        go.transform.localPosition = Vector3.zero;
        RectTransform rectTransform = (RectTransform)go.transform;
        rectTransform.anchoredPosition = Vector2.zero;
        // Copies the parent's sizeDelta; with centred anchors, a parent of 1080x1920 gives a panel
        // of the same size.
        rectTransform.sizeDelta = ((RectTransform)Parent.transform).sizeDelta;
    }

    [HideInInspector]
    public GameObject buy;

    [HideInInspector]
    public GameObject blackBg;

    #region 数据
    public Transform ShopTopParent;
    #endregion

    /**
     * 跳转到商店
     * */
    public void GotoShop()
	{
		//抽兔子界面
		SetThisScene(false);
		// Loaded synchronously from Resources. The clone is stored in Pet, replacing any earlier
		// reference without destroying that object.
		Object prefab = Resources.Load("Prefabs/ShopPrefab");
		GameObject go = prefab as GameObject;
		Pet = Instantiate(go) as GameObject;
		Pet.transform.parent = gameObject.transform;
		Pet.transform.localPosition = Vector3.zero;
		Pet.transform.localScale = new Vector3(1, 1, 1);
		bigmapminyesorno = true;
		// Analytics event named for the shop click on the big map.
		TalkingDataGA.OnEvent("大地图-点击商店", null);
	}

	/// <summary>
	/// 跳转到战斗场景
	/// </summary>
	public void GotoBattle()
	{
		// Unlike the panel loaders, no loading spinner is shown for the battle load.
		StartCoroutine(LoadResutBattleScenceAsset("common/BattleScene", "BattleScene"));
	}

	IEnumerator LoadResutBattleScenceAsset(string assetName, string prefabName)
	{
		AssetResources.instance.AddAssetName(assetName);
		AssetResources.instance.LoadAssetBundleByName(assetName);

		while (!AssetResources.instance.IsRequestDone(assetName))
		{
			yield return 0;
		}

		GameObject copy = AssetResources.instance.GetContentsByMainAssete<GameObject>(assetName, prefabName);
		GameObject obj = Instantiate(copy) as GameObject;
		// Handing the clone to GotoBattleScene hides the 3D scene, the main map and the player
		// info, and records the clone for later teardown.
		GotoBattleScene(obj);
	}

	public void SettingTips()
	{
		// Instantiating a component clones its whole GameObject and returns the matching component
		// on the clone.
		SettingPrefabs obj = Instantiate(settingprefab) as SettingPrefabs;
		obj.transform.SetParent(BagParent);
		obj.transform.localScale = new Vector3(1f, 1f, 1f);
		obj.transform.localPosition = new Vector3(0f, 0f, 0f);
		bigmapminyesorno = true;
	}

	public BackPackweizhi BackPack;
	public BackPackweizhi BackPack1;
	public void GotoBackPack()
	{
		// BackPack1 is the template. BackPack is pointed at it, cloned, and then overwritten with
		// the clone, so afterwards BackPack holds the latest instance while BackPack1 stays the
		// source.
		BackPack = BackPack1;
		BackPackweizhi bag = Instantiate(BackPack) as BackPackweizhi;
		BackPack = bag;
		bag.transform.SetParent(BagParent);
		bag.transform.localPosition = new Vector3(0f, 0f, 0f);
		bag.transform.localScale = new Vector3(1f, 1f, 1f);
		// Gives the backpack a back reference to this instance.
		bag.mainmap = this;
		bigmapminyesorno = true;
    }

	/// <summary>
	/// 跳转到签到
	/// </summary>
	public void GoToSign()
	{
		// Same offline guard as GotoGold: the tip is shown and nothing is loaded.
		if (!LinesDefine.IsConnnet)
		{
			SystemPopUpBox.GetInstance().ShowPromptInfoBg(WelroTro.Data.PlayerData.PlayerInfo.instance.GetTipbyKey(10000), "PlayerInfoUICanvas");
			return;
		}

		NetLoading.GetInstance().ShowLoading();
		StartCoroutine(LoadResutBoardAsset("common/SignInPrefab", "SignInPrefab"));
	}

	IEnumerator LoadResutBoardAsset(string assetName, string prefabName)
	{
		string copyBattleAssetName = assetName;
		AssetResources.instance.AddAssetName(assetName);
		AssetResources.instance.LoadAssetBundleByName(copyBattleAssetName);
		while (!AssetResources.instance.IsRequestDone(copyBattleAssetName))
		{
			yield return 0;
		}

		GameObject copy = AssetResources.instance.GetContentsByMainAssete<GameObject>(copyBattleAssetName, prefabName);
		// The prefab is handed to AddGameResultBoard, which ends the spinner and places the panel.
		AddGameResultBoard(copy);
	}

    public void AddGameResultBoard(GameObject signprefabs)
    {
        // The spinner is ended before the panel is instantiated.
        NetLoading.GetInstance().EndLoading();
        GameObject obj = Instantiate(signprefabs) as GameObject;
        obj.transform.SetParent(BagParent);
        obj.transform.localPosition = new Vector3(0f, 0f, 0f);
        obj.transform.localScale = new Vector3(1f, 1f, 1f);

        bigmapminyesorno = true;

        // Analytics event for the sign-in panel opening.
        TalkDataManager.getInstance().EventWithLevel(TalkDataManager.ShowSignOpen);
    }


    private GameObject Sign;
    /// <summary>
	/// 跳转到幸运大抽奖
	/// </summary>
    private GameObject Luck;

	public void GotoLuck()
	{
        SetThisScene(false);
		// A synchronous load, with the world position set to the origin in the same way as
		// GotoPlantScene.
		Luck = Instantiate(Resources.Load("Prefabs/LuckDrawScence") as GameObject) as GameObject;
		Luck.transform.parent = this.transform;
		Luck.transform.position = new Vector3(0f, 0f, 0f);
		Luck.transform.localScale = new Vector3(1f, 1f, 1f);
		bigmapminyesorno = true;
    }


    public SencesToMap tomapsences;
	public SencesToMap tomapsences1;
	public Transform MaptoSences;

	public void Tomap()
	{
		// Same template swap as GotoBackPack: tomapsences1 stays the source and tomapsences ends
		// up holding the new clone.
		tomapsences = tomapsences1;
		SencesToMap tomap = Instantiate(tomapsences) as SencesToMap;
		tomapsences = tomap;
		tomap.transform.parent = MaptoSences;
		// Scaled to 1.1 rather than 1, unlike the other panels here.
		tomap.transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
		tomap.mainmap = this;
		tomap.transform.localPosition = new Vector3(0f, 0f, 0f);
		// The only place in this class that sets the flag back to false.
		bigmapminyesorno = false;
	}

	public Camera Uicamera;

	//跳转到第一关
	public void Map1()
	{
		Sences3D.SetActive(true);
		
		// sakuraCamera is optional; Uicamera on the next line has no null check, so it must be
		// assigned.
		if (sakuraCamera != null)
			sakuraCamera.active = false;
		Uicamera.gameObject.SetActive(true);

		// Calls the `active` method on the PlayerinfoPointcs component, which starts the attack
		// animation object.
		StartAttackAnimationGameObject.active();
		// Records the main map state in ChangeScene after the cameras have been switched.
		ChangeScene.AddNowMainMapStatic();
	}

	// 设置窗口
	public void GoToSetting()
	{

		// Same component-prefab clone as SettingTips, placed under BagParent.
		Setting settingObj = Instantiate(settin) as Setting;
		settingObj.transform.parent = this.BagParent;
		settingObj.transform.localScale = new Vector3(1f, 1f, 1f);
		settingObj.transform.localPosition = new Vector3(0f, 0f, 0f);
		bigmapminyesorno = true;
		TalkingDataGA.OnEvent("大地图-点击设置", null);
	}

	// 成就窗口
	public void GoToArray()
	{

		// Achievement panel, cloned and placed under BagParent in the same way.
		Achievement achieveBoardObj = Instantiate(achment) as Achievement;
		achieveBoardObj.transform.parent = BagParent;
		achieveBoardObj.transform.localScale = new Vector3(1f, 1f, 1f);
		achieveBoardObj.transform.localPosition = new Vector3(0, 0, 0);
		bigmapminyesorno = true;
	}
	// 购买体力
	public void GoBuyEnergy()
	{
		Debuger.Log("========aaaaa===============");
		NetLoading.GetInstance().ShowLoading();
		// The spinner stays up until the coroutine has placed the board.
		StartCoroutine(LoadResutBoardAsset2("common/EnergyBoard", "EnergyBoard"));
	}

	IEnumerator LoadResutBoardAsset2(string assetName, string prefabName)
	{
		string EAssetName = assetName;
		AssetResources.instance.AddAssetName(EAssetName);
		AssetResources.instance.LoadAssetBundleByName(EAssetName);

		while (!AssetResources.instance.IsRequestDone(EAssetName))
		{
			yield return 0;
		}

		GameObject go = AssetResources.instance.GetContentsByMainAssete<GameObject>(EAssetName, prefabName);
		GameObject EnergyBoard = Instantiate(go) as GameObject;
		EnergyBoard.transform.parent = BagParent;
		EnergyBoard.transform.localPosition = new Vector3(0f, 0f, 0f);
		EnergyBoard.transform.localScale = new Vector3(1f, 1f, 1f);
		// Here EndLoading runs after the board is placed, not before.
		NetLoading.GetInstance().EndLoading();
	}

	// 系统弹窗
	public void Tips()
	{
		// 系统弹窗
		SystemPopUpBox.GetInstance().ShowPromptInfoBg("此功能尚未开启", "PlayerInfoUICanvas");
	}

	public void MapTips()
	{
		// Shows the prompt half a second later. WaitForSeconds uses scaled time, so with
		// Time.timeScale at 0 the prompt never appears.
		StartCoroutine(MapTips1(0.5f));
	}
	IEnumerator MapTips1(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		// 系统弹窗
		SystemPopUpBox.GetInstance().ShowPromptInfoBg("敬请期待", "PlayerInfoUICanvas");
	}
    /**
 * 跳转到任务
 * */

    public void GotoTask()
	{
		// 添加界面
		taskList = Instantiate(taskUIListPrefab) as TaskUIList;
		// The clone is also kept in taskList, so the latest task panel can be reached through that
		// field.
		taskList.transform.SetParent(TaskRectTransParent);
		taskList.transform.localPosition = new Vector3(0f, 0f, 0);
		taskList.transform.localScale = new Vector3(1, 1, 1);

		// Sizes the panel to its parent's rect whatever its anchors are; a parent of 800x600 gives
		// a panel of 800x600.
		taskList.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, TaskRectTransParent.rect.size.x);
		taskList.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, TaskRectTransParent.rect.size.y);

		TaskUIList obj = taskList.GetComponent<TaskUIList>();
		// Gives the task list a back reference to this instance.
		obj.mainmap = this;
		bigmapminyesorno = true;
	}
    public void GoToActive()
    {
        // Active panel, cloned and placed under BagParent.
        ActiveUI activeuiObj =  Instantiate(activeObj) as ActiveUI;
        activeuiObj.transform.parent = BagParent;
        activeuiObj.transform.localScale = new Vector3(1f, 1f, 1f);
        activeuiObj.transform.localPosition = new Vector3(0f, 0f, 0f);
        bigmapminyesorno = true;
    }


    /// <summary>
    /// 跳转到客服
    /// </summary>
    public void CustomerService()
	{
		// Falls back to the in-game service page only when the native call returns false. The
		// click event below is logged in both cases.
		if (!NativeManager.Instance.OpenServiceQQ())
		{
			OpenCustomerServicePage();
		}
        TalkDataManager.getInstance().EventWithLevelAndRole(TalkDataManager.ClickCustomer, 0);
    }
    /**
* 跳转到地址
* */
    public void Address()
	{
	}

    /// <summary>
    /// 添加 再来一页
    /// </summary>
    /// <param name="closeui"></param>
    public void AddSweepstakePass1(Transform parent,sweepstake1.CloseGoldUI closeui = null)
	{
		// closeui is optional and is passed through to the spawned panel unchanged.
		StartCoroutine(LoadResutAddSweepstakePass1("common/SweepstakePass1", "SweepstakePass1", parent, closeui));
	}


	IEnumerator LoadResutAddSweepstakePass1(string assetName, string prefabName, Transform parent, sweepstake1.CloseGoldUI closeui = null)
	{
		string copyBattleAssetName = assetName;
		AssetResources.instance.AddAssetName(assetName);
		AssetResources.instance.LoadAssetBundleByName(copyBattleAssetName);
		while (!AssetResources.instance.IsRequestDone(copyBattleAssetName))
		{
			yield return 0;
		}

		GameObject copy = AssetResources.instance.GetContentsByMainAssete<GameObject>(copyBattleAssetName, prefabName);
		AddAddSweepstakePass1(copy, parent, closeui);
	}

    public void AddAddSweepstakePass1(GameObject Sweepstakepass1, Transform parent, sweepstake1.CloseGoldUI closeui = null)
    {
        GameObject obj = Instantiate(Sweepstakepass1) as GameObject;
        
        // Fetched, but only the lookup inside the closeui check below is used.
        sweepstake1 reason = obj.GetComponent<sweepstake1>();
        obj.transform.SetParent(parent);
        obj.transform.localPosition = new Vector3(0f, 0f, 0f);
        obj.transform.localScale = new Vector3(1f, 1f, 1f);

        // The delegate is attached only when one was given and the clone has a sweepstake1
        // component.
        if (closeui != null)
        {
            sweepstake1 reason1 = obj.GetComponent<sweepstake1>();
            if (reason1 != null)
                reason1.InitDelegate(closeui);
        }

		// Ends the loading spinner once the panel is placed.
		NetLoading.GetInstance().EndLoading();
    }

	/// <summary>
	/// 请求幸运抽奖是否可以免费领取
	/// </summary>
	/// <param name="gameEventCallBack">Game event call back.</param>
	public void AddRessCatPass(WelroTro.HttpCommand.CommandDelegateGameCallBack gameEventCallBack)
	{

		// The request carries a single form field, the player's ID.
		HttpFormData hformDate = new HttpFormData();
		hformDate.AddField("playerID", WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.playerID);
		WelroTro.HttpCommand.HttpCommandByPhp httpCommandPhp = new WelroTro.HttpCommand.HttpCommandByPhp();
		// The PHP response goes to AddRessCatPassPHPCallBack, which also receives
		// gameEventCallBack so it can report the result.
		httpCommandPhp.HttpCommandByPHP(AddRessCatPassPHPCallBack, gameEventCallBack, "PlayerLuckDrawAction/getLuckDraw2Info/", hformDate, null, null);

	}

	public void AddRessCatPassPHPCallBack(bool isSuccess, string result, WelroTro.HttpCommand.CommandDelegateGameCallBack gameEventCallBack)
	{
		// A transport failure skips parsing, but still reaches the callback below with false.
		if (isSuccess)
		{

			LitJson.JsonData resultData = LitJson.JsonMapper.ToObject(result);

			// The explicit cast throws if "status" is missing or not an integer, and then the
			// callback below is not reached.
			int status = (int)resultData["status"];
			if (status == 1)
			{
				LitJson.JsonData d_Result = resultData["data"];

				// LuckyFreeTime is sent as a string and parsed here. For example, "3" stores 3,
				// and a non-numeric value throws before the panel opens.
				WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.sweepstakeGiveTime = int.Parse((string)d_Result["LuckyFreeTime"]);

				PlutusCatDataObtained();
			}
			else
			{
				SystemPopUpBox.GetInstance().ShowPromptInfoBg("打开开运大奖失败", "PlayerInfoUICanvas");
				// A server-side refusal is turned into a failure, so the caller sees false even
				// though the request itself succeeded.
				isSuccess = false;
			}

		}

		// Called once per response on every path that does not throw, with the final value of
		// isSuccess.
		if (gameEventCallBack != null)
		{
			gameEventCallBack(isSuccess);
		}
	}

    /// <summary>
    /// 跳抽界面再跳转到幸运大抽奖界面
    /// </summary>
    public void Address1()
	{
		// Opens the sweepstake panel directly, without first asking the server for the free-draw
		// data.
		PlutusCatDataObtained();
	}

	void SignCallBack(bool isSuc)
	{

	}

	/// <summary> 获取财猫礼物 </summary>
	public void PlutusCatDataObtained()
	{

		// The click analytics event is sent when the load starts, not when the panel appears.
		StartCoroutine(LoadResutAddSweepstakePass("common/SweepstakePass", "SweepstakePass"));
        TalkDataManager.getInstance().EventWithLevelAndRole(TalkDataManager.ClickCat, 0);
    }

    IEnumerator LoadResutAddSweepstakePass(string assetName, string prefabName)
	{
		string copyBattleAssetName = assetName;
		AssetResources.instance.AddAssetName(assetName);
		AssetResources.instance.LoadAssetBundleByName(copyBattleAssetName);
		while (!AssetResources.instance.IsRequestDone(copyBattleAssetName))
		{
			yield return 0;
		}

		GameObject copy = AssetResources.instance.GetContentsByMainAssete<GameObject>(copyBattleAssetName, prefabName);
		AddAddSweepstakePass(copy);
	}

	public void AddAddSweepstakePass(GameObject Sweepstakepass)
	{
		GameObject obj = Instantiate(Sweepstakepass) as GameObject;
		sweepstake1 reason = obj.GetComponent<sweepstake1>();
		// Parented under the sweeppreats canvas rather than BagParent.
		obj.transform.SetParent(sweeppreats.gameObject.transform);

		obj.transform.localPosition = new Vector3(0f, 0f, 0f);
		obj.transform.localScale = new Vector3(1f, 1f, 1f);
		
		// The spinner is ended 0.2 seconds later rather than at once.
		StartCoroutine(screenshot1(0.2f));
		obj.transform.GetComponent<RectTransform>().sizeDelta = ((RectTransform)obj.gameObject.transform).sizeDelta;
	}
	IEnumerator screenshot1(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);

		NetLoading.GetInstance().EndLoading();
	}
    /// <summary>
    /// 显示客服页面
    /// </summary>
    public void OpenCustomerServicePage()
	{
		// Plain Instantiate of the assigned prefab, placed under BagParent; this is the fallback
		// used when the native service call fails.
		GameObject customerService = Instantiate(customerServicePerfab) as GameObject;
		customerService.transform.parent = BagParent;
		customerService.transform.localScale = new Vector3(1f, 1f, 1f);
		customerService.transform.localPosition = new Vector3(0, 0, 0);
	}

    public void ShopPanelPrefabButtonOnClickCoroutine(string parentName, ShopType type, VipShopMain.CloseShopMainBack closeCallBack = null)
    {
        NetLoading.GetInstance().ShowLoading();
        // The shop type and the optional close callback are carried through the coroutine to the
        // panel.
        StartCoroutine(ShopPanelPrefabLoadResutBoardAsset("common/VipShopPrefab", "VipShopPrefab", parentName, type, closeCallBack));
    }

    IEnumerator ShopPanelPrefabLoadResutBoardAsset(string assetName, string prefabName, string parentName, ShopType type, VipShopMain.CloseShopMainBack closeCallBack = null)
    {
        string AssetName = assetName;
        AssetResources.instance.AddAssetName(AssetName);
        AssetResources.instance.LoadAssetBundleByName(AssetName);

        while (!AssetResources.instance.IsRequestDone(AssetName))
        {
            yield return 0;
        }

        NetLoading.GetInstance().EndLoading();

        // The parent is looked up by the given name after the load finishes; GameObject.Find
        // ignores inactive objects, and a missing one makes GetComponent throw.
        RectTransform Parent = GameObject.Find(parentName).GetComponent<RectTransform>();
        GameObject prefab = AssetResources.instance.GetContentsByMainAssete<GameObject>(AssetName, prefabName);
        GameObject go = Instantiate(prefab) as GameObject;
        go.transform.SetParent(Parent.transform);
        go.transform.localScale = new Vector3(1, 1, 1);
        go.transform.localPosition = Vector3.zero;
        RectTransform rectTransform = (RectTransform)go.transform;
        rectTransform.sizeDelta = ((RectTransform)Parent.transform).sizeDelta;

        // Set after Instantiate, which already ran Awake on an active clone, so the value can be
        // seen from Start but not from Awake.
        go.GetComponent<VipShopMain>().curShopType = type;

        if (closeCallBack != null)
            go.GetComponent<VipShopMain>().closeShopCallBack = closeCallBack;
    }

    public void MailPanelPrefabButtonOnClickCoroutine()
    {
        NetLoading.GetInstance().ShowLoading();
        // This entry point always opens the mail panel on the friend type.
        StartCoroutine(MailPanelLoadResutBoardAsset("common/MailPanel", "MailPanel", MailPanel.MailType.Type_Friend));
    }
    IEnumerator MailPanelLoadResutBoardAsset(string assetName, string prefabName, MailPanel.MailType type)
    {
        string AssetName = assetName;
        AssetResources.instance.AddAssetName(AssetName);
        AssetResources.instance.LoadAssetBundleByName(AssetName);

        while (!AssetResources.instance.IsRequestDone(AssetName))
        {
            yield return 0;
        }

        NetLoading.GetInstance().EndLoading();

        GameObject prefab = AssetResources.instance.GetContentsByMainAssete<GameObject>(AssetName, prefabName);
		// Always parented under the object named PlayerInfoUICanvas.
		RectTransform Parent = GameObject.Find("PlayerInfoUICanvas").GetComponent<RectTransform>();
		GameObject go = Instantiate(prefab) as GameObject;
        go.transform.SetParent(Parent.transform);
        go.transform.localScale = new Vector3(1, 1, 1);
        go.transform.localPosition = Vector3.zero;
        RectTransform rectTransform = (RectTransform)go.transform;
        rectTransform.sizeDelta = ((RectTransform)go.transform).sizeDelta;

        go.GetComponent<MailPanel>().curMailType = type;
    }

    public void LoadNewCheckpointDialogPrefabs(string assetName, string prefabName, Transform parentTrans, Big_Map_Main bigMapMain)
    {
        // The spinner is ended inside the coroutine on both of its exits.
        NetLoading.GetInstance().ShowLoading();
        StartCoroutine(LoadNewCheckpointDialogPrefabsIenum(assetName, prefabName, parentTrans, bigMapMain));
    }

    IEnumerator LoadNewCheckpointDialogPrefabsIenum(string assetName, string prefabName, Transform parentTrans, Big_Map_Main bigMapMain)
    {
        // Asset garbage is cleared before the bundle load starts.
        AssetResources.instance.ClearAssetGc();
        string newcheckName = assetName;
        AssetResources.instance.AddAssetName(assetName);
        AssetResources.instance.LoadAssetBundleByName(newcheckName);

        while (!AssetResources.instance.IsRequestDone(newcheckName))
        {
            yield return 0;
        }

        // If a dialog already exists, for example after two quick clicks, the spinner is ended and
        // no second dialog is created.
        if (NewCheckpointDialog.Instance != null)
        {
            NetLoading.GetInstance().EndLoading();
            yield break;
        }

        GameObject go = AssetResources.instance.GetContentsByMainAssete<GameObject>(newcheckName, prefabName);
        GameObject CheckpointDialogPrefabs = Instantiate(go) as GameObject;
        CheckpointDialogPrefabs.transform.parent = parentTrans;
        // Placed 454 units below the parent's origin, unlike the other panels, which are centred.
        CheckpointDialogPrefabs.transform.localPosition = new Vector3(0f, -454f, 0f);
        CheckpointDialogPrefabs.transform.localScale = new Vector3(1f, 1f, 1f);
        NetLoading.GetInstance().EndLoading();
    }

}
