/*
 * Collects lucky-draw rewards as key-count and reward-ID pairs on a shared instance and encodes
 * them for sending. GetLuckyDrawRewardByte writes the count followed by each pair, then sets the
 * list to null, so collecting starts over with the next AddLuckyDraw.
 */
using System;
using System.Collections;
using UnityEngine;
using WelroTro;
using WelroTro.Data;
using WelroTro.Data.PlayerData;

namespace WelroTro.HttpCommand.Data
{
	/// <summary>
	/// 图案块转动的奖励
	/// </summary>
    public class HttpLuckyDrawReward
    {

        public class LuckyDrawRewardOnes
        {
            public int keyNum;	//钥匙数量
            public int rewardID;	//奖励ID
        }

        //第几钥匙给的奖品编号
        public ArrayList luckyDrawList;


        private static HttpLuckyDrawReward _instacne = new HttpLuckyDrawReward();


        public static HttpLuckyDrawReward GetInstance()
        {
            return _instacne;
        }


        /// <summary>
        /// 添加一个 图案块转动的奖励
        /// </summary>
        /// <param name='keyNum_'>
        /// Key number.
        /// </param>
        /// <param name='rewardID_'>
        /// Reward I.
        /// </param>
        public void AddLuckyDraw(int keyNum_, int rewardID_)
        {
            // A null or empty list is replaced with a new one, so adding works again after the
            // list was cleared.
            if (luckyDrawList == null || luckyDrawList.Count <= 0)
            {
                luckyDrawList = new ArrayList();
            }

            LuckyDrawRewardOnes one_ = new LuckyDrawRewardOnes();
            one_.keyNum = keyNum_;
            one_.rewardID = rewardID_;

            luckyDrawList.Add(one_);
        }

        //得到 图案块转动的奖励
        public WelrotroByte GetLuckyDrawRewardByte()
        {
            WelrotroByte b1 = new WelrotroByte(1280);
            b1.WriteInt(luckyDrawList.Count);
            for (int i = 0; i < luckyDrawList.Count; i++)
            {
                LuckyDrawRewardOnes one_ = (LuckyDrawRewardOnes)luckyDrawList[i];
                b1.WriteInt(one_.keyNum);
                b1.WriteInt(one_.rewardID);
            }

            //清除奖励
            DeleAllLuckuDrawReward();

            return b1;
        }

        //得到str
        public string GetLuckyDrawRewardStr()
        {
            // Uses the byte form's layout, comma-separated: pairs (3, 12) and (5, 7) give
            // 2,3,12,5,7. It reads luckyDrawList, so it must run before GetLuckyDrawRewardByte
            // clears the list.
            string ret_ = string.Empty + luckyDrawList.Count;
            for (int i = 0; i < luckyDrawList.Count; i++)
            {
                LuckyDrawRewardOnes one_ = (LuckyDrawRewardOnes)luckyDrawList[i];
                ret_ = ret_ + "," + one_.keyNum + "," + one_.rewardID;
            }
            return ret_;
        }

        //清除 图案块转动的奖励
        public void DeleAllLuckuDrawReward()
        {
            luckyDrawList = null;
        }
    }
}
