/*
 * Turns raw server replies into client state changes and popups. Each handler, directly or by
 * delegating, wraps the bytes in a WelrotroByte reader and reads two ints in order: a command id
 * that is not used further, then a result code. Only after both are read does the rest of the
 * buffer form the payload. On result 0 most handlers pass that payload to a data singleton such as
 * HttpPlayerData, either as the unread bytes or as the reader itself, or they adjust counters on
 * the shared PlayerInfo. Handlers taking a CommandDelegate call it only on success, after the data
 * is stored, while TimeCountDownCallBack always calls its int delegate.
 */
using UnityEngine;

using WelroTro.HttpCommand.Data;

namespace WelroTro.HttpCommand
{
    public class LinesGameCallBackHttp
    {
        /// <summary>
        /// Created when the type is initialised. The class has no instance fields, so this shared
        /// instance and any made through the public constructor behave the same.
        /// </summary>
        private static LinesGameCallBackHttp _instance = new LinesGameCallBackHttp();
        public static LinesGameCallBackHttp GetInstance()
        {
            return _instance;
        }

        public LinesGameCallBackHttp() { }

        public void LoginGameNoTPCallBack(byte[] bytes)
        {
            WelrotroByte b = new WelrotroByte(bytes);
            int commandid = b.ReadInt();
            int resultid = b.ReadInt();
            // Result 0 shows the prompt, replaces player data from the unread payload, then clears
            // the queued PlayerGameActionInfo actions. Actions are cleared only on this path, so a
            // 1009 reply or any other code leaves them in place.
            if(resultid == 0)
            {
                SystemPopUpBox.GetInstance().ShowPromptInfo("登陆成功", "PlayerInfoUICanvas");
                HttpPlayerData.GetInstance().ReloadPlayerData(b.GetNoReadBytes());
				
                PlayerGameActionInfo.GetInstance().DeleteAllAction();
            }
            else if (resultid == 1009)
            {
                // Code 1009 hands the payload to InitRepeatPlayerData with false. Any other
                // nonzero code is dropped with no prompt.
                HttpPlayerData.GetInstance().InitRepeatPlayerData(b.GetNoReadBytes(),false);
            }
        }

        public void LoginGameTPCallBack(byte[] bytes)
        {
            WelrotroByte b = new WelrotroByte(bytes);
            int commandid = b.ReadInt();
            int resultid = b.ReadInt();
            if (resultid == 0)
            {
                SystemPopUpBox.GetInstance().ShowPromptInfo("登陆成功", "PlayerInfoUICanvas");
                HttpPlayerData.GetInstance().ReloadPlayerData(b.GetNoReadBytes());

 				PlayerGameActionInfo.GetInstance().DeleteAllAction();
           }
            else if (resultid == 1004)
            {
                // Here the repeat-data branch is triggered by code 1004 rather than 1009, and the
                // flag is true where LoginGameNoTPCallBack passes false.
                HttpPlayerData.GetInstance().InitRepeatPlayerData(b.GetNoReadBytes(),true);
            }
        }

      
        public void AccountBindTPCallBack(byte[] bytes)
        {
            WelrotroByte b = new WelrotroByte(bytes);
            int commandid = b.ReadInt();
            int resultid = b.ReadInt();
            // Same success path as the logins, but there is no repeat-data branch, so every
            // nonzero code is ignored with no prompt.
            if (resultid == 0)
            {
                SystemPopUpBox.GetInstance().ShowPromptInfo("登陆成功", "PlayerInfoUICanvas");
                HttpPlayerData.GetInstance().ReloadPlayerData(b.GetNoReadBytes());

                PlayerGameActionInfo.GetInstance().DeleteAllAction();
            }
        }

        public void GetServerAddressCallBack(byte[] bytes)
        {

            WelrotroByte b = new WelrotroByte(bytes);
            int commandid = b.ReadInt();
            int resultid = b.ReadInt();
            // Only a successful reply updates the server address data. Failures neither prompt nor
            // change anything.
            if (resultid == 0)
            {
                HttpAddressData.GetInstance().InitServerAddress(b.GetNoReadBytes());
            }
        }

