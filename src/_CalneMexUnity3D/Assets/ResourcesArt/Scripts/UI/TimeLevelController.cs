/*
 * Runs the countdown for timed levels. SetRootState switches UI groups by level type; on a timed
 * level it takes the time limit in seconds from the level's move count and sets moves to 9999.
 * StartCheckTime resets and starts the clock, and Update advances it each frame and refreshes the
 * mm:ss label. Reaching the limit stops the clock, marks failure and calls TimeBattleLose.
 * InitTimeLevelState must supply battleLogic before any other call.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

using WelroTro.Data.Level;

public class TimeLevelController : MonoBehaviour {

    private bool isTimeLevelFail = false;
    private bool isCheckTime = false;
    private float gameTime;
    private int MaxGameTime;
    private BattleLogic battleLogic;

    public GameObject[] ShowOnTimeLeve;
    public GameObject[] HiddenOnTimeLevel;
    public Text timeLabel;

    /// <summary>
    /// BattleLogic通过这个函数传入当前battleLogic
    /// </summary>
    /// <param name="battleLogic_"></param>
    public void InitTimeLevelState(BattleLogic battleLogic_)
    {
        battleLogic = battleLogic_;
        isTimeLevelFail = false;
        SetRootState();
    }

    /// <summary>
    /// 设置时间模式在游戏屏幕上显示的控件的状态，以及在时间模式显示的label
    /// </summary>
    public void SetRootState()
    {
        var IsOnTimeLevel = (battleLogic.levelType == LevelScoreAndDropsData.LevelType.Type_TimeLevel);

        for(int i = 0; i < ShowOnTimeLeve.Length; i ++)
        {
            ShowOnTimeLeve[i].SetActive(IsOnTimeLevel);
        }

        for(int i = 0; i < HiddenOnTimeLevel.Length; i ++)
        {
            HiddenOnTimeLevel[i].SetActive(!IsOnTimeLevel);
        }

        if(IsOnTimeLevel == true)
        {
            battleLogic.levelMoves = 9999;
            gameTime = 0;
            MaxGameTime = battleLogic.currentLevelData.levelManager.levelMoves;
            ChangeTimeLabel();
        }
    }

    /// <summary>
    /// 停止计时
    /// </summary>
    public void StopCheckTime()
    {
        isCheckTime = false;
    }

    void Update()
    {
        if (isCheckTime == false)
            return;

        gameTime += Time.deltaTime;
        ChangeTimeLabel();
        
        if (gameTime >= MaxGameTime)
        {
            // isCheckTime is cleared first, so this branch runs only once per started countdown.
            isCheckTime = false;
            gameTime = MaxGameTime;
            isTimeLevelFail = true;
            battleLogic.TimeBattleLose();
        }
    }

    /// <summary>
    /// 因为炸弹掉落情况的原因，执行StartCheckTime比更改label的要快。
    /// 时间到0后，立刻执行后面的流程，用户点掉最后一个宝石后，执行时间暂停的函数。
    /// </summary>
    public void StartCheckTime()
    {
        isCheckTime = true;
        gameTime = 0;
    }

    private void ChangeTimeLabel()
    {
        // Remaining time is rounded up, so the label shows 00:00 only at the limit. For example,
        // with a 90-second limit and 29.2 seconds elapsed, 60.8 rounds to 61 and is shown as
        // 01:01.
        var tempint = (int)System.Math.Ceiling(MaxGameTime - gameTime);
        if ( tempint <= 0)
            tempint = 0;

        var minutes = tempint / 60;
        var seconds = tempint % 60;

        timeLabel.text = (minutes / 10).ToString() + (minutes % 10).ToString() + ":" + (seconds / 10).ToString() + (seconds % 10).ToString();
    }

    public bool IsTimeLevelFail()
    {
        return isTimeLevelFail;
    }
}
