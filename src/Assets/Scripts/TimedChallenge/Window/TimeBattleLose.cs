/*
 * Runs the timed-battle loss screen: on start it stops music, plays the fail sound, reports the
 * mission failure, syncs player info, marks the game over and updates a stored difficulty record.
 * Its escape handler is pushed in Start and popped in OnDestroy, so both Close and Restart, which
 * destroy the window, unregister it.
 */
using UnityEngine;
using WelroTro.Data.PlayerData;

public class TimeBattleLose : MonoBehaviour
{
    public SkeletonAnimation spineanimation;
    public BattleLogic battlelogic;
    // Use this for initialization
    void Start()
    {
        KeyManager.GetInstance().PushEscapeDelegate(Close);
        WelroTro.WelrotroAudioSource.GetInstance().StopMusic();
        WelroTro.WelrotroAudioSource.GetInstance().PlaySoundOnName("Music_Mission_Fail");
        spineanimation.state.Complete += CompleteDelegate;
        TDGAMission.OnFailed(WelroTro.Data.Customs.CustomsDataList.GetInstance().levelData.levelManager.levelID.ToString(), "时间用完");

        WelroTro.Data.PlayerData.PlayerInfo.instance.Synchronous(null, false);

        LinesDefine.GameState = LinesDefine.GAME_STATE.OVER;
        SetLostData();
    }
    public void SetLostData()
    {
        WelroTro.Data.Level.LevelData leveldata = BlockManager.GetBlockManager().battleLogic.currentLevelData;
        WelroTro.Data.Level.LevelScoreAndDropsData leveldropdata = WelroTro.Data.Level.LevelScoreAndDropsDataList.GetInstance().GetLevelScoreDataForLevelId(leveldata.levelManager.levelID);

        bool hasRecord = PlayerPrefs.HasKey(LinesDefine.LevelRecordKey);
        LinesDefine.lostCount++;
        int lostCount = LinesDefine.lostCount;
        if (!hasRecord)
        {
            // The adjustment is the coefficient times how far lostCount is past the base try
            // count, truncated toward zero; e.g. coefficient 0.5 and base 3 give 1 for lostCount 6
            // and -1 for lostCount 1.
            int number = (int)(leveldropdata.levelDifficulty_Lost_Coefficient * (lostCount - leveldropdata.levelDifficulty_Try_BaseCount));
            if (number > 0)
            {
                PlayerPrefs.SetInt(LinesDefine.LevelRecordKey, number);
            }

        }
        else
        {
            int addnumber = (int)(leveldropdata.levelDifficulty_Lost_Coefficient * (lostCount - leveldropdata.levelDifficulty_Try_BaseCount));

            int ohernumber = PlayerPrefs.GetInt(LinesDefine.LevelRecordKey);
            int total = addnumber + ohernumber;
            // A negative adjustment lowers the stored total, but a total of zero or less is not
            // written and the old value stays.
            if (total > 0)
            {
                PlayerPrefs.SetInt(LinesDefine.LevelRecordKey, total);
            }
        }
    }
    // Update is called once per frame
    void Update()
    {

    }
    public void Close()
    {
        Destroy(this.gameObject);
        // Tears down the battle scene, shows the 3D scene again and calls NowLevel on
        // TimedChallengeController.
        MainMap_Change.DestoryBattleScene();
        MainMap_Change.changeInstance.Sences3D.SetActive(true);
        TimedChallengeController.instance().NowLevel();
    }
    public void CompleteDelegate(Spine.AnimationState state, int trackIndex, int loopCount)
    {
        // After an animation completes, the skeleton switches to the looping FB2_LOST_STOP
        // animation.
        spineanimation.loop = true;
        spineanimation.AnimationName = "FB2_LOST_STOP";
    }
    public void Restart()
    {
        battlelogic.RestartCopyLevelBattle();
        Destroy(this.gameObject);
    }
    private void OnDestroy()
    {
        AssetResources.instance.RemoveUseAsseteName("timeBattle/TimeBattleLose");
        battlelogic.RemoveUseAssetName();
        KeyManager.GetInstance().PopEscapeDelegate(Close);
    }
}
