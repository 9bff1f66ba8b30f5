/*
 * Parses an invite-friend payload: an int count, then for each entry the player ID, head code,
 * name, max level and reward state, in that order. Each call replaces inviteFriendList on the
 * shared instance and then notifies the showData callback once.
 */
using System.Collections;
using UnityEngine;
using WelroTro;
using WelroTro.Data;
using WelroTro.Data.PlayerData;

namespace WelroTro.HttpCommand.Data
{
    public class HttpInviteFriendDataList
    {
        static HttpInviteFriendDataList _instance = new HttpInviteFriendDataList();
        public static HttpInviteFriendDataList GetInstance()
        {
            return _instance;
        }

        public ArrayList inviteFriendList; //好友列表

        public StartShowInviteData showData; //显示好友界面中的回调

        public delegate void StartShowInviteData(bool success);

        /// <summary>
        /// 初始化 好友 字节数值
        /// </summary>
        /// <param name="bytes"></param>
        public void InitInviteFriend(byte[] bytes)
        {
            inviteFriendList = new ArrayList();
            WelrotroByte welrotroByte = new WelrotroByte(bytes);
            int count = welrotroByte.ReadInt();
            // An empty payload still reports success with an empty list before the prompt appears.
            if (count <= 0)
            {
                ShowInviteData(true);
                SystemPopUpBox.GetInstance().ShowPromptInfo("暂无邀请好友", "PlayerInfoUICanvas");
                return;
            }
            HttpInviteFriendData hifData;
            for (int i = 0; i < count; i++)
            {
                hifData = new HttpInviteFriendData();
                hifData.playerID = welrotroByte.ReadInt();
                hifData.headCode = welrotroByte.ReadString();
                hifData.playerName = welrotroByte.ReadString();
                hifData.maxLevel = welrotroByte.ReadInt();
                hifData.drawState = welrotroByte.ReadInt();
                inviteFriendList.Add(hifData);
            }
            ShowInviteData(true);
        }
        //初始化 好友列表 显示
        public void ShowInviteData(bool success_)
        {
            if (showData != null)
            {
                showData(success_);
            }
            // Clearing showData after the call makes it one-shot; a caller must set it again
            // before each InitInviteFriend.
            showData = null;
        }
    }
}