        public void AskForGiftCallBack(byte[] bytes)
        {
            WelrotroByte b = new WelrotroByte(bytes);
            int commandid = b.ReadInt();
            int resultid = b.ReadInt();
            if (resultid == 0)
            {
                // The request counter drops by one only on a confirmed send, so a rejected request
                // does not use up an attempt. For example, 3 becomes 2 on result 0 and stays 3 on
                // 2003.
                WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.requestFriendNum--;
                SystemPopUpBox.GetInstance().ShowPromptInfo("消息发送成功", "PlayerInfoUICanvas");
            }
            else if(resultid == 2003)
            {
                // Code 2003 gets a one-button dialog instead of a passing prompt. The confirm
                // handler is null, cast to PublicPopUpBoxOneBtn.Sure so that the argument has a
                // delegate type.
                SystemPopUpBox.GetInstance().ShowOneBtn(
                     "本好友当天索要礼物次数用尽",
                      (PublicPopUpBoxOneBtn.Sure)null);
            }
            else
            {
                SystemPopUpBox.GetInstance().ShowPromptInfo("消息发送失败", "PlayerInfoUICanvas");
            }
        }

        public void AskForGiftProcessModeCallBack(byte[] bytes)
        {
            WelrotroByte b = new WelrotroByte(bytes);
            int commandid = b.ReadInt();
            int resultid = b.ReadInt();
            // Unlike AskForGiftCallBack, this reply changes no counter and has no special code. It
            // only reports success or failure.
            if (resultid == 0)
            {
                SystemPopUpBox.GetInstance().ShowPromptInfo("消息发送成功", "PlayerInfoUICanvas");
            }
            else
            {
                SystemPopUpBox.GetInstance().ShowPromptInfo("消息发送失败", "PlayerInfoUICanvas");
            }
        }

        public void HelpForFriendCallBack(byte[] bytes)
        {
            WelrotroByte b = new WelrotroByte(bytes);
            int commandid = b.ReadInt();
            int resultid = b.ReadInt();
            if (resultid == 0)
            {
                // seekHelpFriendNum is decremented only when the server accepts the request.
                WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.seekHelpFriendNum--;
                SystemPopUpBox.GetInstance().ShowPromptInfo("求助成功", "PlayerInfoUICanvas");
            }
            else if (resultid != 1005)
            {
                // Code 1005 falls through with no prompt and no counter change. Every other
                // nonzero code shows the failure prompt.
                SystemPopUpBox.GetInstance().ShowPromptInfo("求助失败", "PlayerInfoUICanvas");
            }
        }

        public void InspectionHelpCodeStateCallBack(byte[] bytes)
        {
            WelrotroByte b = new WelrotroByte(bytes);
            int commandid = b.ReadInt();
            int resultid = b.ReadInt();
            if (resultid == 0)
            {
                SystemPopUpBox.GetInstance().ShowPromptInfo("可以打", "PlayerInfoUICanvas");
                // After the prompt, the flow continues through
                // HttpMessageDataList.StartShowLevelCallBack. On failure this handler does not
                // call it.
                WelroTro.HttpCommand.Data.HttpMessageDataList.GetInstance().StartShowLevelCallBack();
            }
            else
            {
                SystemPopUpBox.GetInstance().ShowPromptInfo("不可以打", "PlayerInfoUICanvas");
            }
        }

        public void HelpResultCallBack(byte[] bytes)
        {
            WelrotroByte b = new WelrotroByte(bytes);
            int commandid = b.ReadInt();
            int resultid = b.ReadInt();
            if (resultid == 0)
            {
                // helpFriendNum is a separate counter from seekHelpFriendNum and drops only when
                // this reply succeeds.
                WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.helpFriendNum--;
                SystemPopUpBox.GetInstance().ShowPromptInfo("消息发送成功", "PlayerInfoUICanvas");
            }
            else
            {
                SystemPopUpBox.GetInstance().ShowPromptInfo("消息发送失败", "PlayerInfoUICanvas");
            }
        }

        public void RequestMessageCallBack(byte[] bytes)
        {
            WelrotroByte b = new WelrotroByte(bytes);
            int commandid = b.ReadInt();
            int resultid = b.ReadInt();
            if (resultid == 0)
            {
                // A failed message request leaves the current message data as it is and shows
                // nothing.
                HttpMessageDataList.GetInstance().InitMessage(b.GetNoReadBytes());
            }
        }

