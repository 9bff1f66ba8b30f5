/*
 * Parses nearby players from a data node that is itself the array, building one FriendData per
 * element without a rank. The list goes to gameCallBack as the first element of its argument
 * array. A non-1 status or a missing reply shows a prompt, sets false and still delivers the empty
 * list.
 */
using LitJson;
using System;
using System.Collections.Generic;
using UnityEngine;

public class RPOrderGetLocationFriendList : RPOrderBase
{
    public RPOrderGetLocationFriendList() { }

    public RPOrderGetLocationFriendList(WelroTro.WelrotroGameLayerDelegate gameCallBack)
    {
        this.gameCallBack = gameCallBack;
    }

    public override void ParseJson()
    {
        bool result = true;
        // Stays empty on every failure path, so objs[0] is never null.
        List<FriendData> friendList = new List<FriendData>();
        if (error == null && this.result != null)
        {
            JsonData jsonData = JsonMapper.ToObject(this.result);
            int status = (int)jsonData["status"];
            if (status == 1)
            {
                JsonData myFriendList = jsonData["data"];
                for (int i = 0; i < myFriendList.Count; i++)
                {
                    FriendData myFriend = new FriendData();
                    myFriend.Item_Id = (Int64)myFriendList[i]["playerID"];
                    // ex and maxlevel come as strings. int.Parse throws on non-numeric text, so
                    // one bad entry aborts the whole list and the callback.
                    myFriend.Star = int.Parse((string)myFriendList[i]["ex"]);
                    myFriend.type = (int)myFriendList[i]["type"];
                    myFriend.Item_Name = (string)myFriendList[i]["name"];
                    myFriend.Item_IconFileName = (string)myFriendList[i]["pic"];
                    myFriend.Item_Sex = (string)myFriendList[i]["sex"];
                    myFriend.Item_Area = (string)myFriendList[i]["area"];
                    myFriend.Item_PassLevel = int.Parse((string)myFriendList[i]["maxlevel"]);
                    friendList.Add(myFriend);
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
        objs[0] = friendList;
        if (gameCallBack != null)
        {
            gameCallBack(result, objs);
        }
    }
}
