/*
 * Stores the server's answer to a friend-request operation. On status 1, data.state is written to
 * playerData.playerFriendTurn; otherwise a prompt is shown. gameCallBack then receives whether
 * status was 1, with a null argument array.
 */
using LitJson;

public class RPOrderFriendTurn : RPOrderBase
{
    public RPOrderFriendTurn(){}

    public RPOrderFriendTurn(WelroTro.WelrotroGameLayerDelegate gameCallBack)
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
                // state must arrive as a JSON integer for the explicit int cast to succeed.
                WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.playerFriendTurn = (int)jsonData["data"]["state"];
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
