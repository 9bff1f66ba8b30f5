/*
 * Runs the first-charge activity panel. Init stores the data, registers the prefab's asset name
 * (OnDestroy releases it) and sends the init request. That request's callback calls Refresh, which
 * shows the control matching data.state: 0 recharge, 1 claim, 2 claimed; any other value hides all
 * three. The claim button sends a get-award request. On success it hides the first-charge entry on
 * the main map, refreshes the panel and opens an AwardPopup filled with data.awards. The recharge
 * button instead hands off to the SetInterfascBtn on the object named Activity.
 */
using UnityEngine;
using UnityEngine.UI;
using WelroTro.Data.PlayerData;
using WelroTro.HttpCommand;
using WelroTro.Data;

public class ActivityFirstChargeSmallPanel : MonoBehaviour
{
    public delegate void ActivityRedTagEvent(int state);
    public ActivityFirstChargeData data;
    private string _name;
    public ActivityRedTagEvent RedTagEventCallback;

    public Button RechargeBtn;
    public Button GetAwardBtn;
    public Image HaveReceiveBtn;
    public GameObject AwardPop;

    private void OnDestroy()
    {
        AssetResources.instance.RemoveUseAsseteName(_name);
    }

	public void Init(ActivityFirstChargeData data)
	{
	    this.data = data;
        _name = "activity/" + data.Activity_PrefabFilaName;
        AssetResources.instance.AddAssetName(_name);
        SendGetInitInfoComm();
	}

    #region 按钮点击事件

    public void OnRechargeBtnClick()
    {
        // The indicator is shown first and is closed on every path except a successful hand-off,
        // where this method leaves it open.
        NetLoading.GetInstance().ShowLoading();
        
        if (!LinesDefine.IsConnnet)
        {
            SystemPopUpBox.GetInstance().ShowPromptInfoBg(WelroTro.Data.PlayerData.PlayerInfo.instance.GetTipbyKey(10000), "PlayerInfoUICanvas");
            NetLoading.GetInstance().EndLoading();
            return;
        }

        // Recharge is delegated to the SetInterfascBtn on the object named Activity; if the object
        // or the component is missing, the method only closes the indicator.
        GameObject chargeBtn = GameObject.Find("Activity");
        if(chargeBtn != null)
        {
            SetInterfascBtn btn = chargeBtn.GetComponent<SetInterfascBtn>();
            if(btn != null)
            {
                btn.ShopPanelPrefabButtonOnClickCoroutine(btn.gameObject);
                return;
            }
        }
        NetLoading.GetInstance().EndLoading();
    }

    public void OnGetAwardBtnClick()
    {
        SendGetAwardComm();
    }

    #endregion

    #region 设置

    public void Refresh()
    {
        //状态设置
        if(data != null)
        {
            RechargeBtn.gameObject.SetActive(data.state == 0);
            GetAwardBtn.gameObject.SetActive(data.state == 1);
            HaveReceiveBtn.gameObject.SetActive(data.state == 2);
        }
    }
    #endregion

    #region 发送通信

    public void SendGetInitInfoComm() {
        NetLoading.GetInstance().ShowLoading();
        RPQrderFirstChargeInit order = new RPQrderFirstChargeInit(data.Activity_ID);
        // data is passed to the response handler. GetInitInfoCallBack then calls Refresh, which
        // reads data.state, whatever the value of isSuc.
        HttpManager.GetInstance().SendPost(order, new RPOrderFirstChargeInit(data, GetInitInfoCallBack));    
    }

    public void GetInitInfoCallBack(bool isSuc, object[] objs)
    {
        NetLoading.GetInstance().EndLoading();
        Refresh();
    }

    public void SendGetAwardComm() {
        NetLoading.GetInstance().ShowLoading();
        RPQrderFirstChargeGetAward order = new RPQrderFirstChargeGetAward(data.Activity_ID);
        HttpManager.GetInstance().SendPost(order, new RPOrderFirstChargeGetAward(data, GetAwardCallBack));
    }

    public void GetAwardCallBack(bool isSuc, object[] objs)
    {
        if (isSuc)
        {
            // Hides the first-charge entry by its full hierarchy path; nothing happens if that
            // path is not found.
            GameObject go = GameObject.Find("3DScene/CanvasMainMap/needHide/TopPart/AdditionalFunction/FirstCharge");
            if (go != null)
            {
                go.gameObject.SetActive(false);
            }
            Refresh();
            // The popup is a copy of AwardPop, placed at the origin of PlayerInfoUICanvas at unit
            // scale before it is filled.
            GameObject award = Instantiate(this.AwardPop) as GameObject;
            award.transform.SetParent(GameObject.Find("PlayerInfoUICanvas").transform);
            award.transform.localPosition = Vector3.zero;
            award.transform.localScale = Vector3.one;
            award.gameObject.SetActive(true);
            AwardPopup popup = award.GetComponent<AwardPopup>();
            popup.SetData(data.awards);
        }
        // The indicator closes here even when the claim failed; the panel is then left as it was.
        NetLoading.GetInstance().EndLoading();
    }
    #endregion
}
