/*
 * Click handlers for the top-left player info bar, each reporting a click event and opening a
 * panel. Most handlers first check LinesDefine.IsConnnet and show tip 10000 on PlayerInfoUICanvas
 * when offline. Energy, share and recovery panels load an asset bundle in a coroutine, poll each
 * frame until the request is done, and then instantiate the prefab under this object's
 * grandparent. Shop panels open through VipShopMain. The loading indicator is shown before each
 * asynchronous load and ended when the panel appears.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using WelroTro.Data.Shop;
using WelroTro.Data.PlayerData;
/// <summary>
/// 左上角显示信息各点击响应方法。
/// </summary>
public class PlayerInfoOnClick : MonoBehaviour {
   
    /// <summary>
    /// 点击能量响应
    /// </summary>
    public void OnClickEnergy()
    {
        // The energy board opens without a connection check; the loading indicator stays up until
        // the coroutine finishes.
        NetLoading.GetInstance().ShowLoading();
        StartCoroutine(LoadResutBoardAsset("common/EnergyBoard", "EnergyBoard"));
    }



    /// <summary>
    /// Registers the bundle name, starts the load and yields one frame at a time until
    /// IsRequestDone reports completion. It then instantiates the named prefab, so a request that
    /// never finishes keeps the indicator up.
    /// </summary>
    IEnumerator LoadResutBoardAsset(string assetName, string prefabName)
    {
        string EAssetName = assetName;
        AssetResources.instance.AddAssetName(EAssetName);
        AssetResources.instance.LoadAssetBundleByName(EAssetName);
        while (!AssetResources.instance.IsRequestDone(EAssetName))
            yield return 0;
        GameObject go = AssetResources.instance.GetContentsByMainAssete<GameObject>(EAssetName, prefabName);
        GameObject obj = GameObject.Instantiate(go) as GameObject;
        // Setting parent keeps world placement, so the local position and scale set after it
        // decide the final layout; the -100 Z places the board at depth -100 in the parent's
        // space.
        obj.transform.parent = this.transform.parent.parent;
        obj.transform.localPosition = new UnityEngine.Vector3(0f, 0f, -100f);
        obj.transform.localScale = UnityEngine.Vector3.one;
        // The click is reported only after the board is created.
        TalkDataManager.getInstance().EventWithLevelAndRole(TalkDataManager.ClickEnergy,0);
        NetLoading.GetInstance().EndLoading();
    }

    /// <summary>
    /// 点击金币响应
    /// </summary>
    public void OnClickGolds()
    {
        TalkDataManager.getInstance().EventWithLevelAndRole(TalkDataManager.ClickGold, 0);

        if (!LinesDefine.IsConnnet)
        {
            SystemPopUpBox.GetInstance().ShowPromptInfoBg(PlayerInfo.instance.GetTipbyKey(10000),"PlayerInfoUICanvas");
            return;
        }
        // When connected, the gold click hands off to MainMap_Change.Address instead of opening a
        // panel here.
        MainMap_Change.changeInstance.Address();
    }

    /// <summary>
    /// 加载招财猫界面
    /// </summary>
    /// <returns></returns>
    public IEnumerator LoadActivityPanel()
    {
        // Waits for the activity panel request that the activity button starts in OnClickCats.
        while (!AssetResources.instance.IsRequestDone("common/ActivityCenterPanel"))
        {
            yield return 0;
        }
        GameObject groupObj = GameObject.Find("ActivityGroup");
        ActivityGroup group = groupObj != null ? groupObj.GetComponent<ActivityGroup>() : null;
        ActivityData data = null;
        if (group != null)
        {
            // The group fills its items after it loads, so this waits frame by frame until at
            // least one exists.
            while (group.groupItems.Length==0)
            {
                yield return 0;
            }
            for (int i = 0; i < group.groupItems.Length; i++)
            {
                // The item is matched by its instantiated clone name; when none matches, no panel
                // opens, but the indicator still ends.
                if (group.groupItems[i].name == "ActivityGroupFortuneCatItem(Clone)")
                {
                    group.Selected(i, false);
                    // Opens the panel with null activity data.
                    group.groupItems[i].PopActivityPanel(data);
                    break;
                }
            }
        }
        NetLoading.GetInstance().EndLoading();
    }
    /// <summary>
    /// 点击招财猫响应
    /// </summary>
    public void OnClickCats()
    {
        NetLoading.GetInstance().ShowLoading();

        if (!LinesDefine.IsConnnet)
        {
            NetLoading.GetInstance().EndLoading();
            SystemPopUpBox.GetInstance().ShowPromptInfoBg(PlayerInfo.instance.GetTipbyKey(10000),"PlayerInfoUICanvas");
            return;
        }

        // The fortune cat panel is reached through the scene's Activity button. Each path out of
        // this method without the coroutine ends the indicator itself, and the coroutine ends it
        // on completion.
        GameObject activityBack = GameObject.Find("Activity");//活动按钮
        if (activityBack != null)
        {
            SetInterfascBtn magicTip = activityBack.GetComponent<SetInterfascBtn>();
              
            if (magicTip != null)
            {
                
                // Triggers the button's own panel load first; LoadActivityPanel then waits for
                // that load and selects the fortune cat item.
                magicTip.ActivityPanelPrefabButtonOnClickCoroutine(magicTip.gameObject);
                  
                StartCoroutine(LoadActivityPanel());
            }
            else
            {
                NetLoading.GetInstance().EndLoading();
            }

        }
        else
        {
            NetLoading.GetInstance().EndLoading();
            Debuger.Log("招财猫外部跳转：没有找到活动按钮！！！");
        }
    }


    /// <summary>
    /// 点击钻石相应
    /// </summary>
    public void OnClickDiamond()
    {
        TalkDataManager.getInstance().EventWithLevelAndRole(TalkDataManager.ClickDiamonds, 0);

        // The diamond shop opens with no connection check, unlike the VIP and monthly shops.
        VipShopMain.OpenShopPanel("CanvasMainMap", ShopType.Type_Diamond, null,PropData.PropID.ID_None);
    }

    /// <summary>
    /// 点击VIP响应
    /// </summary>
    public void OnClickVIP()
    {
        // VIP clicks are reported through TalkData rather than EventWithLevelAndRole.
        TalkDataManager.getInstance().TalkData( TalkDataManager.ClickVip,TalkDataManager.ClickVip,1); 

        if (!LinesDefine.IsConnnet)
        {
            SystemPopUpBox.GetInstance().ShowPromptInfoBg(PlayerInfo.instance.GetTipbyKey(10000),"PlayerInfoUICanvas");
            return;
        }

        VipShopMain.OpenShopPanel("CanvasMainMap", ShopType.Type_Vip, null,PropData.PropID.ID_None);
    }

    /// <summary>
    /// 点击月度卡回响应
    /// </summary>
    public void OnChilkMonthly()
    {
        TalkDataManager.getInstance().EventWithLevelAndRole(TalkDataManager.ClickMonth, 0);

        if (!LinesDefine.IsConnnet)
        {
            SystemPopUpBox.GetInstance().ShowPromptInfoBg(PlayerInfo.instance.GetTipbyKey(10000),"PlayerInfoUICanvas");
            return;
        }
        VipShopMain.OpenShopPanel("CanvasMainMap", ShopType.Type_Monthly, null,PropData.PropID.ID_None);
    }

    /// <summary>
    /// 点击冒险恢复
    /// </summary>
    public void OnChilkCopyBattle()
    {
        // Delegates to OpenCopyLevelUI, which holds the connection check.
        OpenCopyLevelUI();
    }
    /// <summary>
    /// 点击任务响应
    /// </summary>
    public void OnChilkTask()
    {
        TaskMain.OpenTaskPanel("CanvasMainMap", null);
    }

    /// <summary>
    /// UI上 打开享分享有爱
    /// </summary>
    public void OnChilkShareAward()
    {
        if (!LinesDefine.IsConnnet)
        {
            SystemPopUpBox.GetInstance().ShowPromptInfoBg(PlayerInfo.instance.GetTipbyKey(10000),"PlayerInfoUICanvas");
            return;
        }
        NetLoading.GetInstance().ShowLoading();
        StartCoroutine(LoadShareAsset("common/ShareAward", "ShareAward"));
    }
    /// <summary>
    /// Same load-and-poll pattern as LoadResutBoardAsset, but the prefab is placed at the parent's
    /// origin with zero rotation, and the share event is reported after creation.
    /// </summary>
    IEnumerator LoadShareAsset(string assetName, string prefabName)
    {
        string EAssetName = assetName;
        AssetResources.instance.AddAssetName(EAssetName);
        AssetResources.instance.LoadAssetBundleByName(EAssetName);
        while (!AssetResources.instance.IsRequestDone(EAssetName))
            yield return 0;
        GameObject go = AssetResources.instance.GetContentsByMainAssete<GameObject>(EAssetName, prefabName);
        GameObject prefab = GameObject.Instantiate(go) as GameObject;
        prefab.transform.parent = this.transform.parent.parent;
        prefab.transform.localScale = Vector3.one;
        prefab.transform.localPosition = Vector3.zero;
        prefab.transform.localEulerAngles = Vector3.zero;
        TalkDataManager.getInstance().EventWithLevelAndRole(TalkDataManager.ClickMainMapShareAward, 0);
        NetLoading.GetInstance().EndLoading();
    }

    /// <summary>
    /// 显示冒险恢复
    /// </summary>
    public void OpenCopyLevelUI()
    {
        if (!LinesDefine.IsConnnet)
        {
            SystemPopUpBox.GetInstance().ShowPromptInfoBg(PlayerInfo.instance.GetTipbyKey(10000),"PlayerInfoUICanvas");
            return;
        }
        NetLoading.GetInstance().ShowLoading();

        StartCoroutine(LoadCopyLevelUIAsset("common/CopyLevelUIBoard", "CopyLevelUIBoard"));
    }

    /// <summary>
    /// Loads the recovery board and passes the prefab to AddGameResultBoard, which ends the loading
    /// indicator and instantiates it.
    /// </summary>
    IEnumerator LoadCopyLevelUIAsset(string assetName, string prefabName)
    {
        AssetResources.instance.AddAssetName(assetName);
        AssetResources.instance.LoadAssetBundleByName(assetName);
        while (!AssetResources.instance.IsRequestDone(assetName))
            yield return 0;
        GameObject copy = AssetResources.instance.GetContentsByMainAssete<GameObject>(assetName, prefabName);

        AddGameResultBoard(copy);
    }

    public void AddGameResultBoard(GameObject copy)
    {
        //加载完成后隐藏菊花
        NetLoading.GetInstance().EndLoading();

        GameObject obj = GameObject.Instantiate(copy) as GameObject;
        // SetParent keeps the world position by default, so local position and scale are reset
        // just after it.
        obj.transform.SetParent( this.transform.parent.parent);
        obj.transform.localPosition = new Vector3(0f, 0f, 0f);
        obj.transform.localScale = new Vector3(1f, 1f, 1f);
    }
}
