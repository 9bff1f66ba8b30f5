/*
 * Handles the reply to claiming the first-recharge reward. On status 1 it rebuilds the award list
 * of the ActivityFirstChargeData passed in and credits each award to the player. Any other status
 * shows the server's message, and a transport error shows a network prompt. The callback then
 * receives the success flag and null.
 */
using UnityEngine;
using LitJson;
using WelroTro;
using WelroTro.Data.PlayerData;

public class RPOrderFirstChargeGetAward : RPOrderBase {

    private ActivityFirstChargeData data;

    public RPOrderFirstChargeGetAward()
    {

    }

    public RPOrderFirstChargeGetAward(ActivityFirstChargeData data, WelrotroGameLayerDelegate gameCallBack)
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

                // Cleared first so awards from an earlier reply do not remain; this needs the
                // two-argument constructor, since data is null otherwise.
                data.awards.Clear();
                for (int i = 0; i < dataSets.Count; i++)
                {
                    // Set inside the loop, so an empty data array leaves state unchanged.
                    data.state = 2;
                    // propID and propNum are cast straight to int, so both must arrive as JSON
                    // integers, not text.
                    AwardData awardData = new AwardData((int)dataSets[i]["propID"], (int)dataSets[i]["propNum"]);
                    data.awards.Add(awardData);
                    PlayerInfo.instance.AddInfoDataByPropID(awardData.ItemId, awardData.Num);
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
