/*
 * Dialog that runs a native authorization, then posts a bind-token request, and destroys itself
 * only when the server reports success.
 */
using UnityEngine;
using WelroTro;
using WelroTro.Data.PlayerData;

public class BindDialog : MonoBehaviour
{

    void Start()
    {

    }

    public void OnClickBind()
    {
        NativeManager.Instance.GotoWBAuth(BindCallBack);
    }

    public void BindCallBack()
    {
        RQOrderBindToken rq = new RQOrderBindToken();
        HttpManager.GetInstance().SendPost(rq, new RPOrderBindToken(BindingCallBack), true);
    }

    public void BindingCallBack(bool isSuc, params object[] objs)
    {
        NetLoading.GetInstance().EndLoading();
        // On failure the dialog stays open, so the player can press bind again.
        if (isSuc)
        {
            Close();
        }
        else
        {
        }
    }

    public void Close()
    {
        Destroy(this.gameObject);
    }
}
