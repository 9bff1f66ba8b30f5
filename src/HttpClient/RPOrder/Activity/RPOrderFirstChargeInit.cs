/*
 * Handles the first-recharge status reply. On status 1 it scans the data array for the entry whose
 * id is the string "1" and copies that entry's status into the ActivityFirstChargeData passed in.
 * Other statuses show the server message and a transport error shows a network prompt; the
 * callback then gets the flag and null.
 */
using UnityEngine;
using LitJson;
using WelroTro;
using WelroTro.Data.PlayerData;

public class RPOrderFirstChargeInit : RPOrderBase {

    private ActivityFirstChargeData data;

    public RPOrderFirstChargeInit()
    {

    }

    public RPOrderFirstChargeInit(ActivityFirstChargeData data, WelrotroGameLayerDelegate gameCallBack)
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
                for (int i = 0; i < dataSets.Count; i++)
                {
                    string id = (string)dataSets[i]["id"];
                    if (id == "1")
                    {
                        // Status arrives as text and is parsed, so "2" sets state 2. If no entry
                        // has id "1" the state is left as it was, and if several do, the last one
                        // wins.
                        data.state = int.Parse((string)dataSets[i]["status"]);
                    }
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
