/*
 * Holds the timed challenge's reset times, countdown and reward lists, and looks up a level's
 * random reward. The countdown defaults to 3 days, 259200 seconds.
 */
using System.Collections.Generic;
using UnityEngine;

public class TimedChallengeData
    {
        /// <summary>
        /// 上一次重置时间
        /// </summary>
        public int preResetTime;
        /// <summary>
        /// 当前时间
        /// </summary>
        public int curTime;
        /// <summary>
        /// 倒计时
        /// </summary>
        public int countdown = 3 * 24 * 60 * 60;
        /// <summary>
        /// 关卡礼包id
        /// </summary>
        public List<TimedChallengeReward> rewards = new List<TimedChallengeReward>();
        /// <summary>
        /// 关卡随机奖励id
        /// </summary>
        public List<TimedChallengeReward> randomReward = new List<TimedChallengeReward>();
        /// <summary>
        /// 重置
        /// </summary>
        public bool isReset;


        /// <summary>
        /// 通过课卡获得随机道具
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public RewardData GetRandomRewardByLevelID(int id)
        {
            // Returns a new RewardData for the first entry whose levelID matches, or null when
            // none does. Callers pass the time-level number, such as 5, not the 2000-offset battle
            // ID.
            for (int i = 0; i < randomReward.Count; i++)
            {
                if (id == randomReward[i].levelID)
                {
                    RewardData data = new RewardData(randomReward[i].propID, randomReward[i].propNum);
                    return data;
                }
            }

            return null;
        }
    }

/// <summary>
/// One reward row: the level it belongs to, the prop, and its count.
/// </summary>
public class TimedChallengeReward
{
    public int levelID;
    public int propID;
    public int propNum;
}
