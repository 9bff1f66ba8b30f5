/*
 * Runs the in-battle pause dialog. Start registers XXX as the escape handler, titles the dialog
 * with the level number and copies the saved audio settings into the switches and sliders;
 * OnDestroy removes the handler again. Restart spends energy and reloads the battle scene through
 * a coroutine, or opens the energy board when the player cannot pay. BackMap records the abandoned
 * attempt, credits the battle rewards and tears the battle down after a short delay. XXX resumes
 * play and destroys the dialog's parent.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using WelroTro;
using WelroTro.Data.PlayerData;
using WelroTro.Data.Customs;
using WelroTro.Data.Level;
using WelroTro.HttpCommand;

public class PauseDialog : MonoBehaviour
{
    public GameObject EnergyBoard;
    public Text name;
    public Text expend;
    public UISwitch bgm;
    public UISwitch musicEffect;

    public Text goOnText;
    public Text againText;
    public Text backText;
    public Button Fatherbutton;

    public Slider MusicSlider;
    public Slider EffectSlider;

    private LevelData levelData = null;
    private LevelManagerData lmData = null;
    /// <summary>
    /// Hidden from the Inspector because Start fills it by finding the DownScene object.
    /// </summary>
    [HideInInspector]
    public BattleLogic battleLogic;


    void Start()
    {
        // Pushed here and popped in OnDestroy, so the escape key resumes the game while the dialog
        // exists; the two calls must stay paired.
        KeyManager.GetInstance().PushEscapeDelegate(XXX);

        levelData = CustomsDataList.GetInstance().levelData;
        lmData = levelData.levelManager;
		// Copy levels number from 1000 and timed levels from 2000, so the title subtracts the
		// offset. For example, copy level 1005 shows 第5关. Any other combination shows the raw ID.
		if(lmData.levelID > 1000 && levelData.levelType == LevelScoreAndDropsData.LevelType.Type_CopyLevel){
			name.text = "第" + (lmData.levelID - 1000) + "关";
		}
		else if(lmData.levelID > 2000 && levelData.levelType == LevelScoreAndDropsData.LevelType.Type_TimeLevel){
			name.text = "第" + (lmData.levelID - 2000) + "关";
		}
		else{
			name.text = "第" + lmData.levelID + "关";
		}

        // Every button handler below uses battleLogic, so the DownScene object must exist when the
        // dialog starts.
        battleLogic = GameObject.Find("DownScene").GetComponent<BattleLogic>();
        bgm.IsOn = PlayerInfo.instance.playerData.playerMusic;
        musicEffect.IsOn = PlayerInfo.instance.playerData.playerSound;

        MusicSlider.value = PlayerInfo.instance.playerData.playerMusicValue;
        EffectSlider.value = PlayerInfo.instance.playerData.playerSoundValue;
    }
    void OnDestroy()
    {
        KeyManager.GetInstance().PopEscapeDelegate(XXX);
    }

    /// <summary>
    /// The slider handlers only store the value in player data; nothing here applies it to the
    /// audio source.
    /// </summary>
    public void MusicValueChange()
    {
        PlayerInfo.instance.playerData.playerMusicValue = MusicSlider.value;
    }
    public void EffectValueChange()
    {
        PlayerInfo.instance.playerData.playerSoundValue = EffectSlider.value;
    }

    private void Update()
    {

    }

    public void RestartGame()
    {
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add("level", battleLogic.currentLevelData.levelManager.levelID);
        TalkingDataGA.OnEvent("战斗内暂停界面-点击重新开始", dic);
        // Restart is allowed while infinite energy lasts or the remaining energy covers the cost.
        // For example, 4 energy against a cost of 5 opens the energy board instead.
        if (PlayerInfo.instance.playerData.infiniteEneryLeftTime > 0 || PlayerInfo.instance.playerData.playerRemainEnergy >= lmData.levelCostEnergy)
        {
            // The abandoned attempt is recorded here for any level type, whereas BackMap records
            // only normal levels.
            LevelRecordDataList.GetInstance().AddLevelRecordData(battleLogic.currentLevelData.levelManager.levelID, battleLogic.totalScore, 
            battleLogic.levelStar, 2, 
            battleLogic.currentLevelData.levelManager.levelCostEnergy, battleLogic.battleRewardDiamonds, 
            battleLogic.battleRewardGerms, battleLogic.battleRewardVirus, 
            battleLogic.dateTime, battleLogic.GetUseStepNumber(), battleLogic.GetBuyStepNumber(), battleLogic.GetBattleUseProps(),battleLogic.GetLevelDifficulty());

            // Rewards collected so far in the battle are credited before the level is reloaded.
            PlayerInfo.instance.playerData.addPlayerGolds(battleLogic.battleRewardDiamonds);
            PlayerInfo.instance.playerData.addPlayerGerms(battleLogic.battleRewardGerms);
            PlayerInfo.instance.playerData.addPlayerVirus(battleLogic.battleRewardVirus);
            CustomsDataList.GetInstance().ReadLevelData(battleLogic.currentLevelData.levelManager.levelID);
            battleLogic.ResumeGame();
            // Energy is taken by adding the negative cost, after the attempt is recorded and the
            // level data reread.
            PlayerInfo.instance.playerData.addPlayerRemainEnergy(-lmData.levelCostEnergy, false, 1);
            WelrotroLog.Debug("重新开始按钮");
            // The old battle scene is destroyed before the coroutine instantiates the new one.
            MainMap_Change.DestoryBattleScene();
            StartCoroutine(LoadResutBattleScenceAsset("common/BattleScene", "BattleScene"));
        }
        else
        {
            // The loading indicator shown here is ended by LoadResutBoardAsset once the board is
            // created.
            NetLoading.GetInstance().ShowLoading();
            StartCoroutine(LoadResutBoardAsset("common/EnergyBoard", "EnergyBoard"));
        }
        // Player data is synchronized on both branches.
        PlayerInfo.instance.Synchronous(null, true);
		TalkDataManager.getInstance ().EventWithLevel ("ClickPauseRestartGame");
    }

    /// <summary>
    /// Registers the bundle name, starts loading it and polls once per frame until the request is
    /// done, then instantiates the prefab beside this dialog.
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
        GameObject enery = GameObject.Instantiate(go, transform.localPosition, Quaternion.identity) as GameObject;
        // Setting the parent keeps the world position, so local position and scale are reset
        // afterwards to place the board at the parent's origin at unit scale.
        enery.transform.parent = transform.parent;
        enery.transform.localPosition = Vector3.zero;
        enery.transform.localScale = Vector3.one;
        NetLoading.GetInstance().EndLoading();
    }

    /// <summary>
    /// Uses the same polling load as above; the new scene is handed to MainMap_Change and the
    /// restarted level is reported as a failed mission.
    /// </summary>
    IEnumerator LoadResutBattleScenceAsset(string assetName, string prefabName)
    {
        AssetResources.instance.AddAssetName(assetName);
        AssetResources.instance.LoadAssetBundleByName(assetName);
        while (!AssetResources.instance.IsRequestDone(assetName))
        {
            yield return 0;
        }
        GameObject copy = AssetResources.instance.GetContentsByMainAssete<GameObject>(assetName, prefabName);
        GameObject ResetGameLevel = GameObject.Instantiate(copy) as GameObject;
        MainMap_Change.GotoBattleScene(ResetGameLevel);
        TDGAMission.OnFailed(battleLogic.currentLevelData.levelManager.levelID.ToString(), "重新开始");
    }

    /// <summary>
    /// Counts a loss, then adds the level's loss adjustment to the value stored under
    /// LevelRecordKey. The adjustment is the coefficient times (1 - base count), truncated to int.
    /// The result is written only when positive. For example, coefficient 2 and base count 3 give
    /// -4, so with no stored key nothing is written, and with 10 stored the key becomes 6.
    /// </summary>
    public void SetLostData(){
		LevelData level = BlockManager.GetBlockManager().battleLogic.currentLevelData;
		LevelScoreAndDropsData levelScore = LevelScoreAndDropsDataList.GetInstance().GetLevelScoreDataForLevelId(level.levelManager.levelID);
		bool hasKey = PlayerPrefs.HasKey(LinesDefine.LevelRecordKey);

		LinesDefine.lostCount ++;
		int curLostCount = LinesDefine.lostCount;

		if(!hasKey){
			int value = (int)(levelScore.levelDifficulty_Lost_Coefficient * (1 - levelScore.levelDifficulty_Try_BaseCount));
			if(value > 0){
				PlayerPrefs.SetInt(LinesDefine.LevelRecordKey,value);
			}
		}
		else{
			int fix = (int)(levelScore.levelDifficulty_Lost_Coefficient * (1 - levelScore.levelDifficulty_Try_BaseCount));
			int history = PlayerPrefs.GetInt(LinesDefine.LevelRecordKey);
			int value = fix + history;

			if(value > 0){
				PlayerPrefs.SetInt(LinesDefine.LevelRecordKey,value);
			}

		}
	}
    public void BackMap()
    {
        NetLoading.GetInstance().ShowGameLoading(true);//等待动画显示

		SetLostData();

        // Only normal levels get an attempt record, but the rewards below are credited for every
        // level type.
        if (battleLogic.levelType == LevelScoreAndDropsData.LevelType.Type_NormalLevel)
        {
            LevelRecordDataList.GetInstance().AddLevelRecordData(battleLogic.currentLevelData.levelManager.levelID, battleLogic.totalScore,
              battleLogic.levelStar, 2, battleLogic.currentLevelData.levelManager.levelCostEnergy,
              battleLogic.battleRewardDiamonds, battleLogic.battleRewardGerms,
              battleLogic.battleRewardVirus, battleLogic.dateTime, battleLogic.GetUseStepNumber(), battleLogic.GetBuyStepNumber(), battleLogic.GetBattleUseProps(),battleLogic.GetLevelDifficulty());
        }
        PlayerInfo.instance.playerData.addPlayerGolds(battleLogic.battleRewardDiamonds);
        PlayerInfo.instance.playerData.addPlayerGerms(battleLogic.battleRewardGerms);
        PlayerInfo.instance.playerData.addPlayerVirus(battleLogic.battleRewardVirus);

        battleLogic.ResumeGame();
        WelrotroLog.Debug("返回地图按钮");

        // StartCoroutine runs only up to the first yield, so the analytics calls below still see
        // the live battle before the teardown 0.1 s later.
        StartCoroutine(BackToMainMapDelayRemoveBattle());
        TalkingDataGA.OnEvent("第" + battleLogic.currentLevelData.levelManager.levelID.ToString() + "关结束", null);

        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add("level", battleLogic.currentLevelData.levelManager.levelID);
        TalkingDataGA.OnEvent("战斗内暂停界面-点击退出关卡", dic);
    }

    IEnumerator BackToMainMapDelayRemoveBattle()
    {
        yield return new WaitForSeconds(0.1f);
		// Timed levels go back to the challenge view instead of the map, and yield break skips the
		// map path below.
		if(battleLogic.levelType == LevelScoreAndDropsData.LevelType.Type_TimeLevel){
			NetLoading.GetInstance().EndGameLoading();
			MainMap_Change.DestoryBattleScene();
			battleLogic.RemoveUseAssetName();

			MainMap_Change.changeInstance.Sences3D.SetActive(true);
			TimedChallengeController.instance().NowLevel();
			yield break;
		}
        // Other level types reload the main map, show the player info and then destroy the battle
        // scene.
        ChangeScene.LoadNowMainMapStatic(false);
        MainMap_Change.changeInstance.Map1();
        MainMap_Change.changeInstance.playerInfo.VisibleInfoShow();
        MainMap_Change.DestoryBattleScene();
        battleLogic.RemoveUseAssetName();
       
        TDGAMission.OnFailed(battleLogic.currentLevelData.levelManager.levelID.ToString(), "退出关卡");
        PlayerInfo.instance.Synchronous(null, true);
		// Copy levels show the loading animation again and reopen the copy level view over the
		// map.
		if (battleLogic.levelType == LevelScoreAndDropsData.LevelType.Type_CopyLevel)
		{
			NetLoading.GetInstance().ShowGameLoading(true);
		      CopyBattleManager.GetInstance().ShowOrHideCopyLevel(true, false);
	      }
        // GameState returns to 0 once the dialog has left the battle.
        LinesDefine.GameState = 0;
		TalkDataManager.getInstance ().EventWithLevel ("ClickPauseExitGame");
    }

    public void Bgm()
    {
        WelrotroAudioSource.GetInstance().DynamicMusic(bgm.IsOn);
        WelrotroLog.Debug("背景音乐按钮");
    }

    public void AudioEffect()
    {
        // The effect switch sets sound volume to 1 or 0; the slider's stored value is not used
        // here.
        if (musicEffect.IsOn) WelrotroAudioSource.GetInstance().DynamicSound(1f);
        else WelrotroAudioSource.GetInstance().DynamicSound(0f);
        WelrotroLog.Debug("音效按钮");
    }

    /// <summary>
    /// Serves both as the continue button and as the escape handler. Destroy is deferred to the end
    /// of the frame, so the logging below still runs. Destroying the parent also destroys this
    /// dialog, whose OnDestroy pops this handler.
    /// </summary>
    public void XXX()
    {
        Fatherbutton.enabled = true;
        battleLogic.ResumeGame();
        Destroy(transform.parent.gameObject);//父控件delete掉
		TalkDataManager.getInstance ().EventWithLevel ("ClickPauseGoOnGame");

        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add("level", battleLogic.currentLevelData.levelManager.levelID);
        TalkingDataGA.OnEvent("战斗内暂停界面-点击继续游戏", dic);
    }

}
