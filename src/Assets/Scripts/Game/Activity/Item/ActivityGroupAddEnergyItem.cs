/*
 * Menu item for the add-energy activity. InitItemData shows the name and icon, sets the red dot
 * from Activity_Status and wires the button to open the panel. The icon is loaded again once the
 * shared activity bundle is ready. Opening loads the activity's own bundle, places its panel next
 * to ActivityGridScroll and hands IsActivation to the panel as its red-dot callback.
 */
using UnityEngine;
using System.Collections;
using WelroTro.Data.PlayerData;
using WelroTro;

public class ActivityGroupAddEnergyItem : ActivityGruopItem {

    public ActivityAddEnergyData data;

    void Start() {

    }

    /// <summary>
    /// Mirrors the red dot into data: status 1 shows it and any other value hides it.
    /// </summary>
    public override void IsActivation(int status) {
        base.IsActivation(status);
        if (status == 1) {
            data.Activity_IsShowRed = true;
        } else {
            data.Activity_IsShowRed = false;
        }
    }

    public override void InitItemData(ActivityData data) {
        this.data = (ActivityAddEnergyData)data;
        Name.text = this.data.Activity_Name;
        // Set right away, then set again by LoadSpriteAndShow after the bundle is loaded.
        Icon.sprite = WelrotroSprite.LoadSprite(this.data.Activity_IconFileName, "Activity");
        StartCoroutine(LoadSpriteAndShow());
        IsActivation(this.data.Activity_Status);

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
    /// The argument is ignored. The coroutine reads the data field set in InitItemData.
    /// </summary>
    public override void PopActivityPanel(ActivityData data) {
        NetLoading.GetInstance().ShowLoading();
        StartCoroutine(LoadSmallPanelPrefabAndShow());
    }

    IEnumerator LoadSmallPanelPrefabAndShow() {
        string _name = "activity/" + data.Activity_PrefabFilaName;
        AssetResources.instance.LoadAssetBundleByName(_name);

        //引用计数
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
        // Taking ActivityGridScroll's sibling index moves the scroll one step later, so the panel
        // is drawn behind it.
        panelPrefab.transform.SetSiblingIndex(promptTrans.GetSiblingIndex());
        ActivityAddEnergy activity = panelPrefab.GetComponent<ActivityAddEnergy>();
        activity.RedTagEventCallback = IsActivation;
        activity.Init(data);




    }
}
