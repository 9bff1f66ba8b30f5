/*
 * Carries a finished level's result for an HTTP request. The full constructor copies its arguments
 * and caps the three rewards at the LinesDefine maxima. It reports zero energy spent while
 * infinite energy is active and formats the refill time as text.
 */
using UnityEngine;
using System;

public class HttpPassLevelData
{
    public int levelID;
    public int levelScore;
    public int levelStar;
    public int winStatus;
    public string useProps = string.Empty;	//使用道具    客户端生成
    public int energyNum;                   //消耗的体力    客户端生成
    public string refillTime;               //过一关体力充满的时间   客户端生成
    public int levelDifficulty = 2;				//过关难度    客户端生成
    public int rewardGold;
    public int rewardGerms;
    public int rewardVirus;

    public int useStep;
    public int buyStep;

    public HttpPassLevelData(int _levelID, int _levelScore, int _levelStar, int _winStatus, int _reduce, int _rewardGold, int _rewardGerms, int _rewardVirus, DateTime _time, int _useStep, int _buyStep, string _useProps, int _levelDifficulty)
    {
        levelID = _levelID;
        levelScore = _levelScore;
        levelStar = _levelStar;
        winStatus = _winStatus;
        rewardGold = _rewardGold;
        rewardGerms = _rewardGerms;
        rewardVirus = _rewardVirus;

        // A reward at or above its cap becomes the cap, and smaller values, negatives included,
        // pass through unchanged.
        if (rewardGold >= LinesDefine.BATTLE_REWARD_MAX_GOLD)
            rewardGold = LinesDefine.BATTLE_REWARD_MAX_GOLD;
        if (rewardGerms >= LinesDefine.BATTLE_REWARD_MAX_Germs)
            rewardGerms = LinesDefine.BATTLE_REWARD_MAX_Germs;
        if (rewardVirus >= LinesDefine.BATTLE_REWARD_MAX_Virus)
            rewardVirus = LinesDefine.BATTLE_REWARD_MAX_Virus;

        // This reads the shared PlayerInfo instance, so it must exist before construction. Any
        // positive infiniteEneryLeftTime makes energyNum 0, whatever _reduce is.
        if (WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.infiniteEneryLeftTime > 0)
        {
            energyNum =0;
        }
        else
        {
            energyNum = _reduce;
        }
        // Year-first, zero-padded 24-hour text. The ':' in the format is replaced by the current
        // culture's time separator.
        refillTime = _time.ToString("yyyy-MM-dd HH:mm:ss");

        this.useStep = _useStep;
        this.buyStep = _buyStep;
        this.useProps = _useProps;
        this.levelDifficulty = _levelDifficulty;
    }

    /// <summary>
    /// Leaves useProps empty, levelDifficulty at 2 and every other field at its default.
    /// </summary>
    public HttpPassLevelData()
    {

    }
}
