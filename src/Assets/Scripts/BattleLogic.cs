/*
 * Runs one battle level in Unity, from setup to the result screens. Awake sets the board size, the
 * move budget, the level type and the difficulty from the shared level data. During play the class
 * tracks score, combo multiplier, stars and moves left. RoundOver and TargetComplete both lead to
 * CheckCpmplete, which starts the win sequence; when moves run out, a lose path is chosen by level
 * type instead. Result boards, music and fail screens load from asset bundles in coroutines that
 * poll AssetResources each frame, then instantiate the prefab and turn off board input. Guide
 * tutorials start from BeginLevelGuild, which Awake registers as the goals dialog's callback.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using WelroTro;
using WelroTro.Data.Level;
using UnityEngine.UI;
using WelroTro.Data.Customs;
using WelroTro.Data.PlayerData;

/// <summary>
/// One instance per battle scene, reached through blockManager and passed as battlelogic to result
/// boards so they can call back into it.
/// </summary>
public class BattleLogic : MonoBehaviour
{
    
    public RectTransform battleResultParent;
    public Loststart losterstart;    
    public ComboUI commboui;   
    public Text numbertext;
    public Text numbtext1;
    public WinRoundStartAni winRoundStartAni;
    
    
    public int battleRewardDiamonds;
    public int battleRewardGerms;
    public int battleRewardVirus;
    public int battleRewardKeys;
    public BattlePet battlePet;
    public BattleMoster battleMoster;
    public Map_Main mainCameras;
    public PetManagerShow petManagerShow;
    
    public BlockManager blockManager;
    
    
    /// <summary>
    /// 当前关卡数据
    /// </summary>
    public LevelData currentLevelData
    {
        // Reads the singleton on every access, so after ReadLevelData loads another level this
        // property returns the new data with no caching.
        get
        {
            return CustomsDataList.GetInstance().levelData;
        }
    }
    public Transform targetNotice;
    public Color[] colorlist;
    public Text Fractionnumber;
    public ImageNum imagenum;
    public LevelTargetManager targetManager;  
    public GameObject petAttackAniLayer;    
    /// <summary>
    /// Lets the five-moves-left animation in ShowLessRound fire only once: it starts at 1 and is
    /// incremented the first time moves left reaches 5 or fewer.
    /// </summary>
    public int dongci = 1;
    public BattleStartReadyAnimation startReadyAnimation;
    public GoalsDialog goalsdial;
    public BattleSencesAddress battlesencesaddress;
    bool Xs = true;
    public bool hasGuideCaiHong;
    public LevelScoreAndDropsData.LevelType levelType = LevelScoreAndDropsData.LevelType.Type_NormalLevel;
    string backroundMusicName = string.Empty;
    public Transform battleOverTransformContainer;
    public Transform mapLevelWinTransform;
    public Camera downCamera;
    public Button pauseButton;
    public ImageNum roundText;
    /// <summary>
    /// Cleared by BattleWin so the ten- and five-moves-left animations do not play while the win
    /// sequence runs.
    /// </summary>
    bool showLeftStepAnimation = true;
    [HideInInspector]
    public int levelStar;
    public GameObject trues;
    public Image RoundBackImage;
    public Sprite[] RoundBackImages;
    public bool lastPlayerEventState;
    /// <summary>
    /// Move budget: the level's own count (99999 for time levels), plus any bonus from
    /// CheckAndAddstemItem, plus ChangeLeveMoves adjustments; moves left is computed as this minus
    /// blockManager.roundIndex wherever it is needed.
    /// </summary>
    public int levelMoves;
    float time_time;
    public bool truesss;
    public GameObject leaveStepHeartAnimator;
    public BattleClearEffect battleClearEffect;
    public GameObject caiHongItemGameObject;
    public GameObject chuiZiItemGameObject;
    public GameObject jiNengItemGameObject;
    public GameObject refreshItemGameObject;
    public GameObject laJiaoItemGameObject;
    public GameObject bombItemGameObject;
    public PropsBattlesMgr propsBattlesMgr;
    public bool isMonsterThrowing;
    public DateTime dateTime;
    public GameObject CharacterPropertyObj;
    public TimeLevelController timeLevelController;
    /// <summary>
    /// Set once CheckCpmplete has taken the win path, so the delayed ForceEnd check does not run it
    /// a second time.
    /// </summary>
    public bool hasCheckComplete;
    /// <summary>
    /// Candidate blocks for the end-of-level flights; CreateFly removes each block as it is picked,
    /// so no block is targeted twice.
    /// </summary>
    ArrayList enbaleTargets;
    /// <summary>
    /// Static and shared: set first from LinesDefine, then overwritten in Awake with the current
    /// level's width and height, so GetIndex uses whichever level woke last.
    /// </summary>
    public static int MAP_SIZE_X = LinesDefine.MAP_SIZE_X;
    public static int MAP_SIZE_Y = LinesDefine.MAP_SIZE_Y; //地图大小

    /// <summary>
    /// 2 by default; SetLevelEasyModel or SetUseLevelDifficulty lower it to 1, and
    /// GetLevelDifficulty reports it.
    /// </summary>
    int levelDifficulty = 2;

    /// <summary>
    /// Maps a cell to a row-major index, or -1 outside the board. On a 9 by 9 board, (2, 3) gives 3
    /// * 9 + 2 = 29, and x = 9 or y = 9 gives -1; once x is in range, the last test amounts to y
    /// &gt;= MAP_SIZE_Y.
    /// </summary>
    public static int GetIndex(int x, int y)
    {
        //超出地图范围
        if (x < 0 || y < 0 || x >= MAP_SIZE_X || (y * MAP_SIZE_X + x) >= (MAP_SIZE_X * MAP_SIZE_Y))
        {                
            return -1;
        }

        return y * MAP_SIZE_X + x;
    }

    /// <summary>
    /// Setting Time.timeScale to 0 stops Time.deltaTime and WaitForSeconds from advancing, and the
    /// flag blocks UI input; ResumeGame undoes both.
    /// </summary>
    public void PauseGame()
    {
        Time.timeScale = 0;
        blockManager.PlayerEventEnable_UI = false;
    }
    /// <summary>
    /// Picks a UI index from the loaded level: fixed values for copy and time levels, otherwise one
    /// index per block of 20 level IDs, rounded up. Level 20 gives 1, level 21 gives ceil(1.05) =
    /// 2, level 41 gives 3.
    /// </summary>
    public static int getBattleBasicUIIndex()
    {
        if (CustomsDataList.GetInstance().levelData.levelType == WelroTro.Data.Level.LevelScoreAndDropsData.LevelType.Type_CopyLevel)
        {
            return 101;
        }
        if (CustomsDataList.GetInstance().levelData.levelType == WelroTro.Data.Level.LevelScoreAndDropsData.LevelType.Type_TimeLevel)
        {
            return 2001;
        }
        int mapIndex = CustomsDataList.GetInstance().levelData.levelManager.levelID;
        int ui = (int)Math.Ceiling((double)mapIndex / 20);
        return ui;
    }

    /// <summary>
    /// Releases the battle's asset names on leaving: every name in the temporary battle list, then
    /// the list itself, then the music chosen in PlayMusicIEnumerator and two fixed bundles.
    /// </summary>
    public void RemoveUseAssetName()
    {

        ArrayList _temArray = AssetResources.instance.tempBattleAssetList;
        foreach(string assetName in _temArray)
        {
            AssetResources.instance.RemoveUseAsseteName(assetName);
        }

        AssetResources.instance.ClearBattleAssetList();

       
        AssetResources.instance.RemoveUseAsseteName(backroundMusicName);     
        AssetResources.instance.RemoveUseAsseteName("fiveStar/FiveStar");
        AssetResources.instance.RemoveUseAsseteName("common/BattleScene");
        // Runs after all the releases above, so the names just dropped no longer hold their assets
        // when the collection happens.
        AssetResources.instance.ClearAssetGc();

        Dictionary<string,BundleFile> bundle =  AssetResources.instance.bundleFiles;
        string test = "\n";
        foreach(KeyValuePair<string,BundleFile> assetName in bundle)
        {
            test+=assetName.Value.asset.name + "  ";
        }
    }

    public void ResumeGame()
    {
        Time.timeScale = 1 ;
        blockManager.PlayerEventEnable_UI = true;
        
    }
    
    void Awake()
    {   	
        // Closing the goals dialog starts BeginLevelGuild, so the guides and the time-level timer
        // begin only after the goals are shown.
        goalsdial.blockManager = blockManager;
        goalsdial.CallBck = new GoalsDialog.OverCallBack(BeginLevelGuild);        
        goalsdial.SetDestroyGoals(InitTargetNotice);
        // GetIndex reads these statics, so they must hold this level's size before the board is
        // used.
        MAP_SIZE_X = currentLevelData.levelManager.width;
        MAP_SIZE_Y = currentLevelData.levelManager.height;
        // levelType comes from the score table entry for this level ID, not from the level data
        // itself.
        LevelScoreAndDropsData scoreAndDrops = LevelScoreAndDropsDataList.GetInstance().GetLevelScoreDataForLevelId(currentLevelData.levelManager.levelID);
        levelType = scoreAndDrops.levelType;

        levelMoves = currentLevelData.levelManager.levelMoves;
        // Time levels swap the move count for 99999; CheckAndAddstemItem below adds its bonus on
        // top of whichever value is set here.
        if(levelType == LevelScoreAndDropsData.LevelType.Type_TimeLevel)
        {
            levelMoves = 99999;
        }
        // Runs after levelMoves is assigned, so bonus moves add to it and are not overwritten.
        CheckAndAddstemItem();

        // Resets the battle item's damage-doubling value at the start of each battle.
        blockManager.battleItem.damgeDouble = 0;
        trues = GameObject.Find("firstNum");
        if (trues != null)
        {
            trues.active = true;
        }
        TDGAMission.OnBegin(""+currentLevelData.levelManager.levelID);
        LinesDefine.GameState = 1;
        dateTime = System.DateTime.Now;

        // Overrides the type read from the score table; from here on, everything that checks
        // levelType treats the level as normal, including the score UI, the round-end branch and
        // the star progress.
        if (AssetResources.instance.isForceCnageCopy == true)
        {
            levelType = LevelScoreAndDropsData.LevelType.Type_NormalLevel;
        }
        battlesencesaddress.SetScoreUIVisible(levelType == LevelScoreAndDropsData.LevelType.Type_NormalLevel);
        
        Dictionary<string,BundleFile> bundle =  AssetResources.instance.bundleFiles;
        string test = "\n";
        foreach(KeyValuePair<string,BundleFile> assetName in bundle)
        {
            test+=assetName.Value.asset.name + "  ";
        }

        // Runs last; it may lower levelDifficulty and set the global easy flag.
        SetLevelEasyModel();
    }
    
    //设置低档难度
    public void SetLevelEasyModel()
    {
        // With difficulty switching off, the easy flag is cleared and levelDifficulty keeps its
        // default of 2.
        if (LinesDefine.isOpenLevelDifficulty == false)
        {
            LinesDefine.isEasyModal = false;
            return;
        }
        LevelData currentLevelData = CustomsDataList.GetInstance().levelData;
        LevelScoreAndDropsData scoreData = LevelScoreAndDropsDataList.GetInstance().GetLevelScoreDataForLevelId(currentLevelData.levelManager.levelID);
        //如果没有纪录,不设置
        bool hasRecordLevel = PlayerPrefs.HasKey(LinesDefine.LevelRecordKey);
        // A stored record R qualifies when it reaches the second coefficient, or lies between the
        // first and second while LinesDefine.isSecond is set. With coefficients 3 and 5, R = 5
        // qualifies, R = 4 only with isSecond, R = 2 not at all. When R does not qualify, the easy
        // flag is left as it was.
        if (hasRecordLevel == true)
        {
            int recordLevel = PlayerPrefs.GetInt(LinesDefine.LevelRecordKey);
            int firstCoefficient = scoreData.levelDifficulty_First_Coefficient;
            int secondCoefficient = scoreData.levelDifficulty_Second_Coefficient;
            if (recordLevel >= secondCoefficient || (recordLevel >= firstCoefficient && recordLevel < secondCoefficient && LinesDefine.isSecond == true))
            {
                LinesDefine.isEasyModal = true;
                levelDifficulty = 1;
            }
        }
    }
    
    /// <summary>
    /// Registers the link and prop guide triggers, then opens at most one main-guide tutorial,
    /// since each branch checks a different step value (some also need a level ID). Starts the
    /// time-level timer whether or not a guide began.
    /// </summary>
    public void BeginLevelGuild()
    {
        battleMoster.SetFirstBattleMosterHpBar();
	
        GuideTriggerManager.instance.GuideTriggerEvent(GameObject.Find("PlayerInfoUICanvas"), GuideTriggerData.TriggerType.TriggerType_Link, currentLevelData.levelManager.levelID, 1,null, LinkNextTrigger, false);
       
        // Prop buttons 1 to 9; each index is cast straight to a trigger type, so button numbering
        // and TriggerType values must line up.
        for (int i = 1; i < 10; i++)
        {
            UsePropButton useButton = propsBattlesMgr.GetUsePropButton(i);
            if (useButton != null)
            {
                GuideTriggerManager.instance.GuideTriggerEvent(useButton.gameObject, (GuideTriggerData.TriggerType)i, currentLevelData.levelManager.levelID, 1, PropStarTrigger, PropNextTrigger, true);
            }
        }
        //guide
        bool isStartGuild = false;
        int GuideBattleStep = GuideDataManager.instance.GetGuideStep(GuideDataManager.GuideType.MainGuide);
        if(GuideBattleStep == 4 & currentLevelData.levelManager.levelID == 1)
        {
            GuildLeve(1, "Prefabs/Guide/GuideBattle_1");
            isStartGuild = true;
        }
        if (GuideBattleStep == 7 & currentLevelData.levelManager.levelID == 3)
        {
            GuildLeve(3, "Prefabs/Guide/GuideBattle_2");
            isStartGuild = true;
        }
        if(GuideBattleStep == 19 & currentLevelData.levelManager.levelID == 4)
        {
            GuildLeve(4, "Prefabs/Guide/GuideBattle_3", GuildLevel4NextCallBack);
            isStartGuild = true;
        }
        // Step 26 highlights caiHongItemGameObject under a guide layer. When the button is used,
        // its callback restores the saved Canvas and raycaster settings, destroys the guide
        // background and destroys the guide panel.
        if (GuideBattleStep == 26)
        {
            hasGuideCaiHong = true;
            GuideSelectObject selectObject = new GuideSelectObject(GuideSelectObject.GuideSelectObjectType.UIObject, caiHongItemGameObject, GuideDataManager.GuideType.MainGuide, 26);
            Transform parent = GuideViewManager.instance.StartGuildItemLevel8(selectObject);
            var obj = GuildLeve(8, "Prefabs/Guide/Guide_0_8_1", null, parent);
            caiHongItemGameObject.GetComponent<UsePropButton>().GuildSendItem();
            caiHongItemGameObject.GetComponent<UsePropButton>().guildCallFun = () => {
                StartCoroutine(ResetUIObjectLayer(selectObject.selectObject, selectObject.guideUIHasCanvas, selectObject.guideUICanvasOverrideSorting, selectObject.guideUICanvasSortingOrder, selectObject.guideUIHasGraphRaycaster));
                Destroy(GuideViewManager.instance.guideUIBackground);
                GuideViewManager.instance.guideUIBackground = null;
                Destroy(obj);
            };
            isStartGuild = true;
        }
        if (GuideBattleStep == 35)
        {
            GuildLeve(10, "Prefabs/Guide/GuideBattle_10_1", GuildLevel10NextCallBack);
            isStartGuild = true;
        }

        if (GuideBattleStep == 44)
        {
            GuildLevel13("Prefabs/Guide/NewFunctionItem_4", 44);
            isStartGuild = true;
        }

        if (GuideBattleStep == 50)
        {
            GuildLevel13("Prefabs/Guide/NewFunctionItem_1", 50);
            isStartGuild = true;
        }
        if (GuideBattleStep == 57)
        {
            GuildLevel13("Prefabs/Guide/NewFunctionItem_5", 57);
            isStartGuild = true;
        }
        if (GuideBattleStep == 71)
        {
            GuildLevel13("Prefabs/Guide/NewFunctionItem_6", 71);
            isStartGuild = true;
        }
        // Only sets isInGuide; each panel's confirm callback is what clears it.
        if (isStartGuild == true)
        {
            GuideDataManager.instance.isInGuide = true;
        }
        StartTimeLevelCount();
    }

    public void StartTimeLevelCount() {
        timeLevelController.StartCheckTime();
    }

    /// <summary>
    /// Chains link triggers: each step registers this same method as the next-step callback with
    /// step + 1.
    /// </summary>
    public void LinkNextTrigger(GameObject selectObject_, GuideTriggerData.TriggerType Type, int ID, int step)
    {
        GuideTriggerManager.instance.GuideTriggerEvent(selectObject_, Type, ID, step+1, null, LinkNextTrigger, false);
    }

    /// <summary>
    /// Start callback for prop guides: marks the guide active. On step 1 only, it calls
    /// GuildSendItem on the button, sets an empty guildCallFun and adds a click callback to the
    /// selected object.
    /// </summary>
    public void PropStarTrigger(GameObject selectObject_, GuideTriggerData.TriggerType Type, int ID, int step)
    {
        GuideDataManager.instance.isInGuide = true;
        if (step == 1)
        {
            selectObject_.GetComponent<UsePropButton>().GuildSendItem();
            selectObject_.GetComponent<UsePropButton>().guildCallFun = () =>
            {
            };
            GuideTriggerManager.instance.AddUIButtonCickCallBack(selectObject_);
        }
    }

    /// <summary>
    /// After the prop button step, moves the guide to the ButtonUse object one step later; that
    /// step continues through PropNextLineTrigger.
    /// </summary>
    public void PropNextTrigger(GameObject selectObject_, GuideTriggerData.TriggerType Type, int ID, int step)
    {
        GuideDataManager.instance.isInGuide = false;
        GuideTriggerManager.instance.GuideTriggerEvent(GameObject.Find("ButtonUse"), Type, ID, step + 1, null, PropNextLineTrigger, true);
    }

    /// <summary>
    /// Continues the remaining steps on the player info canvas, re-registering itself each time
    /// with step + 1.
    /// </summary>
    public void PropNextLineTrigger(GameObject selectObject_, GuideTriggerData.TriggerType Type, int ID, int step)
    {
        GuideDataManager.instance.isInGuide = false;
        GuideTriggerManager.instance.GuideTriggerEvent(GameObject.Find("PlayerInfoUICanvas"), Type, ID, step + 1, null, PropNextLineTrigger, false);
    }

    /// <summary>
    /// Restores the raycaster and canvas settings saved in GuideSelectObject. Each component is
    /// removed or added to match its saved flag, and the canvas gets back its sorting values. The
    /// object is then switched off and switched on again after WaitForEndOfFrame.
    /// </summary>
    public IEnumerator ResetUIObjectLayer(GameObject selectUIObject, bool guideUIHasCanvas_, bool guideUICanvasOverrideSorting_, int guideUICanvasSortingOrder, bool guideUIHasGraphRaycaster_)
    {
        GraphicRaycaster caster = selectUIObject.GetComponent<GraphicRaycaster>();
        if (guideUIHasGraphRaycaster_ == false)
        {
            if (caster != null)
            {
                Destroy(caster);
            }
        }
        else
        {
            if (caster == null)
            {
                selectUIObject.AddComponent<GraphicRaycaster>();
            }
        }
        Canvas canvas = selectUIObject.GetComponent<Canvas>();
        if (guideUIHasCanvas_ == false)
        {
            if (canvas != null)
            {
                Destroy(canvas);
            }
        }
        else
        {
            if (canvas == null)
            {
                canvas = selectUIObject.AddComponent<Canvas>();
            }
            canvas.overrideSorting = guideUICanvasOverrideSorting_;
            canvas.sortingOrder = guideUICanvasSortingOrder;
        }
        selectUIObject.SetActive(false);
        yield return new WaitForEndOfFrame();
        // The object may be destroyed during the wait; Unity's null check on a destroyed object
        // skips the re-enable in that case.
        if (selectUIObject != null)
        {
            selectUIObject.SetActive(true);
        }
    }

    /// <summary>
    /// Shows the second level-4 panel only if the main guide is still on step 19 for level 4 when
    /// the first panel is confirmed.
    /// </summary>
    void GuildLevel4NextCallBack()
    {
        int GuideBattleStep = GuideDataManager.instance.GetGuideStep(GuideDataManager.GuideType.MainGuide);
        if (GuideBattleStep == 19 & currentLevelData.levelManager.levelID == 4)
        {
            GuildLeve(4, "Prefabs/Guide/GuideBattle_4");
        }
    }

    /// <summary>
    /// Confirm callback of the first level-10 panel: opens a new-function dialog whose confirm runs
    /// UseuildLevel10Item.
    /// </summary>
    void GuildLevel10NextCallBack()
    {
        GameObject dialogPrefabs = Resources.Load("Prefabs/Guide/NewFunctionItem_3") as GameObject;
        GameObject stateprefabs = Instantiate(dialogPrefabs) as GameObject;
        Transform stateTransform = stateprefabs.transform;
        stateTransform.localPosition = Vector3.zero;
        stateTransform.localEulerAngles = Vector3.zero;
        stateTransform.localScale = Vector3.one;
        stateTransform.GetComponent<NewFunctionItem>().clickSureCallBack = UseuildLevel10Item;
    }

    /// <summary>
    /// Shows a new-function dialog; confirming it marks main-guide step level as complete and ends
    /// the guide. BeginLevelGuild uses it for steps 44, 50, 57 and 71.
    /// </summary>
    void GuildLevel13(string _prefabName, int level)
    {
        GameObject dialogPrefabs = Resources.Load(_prefabName) as GameObject;
        GameObject stateprefabs = Instantiate(dialogPrefabs) as GameObject;
        Transform stateTransform = stateprefabs.transform;
        stateTransform.localPosition = Vector3.zero;
        stateTransform.localEulerAngles = Vector3.zero;
        stateTransform.localScale = Vector3.one;
        stateTransform.GetComponent<NewFunctionItem>().clickSureCallBack = () => {
            GuideDataManager.instance.CompleteGuideStep(GuideDataManager.GuideType.MainGuide, level);
            GuideDataManager.instance.isInGuide = false;
        };
    }

    /// <summary>
    /// Same pattern as the step-26 prop guide, but for chuiZiItemGameObject at step 35; the step is
    /// checked again before anything is shown.
    /// </summary>
    void UseuildLevel10Item()
    {
        int GuideBattleStep = GuideDataManager.instance.GetGuideStep(GuideDataManager.GuideType.MainGuide);
        if (GuideBattleStep == 35)
        {
            GuideSelectObject selectObject = new GuideSelectObject(GuideSelectObject.GuideSelectObjectType.UIObject, chuiZiItemGameObject, GuideDataManager.GuideType.MainGuide, 35);
            Transform parent = GuideViewManager.instance.StartGuildItemLevel8(selectObject);
            chuiZiItemGameObject.GetComponent<UsePropButton>().GuildSendItem();
            var obj = GuildLeve(10, "Prefabs/Guide/Guide_0_10_1", null, parent);
            chuiZiItemGameObject.GetComponent<UsePropButton>().guildCallFun = () => {
                StartCoroutine(ResetUIObjectLayer(selectObject.selectObject, selectObject.guideUIHasCanvas, selectObject.guideUICanvasOverrideSorting, selectObject.guideUICanvasSortingOrder, selectObject.guideUIHasGraphRaycaster));
                Destroy(GuideViewManager.instance.guideUIBackground);
                GuideViewManager.instance.guideUIBackground = null;
                Destroy(obj);
            };
        }
    }

    /// <summary>
    /// Loads a guide panel prefab from Resources and optionally parents it. The local transform is
    /// reset after parenting, so the panel sits at the parent's origin. With no callback,
    /// confirming only clears isInGuide. The instance is returned so callers can destroy it later.
    /// </summary>
    GameObject GuildLeve(int _level, string _prefabNameIndex, GuideBattleGamePlay.GuidePanelClickSure callback = null, Transform parent = null)
    {
        string _prefabName = _prefabNameIndex;
        GameObject dialogPrefabs = Resources.Load(_prefabName) as GameObject;
        GameObject stateprefabs = Instantiate(dialogPrefabs) as GameObject;
        if (parent != null)
        {
            stateprefabs.transform.SetParent(parent);
        }
        Transform stateTransform = stateprefabs.transform;
        stateTransform.localPosition = Vector3.zero;
        stateTransform.localEulerAngles = Vector3.zero;
        stateTransform.localScale = Vector3.one;
        stateTransform.GetComponent<GuideBattleGamePlay>().clickSureCallBack = callback;
        if(callback == null)
        {
            stateTransform.GetComponent<GuideBattleGamePlay>().clickSureCallBack = () => {
                GuideDataManager.instance.isInGuide = false;
            };
        }
        
        return stateprefabs;
    }

    /// <summary>
    /// The first pre-battle entry with Num of at least 1 whose prop has skill ID 7 adds its skill
    /// value to levelMoves; the loop then stops, so only one such item counts. With 25 moves and a
    /// value of 5, levelMoves becomes 30.
    /// </summary>
    public void CheckAndAddstemItem()
    {
        List<BattlePreData> battlePreList = BattlePreDataManager.Instance.GetBattlePreList();
        foreach(BattlePreData battlePre in battlePreList)
        {
            if((battlePre != null) && (battlePre.Num >= 1))
            {
                PropData data = PropDataList.GetInstance().GetPropdata(battlePre.ItemId);
                if ((data != null) && (data.Item_Skill_ID == 7))
                {
                    levelMoves += data.Item_Skill_Value;
                    break;
                }
            }
        }
    }
    
    void Start()
    {
        // Runs after Awake, so the counters show levelMoves with any bonus already added.
        NetLoading.GetInstance().EndGameLoading();
		roundText.SetNum(levelMoves);
		numbertext.text = "" + levelMoves + "";
        numbtext1.text = "" + levelMoves + "";
        // Starting at 1 means scores before the first CaculateComboCount call are not multiplied.
        comboCount = 1;
        StartCoroutine(PlayMusicIEnumerator());
        timeLevelController.InitTimeLevelState(this);
    }
    
    /// <summary>
    /// Frees the map music, picks a battle track from the level ID, waits one frame per poll for
    /// its bundle, then plays it. Levels 1 to 60 use track 0 and 61 to 120 use track 1; index 16
    /// (levels 961 to 1020) is sent back to track 1.
    /// </summary>
    public IEnumerator PlayMusicIEnumerator()
    {
        AssetResources.instance.RemoveUseAsseteName(AssetResources.instance.currentMainMapMusicName);
        int backGroundMusicIndex = 0;

        backGroundMusicIndex = (currentLevelData.levelManager.levelID - 1) / 60;
        if(backGroundMusicIndex == 16)
        {
            backGroundMusicIndex = 1;
        }
        // Kept in the field so RemoveUseAssetName can release the same name later.
        backroundMusicName = "sound/Battle_BackgroundMusic_" + backGroundMusicIndex;

        AssetResources.instance.AddAssetName(backroundMusicName);
        AssetResources.instance.LoadAssetBundleByName(backroundMusicName);
        
        while (AssetResources.instance.IsRequestDone(backroundMusicName) != true)
        {
            yield return 0;
        }
        WelrotroAudioSource.GetInstance().PlayMusicOnName("Battle_BackgroundMusic_" + backGroundMusicIndex);
    }
    public void GetWinFlyRootPos()
    {
        // Converts the move counter's canvas position to screen space, then to world space through
        // downCamera; the result is the start point of every win flight.
        Vector3 leaveScreenPos = posConvert.CanvasToScreen(RoundBackImage.rectTransform.position);
        WinFlyRootPos = downCamera.ScreenToWorldPoint(leaveScreenPos);

    }

    public void ResetLeaveStepText()
    {
        numbertext.text = "" + levelMoves + "";
        numbtext1.text = "" + levelMoves + "";
    }
    
    void Update()
    {
    }
    //用来做一次回合后的操作
    public void RoundOver()
    {
        // Counts every finished round; GetUseStepNumber reports it.
        useStep++;
        // Modification 0 shows exactly levelMoves minus roundIndex.
        ShowLessRound(0);
        CheckLevelStar();
        //判断玩法过关
        bool isCompleted = CheckCpmplete();
        //如果完成任务,则不再判断是否过关
        if (isCompleted == true)
        {
            return;
        }

        // Out of moves without completion: copy and time levels load their own lose boards, and
        // normal levels show the losterstart panel through MoveOver.
        if (levelMoves <= blockManager.roundIndex)
        {            
            if (levelType == LevelScoreAndDropsData.LevelType.Type_CopyLevel)
            {
                InstanceLose();
            }
            else if (levelType == LevelScoreAndDropsData.LevelType.Type_TimeLevel)
            {
                TimeBattleLose();
            }
            else
            {
                MoveOver();
            }
        }
    }

    public void InstanceLose()
    {
        // Both copy-level result paths hide the monster HP bars, then load a board prefab in a
        // coroutine.
        battleMoster.HiddenAllHp();
        StartCoroutine(LoadResutBoardAsset("common/DuplicateLosePrefabs", "DuplicateLosePrefabs"));
    }
    public void InstanceWin()
    {
        battleMoster.HiddenAllHp();
        StartCoroutine(LoadResutBoardAsset("common/DuplicateWinPrefabs", "DuplicateWinPrefabs"));
    }
    /// <summary>
    /// Polls each frame until the bundle request is done, then takes the named prefab from it and
    /// hands it to AddGameResultBoard.
    /// </summary>
    IEnumerator LoadResutBoardAsset(string assetName,string prefabName)
    {
        var copyBattleAssetName = assetName;
        AssetResources.instance.AddAssetName(assetName);
        AssetResources.instance.LoadAssetBundleByName(copyBattleAssetName);

        while (AssetResources.instance.IsRequestDone(copyBattleAssetName) != true)
        {
            yield return 0;
        }
        var copy = AssetResources.instance.GetContentsByMainAssete<GameObject>(copyBattleAssetName, prefabName);
        AddGameResultBoard(copy);
    }
    
    public void AddGameResultBoard(GameObject stateprefabs1)
    {
        // Gives the board this logic if it has a copy-level win or lose component. The board is
        // parented to the player info canvas at y = 960, and both board and UI input are turned
        // off.
        GameObject statea = Instantiate(stateprefabs1) as GameObject;
        DuplicateLevelWin DuplicateWin = statea.GetComponent<DuplicateLevelWin>();
        DuplicateLevelLose DuplicateLose = statea.GetComponent<DuplicateLevelLose>();
        if (DuplicateWin != null)
        {
            DuplicateWin.battlelogic = this;
        }
        else if (DuplicateLose != null)
        {
            DuplicateLose.battlelogic = this;
        }
        statea.transform.SetParent(GameObject.Find("PlayerInfoUICanvas").transform);
        statea.transform.localPosition = new Vector3(0, 960f, 0);
        statea.transform.localScale = new Vector3(1f, 1f, 1f);
        blockManager.PlayerEventEnable = false;
        blockManager.PlayerEventEnable_UI = false;
    }

    public bool CheckCpmplete()
    {
        // A failed time level returns false even when targets are done.
        if(levelType == LevelScoreAndDropsData.LevelType.Type_TimeLevel && timeLevelController.IsTimeLevelFail()){
            return false;
        }
        // With targetComplete set, input and notices are locked, the win word plays and BattleWin
        // runs; returning true makes RoundOver skip its out-of-moves check.
        if (targetComplete == true)
        {
            hasCheckComplete = true;
            CharacterPropertyObj.gameObject.SetActive(false);
            Debuger.Log("CheckCpmplete targetComplete !!!");
            truess = false;
            blockManager.blockShuffle.isNotice = false;
            blockManager.enablNoticeBlocks = false;
            blockManager.PlayerEventEnable = false;
            blockManager.PlayerEventEnable_UI = false;
            commboui.activesa();            
            midWord.winWorld();
            pauseButton.enabled = false;
            if (PlayerInfo.instance.playerData.maxLevel <= currentLevelData.levelManager.levelID && currentLevelData.levelManager.levelID >= WelrotroConfig.instance().getConfigValueInt("UnlockMissionSuccessGerm"))
            {
                BattleWin();
            }
            else
            {
                BattleWin();
            }
            return true;
        }
        return false;
    }

    public void TimeBattleWin()
    {
        // The time-level result paths mirror the copy-level ones, but load through
        // GetContentsByAssetBundle and attach a TimeBattleWin or TimeBattleLose component.
        battleMoster.HiddenAllHp();
        StartCoroutine(LoadTimeWinResutBoardAsset("timeBattle/TimeBattleWin", "TimeBattleWin"));
    }
    
    public void TimeBattleLose()
    {
        battleMoster.HiddenAllHp();
        StartCoroutine(LoadTimeLoseResutBoardAsset("timeBattle/TimeBattleLose", "TimeBattleLose"));
    }
    
    IEnumerator LoadTimeWinResutBoardAsset(string assetName,string prefabName)
    {
        var copyBattleAssetName = assetName;
        AssetResources.instance.AddAssetName(assetName);
        AssetResources.instance.LoadAssetBundleByName(copyBattleAssetName);

        while (AssetResources.instance.IsRequestDone(copyBattleAssetName) != true)
        {
            yield return 0;
        }
        var copy = AssetResources.instance.GetContentsByAssetBundle<GameObject>(copyBattleAssetName, prefabName);
            
        GameObject stateprefabs = Instantiate(copy) as GameObject;
        TimeBattleWin DuplicateWin = stateprefabs.GetComponent<TimeBattleWin>();
        if (DuplicateWin != null)
        {
            DuplicateWin.battlelogic = this;
        }
        stateprefabs.transform.SetParent(GameObject.Find("PlayerInfoUICanvas").transform);
        stateprefabs.transform.localPosition = new Vector3(0, 1060f, 0);
        stateprefabs.transform.localScale = new Vector3(1f, 1f, 1f);
        blockManager.PlayerEventEnable = false;
        blockManager.PlayerEventEnable_UI = false;
    }
    
    
    IEnumerator LoadTimeLoseResutBoardAsset(string assetName,string prefabName)
    {
        var copyBattleAssetName = assetName;
        AssetResources.instance.AddAssetName(assetName);
        AssetResources.instance.LoadAssetBundleByName(copyBattleAssetName);

        while (AssetResources.instance.IsRequestDone(copyBattleAssetName) != true)
        {
            yield return 0;
        }
        var copy = AssetResources.instance.GetContentsByAssetBundle<GameObject>(copyBattleAssetName, prefabName);
        GameObject stateprefabs = Instantiate(copy) as GameObject;
        TimeBattleLose DuplicateLose = stateprefabs.GetComponent<TimeBattleLose>();
        if (DuplicateLose != null)
        {
            DuplicateLose.battlelogic = this;
        }
        stateprefabs.transform.SetParent(GameObject.Find("PlayerInfoUICanvas").transform);
        stateprefabs.transform.localPosition = new Vector3(0, 960f, 0);
        stateprefabs.transform.localScale = new Vector3(1f, 1f, 1f);
        blockManager.PlayerEventEnable = false;
        blockManager.PlayerEventEnable_UI = false;
    }
    
    public void BattleOver()
    {
        battleMoster.LevelOver();
    }

    /// <summary>
    /// Starts the win sequence. When a clear effect is set, it stops input and move warnings and
    /// plays the effect, whose finish callback is StepConvertBomSkill. The pet win state is set in
    /// either case.
    /// </summary>
    void BattleWin(){
        battleMoster.HiddenAllHp();
        if (battleClearEffect != null)
        {
            showLeftStepAnimation = false;
            truess = false;
            blockManager.blockShuffle.isNotice = false;
            blockManager.enablNoticeBlocks = false;
            blockManager.PlayerEventEnable = false;
            blockManager.PlayerEventEnable_UI = false;
            pauseButton.enabled = false;
            battleClearEffect.ShowClearEffect(StepConvertBomSkill);
        }
        battlePet.SetPetWin();
    }
    
    public void PlayWinWord() {
        commboui.activesa();
        midWord.winWorld();
    }
    void StepConvertBomSkill()
    {
        winRoundStartAni.AddFlyDelay();
    }

    public void WinBombStart()
    {
        // Stores the moves left at this point; CreateFlyWithCallBack later subtracts the current
        // moves left from it.
        WinFlyNumMax = levelMoves - blockManager.roundIndex;
        blockManager.WinBom2();
    }

    public void CheckLevelStar()
    {
        // Converts totalScore to 0 to 3 stars at thirds of maxScore. With maxScore 3000, below
        // 1000 gives 0, 1000 to 1999 gives 1, 2000 to 2999 gives 2, and 3000 or more gives 3.
        int star = 0;
        float maxScore = currentLevelData.levelManager.maxScore;
        float currentScore = totalScore;
        float star1Presents = 1.0f/3.0f;
        float star2Presents = 2.0f/3.0f;
	
        if (currentScore < (maxScore * star1Presents))
        {
            star = 0;
        }
        else if (currentScore >= (maxScore * star1Presents) && currentScore < (maxScore * star2Presents))
        {
            star = 1;
        }
        else if (currentScore >= (maxScore * star2Presents) && currentScore < (maxScore))
        {
            star = 2;
        }
        else if(currentScore >= maxScore)
        {
            star = 3;
        }
        // The sound plays only when the rating changes to 2 or 3, so repeated calls at the same
        // rating stay silent.
        if (levelStar != star)
        {
            levelStar = star;
            if (levelStar == 2)
            {
                WelrotroAudioSource.GetInstance().PlaySoundOnName("UI_OutMatch_Stars1");
            }
            else if (levelStar == 3)
            {
                WelrotroAudioSource.GetInstance().PlaySoundOnName("UI_OutMatch_Stars1");
            }
        }
    }
    
    public void ShowLessRound(int modification = 0)
    {        
        // Does nothing until blockManager.hasLink is set or the target is complete.
        if(blockManager.hasLink == false && targetComplete == false)
        {
            return;
        }
        // Moves left is levelMoves minus roundIndex plus modification, clamped at 0; 20 moves at
        // round 16 with modification 0 gives 4.
        int roundIndex = (levelMoves - blockManager.roundIndex + modification);

        roundIndex = roundIndex > 0 ? roundIndex : 0;
        
        roundText.SetNum(roundIndex);
        if(targetComplete == false){
            // At 5 or fewer moves left, the heartbeat animator speeds up as moves drop: 0.7 at 5,
            // 0.775 at 4, 0.85 at 3, 0.925 at 2 and 1 at 1. The warning colour and heartbeat sound
            // are applied at exactly 5.
            if (roundIndex <= 5)
            {            
                Shadow LeaveStepNum = numbertext.GetComponent<Shadow>();
                Outline LeaveStepNumOutLine = numbertext.GetComponent<Outline>();
                Outline LeaveStepNumText = numbtext1.GetComponent<Outline>();
                Shadow LeaveStepNumText1 = numbtext1.GetComponent<Shadow>();
                Animator anim = leaveStepHeartAnimator.GetComponent<Animator>();
                if (anim != null)
                {
                    anim.enabled = true;
                }
                
                if(roundIndex == 5)
                {
                    anim.speed = 0.7f;
                    LeaveStepNum.effectColor = colorlist[0];
                    LeaveStepNumOutLine.effectColor = colorlist[0];
                    LeaveStepNumText1.effectColor = colorlist[0];
                    LeaveStepNumText.effectColor = colorlist[0];
                    WelrotroAudioSource.GetInstance().PlaySoundOnName("UI_Numbe_Heartbeat");
                }
                if (roundIndex == 3)
                {
                    anim.speed = 0.85f;
                }
                if (roundIndex == 4)
                {
                    anim.speed = 0.775f;
                }
                if (roundIndex == 2)
                {
                    anim.speed = 0.925f;
                }
                if (roundIndex == 1)
                {
                    anim.speed = 1f;
                }

                
                if (dongci == 1)
                {
                    if (startReadyAnimation != null && showLeftStepAnimation && levelType == LevelScoreAndDropsData.LevelType.Type_NormalLevel)
                    {
                        startReadyAnimation.LeaveFiveStepAnimation();
                    }
                    dongci ++;
                }
                truess = true;
            }
            // Plays on every call that lands on exactly 10, and only for normal levels while
            // warnings are allowed.
            if (roundIndex == 10 && startReadyAnimation != null && showLeftStepAnimation && levelType == LevelScoreAndDropsData.LevelType.Type_NormalLevel)
            {
                startReadyAnimation.LeaveTenStepAnimation();
            }
        }
        
        numbertext.text = "" + roundIndex+ "";
        numbtext1.text = "" + roundIndex + "";
    }


    public void ChangeLeveMoves(int changeLevelMoves)    
    {
        // A negative value removes moves. The redraw uses modification 1, so the counter shows one
        // more than levelMoves minus roundIndex.
        levelMoves += changeLevelMoves;
        ShowLessRound(1);
    }

    /// <summary>
    /// Set by TargetComplete. CheckCpmplete reads it to decide the win, ShowLessRound to stop the
    /// warnings, and AddSocre to stop adding points.
    /// </summary>
    public bool targetComplete;
    /// <summary>
    /// Targets完成
    /// </summary>
    public void TargetComplete()
    {
        targetComplete = true;
        // After 1.5 seconds of scaled time, ForceEnd runs CheckCpmplete unless it has already won,
        // so the level ends even without another RoundOver call.
        StartCoroutine(ForceEnd());
        timeLevelController.StopCheckTime();
    }

    IEnumerator ForceEnd()
    {
        yield return new WaitForSeconds(1.5f);
        if(hasCheckComplete == false){
            CheckCpmplete();
        }
    }

    public void MissionFail()
    {

    }
    public void MoveOver()
    {
        // Normal-level out of moves: board and UI input stop while the losterstart panel is shown.
        blockManager.PlayerEventEnable = false;
        losterstart.gameObject.SetActive(true);
        blockManager.PlayerEventEnable_UI = false;
    }

    public void InitTargetNotice()
    {
    }

    public bool truess;
    public int WinFlyNum;
    /// <summary>
    /// Moves left at the moment WinBombStart ran.
    /// </summary>
    int WinFlyNumMax;    

    public void CreateWinFlyReward()
    {
        // Eligible blocks are non-null colour blocks with no attachments, and the flight count is
        // the smaller of their number and the moves left. With 7 moves left and 4 eligible blocks,
        // 4 flights run.
        int pendingStep = levelMoves - blockManager.roundIndex;
        enbaleTargets = new ArrayList();
        for (int i = 0; i < blockManager.blocks.Length; i++)
        {
            Block block = blockManager.blocks[i];
            if (block != null && (block.attachments == null || block.attachments.Count == 0))
            {
                if (block.attachments == null || block.attachments.Count == 0)
                {
                    if (block.blockData.ColorBlock())
                    {
                        enbaleTargets.Add(block);
                    }
                }
            }
        }

        int flyNum = Mathf.Min(enbaleTargets.Count, pendingStep);
        WinFlyNum = flyNum;
        CreateFly();
    }

    public void WinFlyRewardOver()
    {
        battleMoster.LevelOver();
    }
    public TestChangeSpriteASD posConvert;
    //生成飞的信息
    public Vector3 WinFlyRootPos;
    public WinRoundFly roundFlyPrefabs;
    /// <summary>
    /// Runs the flights one at a time. Each flight picks a random remaining block and removes it
    /// from the list; its callback OneFlyOver decrements WinFlyNum and calls back here. At zero,
    /// WinFlyRewardOver ends the level.
    /// </summary>
    public void CreateFly()
    {
        roundText.SetNum(WinFlyNum);
        if (WinFlyNum <= 0)
        {
            WinFlyRewardOver();
            return;
        }
        // Random.Range with int arguments excludes the upper bound, so the index stays inside the
        // list.
        Block targetBl = (Block)enbaleTargets[UnityEngine.Random.Range(0,enbaleTargets.Count)];
        CreateFlyWithCallBack(targetBl, OneFlyOver);
        enbaleTargets.Remove(targetBl);
    }
    
    public void OneFlyOver()
    {
        WinFlyNum -- ;
        CreateFly();
    }

    //生成飞的信息
    public WinRoundFly CreateFlyWithCallBack(Block targetBlock,WinRoundFly.FlyDelegate delFly)
    {
        WinRoundFly win = Instantiate(roundFlyPrefabs) as WinRoundFly;
        // The third argument is WinFlyNumMax minus the current moves left; if moves left has
        // fallen from 7 to 5 since WinBombStart, the flight gets 2.
        win.SetFlyInfo(targetBlock, WinFlyRootPos,WinFlyNumMax - (levelMoves - blockManager.roundIndex));
        win.delFly = delFly;
        return win;
    }    
    
    public BattleMidWord midWord;
    

    int _totalScore;
    public void AddSocre(int _score,int _type = 0)
    {
        // Scores are multiplied by the current combo coefficient, or left unmultiplied when _type
        // is 1; score 10 at combo 3 adds 30.
        int comboCoefficient = 1;
        if (targetComplete == true)
        {
            return;
        }
        comboCoefficient = comboCount;
		
        if( _type == 1){
            comboCoefficient = 1;
        }
		
        totalScore += _score * comboCoefficient;
        CheckLevelStar();
        // The star progress bar exists only for normal levels; other types update just the number
        // text.
        if (levelType == LevelScoreAndDropsData.LevelType.Type_NormalLevel){
            battlesencesaddress.ShowStarProgress((float)totalScore / (float)currentLevelData.levelManager.maxScore, levelStar);
        }
        
        Fractionnumber.text = totalScore + "";
        return;
    }

    public void AddStepSocre(int _score)
    {
        // No combo multiplier, and unlike AddSocre this still adds after the target is complete.
        totalScore += _score;
        CheckLevelStar();
        if (levelType == LevelScoreAndDropsData.LevelType.Type_NormalLevel)
        {
            battlesencesaddress.ShowStarProgress((float)totalScore / (float)currentLevelData.levelManager.maxScore, levelStar);
        }
        Fractionnumber.text = totalScore + "";
    }

    public void CaculateComboCount(int linkCount)
    {
        // Link lengths below COMBO_LEVEL_1 give 1, the next two bands give 2 and 3, and the top
        // band gives 4; if no branch matches, the coefficient stays 1.
        int links   = linkCount;
        int comboCoefficientTemp = 1;
        if (links < LinesDefine.COMBO_LEVEL_1)
        {
            comboCoefficientTemp = 1;
        }
        else if (links >= LinesDefine.COMBO_LEVEL_1 && links < LinesDefine.COMBO_LEVEL_2)
        {            
            comboCoefficientTemp = 2;            
        }
        else if (links >= LinesDefine.COMBO_LEVEL_2 && links < LinesDefine.COMBO_LEVEL_3)
        {
            comboCoefficientTemp = 3;
        }
        else if (links >= LinesDefine.COMBO_COE_3)
        {
            comboCoefficientTemp = 4;
        }
        comboCount = comboCoefficientTemp;
    }

    #region private
    private int comboCount;               //连击系数 
    /// <summary>
    /// Plain wrapper over _totalScore: AddSocre and AddStepSocre write it, and CheckLevelStar reads
    /// it.
    /// </summary>
    public int totalScore
    {
        get
        {
            return _totalScore;
        }
        set
        {
            _totalScore = value;
        }
    }
    
    int useStep;//用了多少步过关了
    int buyStep;//购买了多少步过关
    /// <summary>
    /// Created on first use by AddBattleUseItem; holds one RewardData per prop ID.
    /// </summary>
    ArrayList useProps;
    #endregion
    
    public void StartPlayReadyGoAnimation()
    {
        // StartCoroutine with a string looks the coroutine up by name on this component, which
        // also lets StopCoroutine stop it by that name.
        StartCoroutine("PlayReadyGoAnimation");
    }
    
    public void RestartCopyLevelBattle()
    {
        // Reloads the same level's data and restores time scale before tearing down the scene. A
        // fresh scene then loads from the bundle, and input is re-enabled once it is placed.
        CustomsDataList.GetInstance().ReadLevelData(currentLevelData.levelManager.levelID);     
        ResumeGame();
        MainMap_Change.DestoryBattleScene();
        StartCoroutine(LoadResutBattleScenceAsset("common/BattleScene", "BattleScene"));
    }
    
    IEnumerator LoadResutBattleScenceAsset(string assetName, string prefabName)
    {
        AssetResources.instance.AddAssetName(assetName);
        AssetResources.instance.LoadAssetBundleByName(assetName);

        while (AssetResources.instance.IsRequestDone(assetName) != true)
        {
            yield return 0;
        }
        var copy = AssetResources.instance.GetContentsByMainAssete<GameObject>(assetName, prefabName);

        GameObject _battleScenceObj = Instantiate(copy) as GameObject;
        MainMap_Change.GotoBattleScene(_battleScenceObj);
        CopyBattleManager.GetInstance().ShowOrHideCopyLevel(false, false);
        blockManager.PlayerEventEnable = true;
        blockManager.PlayerEventEnable_UI = true;
    }
    
    public void RestartNextLevelBattle()
    {
        // Same as the copy-level restart but for the next level ID, loaded at once from Resources.
        CustomsDataList.GetInstance().ReadLevelData(currentLevelData.levelManager.levelID + 1);
        ResumeGame();
        MainMap_Change.DestoryBattleScene();
        GameObject _battleScenceObj = Instantiate(Resources.Load("GameDialog/BattleScene")) as GameObject;
        MainMap_Change.GotoBattleScene(_battleScenceObj);
        CopyBattleManager.GetInstance().ShowOrHideCopyLevel(false, false);
        blockManager.PlayerEventEnable = true;
        blockManager.PlayerEventEnable_UI = true;
    }
    
    public void ShowLosePreject()
    {
        battleMoster.HiddenAllHp();
        StartCoroutine(ShowFailUI());
    }
    
    public IEnumerator ShowFailUI()
    {
        // The loading indicator stays up from here until the fail board is placed and the
        // losterstart panel is closed.
        NetLoading.GetInstance().ShowLoading();
        //打出声音
        WelrotroAudioSource.GetInstance().PlaySoundOnName("UI_BuyFive_No");


        losterstart.number = 10;
        AssetResources.instance.AddAssetName("common/BattleFail");
        AssetResources.instance.LoadAssetBundleByName("common/BattleFail");

        while (AssetResources.instance.IsRequestDone("common/BattleFail") != true)
        {
            yield return 0;
        }
        GameObject _obj = AssetResources.instance.GetContentsByMainAssete<GameObject>("common/BattleFail", "common");

        Transform _loadTransform = _obj.transform;
        Transform _winTransform = (Instantiate(_loadTransform) as Transform);
        _winTransform.parent = BlockManager.GetBlockManager().battleLogic.battleOverTransformContainer;
        // Places the fail board half the container's height above its pivot.
        _winTransform.localPosition = new Vector3(0, ((RectTransform)_winTransform.parent).rect.size.y * 0.5f, 0);
        _winTransform.localScale = Vector3.one; 
        //打出声音
        WelrotroAudioSource.GetInstance().PlaySoundOnName("Music_Mission_Fail");
        if (losterstart.gameObject.active == true)
        {
            losterstart.Close();
        }
        NetLoading.GetInstance().EndLoading();
    }
    
    public int GetLevelDifficulty()
    {
        return levelDifficulty;
    }
    
    public int GetUseStepNumber()
    {
        return useStep;
    }
    
    public int GetBuyStepNumber()
    {
        return buyStep;
    }
    
    public void SetUseLevelDifficulty()
    {
        // Forces the lower difficulty value whatever SetLevelEasyModel decided.
        levelDifficulty = 1;
    }
    
    public void AddBusStepNumber()
    {
        // Counts purchased moves for GetBuyStepNumber.
        buyStep ++;
    }

    public string GetBattleUseProps()
    {
        // With no props recorded the result is an empty string.
        if(useProps == null){
            return string.Empty;
        }
        // Props become id-num pairs joined by "|": prop 3 used twice and prop 5 once give
        // "3-2|5-1".
        string propsResult = string.Empty;
        RewardData rewardData = null;
        for (int i = 0; i < useProps.Count; i++)
        {
            rewardData = (RewardData)useProps[i];
            propsResult += rewardData.PropID.ToString()+"-" + rewardData.PropNum.ToString();
            if (i < useProps.Count - 1)
            {
                propsResult += "|";
            }
        }
        return propsResult;
    }
    
    //add item
    public void AddBattleUseItem(int propID)
    {
        // An existing entry for the prop ID is incremented, otherwise a new entry with count 1 is
        // appended, so each ID appears once.
        if(useProps == null){
            useProps = new ArrayList();
        }

        RewardData rewardData = null;
        for (int i = 0; i < useProps.Count; i++)
        {
            rewardData = (RewardData)useProps[i];
            if (rewardData.PropID == propID)
            {
                rewardData.PropNum++;
                return;
            }
        }

        rewardData = new RewardData(propID, 1);
        useProps.Add(rewardData);
    }
}
