/*
 * Handles the main menu buttons that open panels loaded from asset bundles. Each handler shows the
 * loading spinner, sets any static ActivityCenter values the panel needs, and starts
 * LoadResutBoardAsset. That coroutine waits for the bundle, hides the spinner and instantiates the
 * named prefab under Parent, sized to fill it. Some handlers also record an analytics event. The
 * first-charge, lucky-cat and shake-tree handlers check the connection first and only show a
 * prompt when offline. Start shows the first-charge button only while the player's isFirstCharge
 * flag is set.
 */
using WelroTro.Data;
using WelroTro.Data.PlayerData;
using WelroTro.HttpCommand;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using WelroTro;
using DG.Tweening;

public class SetInterfascBtn : MonoBehaviour
{

    public GameObject setbtn;
    public GameObject bj;
	public Animator ani;
    public GameObject Parent;
    public GameObject cavns;
    public GameObject FirstCharge;
   
    void Start()
    {
        // FirstCharge may be left unassigned, and the null check lets this component run without
        // it.
        if(FirstCharge!=null)
        {
            FirstCharge.gameObject.SetActive(PlayerInfo.instance.playerData.isFirstCharge);
        }
    }
    public void ButtonOnClick(GameObject obj)
    {
    }

    //好友
    public void FriendPanelPrefabButtonOnClickCoroutine(GameObject obj)
    {
        // The spinner shown here stays up until LoadResutBoardAsset finishes waiting for the
        // bundle.
        NetLoading.GetInstance().ShowLoading();
        StartCoroutine(LoadResutBoardAsset("common/FriendPanelPrefab", "FriendPanelPrefab"));
        TalkDataManager.getInstance().EventWithLevelAndRole(TalkDataManager.ClickFriend, 0);
    }

    //邮件
    public void MailPanelPrefabButtonOnClickCoroutine(GameObject obj)
    {
        NetLoading.GetInstance().ShowLoading();
        StartCoroutine(LoadResutBoardAsset("common/MailPanel", "MailPanel"));
        TalkDataManager.getInstance().EventWithLevelAndRole(TalkDataManager.ClickMail, 0);
    }

    //商店
    public void ShopPanelPrefabButtonOnClickCoroutine(GameObject obj)
    {
        NetLoading.GetInstance().ShowLoading();
        StartCoroutine(LoadResutBoardAsset("common/VipShopPrefab", "VipShopPrefab"));
        TalkDataManager.getInstance().EventWithLevelAndRole(TalkDataManager.ClickShop, 0);
    }

    //点击首冲  
    public void OnFirstChargeBtnClick(GameObject obj)
    {
        // When offline, only the prompt for tip key 10000 is shown on the PlayerInfoUICanvas, and
        // no bundle is requested.
        if (!LinesDefine.IsConnnet)
        {
            SystemPopUpBox.GetInstance().ShowPromptInfoBg(PlayerInfo.instance.GetTipbyKey(10000), "PlayerInfoUICanvas");
        }
        else 
        {
            // These static values are set before the load starts, so they already hold when the
            // panel is instantiated; 2 is used here and 1 by the package button.
            ActivityCenter.IsOnlyPackage = 2;
            ActivityCenter.OpenType = ActivityData.ActivityType.Type_FirstCharge;
            NetLoading.GetInstance().ShowLoading();
            StartCoroutine(LoadResutBoardAsset("common/ActivityCenterPanel", "ActivityCenterPanel"));
        }

    }

    /// <summary>
    /// Waits until the activity bundle request is done and then until the ActivityGroup has items,
    /// polling once per frame. It then selects the first-charge item and opens its panel with a
    /// null ActivityData. The spinner is ended even when no group object is found.
    /// </summary>
    public IEnumerator LoadActivityPanel()
    {
        while (!AssetResources.instance.IsRequestDone("common/ActivityCenterPanel"))
        {
            yield return 0;
        }
        GameObject groupObj = GameObject.Find("ActivityGroup");
        ActivityGroup ActivityGroup = groupObj != null ? groupObj.GetComponent<ActivityGroup>() : null;
        ActivityData activityData = null;
        if (ActivityGroup != null)
        {
            while (ActivityGroup.groupItems.Length == 0)
            {
                yield return 0;
            }
            for (int i = 0; i < ActivityGroup.groupItems.Length; i++)
            {
                // Unity names instantiated objects after their prefab plus the "(Clone)" suffix,
                // so the item is found by that full name.
                if (ActivityGroup.groupItems[i].name == "ActivityGroupFirstChargeItem(Clone)")
                {
                    ActivityGroup.Selected(i,false);
                    ActivityGroup.groupItems[i].PopActivityPanel(activityData);  
                    break;
                }
            }
        }
        NetLoading.GetInstance().EndLoading();
    }

