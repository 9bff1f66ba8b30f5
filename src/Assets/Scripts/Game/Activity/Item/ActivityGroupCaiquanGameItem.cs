/*
 * Menu item for the activity backed by ActivitycaiquangameData. Its red dot is forced on the first
 * time it is seen each day while the activity is unfinished, and it is turned off once the panel
 * has been opened that day. Both InitItemData and LoadSmallPanelPrefabAndShow read the daily flag
 * through IsActivationByToday. The check in the coroutine must come before SaveActivationByToday
 * records the visit.
 */
using UnityEngine;
using System.Collections;
using WelroTro.Data.PlayerData;
using WelroTro;

public class ActivityGroupCaiquanGameItem : ActivityGruopItem {

    public ActivitycaiquangameData data;

    void Start() {

    }

    public override void IsActivation(int status) {
        base.IsActivation(status);
        if (status == 1) {
            data.Activity_IsShowRed = true;
        } else {
            data.Activity_IsShowRed = false;
        }
    }

    public override void InitItemData(ActivityData data) {
        this.data = (ActivitycaiquangameData)data;
        Name.text = this.data.Activity_Name;
        Icon.sprite = WelrotroSprite.LoadSprite(this.data.Activity_IconFileName, "Activity");
        StartCoroutine(LoadSpriteAndShow());

        bool isFirstShowActivation = IsActivationByToday(); //是否为活动第一次打开
        // data here is the argument, the same object as this.data. An Activity_IsFinish of 2 keeps
        // the server status.
        if (isFirstShowActivation && data.Activity_IsFinish != 2) {
            IsActivation(1);
        } else {
            IsActivation(this.data.Activity_Status);
        }

        btn.onClick.AddListener(delegate () {
            PopActivityPanel(this.data);
        });

    }

    IEnumerator LoadSpriteAndShow() {
        string _name = "activity/Activity";
        AssetResources.instance.LoadAssetBundleByName(_name);
        while (!AssetResources.instance.IsRequestDone(_name)) {
            yield return 0;
        }
        if (Icon != null) {
            if (data != null) {
                Icon.sprite = WelrotroSprite.LoadSprite(data.Activity_IconFileName, "Activity");
            }
        }
    }

    /// <summary>
    /// The argument is ignored, and the coroutine uses the data field.
    /// </summary>
    public override void PopActivityPanel(ActivityData data) {
        NetLoading.GetInstance().ShowLoading();

        StartCoroutine(LoadSmallPanelPrefabAndShow());
    }

    IEnumerator LoadSmallPanelPrefabAndShow() {
        string _name = "activity/" + data.Activity_PrefabFilaName;
        AssetResources.instance.LoadAssetBundleByName(_name);
        // Counts a use of the bundle name before waiting, as ActivityGroupAddEnergyItem does.
        AssetResources.instance.AddAssetName(_name);
        while (!AssetResources.instance.IsRequestDone(_name)) {
            yield return 0;
        }
        RectTransform promptTrans = GameObject.Find("ActivityGridScroll").GetComponent<RectTransform>();
        GameObject go = AssetResources.instance.GetContentsByMainAssete<Object>(_name) as GameObject;
        GameObject panelPrefab = Instantiate(go) as GameObject;
        panelPrefab.transform.SetParent(promptTrans.parent);
        panelPrefab.transform.localScale = new Vector3(1f, 1f, 1f);
        panelPrefab.transform.localPosition = go.transform.localPosition;
        panelPrefab.transform.SetSiblingIndex(promptTrans.GetSiblingIndex());
        ActivitycaiquangameSmallPanel activity = panelPrefab.GetComponent<ActivitycaiquangameSmallPanel>();
        // The panel reports its red-dot state back through IsActivation.
        activity.RedTagEventCallback = IsActivation;
        activity.Init(data);
        const int activation = 2; //1：活动显示红点   2：活动不显示红点
        bool isFirstShowActivation = IsActivationByToday(); //是否为活动第一次打开
        // A server status of 1 keeps the dot. Otherwise the first opening of the day turns it off.
        if (isFirstShowActivation&&data.Activity_Status!=1) {
            IsActivation(activation);
        }
        SaveActivationByToday();
    }
}
