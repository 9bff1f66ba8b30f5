/*
 * A lazily created singleton that holds four invite counters, which the ShareAward panel reads and
 * updates. All of them start at zero, and the properties store values without any checks.
 */
using UnityEngine;
using WelroTro.Data;

public class ShareAwardManager
{
    private static ShareAwardManager _instance;

    // 已领取的邀请码个数
    private int _beInviteNum;
    //已达到标准的被邀请的玩家个数
    private int _receiveSum;
    //已领取的被邀人的奖励的个数
    private int _receiveNum;
    //可领取的被邀请人的最大个数
    private int _receiveMax;

    /// <summary>
    /// The instance is created on first access and kept afterwards.
    /// </summary>
    public static ShareAwardManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new ShareAwardManager();
            }
            return _instance;
        }
    }

    public int beInviteNum
    {
        get
        {
            return _beInviteNum;
        }
        set
        {
            _beInviteNum = value;
        }
    }

    public int receiveSum
    {
        get
        {
            return _receiveSum;
        }
        set
        {
            _receiveSum = value;
        }
    }

    /// <summary>
    /// ShareAward treats a receiveNum below receiveSum as a claimable reward, and a receiveNum at
    /// receiveMax as the end of friend rewards.
    /// </summary>
    public int receiveNum
    {
        get
        {
            return _receiveNum;
        }
        set
        {
            _receiveNum = value;
        }
    }

    public int receiveMax
    {
        get
        {
            return _receiveMax;
        }
        set
        {
            _receiveMax = value;
        }
    }
}
