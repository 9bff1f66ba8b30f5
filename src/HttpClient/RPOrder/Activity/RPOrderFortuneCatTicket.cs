/*
 * Handles the reply to a fortune-cat play paid with a prop. On status 1 each reward entry becomes
 * an AwardData that is credited to the player and stored in the array passed to the callback.
 * Other statuses show the server message and a transport error a network prompt, and the array
 * then stays empty.
 */
using UnityEngine;
using LitJson;
using WelroTro;
using WelroTro.Data.PlayerData;

public class RPOrderFortuneCatTicket : RPOrderBase
{
    public RPOrderFortuneCatTicket()
    {

    }

    public RPOrderFortuneCatTicket(WelrotroGameLayerDelegate gameCallBack)
    {
        this.gameCallBack = gameCallBack;
    }

    public override void ParseJson()
    {
        bool rs = true;
        AwardData[] reward = new AwardData[0];
        if (error == null && result != null)
        {
            JsonData jd = JsonMapper.ToObject(result);

            //状态
            int status = (int)jd["status"];
            if (status == 1) //成功
            {
                //数据集合
                JsonData dataSets = jd["data"];

                int propID;
                int propNum;
                reward = new AwardData[dataSets["reward"].Count];
                for (int i = 0; i < dataSets["reward"].Count; i++)
                {
                    // Text is tried first, so propID "205" parses to 205; if the value is a JSON
                    // number, the string cast throws and the catch casts it to int instead. A
                    // value that is neither throws from the catch, and the callback is skipped.
                    try
                    {
                        propID = int.Parse((string)dataSets["reward"][i]["propID"]);
                    }
                    catch
                    {
                        propID = (int)dataSets["reward"][i]["propID"];
                    }
                    try
                    {
                        propNum = int.Parse((string)dataSets["reward"][i]["propNum"]);
                    }
                    catch
                    {
                        propNum = (int)dataSets["reward"][i]["propNum"];
                    }
                    reward[i] = new AwardData(propID, propNum);
                    PlayerInfo.instance.AddInfoDataByPropID(reward[i].ItemId, reward[i].Num);
                }
            }
            else//失败
            {
                string message = (string)jd["info"]["message"];
                SystemPopUpBox.GetInstance().ShowPromptInfoBg(message, "PlayerInfoUICanvas");
                rs = false;
            }
        }
        else
        {
            rs = false;
            SystemPopUpBox.GetInstance().ShowPromptInfoBg("请检查您的网络", "PlayerInfoUICanvas");
        }

        //CallBack gameCallBack添加
        if (gameCallBack != null)
            gameCallBack(rs, reward);
    }
}
