/*
 * Shows one monthly activity whose button depends on data.state. Init applies the sprite and
 * starts LoadSpriteAndShow, which waits for the image bundle, shows the background and then asks
 * the server for the activity status. ShowState then picks the unfinished, finished or
 * kept-finished layout. The unfinished button opens the monthly shop; the finished button claims
 * the reward. A successful claim switches to the disabled button, sets KeepFinish and reports the
 * prompt state through RedTagEventCallback.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

using WelroTro;
using WelroTro.HttpCommand;
using WelroTro.Data.PlayerData;
using WelroTro.Data.Shop;

public class ActivityMonthlySmallPanel : MonoBehaviour { 
    public delegate void ActivityRedTagEvent(int state);

    private Image bg;
    public Button btn;
    public Button DisEnablebtn;
    public Text btnText;

    public ActivityMonthlyData data;

    private UIGridPanel gridPanel;

    private string _name;
    public ActivityMonthlySmallPanel.ActivityRedTagEvent RedTagEventCallback;


    private void Awake() {
        // Requires a child named "Image", hidden until its bundle has loaded.
        this.bg = this.transform.FindChild("Image").GetComponent<Image>();
        this.bg.gameObject.SetActive(false);
    }

    private void OnDestroy() {
        AssetResources.instance.RemoveUseAsseteName(_name);
    }

    public void Init(ActivityMonthlyData data) {
        this.data = data;
        // Applied before the bundle is ready and applied again once it has loaded.
        this.bg.sprite = WelrotroSprite.LoadSprite(this.data.Activity_ImageFileName, "ActivityBg");
        NetLoading.GetInstance().ShowLoading();
        StartCoroutine(LoadSpriteAndShow());
    }

    private IEnumerator LoadSpriteAndShow() {
        _name = "activity/" + data.Activity_ImageFileName;
        AssetResources.instance.LoadAssetBundleByName(_name);// 保险
        // Counted so that OnDestroy can release the same _name.
        AssetResources.instance.AddAssetName(_name);
        while (!AssetResources.instance.IsRequestDone(_name)) {
            yield return 0;
        }
        if (this.bg != null) {
            this.bg.sprite = WelrotroSprite.LoadSprite(data.Activity_ImageFileName, "ActivityBg");
            this.bg.gameObject.SetActive(true);
        }
        // The loading indicator closes after the image and reopens for the status request;
        // ShowState closes it again.
        NetLoading.GetInstance().EndLoading();
        LinesGameHttpByPhp.GetInstance().GetActivityMonthlyTigByPHP(ShowState, this.data.Activity_ID);
        NetLoading.GetInstance().ShowLoading();
    }

    /// <summary>
    /// isSuccess is ignored and only data.state is read. A state outside the three cases leaves the
    /// buttons unchanged.
    /// </summary>
    private void ShowState(bool isSuccess) {
        NetLoading.GetInstance().EndLoading();
        if (data.state == ActivityData.ActivityState.UnFinish){
            UnFinishState();
        } else if (data.state == ActivityData.ActivityState.Finish) {
            FinishState();
        } else if (data.state == ActivityData.ActivityState.KeepFinish) {
            OnFinishState();
        }
    }

    public void UnFinishState() {
        this.btn.gameObject.SetActive(true);
        this.btn.enabled = true;
        this.btn.GetComponent<UIButtonAnimation>().animationEnable = true;
        // Listeners are cleared before adding, so switching states does not leave the previous
        // handler attached to the same button.
        this.btn.onClick.RemoveAllListeners();
        this.btn.onClick.AddListener(GoMonthlyScene);
        this.DisEnablebtn.gameObject.SetActive(false);
    }

    public void FinishState() {
        this.btn.gameObject.SetActive(true);
        this.btn.enabled = true;
        this.btn.GetComponent<UIButtonAnimation>().animationEnable = true;
        // Only this state sets the label; UnFinishState keeps whatever text the button already
        // has.
        this.btnText.text = "领取奖励";
        this.btn.onClick.RemoveAllListeners();
        this.btn.onClick.AddListener(ReceiveReward);
        this.DisEnablebtn.gameObject.SetActive(false);
    }

    public void OnFinishState() {
        this.btn.gameObject.SetActive(false);
        this.DisEnablebtn.gameObject.SetActive(true);
    }

    public void GoMonthlyScene() {
        // Destroy takes effect at the end of the frame, so the panel's parent is removed after the
        // shop below has been opened.
        Destroy(this.transform.parent.gameObject);
        VipShopMain.OpenShopPanel("CanvasMainMap", ShopType.Type_Monthly, null, PropData.PropID.ID_None);
        TalkDataManager.getInstance().EventWithLevel("ClickActivityMonthlyFunButton");
    }

    public void ReceiveReward() {
        LinesGameHttpByPhp.GetInstance().ReceiveActivityMonthlyByPHP(this.ReceiveRewardSuccess, this.data.Activity_ID);
        NetLoading.GetInstance().ShowLoading();
    }

    private void ReceiveRewardSuccess(bool isSuccess) {
        NetLoading.GetInstance().EndLoading();
        if (isSuccess) {
            OnFinishState();
            // CheckReadTest reads the Type_Monthly entry of ActivityDataList, so this change
            // reaches it only if data is that same object.
            data.state = ActivityData.ActivityState.KeepFinish;
            CheckReadTest();
        }
    }

    /// <summary>
    /// 红点提示
    /// </summary>
    public void CheckReadTest() {

        // Becomes 1 only when the monthly entry is in the Finish state.
        int state = 2;
        ActivityData tempdata = null;

        for (int i = 0; i < ActivityDataList.GetInstance().ActivityList.Count; i++) {
            tempdata = ActivityDataList.GetInstance().ActivityList[i];
            if (tempdata.Activity_Type == ActivityData.ActivityType.Type_Monthly) {
                break;
            }
        }

        if (tempdata != null) {
            ActivityMonthlyData tempdata1 = (ActivityMonthlyData)tempdata;
            SignData signData = null;
            if (tempdata1.state == ActivityData.ActivityState.Finish) {
                state = 1;
            }
        }

        if (RedTagEventCallback != null) {
            RedTagEventCallback(state);
        }
    }
}
