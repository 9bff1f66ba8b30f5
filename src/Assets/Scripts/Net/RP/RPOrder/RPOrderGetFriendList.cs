/*
 * Rebuilds the shared friend list from the server. The caller's own entry from data.myRank goes to
 * FriendDataList.MyFriend, and each element of data.list is appended to FriendDataList.Friendlist.
 * Results reach callers through that singleton rather than the callback, whose argument array
 * holds a single null slot. On status 1, a logged-in player may also be shown the bind dialog when
 * the reply carries error_code. A non-1 status or a missing reply shows a prompt and reports
 * false.
 */
using WelroTro.Data.PlayerData;
using LitJson;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RPOrderGetFriendList : RPOrderBase
{
    public RPOrderGetFriendList() { }

    public RPOrderGetFriendList(WelroTro.WelrotroGameLayerDelegate gameCallBack)
    {
        this.gameCallBack = gameCallBack;
    }

    public override void ParseJson()
    {
        bool result = true;
        if (error == null && this.result != null)
        {
            // Cleared before the status is checked. A reply with a non-1 status therefore leaves
            // the list empty, while a missing reply keeps the previous list.
            FriendDataList.GetInstance().Friendlist.Clear();
            JsonData jsonData = JsonMapper.ToObject(this.result);
            JsonData data = jsonData["data"];//这个用来判断是否有错误的
            int status = (int)jsonData["status"];
            if (status == 1)
            {
                JsonData myFriendList = data["myRank"];
                FriendData myFriend = new FriendData();
                myFriend.Item_Id = (Int64)myFriendList["playerID"];
                myFriend.Item_Rank = (int)myFriendList["rank"];
                myFriend.type = (int)myFriendList["type"];
                myFriend.Item_Name = (string)myFriendList["name"];
                myFriend.Item_IconFileName = (string)myFriendList["pic"];
                myFriend.Item_Sex = (string)myFriendList["sex"];
                myFriend.Item_Area = (string)myFriendList["area"];
                // maxlevel and ex arrive as strings and go through int.Parse. It throws
                // FormatException on non-numeric text, which ends ParseJson before the callback.
                myFriend.Item_PassLevel = int.Parse((string)myFriendList["maxlevel"]);
                myFriend.Star = int.Parse((string)myFriendList["ex"]);

                FriendDataList.GetInstance().MyFriend = myFriend;

                JsonData friendsList = data["list"];
                for (int i = 0; i < friendsList.Count; i++)
                {
                    FriendData temp = new FriendData();
                    temp.Item_Id = (Int64)friendsList[i]["playerID"];
                    temp.Item_Rank = (int)friendsList[i]["rank"];
                    temp.Star = int.Parse((string)friendsList[i]["ex"]);
                    temp.type = (int)friendsList[i]["type"];
                    temp.Item_Name = (string)friendsList[i]["name"];
                    temp.Item_IconFileName = (string)friendsList[i]["pic"];
                    temp.Item_Sex = (string)friendsList[i]["sex"];
                    temp.Item_Area = (string)friendsList[i]["area"];
                    temp.Item_PassLevel = int.Parse((string)friendsList[i]["maxlevel"]);
                    FriendDataList.GetInstance().Friendlist.Add(temp);
                }
                //如果需要重绑定
                if (PlayerInfo.instance.IsLogin)
                {
                    // The rebind check runs only inside the success branch and only when the key
                    // is present. Example: error_code 21315 opens the dialog on its own, while any
                    // other code opens it only when isWeiboBind is set and bindToken is empty.
                    if (((IDictionary)data).Contains("error_code"))
                    {
                        int errorCode = (int)data["error_code"];

                        if (errorCode == 21315 || (NativeManager.Instance.isWeiboBind && PlayerInfo.instance.playerData.bindToken == string.Empty))
                        {
                            BindManager.GetInstance().ShowBindDialog(null);
                        }
                    }
                }
                
            }
            else
            {
                string msg = (string)jsonData["info"]["message"];
                SystemPopUpBox.GetInstance().ShowPromptInfoBg(msg, "PlayerInfoUICanvas");
                result = false;
            }
        }
        else
        {
            result = false;
            SystemPopUpBox.GetInstance().ShowPromptInfoBg("请检查您的网络", "PlayerInfoUICanvas");
        }

        object[] objs = new object[1];
        if (gameCallBack != null)
        {
            gameCallBack(result, objs);
        }
    }
}
