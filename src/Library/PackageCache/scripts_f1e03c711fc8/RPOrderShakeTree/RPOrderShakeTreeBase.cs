/*
 * Response handlers for the shake-tree activity's init, free-play and paid-play requests. Each
 * ParseJson reads the server JSON. Status 1 updates the ActivityShakeTreeData passed to the
 * constructor. Any other status shows the server's message, and a transport error or null result
 * shows the network prompt. Init fills every counter and timer, while the free and paid handlers
 * update only their play counts and return the multiple and reward through the callback. The data
 * object is written in place, so later requests see what earlier ones stored.
 */
using WelroTro;
using LitJson;
using UnityEngine;

public class RPOrderShakeTreeFree : RPOrderBase
{
    /// <summary>
    /// Shared with the caller and written in place, so it must be set before ParseJson handles a
    /// status-1 reply.
    /// </summary>
    public ActivityShakeTreeData data;
    public RPOrderShakeTreeFree()
    {

    }

    public RPOrderShakeTreeFree(ActivityShakeTreeData data, WelroTro.WelrotroGameLayerDelegate gameCallBack)
    {
        this.data = data;
        this.gameCallBack = gameCallBack;
    }
    public override void ParseJson()
    {
        bool isSuccess = true;
        // Both slots exist even on failure, so a failed reply calls back with an array of two
        // nulls.
        object[] objs = new object[2];
        if (error == null && result != null)
        {
            JsonData isResult = JsonMapper.ToObject(result);
            int ishow = (int)isResult["status"];
            if (ishow == 1)
            {
                JsonData isInitData = isResult["data"];
                // The free count is taken from the server reply rather than incremented locally,
                // unlike the paid handler.
                data.alreadyFreeNum = (int)isInitData["alreadyFreeNum"];
                objs[0] = (int)isInitData["multiple"];
                objs[1] = (int)isInitData["reward"];
                // The free timer restarts at 300 only while free plays remain. For example,
                // sysFreeNum 3 and alreadyFreeNum 1 give 2, so freeCountdown becomes 300, while 3
                // and 3 give 0 and leave it unchanged.
                if (data.sysFreeNum - data.alreadyFreeNum > 0)
                {
                    data.freeCountdown = 300;
                }

                // On success the callback fires here; the check at the end runs only on failure,
                // so it fires once either way.
                if (gameCallBack != null)
                {
                    gameCallBack(isSuccess, objs);
                }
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
            SystemPopUpBox.GetInstance().ShowPromptInfoBg("请检查您的网络", "PlayerInfoUICanvas");
        }
        if (!isSuccess && gameCallBack != null)
        {
            gameCallBack(isSuccess, objs);
        }
    }
}

public class RPOrderShakeTreeInit : RPOrderBase
{
    private ActivityShakeTreeData data;

    public RPOrderShakeTreeInit()
    {

    }

    public RPOrderShakeTreeInit(ActivityShakeTreeData data, WelroTro.WelrotroGameLayerDelegate gameCallBack)
    {
        this.data = data;
        this.gameCallBack = gameCallBack;
    }
    public override void ParseJson()
    {
        bool isSuccess = true;
        if (error == null && result != null)
        {
            JsonData isResult = JsonMapper.ToObject(result);
            int ishow = (int)isResult["status"];
            if (ishow == 1)
            {
                JsonData isInitData = isResult["data"];
                data.sysAllNum = (int)isInitData["sysAllNum"];
                data.sysFreeNum = (int)isInitData["sysFreeNum"];
                data.alreadyPayNum = (int)isInitData["alreadyPayNum"];
                data.alreadyFreeNum = (int)isInitData["alreadyFreeNum"];
                data.countdown = (int)isInitData["countdown"];
                data.freeCountdown = (int)isInitData["freeCountdown"];
                // payDiamondsNum may arrive as a string or a number. The string cast throws for a
                // number, and the catch then reads it as an int.
                try
                {
                    data.payDiamondsNum = int.Parse((string)isInitData["payDiamondsNum"]);
                }
                catch
                {
                    data.payDiamondsNum = (int)isInitData["payDiamondsNum"];
                }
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
            SystemPopUpBox.GetInstance().ShowPromptInfoBg("请检查您的网络", "PlayerInfoUICanvas");
        }
        // Unlike the play handlers, this always calls back, with null data, on success and failure
        // alike.
        if (gameCallBack != null)
        {
            gameCallBack(isSuccess, null);
        }
    }
}

public class RPOrderShakeTreePay : RPOrderBase
{
    public ActivityShakeTreeData data;

    public RPOrderShakeTreePay()
    {

    }

    public RPOrderShakeTreePay(ActivityShakeTreeData data, WelroTro.WelrotroGameLayerDelegate gameCallBack)
    {
        this.data = data;
        this.gameCallBack = gameCallBack;
    }

    public override void ParseJson()
    {
        bool isSuccess = true;
        object[] objs = new object[2];

        if (error == null && result != null)
        {
            JsonData isResult = JsonMapper.ToObject(result);
            int ishow = (int)isResult["status"];
            if (ishow == 1)
            {
                JsonData isInitData = isResult["data"];
                // The paid count is bumped by one locally instead of being read from the reply.
                data.alreadyPayNum += 1;
                objs[0] = (int)isInitData["multiple"];
                objs[1] = (int)isInitData["reward"];

                if (gameCallBack != null)
                {
                    gameCallBack(isSuccess, objs);
                }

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
            SystemPopUpBox.GetInstance().ShowPromptInfoBg("请检查您的网络", "PlayerInfoUICanvas");
        }
        if (!isSuccess && gameCallBack != null)
        {
            gameCallBack(isSuccess, objs);
        }
    }
}
