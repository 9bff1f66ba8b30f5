/*
 * Drives the level-win screen from the moment it appears until the player leaves it. Awake copies
 * the score, stars, drop counts and step data out of the battle logic and applies the
 * difficulty-counter change. Start lays out the score, works out the reward tier, saves local
 * records, asks the server what a share would pay and starts a player sync, then releases the
 * battle scene. CheckStarLevel then steps through the earned stars, launches flying drop icons and
 * sends the level-over report. Update waits on a flag set from outside and on the sync result
 * before it enables the buttons. The share buttons run a two-step server exchange: first query the
 * share reward, then claim it and add the gold once the native share succeeds.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using LitJson;
using WelroTro.HttpCommand;
using WelroTro.HttpCommand.Data;

using WelroTro;
using WelroTro.Data.PlayerData;
using WelroTro.Data.Customs;
using WelroTro.Data.Level;

/// <summary>
/// MonoBehaviour on the win panel; every collected number lives in its fields between Awake and
/// sendMessage, so the lifecycle order Awake, Start, then the star sequence matters.
/// </summary>
public class MapLevelWin : MonoBehaviour
{
    public GameObject EnergyBoard;
    public Text levelName;
    /// <summary>
    /// 星星奖励的飞行对象
    /// </summary>
    public Transform rewardFlyTrans;
    /// <summary>
    /// Pet chosen by PetThrowKey; ReloadKeyNumber plays its win animation, so it must be set before
    /// that callback fires.
    /// </summary>
    private BattlePetData battlePetData;
    public Text Fenshutext_text;
    public Text maohao_text;
    public WinoneFirst FirstPass;
    public WinoneFirst BestPass;
    [HideInInspector]
    public displayPass displayPass1;
    /// <summary>
    /// Result of the last player sync, written by SynchronousFinish and read by Update to choose
    /// between showing cached character data and creating the character locally.
    /// </summary>
    private bool isSysSuc = true;
    /// <summary>
    /// Copied from the battle logic in CollectBattleData; fenshuweizhi prints it and sendMessage
    /// and the level records use it.
    /// </summary>
    public  int totalScore;        //关卡总分数
    /// <summary>
    /// Star count from the battle; CheckStarLevel counts up to it and StartLevelStarReward launches
    /// one pair of drop icons per star.
    /// </summary>
    public  int levelStar;         // 关卡星级

    public System.DateTime battleStartTime;
    public LevelData currentLevelData;      //当前关卡数据
    private int useStep;    //使用的步数
    private int buyStep;    //购买的步数
    private string useProps;    //使用的道具
    private int levelDifficulty;//使用的难度系数
    public WinoneFirst JapanPass;
    public WinoneFirst TaiguoPass;
    public GameObject caidan;
    public Button caidanbutton;
    public GameObject caidanUI;
    [HideInInspector]
   public GameObject computing1;
    [HideInInspector]
    public computing computing2;
    public Image showPropicon;
    public Text iconnumber;
    [HideInInspector]
	public int shareGoldNum = 500;
    private LevelData levelData;// 关卡数据
    private LevelManagerData lmData;// 关卡管理数据

    public GameObject lighttop;

    // 奖励表现
    private RewardItemMgr rewardItemMgr;
    /// <summary>
    /// 钥匙数字
    /// </summary>
    public Text keyText;
    /// <summary>
    /// 病毒数字
    /// </summary>
    public Text virusText;
    /// <summary>
    /// 细菌数字
    /// </summary>
    public Text gremsText;
    /// <summary>
    /// 钱的数字
    /// </summary>
    public Text diamondText;
    /// <summary>
    /// Drop counts taken from the battle in CollectBattleData; they stay fixed and serve as the
    /// base for the per-star increments.
    /// </summary>
    private int keyNum;
    private int gremsNum;
    private int virusNum;
    private int diamondNum;

    /// <summary>
    /// Counts sent to the server by sendMessage; they start equal to the battle drops and grow
    /// through ReloadKeyNumber and the fly-icon callbacks.
    /// </summary>
    private int keyTargetNum;
    private int gremsTargetNum;
    private int virusTargetNum;
    private int diamondTargetNum;

    /// <summary>
    /// 当前关卡的ID
    /// </summary>
    public int levelID;

    /// <summary>
    /// Filled by InitReward; the key value also includes the first-clear key bonus from
    /// GetKeyRewardNum.
    /// </summary>
    private int addKeysNum;
    private int addGremsNum;
    private int addVirusNum;
    private int addDiamondNum;


    public Image keyImage;
    public Image virusImage;
    public Image germsImage;
    public Text scoretext;
    public Transform star;

    /// <summary>
    /// Ranking entries whose screen names BestStartWEIBO turns into mentions; it is null until
    /// something outside this class assigns it.
    /// </summary>
    public List<JSONObject> _beforeRankList2;

    public Transform sharePanelPrent;
    [HideInInspector]
    public WinoneFirst winonefirstVoid;

    /// <summary>
    /// 星星动画已经完成
    /// </summary>
    public bool isStarFinish = false;


    /// <summary>
    /// Set only by SynchronousFinish; Update reads it and clears it once the character result has
    /// been handled.
    /// </summary>
    private bool isSysFinish = false;



    /// <summary>
    /// Gate for OnClickClose and RestartGame; the star animation, the sync callbacks and Update's
    /// offline branch set it, and GetIsButtonCanClick exposes it.
    /// </summary>
    private bool isBtnCanClick = false;


    /// <summary>
    /// True when the guide opened a new-function panel in Start; FirstStart and BestStart then show
    /// no share board, and the five-star check is skipped.
    /// </summary>
    private bool isInGuilding = false;

    /// <summary>
    /// Result of the five-star rating board check; when true the share boards stay closed so the
    /// two panels do not stack.
    /// </summary>
    private bool isShowFiveStar = false;
    /// <summary>
    /// 显示奖励页的开关
    /// </summary>
    public static bool isShowShareReward = true;

    /// <summary>
    /// 是否显示宝箱的开关
    /// </summary>
    public static bool isShowEggBoard = true;

    /// <summary>
    /// Both animation flags are set once each by ScoreAniOver and StarAniOver before
    /// CheckLoadMainMapAssets is asked to act.
    /// </summary>
    private bool isScoreAniOver = false;

    private bool isStarAniOver = false;


    /// <summary>
    /// 奖励类型  0为获得分享微钻石信息
    /// </summary>
    private int rewardType = 0;

    public string caidanhua;
    public string Imageurl;

    /// <summary>
    /// Data collection runs in Awake, before any Start, so the battle logic is still alive when it
    /// is read; RemoveBattleScene in Start tears it down afterwards.
    /// </summary>
    private void Awake()
    {
        CollectBattleData();
        // Registers the back key to close this screen; OnDestroy pops the same delegate so the
        // handler stack stays balanced.
        KeyManager.GetInstance().PushEscapeDelegate(OnClickClose);

        levelStar = levelStar;
        rewardItemMgr = this.GetComponentInChildren<RewardItemMgr>();
        //先给配置一下背景音乐
        WelrotroAudioSource.GetInstance().StopMusic();
        // Marks the game as past the battle, which other systems check through the shared game
        // state.
        LinesDefine.GameState = GameState.GAMEAFTER;

        // 设置当前关卡数据
        SetWinLevelData();

    }
    /// <summary>
    /// Order matters: fenshuweizhi needs totalScore from Awake, InitReward needs levelData and must
    /// read the best record before the two record calls below store this win, and RemoveBattleScene
    /// comes last after every battle-logic read.
    /// </summary>
    private void Start()
    {
   
        fenshuweizhi();


        // Cached for InitReward and for lmData, which WinCloseBattleBackToMainMap uses for its
        // level-number checks.
        levelData = CustomsDataList.GetInstance().levelData;
        lmData = levelData.levelManager;

        InitReward();
        WelrotroSNGRequest.OpenInterstitialAd();

        ChangeLabels();
        // Records this attempt with its score, stars, drops, start time, steps, bought steps,
        // props and difficulty; the best-record call after it only keeps the new value if it beats
        // the old one, depending on the record list.
        LevelRecordDataList.GetInstance().AddLevelRecordData(currentLevelData.levelManager.levelID, totalScore, levelStar, 1, currentLevelData.levelManager.levelCostEnergy,diamondNum,gremsNum,virusNum,battleStartTime,useStep,buyStep,useProps,levelDifficulty);
        LevelRecordDataList.GetInstance().AddLevelBestRecordData(currentLevelData.levelManager.levelID, totalScore, levelStar);

        TDGAMission.OnCompleted(currentLevelData.levelManager.levelID.ToString());

        TalkingDataGA.OnEvent("第" + currentLevelData.levelManager.levelID + "关结束", null);
        // Returns whether a guide panel was opened under this screen's grandparent, with
        // OnClickClose given as its close action; the result blocks the five-star check and the
        // share boards.
        isInGuilding = GuideDataManager.instance.CheckShowNewFunctionPanel(this.transform.parent.parent, OnClickClose, currentLevelData.levelManager.levelID, this);

        if (!isInGuilding)
        {
            isShowFiveStar = FiveStarRequestBoard.WillShowFiveStarRewardBoard(currentLevelData.levelManager.levelID);
        }
        // The share teaser and its button appear only when the share reward switch is on and the
        // device is online; the reward query is still sent when offline, and its success path
        // fills in the reward icon.
        if (isShowShareReward == true)
        {
            if (LinesDefine.IsConnnet)
            {
                caidan.gameObject.SetActive(true);
                caidanbutton.gameObject.SetActive(true);
            }
            else
            {
                caidan.gameObject.SetActive(false);
                caidanbutton.gameObject.SetActive(false);

            }
			GetShareMessageReward0(ShowOffButtonData,(int)LinesDefine.ShareRewardType.ShareTypeWeiBoWin);
        }
        else
        {
            caidan.SetActive(false);
            caidanbutton.gameObject.SetActive(false);

        }
        // Starts the player sync whose callback decides when buttons unlock and whether a new
        // character is shown.
        GetNetData();
        RemoveBattleScene();
    }

    /// <summary>
    /// 收集关卡结算数据
    /// </summary>
    public void CollectBattleData()
    {
        BattleLogic battleLogic = BlockManager.GetBlockManager().battleLogic;
        totalScore = battleLogic.totalScore;        //关卡总分数
        levelStar = battleLogic.levelStar;         // 关卡星级
        currentLevelData = CustomsDataList.GetInstance().levelData;//当前关卡数据

        keyNum = battleLogic.battleRewardKeys;
        diamondNum = battleLogic.battleRewardDiamonds;
        virusNum = battleLogic.battleRewardVirus;
        gremsNum = battleLogic.battleRewardGerms;

        keyTargetNum = keyNum;
        gremsTargetNum = gremsNum;
        virusTargetNum = virusNum;
        diamondTargetNum = diamondNum;
		
		battleStartTime = battleLogic.dateTime;//开始时间
		useStep = battleLogic.GetUseStepNumber();    //使用的步数
		buyStep = battleLogic.GetBuyStepNumber();    //购买的步数
		useProps = battleLogic.GetBattleUseProps();    //使用的道具
		levelDifficulty = battleLogic.GetLevelDifficulty();//使用的难度系数
    }

    /// <summary>
    /// 移除使用的素材
    /// </summary>
    public void RemoveUseAsset()
    {
		//瞬间修正资源
		AssetResources.instance.RemoveUseAsseteName ("shareWeiBo/ShareWeiBoImages");
        AssetResources.instance.RemoveUseAsseteName("fiveStar/FiveStar");
        AssetResources.instance.RemoveUseAsseteName("common/Win");
    }

    /// <summary>
    /// 移除战斗资源
    /// </summary>
    public void RemoveBattleScene()
    {
        BattleLogic battleLogic = BlockManager.GetBlockManager().battleLogic;
        battleLogic.RemoveUseAssetName();
        MainMap_Change.DestoryBattleScene();
    }

    /// <summary>
    /// 检测加载主地图素材
    /// </summary>
    public void CheckLoadMainMapAssets()
    {
        if (isScoreAniOver && isStarAniOver)
        {
        }
    }

    /// <summary>
    /// 总分动画播放完毕
    /// </summary>
    public void ScoreAniOver()
    {
        if (!isScoreAniOver)
        {
            isScoreAniOver = true;
            CheckLoadMainMapAssets();
        }
    }

    /// <summary>
    /// 星级动画播放完毕
    /// </summary>
    public void StarAniOver()
    {
        isBtnCanClick = true;
        if (!isStarAniOver)
        {
            isStarAniOver = true;
            CheckLoadMainMapAssets();
        }
    }

    /// <summary>
    /// 修改城市积分，修改体力数据
    /// </summary>
    public void SetWinLevelData()
    {
        LevelData currentLevelData = BlockManager.GetBlockManager().battleLogic.currentLevelData;
        LevelScoreAndDropsData levelScoreData = LevelScoreAndDropsDataList.GetInstance().GetLevelScoreDataForLevelId(currentLevelData.levelManager.levelID);
        bool isHasDecreaseNum = PlayerPrefs.HasKey(LinesDefine.LevelRecordKey);
        LinesDefine.lostCount =0;
        if (isHasDecreaseNum)
        {
            int levelRecordNum = PlayerPrefs.GetInt(LinesDefine.LevelRecordKey);
            int levelRecordSetNum = levelRecordNum - levelScoreData.levelDifficulty_Win_MinusValue;
            if (levelRecordSetNum > 0)
            {
                PlayerPrefs.SetInt(LinesDefine.LevelRecordKey, levelRecordSetNum);
          
            }
            else
            {
                PlayerPrefs.SetInt(LinesDefine.LevelRecordKey, 0);
                
            }
        }
    }

    /// <summary>
    /// 获取按钮的点击开启状态
    /// </summary>
    /// <returns></returns>
    public bool GetIsButtonCanClick()
    {
        return isBtnCanClick;
    }

    /// <summary>
    /// Dispatches share button ids: 4 shares with no reward check at all, while 5 to 9 need the
    /// share reward switch, and each uses its own success callback that claims a different reward
    /// type. Ids outside 4 to 9 do nothing.
    /// </summary>
    public void Tips(int i, string shareImageName)
    {
        if (i == 4)
        {

            // The image path is the configured share folder plus the given file name; success runs
            // the plain win reward chain.
            NativeManager.Instance.SendWeiBoMessage(AssetResources.instance.shareMessage1, GameConfig.instance().getConfigValue("ShareImagePath") + shareImageName, ShareWeiBoMessageSuccess,true, sharePanelPrent);
        }
        else if (isShowShareReward == true)
        {
            if (i == 5)
            {
                BestStartWEIBO();


            }
            else if (i == 6)
            {

                NativeManager.Instance.SendWeiBoMessage(AssetResources.instance.shareMessage1, "http://images.example/unity/image/weibo2.jpg",ShareWeiBoMessageSuccess2, true, sharePanelPrent);
            }
            else if (i == 7)
            {
                // The egg share uses the level's egg text in front of the shared message and the
                // egg image address that GetNetData read from the level data.
                NativeManager.Instance.SendWeiBoMessage(caidanhua+AssetResources.instance.weChatShareMessage, Imageurl,ShareWeiBoMessageSuccess3, true, sharePanelPrent);

            }
            else if (i == 8)
            {
                NativeManager.Instance.SendWeiBoMessage(AssetResources.instance.shareMessage1, GameConfig.instance().getConfigValue("ShareImagePath") + shareImageName, ShareWeiBoMessageSuccess4,true, sharePanelPrent);
            }
            else if (i == 9)
            {
                NativeManager.Instance.SendWeiBoMessage(AssetResources.instance.shareMessage1, GameConfig.instance().getConfigValue("ShareImagePath") + shareImageName, ShareWeiBoMessageSuccess5, true, sharePanelPrent);
            }
        }
    }

    /// <summary>
    /// Same id scheme as Tips, but ids 4 to 7 go through the native chat share with a fixed title
    /// and description; 8 and 9 still use the same share call as Tips.
    /// </summary>
    public void WeixinTips(int i, string shareImageName = "")
    {
        if (i == 4)
        {
            NativeManager.Instance.WeixinShare(ShareWeiBoMessageSuccess, "来自小丸子的邀请", "樱桃小丸子冒险世界，2016年最炫酷的消除类休闲游戏，让你一刻都停不下来。", string.Empty, 1, 1,true);
        }
        else if (isShowShareReward == true)
        {
            if (i == 5)
            {
                NativeManager.Instance.WeixinShare(ShareWeiBoMessageSuccess1, "来自小丸子的邀请", "樱桃小丸子冒险世界，2016年最炫酷的消除类休闲游戏，让你一刻都停不下来。", "http://images.example/unity/image/weibo1.jpg", 1, 1, false);
            }
            else if (i == 6)
            {
                NativeManager.Instance.WeixinShare(ShareWeiBoMessageSuccess2, "来自小丸子的邀请", "樱桃小丸子冒险世界，2016年最炫酷的消除类休闲游戏，让你一刻都停不下来。", "http://images.example/unity/image/weibo2.jpg", 1, 1, false);
            }
            else if (i == 7)
            {
                NativeManager.Instance.WeixinShare(ShareWeiBoMessageSuccess3, "来自小丸子的邀请", "樱桃小丸子冒险世界，2016年最炫酷的消除类休闲游戏，让你一刻都停不下来。", Imageurl , 1, 1, false);

            }
            else if (i == 8)
            {
                NativeManager.Instance.SendWeiBoMessage(AssetResources.instance.shareMessage1, GameConfig.instance().getConfigValue("ShareImagePath") + shareImageName, ShareWeiBoMessageSuccess4,true, sharePanelPrent);
            }
            else if (i == 9)
            {
                NativeManager.Instance.SendWeiBoMessage(AssetResources.instance.shareMessage1, GameConfig.instance().getConfigValue("ShareImagePath") + shareImageName, ShareWeiBoMessageSuccess5, true, sharePanelPrent);
            }
        }
    }

	/// <summary>
	/// Ends the loading overlay after a short delay; the coroutine only waits and then ends the
	/// overlay.
	/// </summary>
	public void StartCoroutine1(){
        StartCoroutine(screenshot(0.05f));
    }
    IEnumerator screenshot(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        NetLoading.GetInstance().EndLoading();
    }
	
    /// <summary>
    /// Success for the plain win share: adds task progress, syncs the player and ends loading. With
    /// rewards on it claims the win reward; with rewards off it destroys the show-off panel
    /// directly, which assumes that panel exists.
    /// </summary>
    private void ShareWeiBoMessageSuccess()
    {
        LevelTaskManager.getInstance().AddTaskData(LevelTaskManager.getInstance().Type21);
        PlayerInfo.instance.Synchronous(null, false);

        NetLoading.GetInstance().EndLoading();
        if (isShowShareReward == true)
        {
            ShowAddGold();
        }

        else{
            
			GameObject.Destroy(CommonPass2.gameObject);
            SystemPopUpBox.GetInstance().ShowPromptInfoBg("分享成功!", "PlayerInfoUICanvas");
        }
    }
    /// <summary>
    /// Each numbered success handler ends the loading overlay and starts the claim request for its
    /// own reward type, so the type claimed always matches the share id that was sent.
    /// </summary>
    private void ShareWeiBoMessageSuccess1()
    {


        NetLoading.GetInstance().EndLoading();
        BestAddGold();
    }

    private void ShareWeiBoMessageSuccess2()
    {

		FirstAddGold ();
       
        NetLoading.GetInstance().EndLoading();
    }

    private void ShareWeiBoMessageSuccess3()
    {

		CaiDadAddGold ();
        NetLoading.GetInstance().EndLoading();
     
    }

    private void ShareWeiBoMessageSuccess4()
    {
		JapanAddGold ();

       NetLoading.GetInstance().EndLoading();
    }
    private void ShareWeiBoMessageSuccess5()
    {

		TaiguoAddGold ();
       NetLoading.GetInstance().EndLoading();
    }
    /// <summary>
    /// Destroys whichever share panels exist. The reward icon is hidden only alongside the show-off
    /// panel, and Unity's overloaded null check also treats panels destroyed earlier as absent.
    /// </summary>
    public void DestoryFenxiang()
    {

        if (CommonPass2 != null)
        {
            Destroy(CommonPass2.gameObject);
			UIimage.gameObject.SetActive (false);
        }
        if (CommonPass1 != null)
        {
            Destroy(CommonPass1.gameObject);
        }
        if(computing1 !=null)
        {
			Destroy(computing1.gameObject);
        }
    }



    /// <summary>
    /// Query the reward for surpass-friend, first-place and egg shares; each stores the type first
    /// so the generic success callback knows which reward field to read.
    /// </summary>
    public void LevelTranscend()
    {
        rewardType = (int)LinesDefine.ShareRewardType.ShareTypeWeiBoWeiBnest;
        GetShareMessageReward1(GetShareMessageSuccessCallBack, (int)LinesDefine.ShareRewardType.ShareTypeWeiBoWeiBnest);

    }
    public void LevelFirst()
    {
        rewardType = (int)LinesDefine.ShareRewardType.ShareTypeWeiBoWeiBfirst;
        GetShareMessageReward2(GetShareMessageSuccessCallBack, (int)LinesDefine.ShareRewardType.ShareTypeWeiBoWeiBfirst);
    }

    public void caidanjiangli()
    {
        rewardType = (int)LinesDefine.ShareRewardType.ShareTypeCaiDanFriend;
        GetShareMessageReward3(GetShareMessageSuccessCallBack, (int)LinesDefine.ShareRewardType.ShareTypeCaiDanFriend);
    }

    /// <summary>
    /// 分享微博回调
    /// </summary>
    /// <param name="b"></param>
    public void GetShareMessageSuccessCallBack(bool b)
    {
        JsonData count;
        if (rewardType == 0)
        {
            count = PlayerInfo.instance.playerData.getShareWeiBoMessageReward0;
        }
        else
        {
            count = PlayerInfo.instance.playerData.getShareWeiBoMessageReward1;
        }
    }



    /// <summary>
    /// 异步加载贴图
    /// </summary>
    /// <returns></returns>
    IEnumerator LoadSprite()
    {
        AssetResources.instance.LoadAssetBundleByName("shareWeiBo/ShareWeiBoImages");
        while (!AssetResources.instance.IsRequestDone("shareWeiBo/ShareWeiBoImages"))
        {
            yield return 0;
        }
    }



    private void ShowOffButtonData(bool b)
    {
        JsonData count = PlayerInfo.instance.playerData.getShareWeiBoMessageReward0;
    }
	/// <summary>
	/// Centres the label, colon and score as one row. The row width adds the two text widths to an
	/// estimate of 35.25 units per score digit. Example: label 100, colon 20, score "1234" gives
	/// 100+20+141=261, so the label sits at -130.5+50=-80.5 and the colon at -80.5+60=-20.5. The
	/// score then uses its real rect width, not the estimate.
	/// </summary>
	public void fenshuweizhi(){
		string scoretext_text=scoretext.text=totalScore.ToString ();
		float world=Fenshutext_text.rectTransform.rect.size.x+maohao_text.rectTransform.rect.size.x+scoretext_text.Length*35.25f;
		Fenshutext_text.transform.localPosition=new Vector3(-world*0.5f+Fenshutext_text.rectTransform.rect.size.x*0.5f,Fenshutext_text.transform.localPosition.y,Fenshutext_text.transform.localPosition.z);
		maohao_text.transform.localPosition=new Vector3(Fenshutext_text.transform.localPosition.x+(Fenshutext_text.rectTransform.rect.size.x+maohao_text.rectTransform.rect.size.x)*0.5f,maohao_text.transform.localPosition.y,maohao_text.transform.localPosition.z);
		scoretext.transform.localPosition=new Vector3(maohao_text.transform.localPosition.x+(maohao_text.rectTransform.rect.size.x+scoretext.rectTransform.rect.size.x)*0.5f,scoretext.transform.localPosition.y,scoretext.transform.localPosition.z);
	}

    /// <summary>
    ///  修改基本文本
    /// </summary>
    private void ChangeLabels()
    {
        //*****************************
        //  关卡数字标签
        //*************************
        levelID = CustomsDataList.GetInstance().levelData.levelManager.levelID;
        levelName.text = "第" + levelID + "关";
    }


    /// <summary>
    /// Picks the reward tier: first three-star when this win has three stars and no stored best had
    /// three; otherwise a normal win. Example: best 2 stars, now 3 gives first three-star; best 3,
    /// now 3 gives normal.
    /// </summary>
    private void InitReward()
    {
        BattleLogic battleLogic = BlockManager.GetBlockManager().battleLogic;
        LevelScoreAndDropsData.RewardType getResultType;
        LevelRecordData bestData = LevelRecordDataList.GetInstance().GetBestRecordDataByLevelID(levelData.levelManager.levelID);

        if ((bestData == null || bestData.LevelStar != 3) && levelStar == 3)
        {
            getResultType = LevelScoreAndDropsData.RewardType.Type_FristThreeStar;
        }
        else
        {
            getResultType = LevelScoreAndDropsData.RewardType.Type_NormalWin;
        }

        // The reward manager gets the level id, the chosen tier and the live battle logic, so this
        // must run before RemoveBattleScene.
        rewardItemMgr.InitRewards(CustomsDataList.GetInstance().levelData.levelManager.levelID, getResultType, battleLogic);

        // Adds the first-clear key bonus, which is 0 unless the level qualifies in
        // GetKeyRewardNum.
        addKeysNum = keyNum+ GetKeyRewardNum();


        addGremsNum = gremsNum;
        addVirusNum = virusNum;
        addDiamondNum = diamondNum;

    }

    /// <summary>
    /// Only turns on the top light effect; the key throw itself is in PetThrowKey.
    /// </summary>
    public void StartPetThrowKey()
    {
        lighttop.SetActive(true);
    }

    IEnumerator ParticleOver(float time)
    {
         yield return new WaitForSeconds(time);
    }

    /// <summary>
    /// Throws a key from the green pet toward the key counter. Levels that are not the player's
    /// furthest level, or are at or below the first config limit, get no bonus and go straight to
    /// the star sequence. The parse throws if the config value is not an integer.
    /// </summary>
    private void PetThrowKey()
    {
        int mkrs1Max = int.Parse(WelrotroConfig.instance().getConfigValue("MissionKeyRewardSpecial_1LevelMax"));

        if (PlayerInfo.instance.playerData.maxLevel != CustomsDataList.GetInstance().levelData.levelManager.levelID || CustomsDataList.GetInstance().levelData.levelManager.levelID <= mkrs1Max)
        {
            CheckStarLevel();
            return;
        }
        
        battlePetData = PetSkill.GetInstance().GetBattlePetForColor(new BlockColorType(BlockColorType.BLOCK_COLOR.GREEN));

        Vector3 pos = new Vector3(battlePetData.skillTrans.position.x, battlePetData.skillTrans.position.y, battlePetData.skillTrans.position.z);

        Sprite flySprite = WelrotroSprite.LoadSprite("26", "Blocks");
        Vector3 targetPos = keyImage.transform.position;

        // The icon flies for 0.25 and on arrival calls ReloadKeyNumber, which adds the bonus and
        // continues the star sequence.
        CreateLevelFlyReward(pos, flySprite, targetPos,0.25f, ReloadKeyNumber);
    }

    /// <summary>
    /// 修正钥匙数量
    /// </summary>
    public void ReloadKeyNumber()
    {
        battlePetData.GetPetAnmitionr().PlayWinAnimation();
        int rewardKeyNum = GetKeyRewardNum();
        keyTargetNum += rewardKeyNum;

        CheckStarLevel();
    }

    /// <summary>
    /// 获得关卡结束后，关卡获得的钥匙额外奖励数量
    /// </summary>
    private int GetKeyRewardNum()
    {
        int keyNum = 0;

        int alevelID = CustomsDataList.GetInstance().levelData.levelManager.levelID;

        int mkrs1Max = int.Parse(WelrotroConfig.instance().getConfigValue("MissionKeyRewardSpecial_1LevelMax"));
        int mkrs2Max = int.Parse(WelrotroConfig.instance().getConfigValue("MissionKeyRewardSpecial_2LevelMax"));
        int mkrs3Max = int.Parse(WelrotroConfig.instance().getConfigValue("MissionKeyRewardSpecial_3LevelMax"));

        if (PlayerInfo.instance.playerData.maxLevel != CustomsDataList.GetInstance().levelData.levelManager.levelID || CustomsDataList.GetInstance().levelData.levelManager.levelID <= mkrs1Max)
        {
            return 0;
        }


        if (alevelID <= mkrs2Max && alevelID > mkrs1Max)
        {
           keyNum = int.Parse(WelrotroConfig.instance().getConfigValue("MissionKeyRewardSpecial_2"));
        }

        if (alevelID <= mkrs3Max && alevelID > mkrs2Max)
        {
            keyNum = int.Parse(WelrotroConfig.instance().getConfigValue("MissionKeyRewardSpecial_3"));
        }

        return keyNum;
    }



    /// <summary>
    /// Count of stars shown so far; each CheckStarLevel call adds one, and it is never reset, so
    /// the sequence runs once per panel.
    /// </summary>
    int starNum = 0;

    /// <summary>
    /// Each call adds one and, while the count is at most levelStar, waits 0.15 and calls itself
    /// again. Example with 3 stars: calls 1 to 3 schedule the next, call 4 starts the drop icons
    /// and sends the report, about 0.45 after the first call. With 0 stars the first call goes
    /// straight to the reward step.
    /// </summary>
    public void CheckStarLevel()
    {

        starNum++;
        if (starNum > levelStar)
        {
            StartLevelStarReward();
            // Runs in the same call that launches the icons, so the counts it sends are those held
            // before any flying icon lands and adds its increment.
            sendMessage();
        }
        else
        {

            StartCoroutine(StartShowLevelStar(0.15f, star.FindChild("Star" + starNum)));
               
        }
    }

    public LoadBigmapOverCallBack loadBigmapOverCallBack;


    public LoadPetIconOverCallBack loadPetIconOverCallBack;


    public LoadPetPrefabOverCallBack loadPetPrefabOverCallBack;

    /// <summary>
    /// Reads the egg text and image for this level, then syncs the player. If the level's character
    /// is not owned yet, the sync ends in SynchronousFinish, which feeds Update's new-character
    /// path; otherwise the callback only unlocks the buttons.
    /// </summary>
    public void GetNetData()
    {
        LevelScoreAndDropsData newlevelScoreData = LevelScoreAndDropsDataList.GetInstance().GetLevelScoreDataForLevelId(CustomsDataList.GetInstance().levelData.levelManager.levelID);
        caidanhua = newlevelScoreData.caidanhua;
        Imageurl = newlevelScoreData.caidanImage;
        PlayerCharacterData characterData = PlayerInfo.instance.characterList.getOneByID(newlevelScoreData.roleId);
        if (characterData == null)
        {
            PlayerInfo.instance.Synchronous(SynchronousFinish,false);
        }
        else
        {
            PlayerInfo.instance.Synchronous(SynchronousFinishNull, false);
        }
    }

    private void SynchronousFinishNull(bool isSuc)
    {
      int aaa= CustomsDataList.GetInstance().levelData.levelManager.levelID;
      isBtnCanClick = true; 


    }


    /// <summary>
    /// Stores the sync result for Update, unlocks the buttons and ends any loading overlay shown
    /// while waiting.
    /// </summary>
    private void SynchronousFinish(bool isSuc)
    {
        isBtnCanClick = true;      
        int aaa = CustomsDataList.GetInstance().levelData.levelManager.levelID;

        isSysFinish = true;
        isSysSuc = isSuc;
        NetLoading.GetInstance().EndLoading();
    }

    IEnumerator GetRankData()
    {
		yield break;
    }

	//结束
    IEnumerator StartShowLevelStar(float time, Transform starTrans)
    {
        yield return new WaitForSeconds(time);
        CheckStarLevel();
    }


    /// <summary>
    /// Acts only after isStarFinish is set from outside. Offline, buttons unlock every frame and
    /// nothing else runs. Once the sync has finished: on success the cached character data is
    /// shown, on failure a missing character is created locally and shown; guide levels skip both
    /// displays. Until then the loading overlay is requested every frame while buttons are locked.
    /// </summary>
    private void Update()
    {
        if (isStarFinish == true)
        {
            if (!LinesDefine.IsConnnet)
            {
                isBtnCanClick = true;
                return;
            }

            

            if (isSysFinish)
            {
                

                if (isSysSuc)
                {
                    bool isguide= GuideDataManager.instance.IsGuideGetCharacterLevel(CustomsDataList.GetInstance().levelData.levelManager.levelID);

                    if (isguide == false)
                    {
                        PlayerInfo.instance.characterList.ShowCacheCharacterData();
                    }
                }
                else//得到得新欠色呢
                {
                    LevelScoreAndDropsData newlevelScoreData = LevelScoreAndDropsDataList.GetInstance().GetLevelScoreDataForLevelId(CustomsDataList.GetInstance().levelData.levelManager.levelID);
                    PlayerCharacterData characterData = PlayerInfo.instance.characterList.getOneByID(newlevelScoreData.roleId);
                 
                    if (characterData == null)
                    {
                        PlayerInfo.instance.characterList.newOne(newlevelScoreData.roleId);
                        bool isguide = GuideDataManager.instance.IsGuideGetCharacterLevel(CustomsDataList.GetInstance().levelData.levelManager.levelID);
                        if (isguide == false)
                        {
                            PlayerInfo.instance.characterList.ShowNewCharacter(newlevelScoreData.roleId);
                        }
                    }
                }
                // Clearing both flags makes this character handling run once per star finish.
                isBtnCanClick = true;
                isSysFinish = false;
                isStarFinish = false;
            }
            else
            {
                
                if (isBtnCanClick == false )
                {
                    
                    NetLoading.GetInstance().ShowLoading();
                }
            }
           
        }
    }


    /// <summary>
    /// 开始星星奖励
    /// </summary>
    private void StartLevelStarReward()
    {
        
        for (int i = 1; i <= levelStar; i++)
        {
            Transform starTrans = star.FindChild("Star" + i);

			Vector3 startPos = new Vector3(starTrans.position.x - 3f, starTrans.position.y, starTrans.position.z);
            Sprite flySprite = WelrotroSprite.LoadSprite("Viru_Top", "PublicTexture");

            if (virusNum > 0)
            {
                CreateLevelFlyReward(startPos, flySprite, virusImage.transform.position, 0.25f, AddTargetVirusNum);

            }

			startPos = new Vector3(starTrans.position.x + 3f, starTrans.position.y, starTrans.position.z);
            flySprite = WelrotroSprite.LoadSprite("Germ_Top", "PublicTexture");
            if (gremsNum > 0)
            {
                CreateLevelFlyReward(startPos, flySprite, germsImage.transform.position, 0.25f, AddTargetGremsNum);


            }
        }
    }

    /// <summary>
    /// Each landing icon adds a tenth of the battle drop, at least 1, cut to an integer. Example:
    /// 25 virus gives 2.5, so 2 per star and 6 over three stars; 5 gives 0.5, raised to 1.
    /// </summary>
    public void AddTargetVirusNum()
    {
        float addNum = virusNum * 0.1f;
        addNum = Mathf.Max(1, addNum);

        virusTargetNum += (int)addNum;
        
    }

    public void AddTargetGremsNum()
    {
        float addNum = gremsNum * 0.1f;
        addNum = Mathf.Max(1, addNum);

        gremsTargetNum += (int)addNum;
       
    }

    /// <summary>
    /// 创建关卡飞行对象
    /// </summary>
    /// <param name="startVec3_"></param>
    /// <param name="showSpr_"></param>
    /// <param name="targetVec3_"></param>
    /// <param name="flyTimes_"></param>
    /// <param name="callBack_"></param>
    private void CreateLevelFlyReward(Vector3 startVec3_, Sprite showSpr_, Vector3 targetVec3_, float flyTimes_, MoveAni.MoveDelegate callBack_)
    {
        Transform tempTrans = Instantiate(rewardFlyTrans) as Transform;
        tempTrans.parent = this.transform;
        tempTrans.localScale = new Vector3(1f, 1f, 1f);
        tempTrans.position = startVec3_;

        MapLevelFlyReward mapFlyReward = tempTrans.GetComponent<MapLevelFlyReward>();
        mapFlyReward.InitFlyImage(showSpr_);

        mapFlyReward.targetPos = targetVec3_;
        mapFlyReward.speed = flyTimes_;
        mapFlyReward.delMove = callBack_;
    }


    /// <summary>
    /// Sends the level-over report and records the same action locally. Help levels also report a
    /// help result. The total level count always grows by one; the max level grows only when this
    /// level is at or past it. Example: max 12 and level 12 gives 13; level 8 keeps 12.
    /// </summary>
    public void sendMessage()
    {
        int thisLevelID = CustomsDataList.GetInstance().levelData.levelManager.levelID;
        if (CustomsDataList.GetInstance()._levelType == CustomsDataList.LEVEL_TYPE.HELP_LEVEL)
        {
            LinesGameHttp.GetInstance().HelpResult(null, PlayerInfo.instance.playerData.playerID, "" + CustomsDataList.GetInstance().messageData.messageHelp.messageCode, 0);
        }

        HttpLevelOverReward tempLevelOverReward = new HttpLevelOverReward();
        tempLevelOverReward.addDiamonds = diamondTargetNum;
        tempLevelOverReward.addGerms = gremsTargetNum;
        tempLevelOverReward.addKeyNum = keyTargetNum;
        tempLevelOverReward.addVirus = virusTargetNum;
        tempLevelOverReward.allLevelNum = PlayerInfo.instance.playerData.allLevelNum + 1;
        if (thisLevelID >= PlayerInfo.instance.playerData.maxLevel)
        {
            tempLevelOverReward.maxLevel = PlayerInfo.instance.playerData.maxLevel + 1;
        }
        else
        {
            tempLevelOverReward.maxLevel = PlayerInfo.instance.playerData.maxLevel;
        }

        // Sends the current remaining energy as held in player data.
        tempLevelOverReward.playerRemainEnergy = PlayerInfo.instance.playerData.playerRemainEnergy;//扣除钥匙后的钥匙数量
        if (CustomsDataList.GetInstance()._levelType == CustomsDataList.LEVEL_TYPE.REWARD_LEVEL)
        {
            // Only reward levels carry the limited-time buff id.
            tempLevelOverReward.buffID = HttpLimitedTimeReward.GetInstance().BuffID;
        }
        LinesGameHttp.GetInstance().UpdatalevelOverData(null, PlayerInfo.instance.playerData.playerID, thisLevelID, tempLevelOverReward);
        PlayerGameActionInfo.GetInstance().CreateLevelOverAction(PlayerInfo.instance.playerData.playerID, thisLevelID, tempLevelOverReward);
    }


    /// <summary>
    /// 返回主地图
    /// </summary>
    public void GreatBtnOnClick()
    {
        ChangeScene.LoadNowMainMapStatic();
        MainMap_Change.changeInstance.Map1();

        int thisLevelID = CustomsDataList.GetInstance().levelData.levelManager.levelID;

        loadPetIconOverCallBack.ChoseAssetsBundle(null);
        Debuger.Log("ssssssssssssssssss" + PlayerInfo.instance.playerData.maxLevel);

        LinesDefine.GAME_ANIMATION_SPEED = 1f;
		
		Big_Map_Main.UpBigMap ();
    }

    /// <summary>
    /// Maps a count to a step value: 1 to 100 gives 1, 101 to 1000 gives 11, 1001 to 10000 gives
    /// 111, and anything else, including 0, negatives and 10001 up, gives 1111.
    /// </summary>
    private int ChangeNum(int num)
    {
        if (num > 0 && num <= 100)
        {
            return 1;
        }
        else if (num > 100 && num <= 1000)
        {
            return 11;
        }
        else if (num > 1000 && num <= 10000)
        {
            return 111;
        }
        else
        {
            return 1111;
        }
    }

    /// <summary>
    /// Also the back-key handler registered in Awake; it does nothing until buttons are unlocked,
    /// so an early back press is ignored.
    /// </summary>
    public void OnClickClose()
    {
        if (!isBtnCanClick)
        {
            return;
        }
        StartCoroutine(CloseBattleBackToMainMap());
    }

    /// <summary>
    /// Shows the game loading overlay and starts loading the main map, then waits 0.1 before
    /// releasing this screen's assets and rebuilding the map view.
    /// </summary>
    private IEnumerator CloseBattleBackToMainMap() 
    {
        NetLoading.GetInstance().ShowGameLoading(true);
        ChangeScene.LoadNowMainMapStatic();
        yield return new WaitForSeconds(0.1f);
        RemoveUseAsset();
        MainMap_Change.changeInstance.Map1();
        int level = CustomsDataList.GetInstance().levelData.levelManager.levelID;

        Big_Map_Main.UpBigMap();
    }


    public void ExitGame()
    {
        SystemPopUpBox.GetInstance().ShowPromptInfoBg("退出游戏点击成功", "PlayerInfoUICanvas");
    }


    /// <summary>
    /// Opens the first-place share board only when rewards are on, the share controller allows it,
    /// no guide is showing and no five-star board is due; a missing prefab is logged.
    /// </summary>
    public void FirstStart()
    {
	    if (isShowShareReward == false)
        {
			return;
        }
		if(!WinShareController.WinShareBoardOpenEnable()){
			return;
		}

        if (isInGuilding == true)
        {
            return;
        }
        if (isShowFiveStar == true)
        {
           
            return;
        }

		if (FirstPass != null)
        {
            Debuger.Log("进入排名第一板子");
            generatePass(FirstPass, null, (int)LinesDefine.ShareRewardType.ShareTypeWeiBoWeiBfirst);
        }
        else
        {
            Debuger.Log("没有进入排名第一板子");

        }

    }

    /// <summary>
    /// Same guard order as FirstStart, for the surpass-friend board.
    /// </summary>
    public void BestStart()
    {
		//判断是否显示分享
        if (isShowShareReward == false)
        {
			return;
        }
		if(!WinShareController.WinShareBoardOpenEnable()){
			return;
		}

		if (isInGuilding == true) {
			return;
		}
		if (isShowFiveStar == true) {
		
			return;
		}

		if (BestPass != null) {
			generatePass (BestPass,null , (int)LinesDefine.ShareRewardType.ShareTypeWeiBoWeiBnest);
            Debuger.Log("进入超越好友的面板");
        }
        else
        {
            Debuger.Log("没有进入超越好友的面板");


        }

    }

    public void BestStartWEIBO()
    {
        string text = string.Empty;
        if (_beforeRankList2 != null)
        {
            foreach (JSONObject jb in _beforeRankList2)
            {
                text = text + "@" + jb.GetField("user").GetField("screen_name").str + " ";
            }
        }
        

        NativeManager.Instance.SendWeiBoMessage(text + AssetResources.instance.shareMessage1, GameConfig.instance().getConfigValue("ShareImagePath") + "ShareWeiboImage_SurpassFriend.png", ShareWeiBoMessageSuccess1, true, sharePanelPrent);
    }

    /// <summary>
    /// Japan and Taiwan boards open without the guards used by FirstStart and BestStart; their
    /// reward callbacks call these.
    /// </summary>
    public void japanyes()
    {
        generatePass(JapanPass, null,(int)LinesDefine.ShareRewardType.ShareTypeWeiBoWeiboJaPan);
    }

    public void taiguoyes()
    {
        generatePass(TaiguoPass, null, (int)LinesDefine.ShareRewardType.ShareTypeWeiBoWeiBoTaiWan);
    }

    [HideInInspector]
    public WinoneFirst CommonPass1;
    [HideInInspector]
    public GameObject CommonPass2;
    public GameObject UIimage;

    /// <summary>
    /// Clones the given board under the share parent at z -2, passes the reward type and a back
    /// reference to this panel. CommonPass1 and winonefirstVoid always point at the newest board,
    /// which the reward callbacks and the claim handlers use.
    /// </summary>
    public void generatePass(WinoneFirst name, List<JSONObject> _list, int number)
    {
        CommonPass1 = UnityEngine.GameObject.Instantiate(name) as WinoneFirst;
        winonefirstVoid = CommonPass1.GetComponent<WinoneFirst>();

        winonefirstVoid.number = number;
		winonefirstVoid.maplevelwin =this;
        CommonPass1.transform.parent = sharePanelPrent;
        CommonPass1.transform.localPosition = new Vector3(0, 0, -2);
        CommonPass1.transform.localScale = Vector3.one;
    }

    /// <summary>
    /// Offline it only shows a tip. Online it logs an analytics event and clones the show-off
    /// prefab from Resources under the share parent. The image name takes a random index in 0 to
    /// the configured count minus one; with a count of 5, indices 0 to 4.
    /// </summary>
    public void displayervoid()
    {
        if (!LinesDefine.IsConnnet)
        {
            SystemPopUpBox.GetInstance().ShowPromptInfoBg(WelroTro.Data.PlayerData.PlayerInfo.instance.GetTipbyKey(10000), "PlayerInfoUICanvas");
            return;
        }
        TalkDataManager.getInstance().TalkData(TalkDataManager.ShowOff, TalkDataManager.ShowOffEvent, 1);
        GameObject alo = Resources.Load("Prefabs/battlesences/displayPass") as GameObject;
        CommonPass2 = UnityEngine.GameObject.Instantiate(alo) as GameObject;
        displayPass1 = CommonPass2.GetComponent<displayPass>();
        displayPass1.maplevewin = this;
		displayPass1.IsShow=isShowShareReward;
		displayPass1.Showdisplay (levelID,totalScore ,"Showweibo_" + UnityEngine.Random.Range(0, GameConfig.instance().getConfigValueInt("ShareImageMaxNumber")));
        CommonPass2.transform.parent = sharePanelPrent;
        CommonPass2.transform.localPosition = new Vector3(0, 0, 0);
        CommonPass2.transform.localScale = Vector3.one;
        
    }

    /// <summary>
    /// 获得分享消息奖励  0 为获得胜利奖励   1为获得超越好友奖励
    /// </summary>
    /// <param name="gameEventCallBack"></param>
    public void GetShareMessageReward0(CommandDelegateGameCallBack gameEventCallBack, int _rewardType)
    {
        if (LinesDefine.IsConnnet)
        {
            UIimage.gameObject.SetActive(true);
        }
        else
        {
           
            UIimage.gameObject.SetActive(false);
        }
        rewardType = _rewardType;
        HttpFormData formData = new HttpFormData();

       

        formData.AddField("playerID", PlayerInfo.instance.playerData.playerID);
		formData.AddField("type", _rewardType);


        HttpCommandByPhp httpCommandByPHP = new HttpCommandByPhp();
        httpCommandByPHP.HttpCommandByPHP(GetShareMessageRewardPHPCallBack0, gameEventCallBack, "PlayerLevelAction/getLevelShareReward/", formData);
        

    }
    /// <summary>
    /// 请求超越好友分享
    /// </summary>
    /// <param name="gameEventCallBack"></param>
    public void GetShareMessageReward1(CommandDelegateGameCallBack gameEventCallBack, int _rewardType)
    {
        rewardType = _rewardType;
        HttpFormData formData = new HttpFormData();
       

        formData.AddField("playerID", PlayerInfo.instance.playerData.playerID);
        formData.AddField("type", _rewardType);

        HttpCommandByPhp httpCommandByPHP = new HttpCommandByPhp();
        httpCommandByPHP.HttpCommandByPHP(GetShareMessageRewardPHPCallBack1, gameEventCallBack, "PlayerLevelAction/getLevelShareReward/", formData);
    }
	
	// 关心朋友返回奖励调用这个
	public void GetShareMessageReward2(CommandDelegateGameCallBack gameEventCallBack, int _rewardType)
	{
		rewardType = _rewardType;
		HttpFormData formData = new HttpFormData();
		
		
		formData.AddField("playerID", PlayerInfo.instance.playerData.playerID);
		formData.AddField("type", _rewardType);
		
		HttpCommandByPhp httpCommandByPHP = new HttpCommandByPhp();
		httpCommandByPHP.HttpCommandByPHP(GetShareMessageRewardPHPCallBack2, gameEventCallBack, "PlayerLevelAction/getLevelShareReward/", formData);
	}
	
	public void GetShareMessageReward3(CommandDelegateGameCallBack gameEventCallBack, int _rewardType)
	{
		rewardType = _rewardType;
		HttpFormData formData = new HttpFormData();
		
		
		formData.AddField("playerID", PlayerInfo.instance.playerData.playerID);
		formData.AddField("type", _rewardType);
		
		HttpCommandByPhp httpCommandByPHP = new HttpCommandByPhp();
		httpCommandByPHP.HttpCommandByPHP(GetShareMessageRewardPHPCallBack3, gameEventCallBack, "PlayerLevelAction/getLevelShareReward/", formData);
	}
	
	public void GetShareMessageReward4(CommandDelegateGameCallBack gameEventCallBack, int _rewardType)
	{
		rewardType = _rewardType;
		HttpFormData formData = new HttpFormData();
		
		
		formData.AddField("playerID", PlayerInfo.instance.playerData.playerID);
		formData.AddField("type", _rewardType);
		
		HttpCommandByPhp httpCommandByPHP = new HttpCommandByPhp();
		httpCommandByPHP.HttpCommandByPHP(GetShareMessageRewardPHPCallBack4, gameEventCallBack, "PlayerLevelAction/getLevelShareReward/", formData);
	}
	public void GetShareMessageReward5(CommandDelegateGameCallBack gameEventCallBack, int _rewardType)
	{
		rewardType = _rewardType;
		HttpFormData formData = new HttpFormData();
		
		
		formData.AddField("playerID", PlayerInfo.instance.playerData.playerID);
		formData.AddField("type", _rewardType);
		
		HttpCommandByPhp httpCommandByPHP = new HttpCommandByPhp();
		httpCommandByPHP.HttpCommandByPHP(GetShareMessageRewardPHPCallBack5, gameEventCallBack, "PlayerLevelAction/getLevelShareReward/", formData);
	}
	
	//结束
	
    /// <summary>
    /// 获得分享消息php返回
    /// </summary>
    /// <param name="isSuccess"></param>
    public void GetShareMessageRewardPHPCallBack0(bool isSuccess, string result, CommandDelegateGameCallBack gameEventCallBack)
    {
        if (isSuccess)
        {

            JsonData jsonObj = JsonMapper.ToObject(result);
            int status = (int)jsonObj["status"];
		    if (status == (int)LinesDefine.ResponseCode.OPERATE_AUCTEEE)
            {
                JsonData jsonData = jsonObj["data"];
                Debuger.Log("返回的使得很慢的东西呢？" + jsonData);
                if (jsonData != null)
                {
									if(jsonData.Count==0){
											 SystemPopUpBox.GetInstance().ShowPromptInfoBg("分享成功", "PlayerInfoUICanvas");
											   return;
									
									}
								
                    List<AwardData> rewardDatas = new List<AwardData>();

                 int propID = (int)jsonData["reward"]["propID"];

                 int propNum = (int)jsonData["reward"]["propNum"];

                 string status1 = (string)jsonData["status"];
                 shareGoldNum = propNum;
					if(CommonPass2 !=null){
						CommonPass2.GetComponent<displayPass>().Init(propNum);
					}

                 if (status1 == "2")
                 {
                     PropData getpropdata = PropDataList.GetInstance().GetPropdata(propID);
                     showPropicon.sprite = WelrotroSprite.LoadSprite("Texture/PropIcon/" + getpropdata.Item_IconFileName);
                     showPropicon.transform.localScale = new Vector3(0.45f, 0.45f, 0.45f);
                     showPropicon.SetNativeSize();
                     iconnumber.text="+"+ propNum;
                 }
                 else
                 {
                     UIimage.gameObject.SetActive(false);

                 }
                 Debuger.Log("===============" + propID + "  " + propNum);
                }

                Debuger.Log("@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@");
            }
            else if (status != 2)
            {
                string message = (string)jsonObj["info"]["message"];
                SystemPopUpBox.GetInstance().ShowPromptInfoBg(message, "PlayerInfoUICanvas");
            }
            // Every successful HTTP reply returns here, so the game callback is reached only when
            // the request itself failed.
            return;
        }

       
        if (gameEventCallBack != null)
        {
            gameEventCallBack.Invoke(isSuccess);
        }
    }
    /// <summary>
    /// 获得分享超越好友消息php返回
    /// </summary>
    /// <param name="isSuccess"></param>
    public void GetShareMessageRewardPHPCallBack1(bool isSuccess, string result, CommandDelegateGameCallBack gameEventCallBack)
    {
        if (isSuccess)
        {
            JsonData jsonObj = JsonMapper.ToObject(result);
            int status = (int)jsonObj["status"];
			if (status == (int)LinesDefine.ResponseCode.OPERATE_AUCTEEE)
            {
                JsonData jsonData = jsonObj["data"];
                Debuger.Log("返回的使得很慢的东西呢？" + jsonData);
                if (jsonData != null)
                {
                    List<AwardData> rewardDatas = new List<AwardData>();

                    int propID = (int)jsonData["reward"]["propID"];

                    int propNum = (int)jsonData["reward"]["propNum"];

                    string status1 = (string)jsonData["status"];
                    PropData getpropdata = PropDataList.GetInstance().GetPropdata(propID);

                    if (status1 == "2")
                    {
                        winonefirstVoid.OneICon.sprite = WelrotroSprite.LoadSprite("Texture/PropIcon/" + getpropdata.Item_IconFileName);
                        winonefirstVoid.OneICon.transform.localScale = new Vector3(0.45f, 0.45f, 0.45f);
                        winonefirstVoid.OneICon.SetNativeSize();
                        winonefirstVoid.OneText.text = "+" + propNum;
                    }
					shareGoldNum = propNum;
                    winonefirstVoid.InitNum(propNum);
                    Debuger.Log("===============" + propID + "  " + propNum);
                }

                Debuger.Log("@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@");
            }
            else if (status != 2)
            {
                string message = (string)jsonObj["info"]["message"];
                SystemPopUpBox.GetInstance().ShowPromptInfoBg(message, "PlayerInfoUICanvas");
            }
            return;
        }

        if (gameEventCallBack != null)
        {
            gameEventCallBack.Invoke(isSuccess);
        }
    }
	
	//关心朋友
	
	public void GetShareMessageRewardPHPCallBack2(bool isSuccess, string result, CommandDelegateGameCallBack gameEventCallBack)
	{
		if (isSuccess)
		{
			JsonData jsonObj = JsonMapper.ToObject(result);
			int status = (int)jsonObj["status"];
			if (status == (int)LinesDefine.ResponseCode.OPERATE_AUCTEEE)
			{
				JsonData jsonData = jsonObj["data"];
				Debuger.Log("返回的使得很慢的东西呢？" + jsonData);
				if (jsonData != null)
				{
					List<AwardData> rewardDatas = new List<AwardData>();
					
					int propID = (int)jsonData["reward"]["propID"];
					
					int propNum = (int)jsonData["reward"]["propNum"];
					
					string status1 = (string)jsonData["status"];
					PropData getpropdata = PropDataList.GetInstance().GetPropdata(propID);
					
					if (status1 == "2")
					{
						winonefirstVoid.OneICon.sprite = WelrotroSprite.LoadSprite("Texture/PropIcon/" + getpropdata.Item_IconFileName);
						winonefirstVoid.OneICon.transform.localScale = new Vector3(0.45f, 0.45f, 0.45f);
						winonefirstVoid.OneICon.SetNativeSize();
						winonefirstVoid.OneText.text = "+" + propNum;
					}
					shareGoldNum = propNum;
					winonefirstVoid.InitNum(propNum);
					Debuger.Log("===============" + propID + "  " + propNum);
				}
				
				Debuger.Log("@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@");
			}
			else if (status != 2)
			{
				string message = (string)jsonObj["info"]["message"];
				SystemPopUpBox.GetInstance().ShowPromptInfoBg(message, "PlayerInfoUICanvas");
			}
			return;
		}
		
		if (gameEventCallBack != null)
		{
			gameEventCallBack.Invoke(isSuccess);
		}
	}
	
	
	//微博火星文 返回
	 
	public void GetShareMessageRewardPHPCallBack3(bool isSuccess, string result, CommandDelegateGameCallBack gameEventCallBack)
	{
		if (isSuccess)
		{
			JsonData jsonObj = JsonMapper.ToObject(result);
			int status = (int)jsonObj["status"];
			if (status == (int)LinesDefine.ResponseCode.OPERATE_AUCTEEE)
			{
				JsonData jsonData = jsonObj["data"];
				Debuger.Log("返回的使得很慢的东西呢？" + jsonData);
				if (jsonData != null)
				{
					List<AwardData> rewardDatas = new List<AwardData>();
					
					int propID = (int)jsonData["reward"]["propID"];
					
					int propNum = (int)jsonData["reward"]["propNum"];
					
					string status1 = (string)jsonData["status"];
					PropData getpropdata = PropDataList.GetInstance().GetPropdata(propID);
					shareGoldNum = propNum;
					computing2.InitNum(propNum);
					Debuger.Log("===============" + propID + "  " + propNum);
				}
				
				Debuger.Log("@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@");
			}
			else if (status != 2)
			{
				string message = (string)jsonObj["info"]["message"];
				SystemPopUpBox.GetInstance().ShowPromptInfoBg(message, "PlayerInfoUICanvas");
			}
			return;
		}
		
		if (gameEventCallBack != null)
		{
			gameEventCallBack.Invoke(isSuccess);
		}
	}
	
	//日本的返回

	public void GetShareMessageRewardPHPCallBack4(bool isSuccess, string result, CommandDelegateGameCallBack gameEventCallBack)
	{
		if (isSuccess)
		{
			JsonData jsonObj = JsonMapper.ToObject(result);
			int status = (int)jsonObj["status"];
			if (status == (int)LinesDefine.ResponseCode.OPERATE_AUCTEEE)
			{
				JsonData jsonData = jsonObj["data"];
				Debuger.Log("返回的使得很慢的东西呢？" + jsonData);
				if (jsonData != null)
				{
					List<AwardData> rewardDatas = new List<AwardData>();
					
					int propID = (int)jsonData["reward"]["propID"];
					
					int propNum = (int)jsonData["reward"]["propNum"];
					
					string status1 = (string)jsonData["status"];
					PropData getpropdata = PropDataList.GetInstance().GetPropdata(propID);
					
					if (status1 == "2")
					{
						japanyes ();
						winonefirstVoid.OneICon.sprite = WelrotroSprite.LoadSprite("Texture/PropIcon/" + getpropdata.Item_IconFileName);
						winonefirstVoid.OneICon.transform.localScale = new Vector3(0.45f, 0.45f, 0.45f);
						winonefirstVoid.OneICon.SetNativeSize();
						winonefirstVoid.OneText.text = "+" + propNum;
					}
					shareGoldNum = propNum;
					winonefirstVoid.InitNum(propNum);
					Debuger.Log("===============" + propID + "  " + propNum);
				}
				
				Debuger.Log("@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@");
			}
			else if (status != 2)
			{
				string message = (string)jsonObj["info"]["message"];
				SystemPopUpBox.GetInstance().ShowPromptInfoBg(message, "PlayerInfoUICanvas");
			}
			return;
		}
		
		if (gameEventCallBack != null)
		{
			gameEventCallBack.Invoke(isSuccess);
		}
	}
	//台湾的返回
	 
	public void GetShareMessageRewardPHPCallBack5(bool isSuccess, string result, CommandDelegateGameCallBack gameEventCallBack)
	{
		if (isSuccess)
		{
			JsonData jsonObj = JsonMapper.ToObject(result);
			int status = (int)jsonObj["status"];
			if (status == (int)LinesDefine.ResponseCode.OPERATE_AUCTEEE)
			{
				JsonData jsonData = jsonObj["data"];
				Debuger.Log("返回的使得很慢的东西呢？" + jsonData);
				if (jsonData != null)
				{
					List<AwardData> rewardDatas = new List<AwardData>();
					
					int propID = (int)jsonData["reward"]["propID"];
					
					int propNum = (int)jsonData["reward"]["propNum"];
					
					string status1 = (string)jsonData["status"];
					PropData getpropdata = PropDataList.GetInstance().GetPropdata(propID);
					
					if (status1 == "2")
					{
						taiguoyes ();
						winonefirstVoid.OneICon.sprite = WelrotroSprite.LoadSprite("Texture/PropIcon/" + getpropdata.Item_IconFileName);
						winonefirstVoid.OneICon.transform.localScale = new Vector3(0.45f, 0.45f, 0.45f);
						winonefirstVoid.OneICon.SetNativeSize();
						winonefirstVoid.OneText.text = "+" + propNum;
					}
					shareGoldNum = propNum;
					winonefirstVoid.InitNum(propNum);
					Debuger.Log("===============" + propID + "  " + propNum);
				}
				
				Debuger.Log("@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@");
			}
			else if (status != 2)
			{
				string message = (string)jsonObj["info"]["message"];
				SystemPopUpBox.GetInstance().ShowPromptInfoBg(message, "PlayerInfoUICanvas");
			}
			return;
		}
		
		if (gameEventCallBack != null)
		{
			gameEventCallBack.Invoke(isSuccess);
		}
	}
	 
	
	/// <summary>
	/// Claim requests: each stores the type and posts to the add endpoint, whose reply handler has
	/// the same number.
	/// </summary>
	public void berewardedwith0(CommandDelegateGameCallBack gameEventCallBack, int _rewardType)
	{
		rewardType = _rewardType;
		HttpFormData formData = new HttpFormData();


		formData.AddField("playerID", PlayerInfo.instance.playerData.playerID);
		 formData.AddField("type", _rewardType);
	
		
		HttpCommandByPhp httpCommandByPHP = new HttpCommandByPhp();
		httpCommandByPHP.HttpCommandByPHP(berewardedwithhome0, gameEventCallBack, "PlayerLevelAction/addLevelShareReward/", formData);
	}
	public void berewardedwith1(CommandDelegateGameCallBack gameEventCallBack, int _rewardType)
	{
		rewardType = _rewardType;
		HttpFormData formData = new HttpFormData();
		
		
		formData.AddField("playerID", PlayerInfo.instance.playerData.playerID);
		formData.AddField("type", _rewardType);
		
		HttpCommandByPhp httpCommandByPHP = new HttpCommandByPhp();
		httpCommandByPHP.HttpCommandByPHP(berewardedwithhome1, gameEventCallBack, "PlayerLevelAction/addLevelShareReward/", formData);
	}
	
	public void berewardedwith2(CommandDelegateGameCallBack gameEventCallBack, int _rewardType)
	{
		rewardType = _rewardType;
		HttpFormData formData = new HttpFormData();
		
		
		formData.AddField("playerID", PlayerInfo.instance.playerData.playerID);
		formData.AddField("type", _rewardType);
		
		HttpCommandByPhp httpCommandByPHP = new HttpCommandByPhp();
		httpCommandByPHP.HttpCommandByPHP(berewardedwithhome2, gameEventCallBack, "PlayerLevelAction/addLevelShareReward/", formData);
	}
	
	public void berewardedwith3(CommandDelegateGameCallBack gameEventCallBack, int _rewardType)
	{
		rewardType = _rewardType;
		HttpFormData formData = new HttpFormData();
		
		
		formData.AddField("playerID", PlayerInfo.instance.playerData.playerID);
		formData.AddField("type", _rewardType);
		
		HttpCommandByPhp httpCommandByPHP = new HttpCommandByPhp();
		httpCommandByPHP.HttpCommandByPHP(berewardedwithhome3, gameEventCallBack, "PlayerLevelAction/addLevelShareReward/", formData);
	}
	
	public void berewardedwith4(CommandDelegateGameCallBack gameEventCallBack, int _rewardType)
	{
		rewardType = _rewardType;
		HttpFormData formData = new HttpFormData();
		
		
		formData.AddField("playerID", PlayerInfo.instance.playerData.playerID);
		formData.AddField("type", _rewardType);
		
		HttpCommandByPhp httpCommandByPHP = new HttpCommandByPhp();
		httpCommandByPHP.HttpCommandByPHP(berewardedwithhome4, gameEventCallBack, "PlayerLevelAction/addLevelShareReward/", formData);
	}
	public void berewardedwith5(CommandDelegateGameCallBack gameEventCallBack, int _rewardType)
	{
		rewardType = _rewardType;
		HttpFormData formData = new HttpFormData();
		
		
		formData.AddField("playerID", PlayerInfo.instance.playerData.playerID);
		formData.AddField("type", _rewardType);
		
		HttpCommandByPhp httpCommandByPHP = new HttpCommandByPhp();
		httpCommandByPHP.HttpCommandByPHP(berewardedwithhome5, gameEventCallBack, "PlayerLevelAction/addLevelShareReward/", formData);
	}
	
	//结束		
	public void ShowAddGold()
	{
		berewardedwith0(GetShareMessageSuccessCallBack,(int)LinesDefine.ShareRewardType.ShareTypeWeiBoWin);
		
	}
	
	public void BestAddGold()
	{
		berewardedwith1(GetShareMessageSuccessCallBack,(int)LinesDefine.ShareRewardType.ShareTypeWeiBoWeiBnest);
		
	}
	
	public void FirstAddGold()
	{
		berewardedwith2(GetShareMessageSuccessCallBack,(int)LinesDefine.ShareRewardType.ShareTypeWeiBoWeiBfirst);
		
	}
	public void CaiDadAddGold()
	{
		berewardedwith3(GetShareMessageSuccessCallBack,(int)LinesDefine.ShareRewardType.ShareTypeCaiDanFriend);
		
	}
	public void JapanAddGold()
	{
		berewardedwith4(GetShareMessageSuccessCallBack,(int)LinesDefine.ShareRewardType.ShareTypeWeiBoWeiboJaPan);
	}
	
	public void TaiguoAddGold()
	{
		
		berewardedwith5(GetShareMessageSuccessCallBack,(int)LinesDefine.ShareRewardType.ShareTypeWeiBoWeiBoTaiWan);
		
	}
	//结束	


	public void berewardedwithhome0(bool isSuccess, string result, CommandDelegateGameCallBack gameEventCallBack)
	{
		if (isSuccess)
		{
						
			JsonData jsonObj = JsonMapper.ToObject(result);
			int status = (int)jsonObj["status"];
			if (status == (int)LinesDefine.ResponseCode.OPERATE_AUCTEEE)
			{
				JsonData jsonData = jsonObj["data"];
				Debuger.Log("返回的使得很慢的东西呢？" + jsonData);
                List<AwardData> rewardDatas = new List<AwardData>();
                if (jsonData != null)
				{
					if(jsonData.Count ==0){
						 SystemPopUpBox.GetInstance().ShowPromptInfoBg("分享成功", "PlayerInfoUICanvas");
						  DestoryFenxiang();
						return;
					}
                     int propID = (int)jsonData["propID"];
                     int propNum = (int)jsonData["propNum"];
                      AwardData tempAwardData = new AwardData(propID, propNum);

                      PlayerInfo.instance.playerData.playerGolds += propNum;
                     rewardDatas.Add(tempAwardData);
                     UIimage.gameObject.SetActive(false);
                 }
                 AwardManager.GetInstance().ShowAward(rewardDatas, CommonPass2.transform, 1);
                  Debuger.Log("@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@");
            }
            else
            {
                string message = (string)jsonObj["info"]["message"];
                SystemPopUpBox.GetInstance().ShowPromptInfoBg(message, "PlayerInfoUICanvas");
            }
            return;
        }


        if (gameEventCallBack != null)
        {
            gameEventCallBack.Invoke(isSuccess);
        }
    }
	/// <summary>
	/// Claims for surpass-friend, first-place, Japan and Taiwan show the award on the newest board;
	/// only the egg claim uses the egg panel instead.
	/// </summary>
	public void berewardedwithhome1(bool isSuccess, string result, CommandDelegateGameCallBack gameEventCallBack)
	{
		if (isSuccess)
		{
			
			JsonData jsonObj = JsonMapper.ToObject(result);
			int status = (int)jsonObj["status"];
			if (status == (int)LinesDefine.ResponseCode.OPERATE_AUCTEEE)
			{
				JsonData jsonData = jsonObj["data"];
				Debuger.Log("返回的使得很慢的东西呢？" + jsonData);
				List<AwardData> rewardDatas = new List<AwardData>();
				if (jsonData != null)
				{
					if(jsonData.Count ==0){
						SystemPopUpBox.GetInstance().ShowPromptInfoBg("分享成功", "PlayerInfoUICanvas");
						DestoryFenxiang();
						return;
					}
					int propID = (int)jsonData["propID"];
					int propNum = (int)jsonData["propNum"];
					AwardData tempAwardData = new AwardData(propID, propNum);
					
					PlayerInfo.instance.playerData.playerGolds += propNum;
					rewardDatas.Add(tempAwardData);
				}
				AwardManager.GetInstance().ShowAward(rewardDatas, CommonPass1.transform,1);
				
				Debuger.Log("@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@");
			}
			else
			{
				string message = (string)jsonObj["info"]["message"];
				SystemPopUpBox.GetInstance().ShowPromptInfoBg(message, "PlayerInfoUICanvas");
			}
			return;
		}
		
		
		if (gameEventCallBack != null)
		{
			gameEventCallBack.Invoke(isSuccess);
		}
	}
	public void berewardedwithhome2(bool isSuccess, string result, CommandDelegateGameCallBack gameEventCallBack)
	{
		if (isSuccess)
		{
			
			JsonData jsonObj = JsonMapper.ToObject(result);
			int status = (int)jsonObj["status"];
			if (status == (int)LinesDefine.ResponseCode.OPERATE_AUCTEEE)
			{
				JsonData jsonData = jsonObj["data"];
				Debuger.Log("返回的使得很慢的东西呢？" + jsonData);
				List<AwardData> rewardDatas = new List<AwardData>();
				if (jsonData != null)
				{
					if(jsonData.Count ==0){
						SystemPopUpBox.GetInstance().ShowPromptInfoBg("分享成功", "PlayerInfoUICanvas");
						DestoryFenxiang();
						return;
					}
					int propID = (int)jsonData["propID"];
					int propNum = (int)jsonData["propNum"];

					AwardData tempAwardData = new AwardData(propID, propNum);
					
					PlayerInfo.instance.playerData.playerGolds += propNum;
					rewardDatas.Add(tempAwardData);
				}
				AwardManager.GetInstance().ShowAward(rewardDatas, CommonPass1.transform,1);
				
				Debuger.Log("@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@");
			}
			else
			{
				string message = (string)jsonObj["info"]["message"];
				SystemPopUpBox.GetInstance().ShowPromptInfoBg(message, "PlayerInfoUICanvas");
			}
			return;
		}
		
		
		if (gameEventCallBack != null)
		{
			gameEventCallBack.Invoke(isSuccess);
		}
	}
	
	/// <summary>
	/// Egg claim reply: adds the gold and shows the award on the egg panel created by caidan1.
	/// </summary>
	public void berewardedwithhome3(bool isSuccess, string result, CommandDelegateGameCallBack gameEventCallBack)
	{
		if (isSuccess)
		{
			
			JsonData jsonObj = JsonMapper.ToObject(result);
			int status = (int)jsonObj["status"];
			if (status == (int)LinesDefine.ResponseCode.OPERATE_AUCTEEE)
			{
				JsonData jsonData = jsonObj["data"];
				Debuger.Log("返回的使得很慢的东西呢？" + jsonData);
				List<AwardData> rewardDatas = new List<AwardData>();
				if (jsonData != null)
				{
					if(jsonData.Count ==0){
						SystemPopUpBox.GetInstance().ShowPromptInfoBg("分享成功", "PlayerInfoUICanvas");
						DestoryFenxiang();
						return;
					}
					int propID = (int)jsonData["propID"];
					int propNum = (int)jsonData["propNum"];

					AwardData tempAwardData = new AwardData(propID, propNum);
					
					PlayerInfo.instance.playerData.playerGolds += propNum;
					rewardDatas.Add(tempAwardData);
				}
				AwardManager.GetInstance().ShowAward(rewardDatas, computing1.transform,1);
				
				Debuger.Log("@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@");
			}
			else
			{
				string message = (string)jsonObj["info"]["message"];
				SystemPopUpBox.GetInstance().ShowPromptInfoBg(message, "PlayerInfoUICanvas");
			}
			return;
		}
		
		
		if (gameEventCallBack != null)
		{
			gameEventCallBack.Invoke(isSuccess);
		}
	}
	public void berewardedwithhome4(bool isSuccess, string result, CommandDelegateGameCallBack gameEventCallBack)
	{
		if (isSuccess)
		{
			
			JsonData jsonObj = JsonMapper.ToObject(result);
			int status = (int)jsonObj["status"];
			if (status == (int)LinesDefine.ResponseCode.OPERATE_AUCTEEE)
			{
				JsonData jsonData = jsonObj["data"];
				Debuger.Log("返回的使得很慢的东西呢？" + jsonData);
				List<AwardData> rewardDatas = new List<AwardData>();
				if (jsonData != null)
				{
					if(jsonData.Count ==0){
						SystemPopUpBox.GetInstance().ShowPromptInfoBg("分享成功", "PlayerInfoUICanvas");
						DestoryFenxiang();
						return;
					}
					int propID = (int)jsonData["propID"];
					int propNum = (int)jsonData["propNum"];

					AwardData tempAwardData = new AwardData(propID, propNum);
					
					PlayerInfo.instance.playerData.playerGolds += propNum;
					rewardDatas.Add(tempAwardData);
				}
				AwardManager.GetInstance().ShowAward(rewardDatas, CommonPass1.transform,1);
				
				Debuger.Log("@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@");
			}
			else
			{
				string message = (string)jsonObj["info"]["message"];
				SystemPopUpBox.GetInstance().ShowPromptInfoBg(message, "PlayerInfoUICanvas");
			}
			return;
		}
		
		
		if (gameEventCallBack != null)
		{
			gameEventCallBack.Invoke(isSuccess);
		}
	}
	public void berewardedwithhome5(bool isSuccess, string result, CommandDelegateGameCallBack gameEventCallBack)
	{
		if (isSuccess)
		{
			
			JsonData jsonObj = JsonMapper.ToObject(result);
			int status = (int)jsonObj["status"];
			if (status == (int)LinesDefine.ResponseCode.OPERATE_AUCTEEE)
			{
				JsonData jsonData = jsonObj["data"];
				Debuger.Log("返回的使得很慢的东西呢？" + jsonData);
				List<AwardData> rewardDatas = new List<AwardData>();
				if (jsonData != null)
				{
					if(jsonData.Count ==0){
						SystemPopUpBox.GetInstance().ShowPromptInfoBg("分享成功", "PlayerInfoUICanvas");
						DestoryFenxiang();
						return;
					}
					int propID = (int)jsonData["propID"];
					int propNum = (int)jsonData["propNum"];

					AwardData tempAwardData = new AwardData(propID, propNum);
					
					PlayerInfo.instance.playerData.playerGolds += propNum;
					rewardDatas.Add(tempAwardData);
				}
				AwardManager.GetInstance().ShowAward(rewardDatas, CommonPass1.transform,1);
				
				Debuger.Log("@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@");
			}
			else
			{
				string message = (string)jsonObj["info"]["message"];
				SystemPopUpBox.GetInstance().ShowPromptInfoBg(message, "PlayerInfoUICanvas");
			}
			return;
		}
		
		
		if (gameEventCallBack != null)
		{
			gameEventCallBack.Invoke(isSuccess);
		}
	}
	
	 

    /// <summary>
    /// 获得新奇色的回调
    /// </summary>
    /// <param name="isSuc"></param>
    public void SysSignCallBack(bool isSuc)
    {
        PlayerInfo.instance.characterList.ShowCacheCharacterData();
    }

    /// <summary>
    /// 重新开始游戏
    /// </summary>
    public void RestartGame() 
    {
        if (!isBtnCanClick)
        {
            return;
        }
        StartCoroutine(WinCloseBattleBackToMainMap());
    }

    /// <summary>
    /// After the map starts loading and 0.1 has passed: levels divisible by 60 show the 3D scene
    /// and rebuild the map, and unless the level equals the open max level (140 when the config
    /// gives 0) they move to the after-scene. Example: level 120 with max 140 moves on; level 140
    /// stays on the map.
    /// </summary>
    private IEnumerator WinCloseBattleBackToMainMap()
    {
        NetLoading.GetInstance().ShowGameLoading(true); 
        ChangeScene.LoadNowMainMapStatic(); 
        yield return new WaitForSeconds(0.1f);
       

        int openMaxLevel = GameConfig.instance().getConfigValueInt("openMaxLevel");
        if (openMaxLevel == 0)
        {
            openMaxLevel = 140;
        }

        if (lmData.levelID % 60 == 0)
        {
            MainMap_Change.changeInstance.Sences3D.SetActive(true);
            MainMap_Change.changeInstance.sakuraCamera.active = false;
            RemoveUseAsset();
            MainMap_Change.changeInstance.Map1();
            if (lmData.levelID != openMaxLevel)
            {
                ChangeScene.TryToAfterScene();

            }
        }
        else
        {
            // If the recorded max open level is still below this level, the win was not stored as
            // opened, so the screen closes with a network error prompt. OnClickClose starts its
            // own coroutine and this one ends.
            if (LevelRecordDataList.GetInstance().GetMaxOpenLevel() < lmData.levelID)
            {
                OnClickClose();
                SystemPopUpBox.GetInstance().ShowPromptInfoBg("网络连接失败", "PlayerInfoUICanvas");
                yield break;
            }

            // Prepares the next level's attack unless a guide view is showing; the map view is
            // rebuilt either way.
            if (!GuideViewManager.instance.callStatShowWhenOnShow)
            {
                MainMap_Change.changeInstance.AttackPrepare(lmData.levelID + 1);
            }

            MainMap_Change.changeInstance.Sences3D.SetActive(true);
            MainMap_Change.changeInstance.sakuraCamera.active = false;
            RemoveUseAsset();
            MainMap_Change.changeInstance.Map1();
        }
    }


	public void myClick(){
		Debuger.Log("myclick");
	}
    /// <summary>
    /// 显示彩蛋
    /// </summary>
    public void caidan1()
    {
        if (!LinesDefine.IsConnnet)
        {
            SystemPopUpBox.GetInstance().ShowPromptInfoBg(WelroTro.Data.PlayerData.PlayerInfo.instance.GetTipbyKey(10000), "PlayerInfoUICanvas");
            return;
        }
      
        TalkDataManager.getInstance().TalkData(TalkDataManager.colorEgg, TalkDataManager.colorEggEvent, 1);
        computing1 = GameObject.Instantiate(caidanUI) as GameObject;
        computing2 = computing1.GetComponent<computing>();
        computing2.maplevelwin = this;
        computing2.createimage(caidanhua,Imageurl);
        computing1.transform.parent = sharePanelPrent;
        computing1.transform.localPosition = new Vector3(0, 0,-2);
        computing1.transform.localScale = Vector3.one ;
        caidan.gameObject.SetActive(false);
        caidanbutton.gameObject.SetActive(false);
    }
	
	public void CaidanExit(){
		caidan.gameObject.SetActive(true);
		caidanbutton.gameObject.SetActive(true);
	}
    /// <summary>
    /// Pops the back-key handler pushed in Awake so a destroyed panel is not called.
    /// </summary>
    void OnDestroy()
    {
        KeyManager.GetInstance().PopEscapeDelegate(OnClickClose);
    }
}
