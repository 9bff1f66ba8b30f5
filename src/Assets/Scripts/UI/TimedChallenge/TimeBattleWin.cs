/*
 * Drives the win screen of a timed-challenge battle. Awake stops the music. Start registers the
 * Escape handler, plays the win sound, hooks the Spine completion event, loads the level data,
 * records the pass, reports completion, lowers the stored loss counter, and sets up the buttons
 * and reward slots. The close, next, reset and back actions tear down the battle scene and hand
 * control back to TimedChallengeController. OnDestroy releases asset names and removes the Escape
 * handler pushed in Start.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using WelroTro;
using WelroTro.Data.Customs;
using WelroTro.Data.Level;
using WelroTro.Data.PlayerData;

public class TimeBattleWin : MonoBehaviour {
    public SkeletonAnimation WinAnimation;

    public BattleLogic battlelogic;

    WelroTro.Data.Level.LevelData levelData;

    public GameObject State1;

    public GameObject State2;

    public GameObject BtnNext;
    public GameObject BtnReset;

    public GameObject particle;

    void Awake()
    {
        WelrotroAudioSource.GetInstance().StopMusic();
        LinesDefine.GameState = 0;
    }
    // Use this for initialization
    void Start () {
        // This is paired with PopEscapeDelegate in OnDestroy, so Escape calls DestoryThis only
        // while this screen exists.
        KeyManager.GetInstance().PushEscapeDelegate(DestoryThis);
        WelrotroAudioSource.GetInstance().PlaySoundOnName("Music_Mission_Success");
        WinAnimation.state.Complete += CompleteDelegate;
        SetParticle();
        // levelData must be set here before WinSynchronization, SetBtnState and SetRewardState,
        // which all read it. SetLostData reads the level from the battle logic instead.
        levelData = CustomsDataList.GetInstance().levelData;
        WinSynchronization();
        TDGAMission.OnCompleted(levelData.levelManager.levelID.ToString());
        TalkDataManager.getInstance().PassCopyLevel(System.DateTime.Now.ToString(), levelData.levelManager.levelID.ToString());
        SetLostData();
        SetBtnState();
        SetRewardState();
    }

    /// <summary>
    /// 设置连输个数
    /// </summary>
    public void SetLostData()
    {
        LevelData m_LevelData = BlockManager.GetBlockManager().battleLogic.currentLevelData;
        // This local levelData holds score data and hides the field of the same name for the rest
        // of the method.
        LevelScoreAndDropsData levelData = LevelScoreAndDropsDataList.GetInstance().GetLevelScoreDataForLevelId(m_LevelData.levelManager.levelID);
        bool hasCombingKey = PlayerPrefs.HasKey(LinesDefine.LevelRecordKey);
        LinesDefine.lostCount = 0;
        if (hasCombingKey)
        {
            int lostCount = PlayerPrefs.GetInt(LinesDefine.LevelRecordKey);
            // The stored count is reduced by the level's win value and written back only when the
            // result stays above zero. For example, 5 with a value of 2 becomes 3, while 2 with a
            // value of 2 leaves the stored 2 in place. LinesDefine.lostCount is cleared to 0 in
            // every case.
            int temp = lostCount - levelData.levelDifficulty_Win_MinusValue;
            if (temp > 0)
            {
                PlayerPrefs.SetInt(LinesDefine.LevelRecordKey, temp);
            }
        }
    }

    public void SetParticle()
    {
        Renderer[] rendererList = particle.GetComponentsInChildren<Renderer>();
        for (int i = 0; i < rendererList.Length; i++)
        {
            // Every Renderer under the particle root gets sorting order 5, so the particles draw
            // above lower-ordered renderers in the same sorting layer.
            rendererList[i].sortingOrder = 5;
        }
    }

    public void SetBtnState()
    {
        // The last time-level entry in the list counts as the final level. When this level is that
        // entry, only the reset button shows; otherwise, or when no time levels exist, only the
        // next button shows.
        ArrayList dataList = LevelScoreAndDropsDataList.GetInstance().GetLevelByType(LevelScoreAndDropsData.LevelType.Type_TimeLevel);
        if (dataList.Count > 0)
        {
            LevelScoreAndDropsData lastData = dataList[dataList.Count - 1] as LevelScoreAndDropsData;
            if (lastData.levelId == levelData.levelManager._levelID)
            {
                BtnReset.SetActive(true);
                BtnNext.SetActive(false);
            }
            else
            {
                BtnReset.SetActive(false);
                BtnNext.SetActive(true);
            }
        }
        else
        {
            BtnReset.SetActive(false);
            BtnNext.SetActive(true);
        }
    }

    public void SetRewardState()
    {
        LevelScoreAndDropsData normalData = LevelScoreAndDropsDataList.GetInstance().GetLevelScoreDataForLevelId(levelData.levelManager.levelID);
        List<RewardData> rewards = new List<RewardData>();
        if (normalData != null)
        {
            // Only time-level score data contributes. For any other type, the method returns
            // before the state objects or reward slots are touched.
            if (normalData.levelType != LevelScoreAndDropsData.LevelType.Type_TimeLevel) return;
            if (normalData.normalWinEnum != null)
            {
                // Reward ids and counts are parallel '|'-separated lists, and only index 0 of each
                // is used. For example, "101|102" with "3|1" yields a single reward of 3 of prop
                // 101.
                string[] strIds = normalData.normalWinEnum.Split('|');
                string[] strNumbers = normalData.normalWinEnumRewardsCount.Split('|');

                for (int i = 0; i < strIds.Length; i++)
                {
                    if (i == 0)
                    {
                        int propId = int.Parse(strIds[i]);
                        int num = int.Parse(strNumbers[i]);

                        RewardData data = new RewardData(propId, num);

                        rewards.Add(data);
                    }
                }
            }
        }

        // Time-level IDs are offset by 2000, so ID 2005 looks up the random reward of time level
        // 5. With a random reward, State2 is shown and the reward is appended after the fixed one;
        // without one, State1 is shown.
        RewardData randomData = TimedChallengeController.instance().data.GetRandomRewardByLevelID(levelData.levelManager.levelID - 2000);
        GameObject tempObj = null;
        if (randomData != null)
        {
            State1.SetActive(false);
            State2.SetActive(true);
            tempObj = State2;
            rewards.Add(randomData);
        }
        else
        {
            State1.SetActive(true);
            State2.SetActive(false);
            tempObj = State1;
        }

        if (tempObj != null)
        {
            // Each child of the shown state object is activated and filled from rewards at the
            // same index, so child order must match the reward order built above.
            for (int i = 0; i < tempObj.transform.childCount; i++)
            {
                Transform temp = tempObj.transform.GetChild(i);
                temp.gameObject.SetActive(true);
                temp.GetComponent<RewardItem>().Init(rewards[i].PropID, rewards[i].PropNum);
            }
        }
    }

	public void WinSynchronization()
	{
		// Records the pass under the time-level number (ID minus 2000) and then synchronizes
		// player info.
		LevelRecordDataList.GetInstance ().AddTimeLevelRecordData (levelData.levelManager._levelID - 2000, 1, string.Empty);
		WelroTro.Data.PlayerData.PlayerInfo.instance.Synchronous (null,false);
	}
	
	public void CompleteDelegate(Spine.AnimationState state, int trackIndex, int loopCount)
	{
		// After the win animation completes, the skeleton switches to the looping FB2_WIN_STOP
		// animation.
		WinAnimation.loop = true;
		WinAnimation.AnimationName = "FB2_WIN_STOP" ;
	}
	
	public void OnClickClose()
	{
        MainMap_Change.DestoryBattleScene ();
        battlelogic.RemoveUseAssetName ();
		Big_Map_Main.UpBigMap ();
	}

	public void NextLevel()
	{
		// Destroy takes effect at the end of the frame, so the calls that follow still run.
		Destroy (gameObject);
        MainMap_Change.changeInstance.Sences3D.SetActive(true);
		MainMap_Change.DestoryBattleScene ();
		battlelogic.RemoveUseAssetName ();
        //显示一下时光房
        TimedChallengeController.instance().NextLevel();

        // Loads the data of the following level ID, for example 2003 after 2002.
        CustomsDataList.GetInstance().ReadLevelData(levelData.levelManager._levelID + 1);
    }

    public void ResetButton()
    {
        RPQrderTimedChallengeReset p = new RPQrderTimedChallengeReset();//创建请求
        // The server reply is handled in ResetCallBack.
        HttpManager.GetInstance().SendPost(p, new RPOrderTimedChallengeReset(ResetCallBack), true);
    }

    public void ResetCallBack(bool issuc, object[] objs)
    {
        // The loading indicator closes whether or not the request succeeded. Only on success is
        // the screen torn down, the time-level pass data cleared and marked synchronized, and the
        // camera sent onward.
        NetLoading.GetInstance().EndLoading();
        if (issuc)
        {
            Destroy(gameObject);
            MainMap_Change.changeInstance.Sences3D.SetActive(true);
            MainMap_Change.DestoryBattleScene();

            LevelRecordDataList.GetInstance().ClearTimeLevelPassData();
            LevelRecordDataList.GetInstance().TimeLevelSynchronousSuccess();
            TimedChallengeController.instance().NextLevel();
        }
    }

    //返回按钮
    public void DestoryThis()
    {
        // This runs from the back action and from Escape. Unlike NextLevel, it loads no level
        // data.
        Destroy(gameObject);
        MainMap_Change.changeInstance.Sences3D.SetActive(true);
        MainMap_Change.DestoryBattleScene();
        TimedChallengeController.instance().NextLevel();
    }

    void OnDestroy()
    {
        // Releases this screen's asset name and the battle's, and removes the Escape handler so a
        // later Escape no longer targets this screen.
        AssetResources.instance.RemoveUseAsseteName("timeBattle/TimeBattleWin");
        battlelogic.RemoveUseAssetName();
        KeyManager.GetInstance().PopEscapeDelegate(DestoryThis);
        
    }
}