        public void GetFriendListCallBack(byte[] bytes)
        {
            WelrotroByte b = new WelrotroByte(bytes);
            int commandid = b.ReadInt();
            int resultid = b.ReadInt();
            if (resultid == 0)
            {
                // The false flag sets apart a full friend list load from GetAddFriendCallBack,
                // which fills the same HttpFriendDataList with true.
                HttpFriendDataList.GetInstance().InitFriendData(b.GetNoReadBytes(),false);
            }
        }

        public void ReceiveGiftCallBack(byte[] bytes)
        {
            WelrotroByte b = new WelrotroByte(bytes);
            int commandid = b.ReadInt();
            int resultid = b.ReadInt();
            if (resultid == 0)
            {
                SystemPopUpBox.GetInstance().ShowPromptInfo("领取成功", "PlayerInfoUICanvas");
                // The success reply carries updated player data, which replaces the local copy. A
                // failure leaves local data untouched.
                HttpPlayerData.GetInstance().ReloadPlayerData(b.GetNoReadBytes());
            }
            else
            {
                SystemPopUpBox.GetInstance().ShowPromptInfo("领取失败", "PlayerInfoUICanvas");
            }
        }

        public void ReloadMessageStateCallBack(byte[] bytes)
        {
            WelrotroByte b = new WelrotroByte(bytes);
            int commandid = b.ReadInt();
            int resultid = b.ReadInt();
            if (resultid == 0)
            {
                SystemPopUpBox.GetInstance().ShowPromptInfo("消息重置状态成功", "PlayerInfoUICanvas");
            }
            else
            {
                SystemPopUpBox.GetInstance().ShowPromptInfo("消息重置状态失败", "PlayerInfoUICanvas");
            }
        }

        public void GetInviteFriendCallBack(byte[] bytes)
        {
            WelrotroByte b = new WelrotroByte(bytes);
            int commandid = b.ReadInt();
            int resultid = b.ReadInt();
            if (resultid == 0)
            {
                HttpInviteFriendDataList.GetInstance().InitInviteFriend(b.GetNoReadBytes());
            }
            else
            {
                SystemPopUpBox.GetInstance().ShowPromptInfo("邀请好友数据获取失败", "PlayerInfoUICanvas");
            }
        }

        public void InviteFriendSucessCallBack(byte[] bytes)
        {
            WelrotroByte b = new WelrotroByte(bytes);
            int commandid = b.ReadInt();
            int resultid = b.ReadInt();
            if (resultid == 0)
            {
                SystemPopUpBox.GetInstance().ShowPromptInfo("确认邀请好友成功", "PlayerInfoUICanvas");
            }
            else
            {
                SystemPopUpBox.GetInstance().ShowPromptInfo("确认邀请好友失败", "PlayerInfoUICanvas");
            }
        }

        public void PlayerUpdataCallBack(byte[] bytes)
        {
           

            WelrotroByte b = new WelrotroByte(bytes);
            int commandid = b.ReadInt();
            int resultid = b.ReadInt();
            if (resultid == 0)
            {
                // Result 0 only confirms the upload, and player data is not reloaded here.
                SystemPopUpBox.GetInstance().ShowPromptInfo("数据提交成功", "PlayerInfoUICanvas");
            }
            else if (resultid == 1001)
            {
               // Code 1001 carries player data in its payload, which replaces the local data with
               // no prompt. Other nonzero codes do nothing.
               HttpPlayerData.GetInstance().ReloadPlayerData(b.GetNoReadBytes());
            }
        }

        public void VerificationBillingCallBack(byte[] bytes)
        {
            WelrotroByte b = new WelrotroByte(bytes);
            int commandid = b.ReadInt();
            int resultid = b.ReadInt();
            if (resultid == 0)
            {
                // Player data is reloaded before the success prompt is shown. A failed purchase
                // leaves local data unchanged.
                HttpPlayerData.GetInstance().ReloadPlayerData(b.GetNoReadBytes());
                SystemPopUpBox.GetInstance().ShowPromptInfo("购买成功", "PlayerInfoUICanvas");
            }
            else
            {
                SystemPopUpBox.GetInstance().ShowPromptInfo("购买失败", "PlayerInfoUICanvas");
            }
        }

