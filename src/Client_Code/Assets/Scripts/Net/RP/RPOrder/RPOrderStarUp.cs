/*
 * Reports only whether the server accepted the request. Status 1 leaves local state as it is and
 * yields true. Any other status shows the server's info.message on PlayerInfoUICanvas and yields
 * false. A missing reply shows a network prompt and yields false. The callback, when set, always
 * gets a null argument array.
 */
using LitJson;

public class RPOrderStarUp : RPOrderBase
{
    public RPOrderStarUp() { }

    public RPOrderStarUp(WelroTro.WelrotroGameLayerDelegate gameCallBack)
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
