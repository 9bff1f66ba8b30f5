/*
 * Builds a friend ranking from data.list, with one RankData per element, and passes the list as
 * the first element of the callback array. Each score is parsed from a string, and maxlevel is
 * kept as a string. Unlike the friend-list parser, the bind-dialog check on error_code here does
 * not depend on PlayerInfo.instance.IsLogin. A missing reply sets false without a prompt; a non-1
 * status shows one.
 */
using WelroTro.Data.PlayerData;
using LitJson;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RPOrderGetFriendRankList : RPOrderBase
{
    public RPOrderGetFriendRankList() { }

    public RPOrderGetFriendRankList(WelroTro.WelrotroGameLayerDelegate gameCallBack)
    {
        this.gameCallBack = gameCallBack;
    }

    public override void ParseJson()
    {
        bool result = true;
        // Created up front so that every failure path still delivers an empty list rather than
        // null.
        List<RankData> friendList = new List<RankData>();

        if (error == null && this.result != null)
        {
            JsonData jsonData = JsonMapper.ToObject(this.result);
            JsonData data = jsonData["data"];//这个用来判断是否有错误的
            int status = (int)jsonData["status"];
            if (status == 1)
            {
                JsonData jsonData1 = data["list"];
                for (int i = 0; i < jsonData1.Count; i++)
                {
                    RankData temp = new RankData();
                    temp.Item_Id = (Int64)jsonData1[i]["playerID"];
                    temp.Item_Rank = (int)jsonData1[i]["rank"];
                    // int.Parse throws on a non-numeric score, ending ParseJson before the
                    // callback.
                    temp.Score = int.Parse((string)jsonData1[i]["score"]);
                    temp.type = (int)jsonData1[i]["type"];
                    temp.Item_Name = (string)jsonData1[i]["name"];
                    temp.Item_IconFileName = (string)jsonData1[i]["pic"];
                    temp.Item_Sex = (string)jsonData1[i]["sex"];
                    temp.Item_Area = (string)jsonData1[i]["area"];
                    temp.maxLevel = (string)jsonData1[i]["maxlevel"];
                    friendList.Add(temp);
                }
                //如果需要重绑定
                if ( ((IDictionary)data).Contains("error_code"))
                {
                    int errorCode = (int)data["error_code"];

                    if (errorCode == 21315 || (NativeManager.Instance.isWeiboBind && PlayerInfo.instance.playerData.bindToken == string.Empty))
                    {
                        BindManager.GetInstance().ShowBindDialog(null);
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
        }

        object[] objs = new object[1];
        objs[0] = friendList;
        // The callback fires only while RankBoard.Instance exists; otherwise the parsed list is
        // dropped. Example: a failed request with the board present yields false plus an empty
        // list.
        if (gameCallBack != null && RankBoard.Instance != null)
        {
            gameCallBack(result, objs);
        }
    }
}
