/*
 * Handles the copy reward reply. On status 1 it reads two extra rewards from data under the keys
 * "5" and "10" and registers each with CopyBattleManager under that same key. It then sets the
 * manager's remaining seconds, and their text form, from secondNum. Other statuses show the server
 * message and a transport error a network prompt.
 */
using UnityEngine;
using WelroTro;
using LitJson;
using WelroTro.Data.PlayerData;

public class RPOrderCopyReward : RPOrderBase
{
    public RPOrderCopyReward()
    {

    }

    public RPOrderCopyReward(WelrotroGameLayerDelegate gameCallBack)
    {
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
            if (status == 1)//成功
            {
                //数据集合
                JsonData dataSets = jd["data"];

                //5秒剩余
                JsonData fiveLeft = dataSets["5"];
                // Both entries must exist with integer propID and propNum; a missing "10" throws
                // after the "5" reward has already been added.
                int propID5 = (int)fiveLeft["propID"];
                int propNum5 = (int)fiveLeft["propNum"];
                RewardData rewardData5 = new RewardData(propID5, propNum5);
                CopyBattleManager.GetInstance().AddExtraReward("5", rewardData5);

                //10秒剩余
                JsonData tenLeft = dataSets["10"];
                int propID10 = (int)tenLeft["propID"];
                int propNum10 = (int)tenLeft["propNum"];
                RewardData rewardData10 = new RewardData(propID10, propNum10);
                CopyBattleManager.GetInstance().AddExtraReward("10", rewardData10);

                CopyBattleManager.GetInstance().LeftSecond = (int)dataSets["secondNum"];
                // LeftTime is the text of LeftSecond, so secondNum 30 gives LeftSecond 30 and
                // LeftTime "30".
                CopyBattleManager.GetInstance().LeftTime = CopyBattleManager.GetInstance().LeftSecond + string.Empty;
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