        public void BuyMaxEnergyCallBack(byte[] bytes)
        {
            WelrotroByte b = new WelrotroByte(bytes);
            int commandid = b.ReadInt();
            int resultid = b.ReadInt();
            if (resultid == 0)
            {
                HttpPlayerData.GetInstance().ReloadPlayerData(b.GetNoReadBytes());
                SystemPopUpBox.GetInstance().ShowPromptInfo("购买成功", "PlayerInfoUICanvas");
            }
            else
            {
                SystemPopUpBox.GetInstance().ShowPromptInfo("购买失败", "PlayerInfoUICanvas");
            }
        }

        public void ReduceEnergyCallBack(byte[] bytes)
        {
            WelrotroByte b = new WelrotroByte(bytes);
            int commandid = b.ReadInt();
            int resultid = b.ReadInt();
            if (resultid == 0)
            {
                // The new energy value comes from the server-sent player data rather than from a
                // local subtraction.
                HttpPlayerData.GetInstance().ReloadPlayerData(b.GetNoReadBytes());
                SystemPopUpBox.GetInstance().ShowPromptInfo("体力扣除成功", "PlayerInfoUICanvas");
            }
            else
            {
                SystemPopUpBox.GetInstance().ShowPromptInfo("体力扣除失败", "PlayerInfoUICanvas");
            }
        }

        // 植物数据请求回调
        public void GetPlayerGardenDataCallBack(byte[] bytes , bool hasReward = false)
        {
            // Unlike most handlers, this passes the reader itself, so InitPlayerGardenData
            // continues from the byte after the result code instead of receiving a copy. hasReward
            // is forwarded unchanged and defaults to false.
            WelrotroByte b = new WelrotroByte(bytes);
            int commandid = b.ReadInt();
            int resultid = b.ReadInt();
            if (resultid == 0)
            {
                HttpPlantGardenData.GetInstance().InitPlayerGardenData(b,hasReward);
            }
            else
            {
                SystemPopUpBox.GetInstance().ShowPromptInfo("数据提交失败", "PlayerInfoUICanvas");
            }
        }

        // 好友的植物数据请求回调
        public void GetFriendGardenDataCallBack(byte[] bytes, bool hasReward = false)
        {
            WelrotroByte b = new WelrotroByte(bytes);
            int commandid = b.ReadInt();
            int resultid = b.ReadInt();
            if (resultid == 0)
            {
                // Same reader hand-off as the player's own garden, but the data goes to
                // InitFriendGardenData.
                HttpPlantGardenData.GetInstance().InitFriendGardenData(b,hasReward);
            }
            else
            {
                SystemPopUpBox.GetInstance().ShowPromptInfo("数据提交失败", "PlayerInfoUICanvas");
            }
        }

        // 限时奖励数据请求回调
        public void GetLimitedTimeReward(byte[] bytes , CommandDelegate calBack_)
        {
            WelrotroByte b = new WelrotroByte(bytes);
            int commandid = b.ReadInt();
            int resultid = b.ReadInt();
            if (resultid == 0)
            {
                HttpLimitedTimeReward.GetInstance().InitLimitedTimeReward(b.GetNoReadBytes());
                // The caller's continuation runs only after the reward data is stored, and only on
                // result 0. On failure it is never invoked, so the prompt is the only signal.
                if (calBack_ != null)
                {
                    calBack_();
                }               
            }
            else
            {
                SystemPopUpBox.GetInstance().ShowPromptInfo("数据请求失败", "PlayerInfoUICanvas");
            }
        }

        // 玩家自己的Buff请求回调
        public void GetPlayerPetBuff(byte[] bytes)
        {
            WelrotroByte b = new WelrotroByte(bytes);
            int commandid = b.ReadInt();
            int resultid = b.ReadInt();
            if (resultid == 0)
            {
                // The reader is handed over already positioned after the result code.
                PlayerBuffDataList.GetInstance().InitBuffData(b);
            }
            else
            {
                SystemPopUpBox.GetInstance().ShowPromptInfo("数据提交失败", "PlayerInfoUICanvas");
            }
        }

        // 自己植物刷新回调
        public void GetSelfRefreshGardenDataCallBack(byte[] bytes , bool hasReward)
        {
            // A refresh reuses the initial load path, and the only difference is that hasReward
            // must be given explicitly.
            GetPlayerGardenDataCallBack(bytes , hasReward);
        }

