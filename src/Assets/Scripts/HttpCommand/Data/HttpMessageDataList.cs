/*
 * Parses the message inbox payload into one master list plus per-kind lists on a shared instance,
 * counting unread messages as it goes. GetMessageBytes builds the reply that lists the codes of
 * those unread messages. InitMessage must run before GetMessageBytes, since it creates messageList
 * and sets newMessageNum. Completion is reported through initOver, which DelegateCallaBack calls
 * once and then clears; showLevel works the same way through StartShowLevelCallBack.
 */
using UnityEngine;
using System.Collections;
using WelroTro;
using WelroTro.Data;
using WelroTro.HttpCommand;
using WelroTro.Data.PlayerData;

namespace WelroTro.HttpCommand.Data
{
    /// <summary>
    /// 信息列表
    /// </summary>
    public class HttpMessageDataList
    {
        public delegate void DataInitOver(bool success);
        public delegate void StartShowLevel();

        static HttpMessageDataList _instance = new HttpMessageDataList();	//单例

        public static HttpMessageDataList GetInstance()
        {
            return _instance ;
        }

        public DataInitOver initOver; //数据初始化回调

        public StartShowLevel showLevel; //显示关卡回调

        /// <summary>
        /// Holds every parsed message. The per-kind lists below hold the same HttpMessageData
        /// objects, so a change to one entry is seen from both lists.
        /// </summary>
        public ArrayList messageList; //消息总表

        public ArrayList helpMessageList; //求助消息总表

        public ArrayList requestMessageList; //赠送活力点请求消息总表

        public ArrayList rewardMessageList; //赠送活力点奖励消息总表

        public ArrayList addFriendList;			//邀请好友消息列表

        /// <summary>
        /// Counts messages whose state was 1 at parse time; GetMessageBytes writes it as the
        /// leading count.
        /// </summary>
        public int newMessageNum;  //新消息的数量

        /// <summary>
        /// 初始化消息 
        /// </summary>
        /// <param name="bytes"></param>
        public void InitMessage(byte[] bytes)
        {
            //消息总表
            messageList = new ArrayList();

            //求助消息总表
            helpMessageList = new ArrayList();

            //赠送活力点请求消息总表
            requestMessageList = new ArrayList();

            //赠送活力点奖励消息总表
            rewardMessageList = new ArrayList();

            //邀请好友消息表
            addFriendList = new ArrayList();

            //新消息的数量从0开始
            newMessageNum = 0;

            // Payload layout: an int remaining help count, an int message count, then for each
            // message an int code and an int type followed by that type's fields.
            WelrotroByte welrotroByte = new WelrotroByte(bytes);
            //剩余求助次数
            PlayerInfo.instance.playerData.helpFriendNum = welrotroByte.ReadInt();
            //消息数量
            int count = welrotroByte.ReadInt();

            // An empty inbox shows the prompt first and then reports success, leaving every list
            // empty and the count at 0.
            if (count <= 0)
            {
                SystemPopUpBox.GetInstance().ShowPromptInfo("暂无消息", "PlayerInfoUICanvas");
                DelegateCallaBack(true);
                return;
            }
            // Each pass creates a fresh HttpMessageData wrapper with at most one of its data
            // fields set; the others stay null.
            for (int i = 0; i < count; i++)
            {
                HttpMessageGiftData    mgData;
                HttpMessageHelpData    mhData;
                HttpMessageAddFriend maData;

                HttpMessageData  messageTemp_ = new HttpMessageData();

                // Every message kind shares the same leading fields: code, type, player ID, state,
                // name and head code. Only the trailing fields differ by type.
                int messageCode  = welrotroByte.ReadInt();	 //信息编码
                int messageType	 = welrotroByte.ReadInt();	 //信息类型

                // The wire type numbers do not follow the enum values: wire 0 is REQUSET_GIFT and
                // wire 1 is HELP, although HELP is enum value 0. Keep this mapping when adding
                // types.
                if (messageType == 0) //找回赠送活力点请求信息
                {
                    messageTemp_.messageType = HttpMessageData.MESSAGE_TYPE.REQUSET_GIFT;
                    mgData = new HttpMessageGiftData();

                    mgData.messageCode = messageCode;
                    mgData.playerID = welrotroByte.ReadInt();
                    mgData.messageState = welrotroByte.ReadInt();
                    mgData.playerName = welrotroByte.ReadString();
                    mgData.playerHeadCode = welrotroByte.ReadString();
                    mgData.giftCode = welrotroByte.ReadInt();
                    mgData.giftNum = welrotroByte.ReadInt();

                    messageTemp_.messageGift = mgData;
                    requestMessageList.Add(messageTemp_);
                    // Only state 1 counts as unread; any other state value is not counted.
                    if (mgData.messageState == 1) //如果信息的状态为未读 则新记录的信息加1
                    {
                        newMessageNum++;
                    }
                }
                if (messageType == 1) //找回求助信息
                {
                    messageTemp_.messageType = HttpMessageData.MESSAGE_TYPE.HELP;
                    mhData = new HttpMessageHelpData();

                    mhData.messageCode = messageCode;
                    mhData.playerID = welrotroByte.ReadInt();
                    mhData.messageState = welrotroByte.ReadInt();
                    mhData.playerName = welrotroByte.ReadString();
                    mhData.playerHeadCode = welrotroByte.ReadString();
                    mhData.levelID = welrotroByte.ReadInt();
                    mhData.helpNum = welrotroByte.ReadInt();

                    messageTemp_.messageHelp = mhData;
                    helpMessageList.Add(messageTemp_);
                    if (mhData.messageState == 1) //如果信息的状态为未读 则新记录的信息加1
                    {
                        newMessageNum++;
                    }
                }
                // Same fields and data class as wire type 0; only messageType and the destination
                // list differ.
                if (messageType == 2) //找回赠送活力点奖励信息
                {
                    messageTemp_.messageType = HttpMessageData.MESSAGE_TYPE.REWARD_GIFT;
                    mgData = new HttpMessageGiftData();

                    mgData.messageCode = messageCode;
                    mgData.playerID = welrotroByte.ReadInt();
                    mgData.messageState = welrotroByte.ReadInt();
                    mgData.playerName = welrotroByte.ReadString();
                    mgData.playerHeadCode = welrotroByte.ReadString();
                    mgData.giftCode = welrotroByte.ReadInt();
                    mgData.giftNum = welrotroByte.ReadInt();

                    messageTemp_.messageGift = mgData;
                    rewardMessageList.Add(messageTemp_);
                    if (mgData.messageState == 1) //如果信息的状态为未读 则新记录的信息加1
                    {
                        newMessageNum ++;
                    }
                }
                // Invite messages end after the head code, with no trailing ints.
                if (messageType == 3)				//找回邀请好友信息
                {
                    messageTemp_.messageType = HttpMessageData.MESSAGE_TYPE.ADD_FRIEND;
                    maData = new HttpMessageAddFriend();

                    maData.messageCode = messageCode;
                    maData.playerID = welrotroByte.ReadInt();
                    maData.messageState = welrotroByte.ReadInt();
                    maData.playerName = welrotroByte.ReadString();
                    maData.playerHeadCode = welrotroByte.ReadString();

                    messageTemp_.messageAddFriend = maData;
                    addFriendList.Add(messageTemp_);
                    if (maData.messageState == 1) //如果信息的状态为未读 则新记录的信息加1
                    {
                        newMessageNum++;
                    }
                }
                // Every message also goes to messageList in payload order, which GetMessageBytes
                // later walks.
                messageList.Add(messageTemp_);
            }
            DelegateCallaBack(true);
        }

