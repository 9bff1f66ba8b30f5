/*
 * Shows the list entry for the consecutive-login reward and opens its small panel when clicked.
 * Unlike most entries, its red tag comes only from Activity_Status, and opening the panel neither
 * checks nor saves the day. The panel is loaded from the bundle named by Activity_PrefabFilaName.
 * After Init, the panel is also given the IsActivation of the entry whose object is named
 * "ActivityGroupChengqiItem(Clone)", so it can change that entry's tag as well.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using WelroTro;
using WelroTro.Data.Shop;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// 连续登陆奖励相关指示牌
/// </summary>
public class ActivityGroupLoginRewardItem : ActivityGruopItem
{
    public ActivityLoginRewardData data;
    void Start()
    {

    }
    /// <summary>
    /// Needs data set by InitItemData; status 1 sets Activity_IsShowRed to true and every other
    /// value sets it to false.
    /// </summary>
    public override void IsActivation(int status)
    {
        base.IsActivation(status);
        if (status == 1)
        {
            data.Activity_IsShowRed = true;
        }
        else
        {
            data.Activity_IsShowRed = false;
        }
    }
    public override void InitItemData(ActivityData data)
    {
        this.data = (ActivityLoginRewardData)data;
        Name.text = this.data.Activity_Name;
        Icon.sprite = WelroTro.WelrotroSprite.LoadSprite(this.data.Activity_IconFileName, "Activity");
        StartCoroutine(LoadSpriteAndShow());
        // No daily check here: Activity_Status is used as it is.
        IsActivation(this.data.Activity_Status);
        btn.onClick.AddListener(() => { PopActivityPanel(this.data); });
    }
    /// <summary>
    /// 加载图片
    /// </summary>
    /// <returns></returns>
    IEnumerator LoadSpriteAndShow()
    {
        string Name = "activity/Activity";
        AssetResources.instance.LoadAssetBundleByName(Name);
        while (!AssetResources.instance.IsRequestDone(Name))
        {
            yield return 0;
        }
        if (Icon != null && data != null)
        {
            Icon.sprite = WelroTro.WelrotroSprite.LoadSprite(this.data.Activity_IconFileName, "Activity");
        }
    }

    public override void PopActivityPanel(ActivityData data)
    {
        NetLoading.GetInstance().ShowLoading();
        StartCoroutine(LoadSmallPanelPrefabAndShow());
    }
    IEnumerator LoadSmallPanelPrefabAndShow()
    {
        // Reads the data field rather than the argument of PopActivityPanel.
        string Name = "activity/" + data.Activity_PrefabFilaName;
        AssetResources.instance.LoadAssetBundleByName(Name);
        AssetResources.instance.AddAssetName(Name);
        while (!AssetResources.instance.IsRequestDone(Name))
        {
            yield return 0;
        }
        RectTransform promptTrans = GameObject.Find("ActivityGridScroll").GetComponent<RectTransform>();
        GameObject go = (GameObject)AssetResources.instance.GetContentsByMainAssete<Object>(Name, string.Empty);
        GameObject panelPrefab = Instantiate(go) as GameObject;
        panelPrefab.transform.SetParent(promptTrans.parent);
        panelPrefab.transform.localScale = new Vector3(1, 1, 1);
        panelPrefab.transform.localPosition = go.transform.localPosition;
        // No sibling index is set, so the panel stays the last child of the scroll view's parent.
        ActivityLoginRewardSmallPanel activity = panelPrefab.GetComponent<ActivityLoginRewardSmallPanel>();
        activity.RedTagEventCallback = this.IsActivation;
        activity.Init(data);

        // Requires an object named "ActivityGroup" in the scene; groupItems is scanned in order.
        ActivityGroup group = GameObject.Find("ActivityGroup").GetComponent<ActivityGroup>();
        for (int i = 0; i < group.groupItems.Length; i++)
        {
            // Matches the runtime name of an instantiated prefab. Only the first match is wired;
            // with no match, ChengqiRedTagEventCallback is left unassigned.
            if (group.groupItems[i].name ==
                "ActivityGroupChengqiItem(Clone)")
            {
                activity.ChengqiRedTagEventCallback = group.groupItems[i].IsActivation;
                break;
            }
        }
    }

}
