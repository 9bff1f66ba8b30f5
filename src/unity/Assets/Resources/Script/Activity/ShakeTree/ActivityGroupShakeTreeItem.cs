/*
 * The list entry for the shake tree activity. It follows the fortune cat entry's flow without the
 * daily red-dot logic: `Activity_Status` is passed straight to `IsActivation`. The icon is
 * reloaded once the "activity/Activity" bundle request is done. A click loads the panel prefab's
 * bundle, places an instance next to the activity scroll and initialises its
 * `ActivityShakeTreeSmallPanel` with this entry's data.
 */
using System.Collections;
using System.Collections.Generic;
using WelroTro;
using WelroTro.Data.PlayerData;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ActivityGroupShakeTreeItem : ActivityGruopItem {
    public ActivityShakeTreeData data;

    private void Start() {

    }

    /// <summary>
    /// The icon is first set from whatever `LoadSprite` returns now, then set again by the
    /// coroutine once the bundle request is done.
    /// </summary>
    public override void InitItemData(ActivityData data) {
        this.data = (ActivityShakeTreeData)data;
        Name.text = this.data.Activity_Name;

        Icon.sprite = WelrotroSprite.LoadSprite(this.data.Activity_IconFileName, "Activity");
        StartCoroutine(LoadSpriteAndShow());
        IsActivation(this.data.Activity_Status);

        btn.onClick.AddListener(() => {
            PopActivityPanel(this.data);
        });
    }

    /// <summary>
    /// `Icon` and `data` are checked after the wait, before the sprite is reassigned.
    /// </summary>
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

    /// <summary>
    /// The argument is not used; the coroutine reads the `data` field.
    /// </summary>
    public override void PopActivityPanel(ActivityData data) {
        NetLoading.GetInstance().ShowLoading();
        StartCoroutine(LoadSmallPanelPrefabAndShow());
    }

    /// <summary>
    /// Polls once per frame until the bundle is ready. The panel is inserted at the scroll's
    /// sibling index under the same parent, which moves the scroll one place later. The loading
    /// indicator shown in `PopActivityPanel` is not ended in this method.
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

        ActivityShakeTreeSmallPanel activity = panelPrefab.GetComponent<ActivityShakeTreeSmallPanel>();
        activity.Init(data);
    }

}
