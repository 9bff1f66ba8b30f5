/*
 * Handles the fortune-cat initial-parameter reply. On status 1 it copies the free-play counts,
 * countdown and diamond prices into the ActivityFortuneCatData passed in, and rebuilds its list of
 * reward prop IDs. Other statuses show the server message and a transport error a network prompt;
 * the callback then gets the flag and null.
 */
using UnityEngine;
using LitJson;
using WelroTro;

public class RPOrderFortuneCatInit : RPOrderBase {

    private ActivityFortuneCatData data;

    public RPOrderFortuneCatInit()
    {

    }

    public RPOrderFortuneCatInit(ActivityFortuneCatData data, WelrotroGameLayerDelegate gameCallBack)
    {
        this.data = data;
        this.gameCallBack = gameCallBack;
    }

    public override void ParseJson()
    {
        bool rs = true;
        if (error == null && result != null)
        {
            JsonData jd = JsonMapper.ToObject(result);

            //状态
            int status = (int)jd["status"];
            if (status == 1) //成功
            {
                //数据集合
                JsonData dataSets = jd["data"];

                // Each of these must be a JSON integer. A read that throws stops the rest, so
                // earlier fields keep their new values while later ones and the reward list keep
                // the old.
                data.sysFreeNum = (int)dataSets["sysFreeNum"];
                data.alreadyFreeNum = (int)dataSets["alreadyFreeNum"];
                data.playerFreePropNum = (int)dataSets["playerFreePropNum"];
                data.countdown = (int)dataSets["countdown"];
                data.singlePayDiamondsNum = (int)dataSets["singlePayDiamondsNum"];
                data.manyPayDiamondsNum = (int)dataSets["manyPayDiamondsNum"];
                data.reward.Clear();
                for (int i = 0; i < dataSets["reward"].Count; i++)
                {
                    // Unlike the play handlers, propID is accepted only as text here: "101"
                    // becomes 101, and a numeric value throws.
                    data.reward.Add(int.Parse((string)dataSets["reward"][i]["propID"]));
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
            gameCallBack(rs, null);
    }
}
