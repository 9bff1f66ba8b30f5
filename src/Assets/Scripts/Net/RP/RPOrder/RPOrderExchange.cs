/*
 * Turns the server's reply to an exchange into a list of awards. When status is 1, each entry of
 * the data array becomes an AwardData built from its propID and propNum, and the list goes to
 * gameCallBack as the only element of the argument array. Any other status, or a missing reply,
 * shows a prompt on PlayerInfoUICanvas and never calls the callback.
 */
using LitJson;
using System.Collections.Generic;
using UnityEngine;

public class RPOrderExchange : RPOrderBase
{
    public RPOrderExchange() { }

    public RPOrderExchange(WelroTro.WelrotroGameLayerDelegate gameCallBack)
    {
        this.gameCallBack = gameCallBack;
    }

    public override void ParseJson()
    {
        // error and result are inherited fields. Both must already be filled when ParseJson runs.
        if (error == null && result != null)
        {
            JsonData jsonData = JsonMapper.ToObject(result);
            int status = (int)jsonData["status"];

            if (status == 1) //领取成功
            {
                JsonData data = jsonData["data"];
                List<AwardData> awardList = new List<AwardData>();

                for (int i = 0; i < data.Count; i++)
                {
                    int propID = (int)data[i]["propID"];
                    int propNum = (int)data[i]["propNum"];
                    AwardData propData = new AwardData(propID, propNum);
                    awardList.Add(propData);
                }

                // The awards are not added to PlayerInfo here; the callback receives them as
                // parsed. Example: two data entries give a two-item list.
                object[] objs = new object[1];
                objs[0] = awardList;
                if (gameCallBack != null)
                {
                    gameCallBack(true, objs);
                }
            }
            else
            {
                string msg = (string)jsonData["info"]["message"];
                SystemPopUpBox.GetInstance().ShowPromptInfoBg(msg, "PlayerInfoUICanvas");
            }
        }
        else
        {
            SystemPopUpBox.GetInstance().ShowPromptInfoBg("网络连接失败，请检查网络", "PlayerInfoUICanvas");
        }
    }
}
