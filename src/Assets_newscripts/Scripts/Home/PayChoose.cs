/*
 * Lets the player pick a payment route: PlatformPay reports 0 and SMSPay reports 1 through
 * UpdateMonthlyUICallBack, and then the panel destroys itself. OnDestroy unbinds the escape key
 * and reports the asset name as no longer in use.
 */
using UnityEngine;
using UnityEngine.UI;
using WelroTro.Data.Shop;

public class PayChoose : MonoBehaviour
{
    public delegate void ChooseEvent(int type);

    public ChooseEvent UpdateMonthlyUICallBack;

    public void PlatformPay()
    {
        if (UpdateMonthlyUICallBack != null)
        {
            UpdateMonthlyUICallBack(0);
        }
        Close();
    }

    public void SMSPay()
    {
        if (UpdateMonthlyUICallBack != null)
        {
            UpdateMonthlyUICallBack(1);
        }
        Close();
    }

    public void Close()
    {
        Destroy(gameObject);
    }

    void Start()
    {
        KeyManager.GetInstance().PushEscapeDelegate(Close);
    }

    void OnDestroy()
    {
        KeyManager.GetInstance().PopEscapeDelegate(Close);
        AssetResources.instance.RemoveUseAsseteName("common/PayChoose");
    }

}