    //活动
    public void ActivityPanelPrefabButtonOnClickCoroutine(GameObject obj)
    {
        ActivityCenter.IsOnlyPackage = 2;
        NetLoading.GetInstance().ShowLoading();
        StartCoroutine(LoadResutBoardAsset("common/ActivityCenterPanel", "ActivityCenterPanel"));
        TalkDataManager.getInstance().EventWithLevelAndRole(TalkDataManager.ClickActivity, 0);
    }

    //礼包
    public void PackagePanelPrefabButtonOnClickCoroutine(GameObject obj)
    {
        // The package button uses the same panel as the activity button, but with IsOnlyPackage
        // set to 1 instead of 2.
        ActivityCenter.IsOnlyPackage = 1;
        NetLoading.GetInstance().ShowLoading();
        StartCoroutine(LoadResutBoardAsset("common/ActivityCenterPanel", "ActivityCenterPanel"));
        TalkDataManager.getInstance().EventWithLevelAndRole(TalkDataManager.ClickActivity, 0);
    }

   

    //排行
    public void OnlinePanelPrefabButtonOnClickCoroutine(GameObject obj)
    {
        NetLoading.GetInstance().ShowLoading();
        StartCoroutine(LoadResutBoardAsset("common/OnlinePanel", "OnlinePanel"));
    }

    public void CatPanelPrefabButtonOnClickCoroutine(GameObject obj)
    {
        if (!LinesDefine.IsConnnet)
        {
            SystemPopUpBox.GetInstance().ShowPromptInfoBg(PlayerInfo.instance.GetTipbyKey(10000), "PlayerInfoUICanvas");
        }
        else
        {
            ActivityCenter.IsOnlyPackage = 2;
            ActivityCenter.OpenType = ActivityData.ActivityType.Type_LuckyCatNew;
            NetLoading.GetInstance().ShowLoading();
            StartCoroutine(LoadResutBoardAsset("common/ActivityCenterPanel", "ActivityCenterPanel"));
        }
    }

    public void ShakeTreePanelPrefabButtonOnClickCoroutine(GameObject obj)
    {
        if (!LinesDefine.IsConnnet)
        {
            SystemPopUpBox.GetInstance().ShowPromptInfoBg(PlayerInfo.instance.GetTipbyKey(10000), "PlayerInfoUICanvas");
        }
        else
        {
            ActivityCenter.IsOnlyPackage = 2;
            ActivityCenter.OpenType = ActivityData.ActivityType.Type_ShakeTreeNew;
            NetLoading.GetInstance().ShowLoading();
            StartCoroutine(LoadResutBoardAsset("common/ActivityCenterPanel", "ActivityCenterPanel"));
        }
    }

    /// <summary>
    /// Registers and loads the bundle, then polls IsRequestDone every frame, because yield return 0
    /// resumes on the next frame. Once the request is done it hides the spinner, takes the prefab
    /// named prefabName out of the bundle and instantiates it under Parent.
    /// </summary>
    private IEnumerator LoadResutBoardAsset(string assetName, string prefabName)
    {
        string AssetName = assetName;
        AssetResources.instance.AddAssetName(AssetName);
        AssetResources.instance.LoadAssetBundleByName(AssetName);
        while (!AssetResources.instance.IsRequestDone(AssetName))
        {
            yield return 0;
        }
        NetLoading.GetInstance().EndLoading();
        GameObject prefab = AssetResources.instance.GetContentsByMainAssete<GameObject>(AssetName, prefabName);
        GameObject go = Instantiate(prefab, transform.position, transform.rotation) as GameObject;
        go.transform.SetParent(Parent.transform);
        go.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        go.transform.localPosition = Vector3.zero;
        // The instance is handled as a UI element: its anchored position is zeroed and it copies
        // Parent's sizeDelta, so a parent sizeDelta of 1280 by 720 gives the panel the same 1280
        // by 720.
        RectTransform rt = go.transform as RectTransform;
        rt.anchoredPosition = Vector2.zero;
        rt.sizeDelta = (Parent.transform as RectTransform).sizeDelta;
    }

}
