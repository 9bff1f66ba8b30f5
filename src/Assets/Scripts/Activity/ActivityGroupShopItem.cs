/*
 * Shows the list entry for the discount shop and opens its purchase panel when clicked. Its name,
 * icon and panel bundle come from activityShopData instead of the activity fields. A status of 1
 * is kept only until the entry has been opened on that day. Opening the panel always hides the tag
 * and saves the date. A purchase made in the panel reaches ShopDataList through
 * PopActivityShopCallBack.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using WelroTro;
using WelroTro.Data.Shop;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// 九折商店相关指示牌
/// </summary>
public class ActivityGroupShopItem : ActivityGruopItem
{
    public ActivityShop data;
    void Start()
    {

    }
    /// <summary>
    /// Status 1 sets Activity_IsShowRed; anything else clears it. data must already be set.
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
        this.data = (ActivityShop)data;
        Name.text = this.data.activityShopData.Item_Name;
        Icon.sprite = WelroTro.WelrotroSprite.LoadSprite(this.data.activityShopData.Item_IconFileName, "Activity");
        StartCoroutine(LoadSpriteAndShow());
        // This overwrites Activity_Status on the shared data object. Example: status 1 with today
        // already saved becomes 2, which hides the tag; statuses other than 1 pass through as they
        // are.
        if (this.data.Activity_Status == 1)
        {
            bool IsActicationByToday = IsActivationByToday();
            if (IsActicationByToday)
            {
                this.data.Activity_Status = 1;
            }
            else
            {
                this.data.Activity_Status = 2;
            }
        }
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
            Icon.sprite = WelroTro.WelrotroSprite.LoadSprite(this.data.activityShopData.Item_IconFileName, "Activity");
        }
    }

    public override void PopActivityPanel(ActivityData data)
    {
        NetLoading.GetInstance().ShowLoading();
        StartCoroutine(LoadSmallPanelPrefabAndShow());

    }
    IEnumerator LoadSmallPanelPrefabAndShow()
    {
        // The bundle is named from Item_LineFileName of the shop item, not from a prefab field.
        string Name = "activity/" + data.activityShopData.Item_LineFileName;
        AssetResources.instance.LoadAssetBundleByName(Name);
        AssetResources.instance.AddAssetName(Name);
        while (!AssetResources.instance.IsRequestDone(Name))
        {
            yield return 0;
        }
        // Closes the indicator shown by PopActivityPanel before the panel is built.
        NetLoading.GetInstance().EndLoading();

        RectTransform promptTrans = GameObject.Find("ActivityGridScroll").GetComponent<RectTransform>();
        GameObject go = (GameObject)AssetResources.instance.GetContentsByMainAssete<Object>(Name, string.Empty);
        GameObject panelPrefab = Instantiate(go) as GameObject;
        panelPrefab.transform.SetParent(promptTrans.parent);
        panelPrefab.transform.localScale = new Vector3(1, 1, 1);
        panelPrefab.transform.localPosition = go.transform.localPosition;
        panelPrefab.transform.SetSiblingIndex(promptTrans.GetSiblingIndex());
        ActivityShopSmallPanel activity = panelPrefab.GetComponent<ActivityShopSmallPanel>();
        activity.Init(data);
        // Assigned after Init, so the callback is not in place while Init runs.
        activity.ActivityCallback = PopActivityShopCallBack;
        // Unlike the other entries, the tag is hidden on every opening, whatever the status.
        IsActivation(2);
        SaveActivationByToday();
    }


    /// <summary>
    /// Forwards the shop item, the literal 1, the item's Item_SpendData.Value and false to
    /// ShopDataList.BuyCallBack.
    /// </summary>
    public void PopActivityShopCallBack(ActivityShop data)
    {
        ShopDataList.GetInstance().BuyCallBack(data.activityShopData, 1, data.activityShopData.Item_SpendData.Value, false);
    }
}
