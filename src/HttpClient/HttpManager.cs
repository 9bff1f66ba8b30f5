/*
 * Sends request packets to the server and hands each reply back to its response object. SendPost
 * optionally shows a loading indicator, posts the packet's form data to a base address plus its
 * action path, and registers ReturnCommand. ReturnCommand ends the loading indicator, logs the
 * reply and calls the response's ParseJson.
 */
using UnityEngine;
using WelroTro;
using WelroTro.HttpCommand.Data;

public class HttpManager
{
    private static HttpManager _instance = null;
    public static HttpManager GetInstance()
    {
        if (_instance == null)
        {
            _instance = new HttpManager();
        }
        return _instance;
    }

    public  void SendGet(RQOrderBase packet, string defaultUrl = null)
    {

    }

    public  void SendPost(RQOrderBase packet, RPOrderBase rp, bool isNeedLoading = true, string defaultUrl = null)
    {
        if (isNeedLoading == true)
            NetLoading.GetInstance().ShowLoading();

        // A null defaultUrl uses the configured server address; any other value replaces it as the
        // base.
        if (defaultUrl == null)
        {
            WelrotroHttp.instance().sendPost(HttpAddressData.GetInstance().GetServerAddress() + packet.GetAction(), packet.ToFormData(), rp, ReturnCommand, false);
        }
        else
        {
            WelrotroHttp.instance().sendPost(defaultUrl + packet.GetAction(), packet.ToFormData(), rp, ReturnCommand, false);
        }
    }

    /// <summary>
    /// 返回回调
    /// </summary>
    /// <param name="rp"></param>
    private void ReturnCommand(RPOrderBase rp)
    {
        NetLoading.GetInstance().EndLoading();

        Debuger.Log(rp.GetType() + "  data=" + rp.result + "  error=" + rp.error);
        rp.ParseJson();
    }

}