        /// <summary>
        /// 把信息状态为未读 的信息 发送给服务器
        /// </summary>
        /// <returns></returns>
        public WelrotroByte GetMessageBytes()
        {
            //消息总字节长度
            WelrotroByte bWelrotroByte = new WelrotroByte(480);
            // The count is written before the codes, so it must equal the number of unread
            // messages found in the loop; both come from states set in InitMessage. Example: three
            // messages with states 1, 0, 1 give the ints 2, first code, third code.
            bWelrotroByte.WriteInt(newMessageNum);
            for (int i = 0; i < messageList.Count; i++)
            {
                HttpMessageData mc = (HttpMessageData)messageList[i];
                // Both gift kinds keep their data in messageGift, so they share one check.
                if (mc.messageType == HttpMessageData.MESSAGE_TYPE.REQUSET_GIFT
                    || mc.messageType == HttpMessageData.MESSAGE_TYPE.REWARD_GIFT)
                {
                    if (mc.messageGift.messageState == 1)
                    {
                        bWelrotroByte.WriteInt(mc.messageGift.messageCode);
                    }
                }
                else if (mc.messageType == HttpMessageData.MESSAGE_TYPE.ADD_FRIEND)
                {
                    if (mc.messageAddFriend.messageState == 1)
                    {
                        bWelrotroByte.WriteInt(mc.messageAddFriend.messageCode);
                    }
                }
                else
                {
                    if (mc.messageHelp.messageState == 1) //如果信息的状态为未读 则记录信息编码
                    {
                        bWelrotroByte.WriteInt(mc.messageHelp.messageCode);
                    }
                }
            }
            return bWelrotroByte;
        }

        //数据初始化完成的回调
        public void DelegateCallaBack(bool success)
        {
            if (initOver != null)
            {
                initOver(success);
            }
            initOver = null;
        }

        public void StartShowLevelCallBack()
        {
            if (showLevel != null)
            {
                showLevel();
            }
            showLevel = null;
        }
    }
}
