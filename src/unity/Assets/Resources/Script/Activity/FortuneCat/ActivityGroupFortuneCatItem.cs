/*
 * The list entry for the fortune cat activity. It sets the name and icon, and reloads the icon
 * once the shared "activity/Activity" bundle is loaded. Status drives the red dot: status 1 shows
 * it. When clicked, it loads the panel prefab's bundle, places a panel instance next to the
 * activity scroll, connects the red-tag callback and initialises the panel with this entry's data.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using WelroTro;
using WelroTro.Data.PlayerData;
using System;

public class ActivityGroupFortuneCatItem : ActivityGruopItem {
    public ActivityFortuneCatData data;
    /// <summary>
    /// Status 1 shows the red dot and any other status hides it, after the base class handles the
    /// status.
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
        this.data = (ActivityFortuneCatData)data;
        Name.text = this.data.Activity_Name;

        Icon.sprite = WelrotroSprite.LoadSprite(this.data.Activity_IconFileName, "Activity");
        StartCoroutine(LoadSpriteAndShow());

        bool isactivationbytoday = IsActivationByToday();

        // If `IsActivationByToday` is true and `Activity_IsFinish` is not 2, the status is forced
        // to 1; otherwise the server's `Activity_Status` is used.
        if (isactivationbytoday && data.Activity_IsFinish != 2) {
            IsActivation(1);
        } else {
            IsActivation(this.data.Activity_Status);
        }

        btn.onClick.AddListener(() => {
            PopActivityPanel(this.data);
        });
    }

    private IEnumerator LoadSpriteAndShow() {
        string _name = "activity/Activity";

        AssetResources.instance.LoadAssetBundleByName(_name);
        while (!AssetResources.instance.IsRequestDone(_name)) {
            yield return 0;
        }
        if (Icon != null && data != null) {
            Icon.sprite = WelrotroSprite.LoadSprite(data.Activity_IconFileName, "Activity");
        }
    }

    public override void PopActivityPanel(ActivityData data) {
        // The loading indicator shown here is ended by the panel mediator's request callbacks.
        NetLoading.GetInstance().ShowLoading();
        StartCoroutine(LoadSmallPanelPrefabAndShow());
    }

    /// <summary>
    /// Polls once per frame until the bundle request is done. The panel is given the scroll's
    /// parent and inserted at the scroll's sibling index, so the scroll moves one place later and
    /// is drawn after the panel.
    /// </summary>
    private IEnumerator LoadSmallPanelPrefabAndShow() {
        string _name = "activity/" + data.Activity_PrefabFilaName;
        AssetResources.instance.LoadAssetBundleByName(_name);
        AssetResources.instance.AddAssetName(_name);
        while (!AssetResources.instance.IsRequestDone(_name)) {
            yield return 0;
        }

        RectTransform promptTrans = GameObject.Find("ActivityGridScroll").GetComponent<RectTransform>();

        GameObject go = (GameObject)AssetResources.instance.GetContentsByMainAssete<UnityEngine.Object>(_name, string.Empty);
        GameObject panelPrefab = Instantiate(go) as GameObject;
        panelPrefab.transform.SetParent(promptTrans.parent);
        panelPrefab.transform.localScale = new Vector3(1f, 1f, 1f);
        panelPrefab.transform.localPosition = go.transform.localPosition;
        panelPrefab.transform.SetSiblingIndex(promptTrans.GetSiblingIndex());

        ActivityFortuneCatSmallPanel activity = panelPrefab.GetComponent<ActivityFortuneCatSmallPanel>();
        activity.RedTagEventCallback = IsActivation;
        activity.Init(data);

        bool isactivationbytoday = IsActivationByToday();

        // Right after opening, a today-active entry whose status is not 1 gets status 2, which
        // hides the red dot. `SaveActivationByToday` then runs in every case.
        if (isactivationbytoday && data.Activity_Status != 1) {
            IsActivation(2);
        }

        SaveActivationByToday();
    }
}
