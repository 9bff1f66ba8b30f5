/*
 * Common response parsing for the sign-in requests; each subclass differs only in the constructor
 * that stores the callback. On status 1 the raw data node is handed on unparsed as objs[0].
 * Otherwise a prompt is shown. In both cases the callback is reached through CallBack.
 */
using WelroTro;
using LitJson;
using UnityEngine;

public class RPOrderSignBase : RPOrderBase
{
    public RPOrderSignBase()
    {

    }

    public override void ParseJson()
    {
        bool isSuccess = true;
        // There is one slot, and it stays null on any failure, so callers must check isSuccess
        // before reading it.
        object[] objs = new object[1];
        if (error == null && result != null)
        {
            JsonData isResult = JsonMapper.ToObject(result);
            int ishow = (int)isResult["status"];
            if (ishow == 1)
            {
                JsonData isData = isResult["data"];
                // The node is passed as is; reading its fields is left to the callback.
                objs[0] = isData;
            }
            else
            {
                string message = (string)isResult["info"]["message"];
                SystemPopUpBox.GetInstance().ShowPromptInfoBg(message, "PlayerInfoUICanvas");
                isSuccess = false;
            }
        }
        else
        {
            isSuccess = false;
            Debuger.LogWarning("ActivityCumulativeRecharge call back error = " + error);
            SystemPopUpBox.GetInstance().ShowPromptInfoBg("请检查您的网络", "PlayerInfoUICanvas");
        }
        // Reached on every path that does not throw, so the callback runs once per parse.
        CallBack(isSuccess, objs);
    }

    /// <summary>
    /// Does nothing when no callback was set.
    /// </summary>
    public void CallBack(bool isSuccess, object[] obs)
    {
        if (gameCallBack != null)
        {
            gameCallBack(isSuccess, obs);
        }
    }
}

public class RPOrderSign : RPOrderSignBase
{
    public RPOrderSign()
    {

    }

    public RPOrderSign(WelroTro.WelrotroGameLayerDelegate gameCallBack)
    {
        this.gameCallBack = gameCallBack;
    }
}

public class RPOrderSignBefore : RPOrderSignBase
{
    public RPOrderSignBefore()
    {

    }

    public RPOrderSignBefore(WelroTro.WelrotroGameLayerDelegate gameCallBack)
    {
        this.gameCallBack = gameCallBack;
    }
}

public class RPOrderSignCumulativeReward : RPOrderSignBase
{
    public RPOrderSignCumulativeReward()
    {

    }

    public RPOrderSignCumulativeReward(WelroTro.WelrotroGameLayerDelegate gameCallBack)
    {
        this.gameCallBack = gameCallBack;
    }
}

public class RPOrderSignList : RPOrderSignBase
{
    public RPOrderSignList()
    {

    }

    public RPOrderSignList(WelroTro.WelrotroGameLayerDelegate gameCallBack)
    {
        this.gameCallBack = gameCallBack;
    }
}

public class RPOrderSignConfig : RPOrderSignBase
{
    public RPOrderSignConfig()
    {

    }

    public RPOrderSignConfig(WelroTro.WelrotroGameLayerDelegate gameCallBack)
    {
        this.gameCallBack = gameCallBack;
    }
}
