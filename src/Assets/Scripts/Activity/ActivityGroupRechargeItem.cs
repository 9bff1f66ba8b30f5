/*
 * Shows the list entry for the single recharge rebate and opens its panel when clicked.
 * InitItemData fills the entry and picks the red tag from the daily check and the activity state.
 * A click shows the loading indicator and starts LoadSmallPanelPrefabAndShow. That coroutine ends
 * the loading indicator once the bundle is ready, then builds the panel and saves today as opened.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using WelroTro;
using WelroTro.Data.Shop;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// 单笔充值返利相关指示牌
/// </summary>
public class ActivityGroupRechargeItem : ActivityGruopItem
{
    public ActivityRechargeData data;
    void Start()
    {

    }
    /// <summary>
    /// Keeps data.Activity_IsShowRed in step with the tag: it is true only for status 1. Needs
    /// InitItemData to have set data.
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
        this.data = (ActivityRechargeData)data;
        Name.text = this.data.Activity_Name;
        Icon.sprite = WelroTro.WelrotroSprite.LoadSprite(this.data.Activity_IconFileName, "Activity");
        StartCoroutine(LoadSpriteAndShow());
        // Unsaved today and Activity_IsFinish not 2 forces status 1; otherwise the stored
        // Activity_Status is used.
        bool IsActicationByToday = IsActivationByToday();
        if (IsActicationByToday && data.Activity_IsFinish != 2)
        {
            IsActivation(1);
        }
        else
        {
            IsActivation(this.data.Activity_Status);
        }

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
        string Name = "activity/" + data.Activity_PrefabFilaName;
        // The asset name is registered before the load request is made, the reverse of the order
        // in the other bundle-loading entries.
        AssetResources.instance.AddAssetName(Name);

        AssetResources.instance.LoadAssetBundleByName(Name);

        while (!AssetResources.instance.IsRequestDone(Name))
        {
            yield return 0;
        }
        // Closes the indicator opened in PopActivityPanel once the bundle request is done and
        // before the panel is built.
        NetLoading.GetInstance().EndLoading();

        RectTransform promptTrans = GameObject.Find("ActivityGridScroll").GetComponent<RectTransform>();
        GameObject go = (GameObject)AssetResources.instance.GetContentsByMainAssete<Object>(Name, string.Empty);
        GameObject panelPrefab = Instantiate(go) as GameObject;
        panelPrefab.transform.SetParent(promptTrans.parent);
        panelPrefab.transform.localScale = new Vector3(1, 1, 1);
        panelPrefab.transform.localPosition = go.transform.localPosition;
        // Inserting the panel at the scroll view's index puts it just before the scroll view among
        // the parent's children.
        panelPrefab.transform.SetSiblingIndex(promptTrans.GetSiblingIndex());
        ActivityRechargeSmallPanel activity = panelPrefab.GetComponent<ActivityRechargeSmallPanel>();
        // Assigned before Init, so the panel can report tag changes from Init onward.
        activity.RedTagEventCallback = this.IsActivation;
        activity.Init(data);
        bool IsActicationByToday = IsActivationByToday();
        // Example: first opening today with Activity_Status 0 hides the tag. With status 1 the tag
        // keeps the state the panel gave it.
        if (IsActicationByToday && data.Activity_Status != 1)
        {
            IsActivation(2);
        }
        SaveActivationByToday();
    }
}
