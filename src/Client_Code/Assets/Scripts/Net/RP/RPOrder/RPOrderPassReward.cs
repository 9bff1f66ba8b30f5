/*
 * Applies one reward. On status 1, the data object's propID and propNum are added to PlayerInfo
 * and shown as a one-item award under the CanvasChoose object, then gameCallBack gets true. A
 * non-1 status or a missing reply shows a prompt and reports false. The argument array is null on
 * every path that reaches the callback.
 */
using LitJson;
using System.Collections.Generic;

public class RPOrderPassReward : RPOrderBase
{
    public RPOrderPassReward() { }

    public RPOrderPassReward(WelroTro.WelrotroGameLayerDelegate gameCallBack)
    {
        this.gameCallBack = gameCallBack;
    }

    public override void ParseJson()
    {
        bool result = true;
        if (error == null && this.result != null)
        {
            JsonData jsonData = JsonMapper.ToObject(this.result);
            int status = (int)jsonData["status"];
            if (status == 1)
            {
                JsonData datas = jsonData["data"];
                int propID = (int)datas["propID"];
                int propNum = (int)datas["propNum"];
                //显示奖励
                AwardData propData = new AwardData(propID, propNum);
               
                WelroTro.Data.PlayerData.PlayerInfo.instance.AddInfoDataByPropID(propID, propNum);
                //显示奖励
                List<AwardData> awardList = new List<AwardData>();
                awardList.Add(propData);
                // Needs an active object named CanvasChoose. By this point the reward has already
                // been added to PlayerInfo.
                AwardManager.GetInstance().ShowAward(awardList, UnityEngine.GameObject.Find("CanvasChoose").transform, 0);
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

        if (gameCallBack != null)
        {
            gameCallBack(result, null);
        }
    }
}