        // 好友植物刷新回调
        public void GetFriendRefreshGardenDataCallBack(byte[] bytes, bool hasReward)
        {
            // Same reuse as the self refresh, routed through the friend garden handler.
            GetFriendGardenDataCallBack(bytes , hasReward);
        }

        // 获取好友列表数据
        public void GetFriendGardenListDataCallBack(byte[] bytes)
        {
            WelrotroByte b = new WelrotroByte(bytes);
            int commandid = b.ReadInt();
            int resultid = b.ReadInt();
            if (resultid == 0)
            {
                // Like the garden handlers, this passes the reader on rather than a copy of the
                // bytes.
                HttpFriendGardenDataList.GetInstance().InitFriendGardenDataList(b);
            }
            else
            {
                SystemPopUpBox.GetInstance().ShowPromptInfo("数据提交失败", "PlayerInfoUICanvas");
            }
        }

        // 获取并处理新朋友请求回调
        public void GetAddFriendCallBack(byte[] bytes , CommandDelegate calBack_)
        {
            WelrotroByte b = new WelrotroByte(bytes);
            int commandid = b.ReadInt();
            int resultid = b.ReadInt();
            if (resultid == 0)
            {
                // true marks this as the new-friend request list in HttpFriendDataList. The
                // callback runs after that list is filled, and only on success.
                HttpFriendDataList.GetInstance().InitFriendData(b.GetNoReadBytes(), true);
                if (calBack_ != null)
                {
                    calBack_();
                }  
            }
            else
            {
                SystemPopUpBox.GetInstance().ShowPromptInfo("请求列表失败", "PlayerInfoUICanvas");
            }
        }

         // 添加好友回调
        public void AddFriendProcessingCallBack(byte[] bytes)
        {
            WelrotroByte b = new WelrotroByte(bytes);
            int commandid = b.ReadInt();
            int resultid = b.ReadInt();
            if (resultid == 0)
            {
                SystemPopUpBox.GetInstance().ShowPromptInfo("消息发送成功", "PlayerInfoUICanvas");
            }
            else
            {
                SystemPopUpBox.GetInstance().ShowPromptInfo("消息发送失败", "PlayerInfoUICanvas");
            }
        }

        // 获取服务器列表和公告
        public void GetServerAndBulletinCallBack(byte[] bytes, CommandDelegate calBack_)
        {
            WelrotroByte b = new WelrotroByte(bytes);
            int commandid = b.ReadInt();
            int resultid = b.ReadInt();
            if (resultid == 0)
            {
                // Server list and bulletin data are stored before the callback runs. A failure
                // skips the callback.
                HttpServerDataList.GetInstance().InitServer(b.GetNoReadBytes());
                if (calBack_ != null)
                {
                    calBack_();
                }
            }
            else
            {
                SystemPopUpBox.GetInstance().ShowPromptInfo("请求列表失败", "PlayerInfoUICanvas");
            }
        }

        // 获取服务器邮件
        public void GetServerEmails(byte[] bytes, CommandDelegate calBack_)
        {
            WelrotroByte b = new WelrotroByte(bytes);
            int commandid = b.ReadInt();
            int resultid = b.ReadInt();
            if (resultid == 0)
            {
                // InitServerEmails reads straight from the reader, continuing after the command id
                // and result code.
                HttpServerEmailDataList.GetInstance().InitServerEmails(b);
                if (calBack_ != null)
                {
                    calBack_();
                }
            }
            else
            {
                SystemPopUpBox.GetInstance().ShowPromptInfo("请求列表失败", "PlayerInfoUICanvas");
            }
        }

        public void TimeCountDownCallBack(byte[] bytes, CommandDelegateInt calBack_)
        {
            WelrotroByte b = new WelrotroByte(bytes);
            int commandid = b.ReadInt();
            int resultid = b.ReadInt();
            // -1 is what the callback gets on any nonzero result. On result 0 a third int is read
            // and passed instead, so a reply of command id, 0, 120 gives calBack_(120). The
            // callback runs in both cases, unlike the CommandDelegate handlers.
            int time = -1;
            if (resultid == 0)
            {
                time = b.ReadInt();
            }
            if (calBack_ != null)
            {
                calBack_(time);
            }
        }
    }
}
