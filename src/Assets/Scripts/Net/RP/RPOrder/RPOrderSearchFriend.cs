/*
 * Parses one found player from a data object into a FriendData and passes it as the first element
 * of the callback array. On a non-1 status or a missing reply, a prompt is shown, the flag is
 * false and that element is null. Callers should therefore check the flag before reading the
 * element.
 */
using LitJson;
using System;
using UnityEngine;

public class RPOrderSearchFriend : RPOrderBase
{
    public RPOrderSearchFriend() { }

    public RPOrderSearchFriend(WelroTro.WelrotroGameLayerDelegate gameCallBack)
    {
        this.gameCallBack = gameCallBack;
    }

    public override void ParseJson()
    {
        bool result = true;
        // Stays null unless status is 1.
        FriendData temp = null;
        if (error == null && this.result != null)
        {
            JsonData jsonData = JsonMapper.ToObject(this.result);
            int status = (int)jsonData["status"];
            if (status == 1)
            {
                temp = new FriendData();
                JsonData data = jsonData["data"];

                temp.Item_Id = (Int64)data["playerID"];
                // ex and maxlevel arrive as strings. int.Parse throws on non-numeric text, which
                // ends ParseJson before the callback runs.
                temp.Star = int.Parse((string)data["ex"]);
                temp.type = (int)data["type"];
                temp.Item_Name = (string)data["name"];
                temp.Item_IconFileName = (string)data["pic"];
                temp.Item_Sex = (string)data["sex"];
                temp.Item_Area = (string)data["area"];
                temp.Item_PassLevel = int.Parse((string)data["maxlevel"]);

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
        objs[0] = temp;
        if (gameCallBack != null)
        {
            gameCallBack(result, objs);
        }
    }
}
