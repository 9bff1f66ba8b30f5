/*
 * Shows the failure panel at the end of a battle and routes the player back to the main map or
 * into a retry. Awake takes the shared BattleLogic from BlockManager, binds the escape key to the
 * return-to-map action and sets the panel's drag limits. Start hides the battle UI, lays out the
 * score labels, fills the fail rewards, records the level result and reports the failure. From
 * here GreatBtnOnClick tears down the battle and loads the main map. RestartGame either spends
 * energy and reloads the battle scene or, when energy is short, opens the energy board.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using WelroTro.Data.PlayerData;
using WelroTro.Data.Level;
using WelroTro.Data.Customs;
using WelroTro.Data;
using WelroTro.HttpCommand;
public class BattleFail : MonoBehaviour
{
    public Text levelName;
    public GameObject EnergyBoard;
    /// <summary>
    /// Filled in Start from CustomsDataList; RestartGame reads lmData, so it must not run before
    /// Start.
    /// </summary>
    LevelData levelData;
    LevelManagerData lmData;
    public Text Fenshutext_text;//分数
    public Text maohao_text;//:
    BattlePetData battlePetData;
    public Text keyText;
    public Text virusText;
    public Text gremsText;
    public Text diamondText;
    int keyNum = 0;
    int gremsNum = 0;
    int virusNum = 0;
    int diamondNum = 0;
    int keyTargetNum;
    int gremsTargetNum;
    int virusTargetNum;
    int diamondTargetNum;
    public Text scoretext;
    public GameObject Menghei;
    public GameObject petSkillHP;
    int levelStar;
    public BattleLogic battleLogic;
    RewardItemMgr rewardItemMgr;
    public Transform uiTrans;

    public LoadPetIconOverCallBack loadPetIconOverCallBack;

    void Awake()
    {
        // Paired with PopEscapeDelegate in OnDestroy so the escape handler does not outlive this
        // panel.
        KeyManager.GetInstance().PushEscapeDelegate(GreatBtnOnClick);
        // Resolved in Awake because the following lines and Start both read battleLogic, and Awake
        // always runs before Start.
        battleLogic = BlockManager.GetBlockManager().battleLogic;
        rewardItemMgr = GetComponentInChildren<RewardItemMgr>();
        UIMove move =this.GetComponent<UIMove>();
        // FindChild returns null when the child is missing, so a container without TopLimit or
        // BottomLimit throws here.
        move.TopMoveLimit = battleLogic.battleOverTransformContainer.FindChild("TopLimit").transform;
        move.BottomMoveLimit = battleLogic.battleOverTransformContainer.FindChild("BottomLimit").transform;
    }
    // Use this for initialization
    void Start()
    {
        Menghei = battleLogic.mapLevelWinTransform.gameObject;
        uiTrans = battleLogic.battleOverTransformContainer.FindChild("UI").transform;
        petSkillHP = battleLogic.battleOverTransformContainer.FindChild("BattleUI").FindChild("PetSkill").gameObject;
        // The battle-over UI and the pet skill panel are hidden while the map overlay (Menghei) is
        // shown, so only this panel is visible.
        uiTrans.gameObject.SetActive(false);
        RectTransform transform = this.GetComponent<RectTransform>();

       fenshuweizhi();
 
        keyNum = battleLogic.battleRewardKeys;
        diamondNum = battleLogic.battleRewardDiamonds;
        virusNum = battleLogic.battleRewardVirus;
        gremsNum = battleLogic.battleRewardGerms;
        scoretext.text = "分数:"+battleLogic.totalScore.ToString(); 
        keyTargetNum =keyNum;
        gremsTargetNum = gremsNum;
        virusTargetNum = virusNum;
        diamondTargetNum = diamondNum;

        InitReward();
        Menghei.gameObject.SetActive(true);
        petSkillHP.SetActive(false);
        levelData = CustomsDataList.GetInstance().levelData;
        lmData = levelData.levelManager;

        // Every value comes from battleLogic's end-of-battle state; the literal 2 is passed
        // through unchanged.
        LevelRecordDataList.GetInstance().AddLevelRecordData(battleLogic.currentLevelData.levelManager.levelID,
            battleLogic.totalScore,
            battleLogic.levelStar,
            2,
            battleLogic.currentLevelData.levelManager.levelCostEnergy,
            battleLogic.battleRewardDiamonds,
            battleLogic.battleRewardGerms,
            battleLogic.battleRewardVirus,
            battleLogic.dateTime,
            battleLogic.GetUseStepNumber(),
            battleLogic.GetBuyStepNumber(),
            battleLogic.GetBattleUseProps(),
            battleLogic.GetLevelDifficulty()
            );

        PlayerInfo.instance.Synchronous(null, false);
        // The level ID is sent as a string with a fixed reason text, then a separate event whose
        // name embeds the level number.
        TDGAMission.OnFailed(battleLogic.currentLevelData.levelManager.levelID.ToString(), "步数用完");
        int k = battleLogic.currentLevelData.levelManager.levelID;
        TalkingDataGA.OnEvent("第" + k.ToString() + "关结束");
    }

   /// <summary>
   /// Shifts the label, colon and score left by 18 units for each extra digit. For example, a
   /// 4-digit score of 1234 gives x = -85, -18 and 105, and 6 digits give -121, -54 and 69. Lengths
   /// outside 3 to 6, such as 95 or 1000000, leave the prefab positions untouched. A minus sign
   /// counts toward the length.
   /// </summary>
   public void fenshuweizhi(){
       if (battleLogic.totalScore.ToString().Length == 3)
       {
           Fenshutext_text.transform.localPosition = new Vector3(-67,-135,0);
           maohao_text.transform.localPosition = new Vector3(0,-141,0);
           scoretext.transform.localPosition = new Vector3(123,-138,0);
          
       }
       else if (battleLogic.totalScore.ToString().Length == 4)
       {
           Fenshutext_text.transform.localPosition = new Vector3(-85, -135, 0);
           maohao_text.transform.localPosition = new Vector3(-18, -141, 0);
           scoretext.transform.localPosition = new Vector3(105, -138, 0);
       }
       else if (battleLogic.totalScore.ToString().Length == 5)
       {
           Fenshutext_text.transform.localPosition = new Vector3(-103, -135, 0);
           maohao_text.transform.localPosition = new Vector3(-36, -141, 0);
           scoretext.transform.localPosition = new Vector3(87, -138, 0);
       }
       else if (battleLogic.totalScore.ToString().Length == 6)
       {
           Fenshutext_text.transform.localPosition = new Vector3(-121, -135, 0);
           maohao_text.transform.localPosition = new Vector3(-54, -141, 0);
           scoretext.transform.localPosition = new Vector3(69, -138, 0);
       }
   }

    // Update is called once per frame
    void Update()
    {
    }

    void InitReward()
    {
        // Uses the level ID from CustomsDataList rather than battleLogic and asks for the
        // Type_Fail reward set.
        rewardItemMgr.InitRewards(CustomsDataList.GetInstance().levelData.levelManager.levelID, LevelScoreAndDropsData.RewardType.Type_Fail, battleLogic);
    }

    public void RemoveUseAsset()
    {


        battleLogic.RemoveUseAssetName();
        AssetResources.instance.RemoveUseAsseteName("shareWeiBo/ShareWeiBoImages");
        AssetResources.instance.RemoveUseAsseteName("fiveStar/FiveStar");
        AssetResources.instance.RemoveUseAsseteName("common/Win");
    }

    public void GreatBtnOnClick()
    {
        // Also the escape-key handler registered in Awake.
        StartCoroutine(CloseBattleBackToMainMap());
    }

    IEnumerator CloseBattleBackToMainMap()
    {
        NetLoading.GetInstance().ShowGameLoading(true);
        // Leaves the loading overlay on screen for at least 0.1 s before the battle scene is
        // destroyed.
        yield return new WaitForSeconds(0.1f);
        MainMap_Change.DestoryBattleScene();
        // Asset names are released after the battle scene is gone and before the main map is
        // loaded.
        RemoveUseAsset();
        ChangeScene.LoadNowMainMapStatic(false);
        MainMap_Change.changeInstance.Map1();
        int level = WelroTro.Data.Customs.CustomsDataList.GetInstance().levelData.levelManager.levelID;
        Big_Map_Main.UpBigMap();
    }

    public void Shopfive()
    {
        // Re-enables both player input flags and sets five moves with the round counter back to 1,
        // then refreshes the step display.
        battleLogic.blockManager.PlayerEventEnable = true;
        battleLogic.blockManager.PlayerEventEnable_UI = true;
        battleLogic.levelMoves = 5;
        battleLogic.blockManager.roundIndex = 1;
        battleLogic.ResetLeaveStepText();
    }
    public void RestartGame()
    {
        // A retry is allowed when infinite energy time remains or the stored energy covers the
        // level cost.
        if (PlayerInfo.instance.playerData.infiniteEneryLeftTime > 0 || PlayerInfo.instance.playerData.playerRemainEnergy >= lmData.levelCostEnergy)
        {
            CustomsDataList.GetInstance().ReadLevelData(battleLogic.currentLevelData.levelManager.levelID);
            battleLogic.ResumeGame();

            // The cost is subtracted locally as a negative amount (for example, 30 energy and a
            // cost of 6 leaves 24) and also sent through ReduceEnergy.
            PlayerInfo.instance.playerData.addPlayerRemainEnergy(-lmData.levelCostEnergy, false, 1);
            LinesGameHttp.GetInstance().ReduceEnergy(null, PlayerInfo.instance.playerData.playerID
    , lmData.levelID, lmData.levelCostEnergy);
            WelrotroLog.Debug("重新开始按钮");
            MainMap_Change.DestoryBattleScene();
            StartCoroutine(LoadResutBattleScenceAsset("common/BattleScene", "BattleScene"));

        }
        else
        {
            // This loading indicator stays up until LoadResutBoardAsset calls EndLoading.
            NetLoading.GetInstance().ShowLoading();


            StartCoroutine(LoadResutBoardAsset("common/EnergyBoard", "EnergyBoard"));
        }
    }

    /// <summary>
    /// Registers the bundle name, starts the load and polls IsRequestDone once per frame (yield
    /// return 0) before reading the prefab out of the bundle.
    /// </summary>
    IEnumerator LoadResutBoardAsset(string assetName, string prefabName)
    {
        string EAssetName = assetName;
        AssetResources.instance.AddAssetName(EAssetName);
        AssetResources.instance.LoadAssetBundleByName(EAssetName);
        while (!AssetResources.instance.IsRequestDone(EAssetName))
        {
            yield return 0;
        }
        GameObject go = AssetResources.instance.GetContentsByMainAssete<GameObject>(EAssetName, prefabName);
        GameObject obj = Instantiate(go, this.transform.localPosition, Quaternion.identity) as GameObject;
        // Setting parent keeps the world transform, so local position and scale are reset
        // afterwards to sit at the parent's origin at unit size.
        obj.transform.parent = this.transform.parent;
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localScale = Vector3.one;
        NetLoading.GetInstance().EndLoading();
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
        // Unlike the board loader, this path does not call EndLoading; the new instance is handed
        // straight to GotoBattleScene.
        MainMap_Change.GotoBattleScene(obj);
    }
    void OnDestroy()
    {
        KeyManager.GetInstance().PopEscapeDelegate(GreatBtnOnClick);
    }

}
