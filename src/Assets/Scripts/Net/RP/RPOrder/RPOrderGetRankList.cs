/*
 * Parses the nationwide ranking, where data is itself the array of entries, into RankData items.
 * These are delivered as the first element of the callback's argument array. The callback is
 * skipped entirely when RankBoard.Instance is null, so results arriving with no board are
 * discarded.
 */
using LitJson;
using System.Collections.Generic;
using UnityEngine;

public class RPOrderGetRankList : RPOrderBase
{
    public RPOrderGetRankList() { }

    public RPOrderGetRankList(WelroTro.WelrotroGameLayerDelegate gameCallBack)
    {
        this.gameCallBack = gameCallBack;
    }

    public override void ParseJson()
    {
        bool result = true;
        List<RankData> friendList = new List<RankData>();
        if (error == null && this.result != null)
        {
            JsonData jsonData = JsonMapper.ToObject(this.result);
            JsonData data = jsonData["data"];//这个用来判断是否有错误的
            int status = (int)jsonData["status"];
            if (status == 1)
            {
                // jsonData["data"] and data are the same node, so the loop bound and the indexed
                // entries always agree.
                for (int i = 0; i < jsonData["data"].Count; i++)
                {
                    RankData temp = new RankData();
                    temp.Item_Id = (long)data[i]["playerID"];
                    temp.Item_Rank = (int)data[i]["rank"];
                    // score arrives as a string and is parsed to int, while maxlevel stays a
                    // string.
                    temp.Score = int.Parse((string)data[i]["score"]);
                    temp.type = (int)data[i]["type"];
                    temp.Item_Name = (string)data[i]["name"];
                    temp.Item_IconFileName = (string)data[i]["pic"];
                    temp.Item_Sex = (string)data[i]["sex"];
                    temp.Item_Area = (string)data[i]["area"];
                    temp.maxLevel = (string)data[i]["maxlevel"]; 
                    friendList.Add(temp);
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
            // No prompt is shown for a missing reply; the callback still gets false with an empty
            // list.
            result = false;
        }

        object[] objs = new object[1];
        objs[0] = friendList;
        if (gameCallBack != null && RankBoard.Instance != null)
        {
            gameCallBack(result, objs);
        }
    }
}
