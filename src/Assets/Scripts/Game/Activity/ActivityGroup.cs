//活动菜单
using UnityEngine;
using System.Collections;
using UnityEngine.Events;
using WelroTro.HttpCommand;
using WelroTro.Data.Shop;
using System.Collections.Generic;
using WelroTro.Data.PlayerData;
using WelroTro;

public class ActivityGroup : MonoBehaviour {

    /// <summary>
    /// When true, only the first activity entry is laid out and the package list is requested
    /// instead of the activity list. A shop purchase then closes the menu rather than reloading it.
    /// </summary>
    public bool IsOnlyPackage;

    /// <summary>
    /// Activity to open on start. The enum's zero value means open the first entry instead of
    /// searching for a type.
    /// </summary>
    public ActivityData.ActivityType OpenType;


    UIGridPanel gridPanel;
    /// <summary>
    /// Filled at the end of UILayout. Update and Selected index into it.
    /// </summary>
    public ActivityGruopItem[] groupItems;
    public GameObject leftTag;
    public GameObject rightTag;

    RectTransform gridPanelRC;




    void Awake() {
        gridPanel = GetComponentInChildren<UIGridPanel>();

        gridPanelRC = gridPanel.transform as RectTransform;
    }


    /// <summary>
    /// The shop success handler chosen here must match the one removed in OnDestroy, so
    /// IsOnlyPackage must not change while the object lives.
    /// </summary>
    void Start() {
        AssetResources.instance.AddAssetName("activity/Activity");
        if (IsOnlyPackage) {
            ShopDataList.GetInstance().successEventCallBack += TestPackage;
        } else {
            ShopDataList.GetInstance().successEventCallBack += LayoutReset;
        }
        
        StartCoroutine(TestResIsRequestDone());
    }

    void Update() {
        if (groupItems != null && groupItems.Length > 0) {
            leftTag.SetActive(true);
            rightTag.SetActive(true);

            if (gridPanelRC.anchoredPosition.x > -10) {
                leftTag.SetActive(false);
            }
            // The right arrow hides once the content has scrolled past the end. Example: 5 items
            // give -(230*5)+1080+12 = -58, so it hides when x drops below -58.
            int tmp = -(230 * groupItems.Length) + 1080 + 12;
            if (gridPanelRC.anchoredPosition.x < tmp) {
                rightTag.SetActive(false);
            }
        }
    }

    void OnDestroy() {
        LinesGameHttpByPhp.GetInstance().ActivityCheckEvent();
        AssetResources.instance.RemoveUseAsseteName("activity");
        if (IsOnlyPackage) {
            ShopDataList.GetInstance().successEventCallBack -= TestPackage;
        } else {
            ShopDataList.GetInstance().successEventCallBack -= LayoutReset;
        }
    }

    /// <summary>
    /// Waits one frame at a time until the shared activity bundle is loaded, then requests the
    /// list. init runs when the reply arrives.
    /// </summary>
    IEnumerator TestResIsRequestDone() {

        AssetResources.instance.LoadAssetBundleByName("activity/Activity");

        while (!AssetResources.instance.IsRequestDone("activity/Activity")) {
            yield return 0;
        }
        AssetResources.instance.AutoPreLoadAssets();
        if (!IsOnlyPackage) {
            LinesGameHttpByPhp.GetInstance().GetActivityListByPHP(init);
        } else {
            LinesGameHttpByPhp.GetInstance().GetPackageListByPHP(init);
        }
        // Shown after the request is sent. init hides it only on failure.
        NetLoading.GetInstance().ShowLoading();
    }

    public void init(bool isSuccess) {
        if (isSuccess) {
            UILayout();
        } else {
            NetLoading.GetInstance().EndLoading();
        }
    }

    /// <summary>
    /// Rebuilds the horizontal menu. Each entry's type picks a prefab from Resources, and that
    /// prefab becomes the grid's template for the next AddElementWidth.
    /// </summary>
    public void UILayout() {
        
        ActivityData activityData;
        Transform groupItemPrefab;
        string prafabPath = null;
        
        gridPanel.CleanElement(false);
        for (int i = 0; i < ActivityDataList.GetInstance().ActivityList.Count; i++) {

            activityData = ActivityDataList.GetInstance().ActivityList[i];

            prafabPath = null;

            if (activityData.Activity_Type == ActivityData.ActivityType.Type_Shop) {
                prafabPath = "Prefabs/Activity/GroupItem/ActivityGroupShopItem";
            } else if (activityData.Activity_Type == ActivityData.ActivityType.Type_Notice) {
                prafabPath = "Prefabs/ActivityGroupNoticeItem";
            } else if (activityData.Activity_Type == ActivityData.ActivityType.Type_Login) {
                prafabPath = "Prefabs/Activity/GroupItem/ActivityGroupDailyLoginItem";
            }else if (activityData.Activity_Type == ActivityData.ActivityType.Type_Task) {
                prafabPath = "Prefabs/Activity/GroupItem/ActivityGroupTaskItem";
            }else if (activityData.Activity_Type == ActivityData.ActivityType.Type_Chengqi) {
                prafabPath = "Prefabs/Activity/GroupItem/ActivityGroupChengqiItem";
            } else if (activityData.Activity_Type == ActivityData.ActivityType.Type_Hualun) {
                prafabPath = "Prefabs/Activity/GroupItem/ActivityGroupHualunItem";
            } else if (activityData.Activity_Type == ActivityData.ActivityType.Type_Recharge) {
                prafabPath = "Prefabs/Activity/GroupItem/ActivityGroupRechargeItem";
            } else if (activityData.Activity_Type == ActivityData.ActivityType.Type_Monthly) {
                prafabPath = "Prefabs/Activity/GroupItem/ActivityGroupMonthlyItem";
            } else if (activityData.Activity_Type == ActivityData.ActivityType.Type_ShakeTree) {
                prafabPath = "Prefabs/Activity/GroupItem/ActivityGroupShakeTreeItem";
            } else if (activityData.Activity_Type == ActivityData.ActivityType.Type_AddEnergy) {
                prafabPath = "Prefabs/Activity/GroupItem/ActivityGroupAddEnergyItem";
            } else if (activityData.Activity_Type == ActivityData.ActivityType.Type_LuckyCatNew) {
                prafabPath = "Prefabs/Activity/GroupItem/ActivityGroupFortuneCatItem";
            } else if (activityData.Activity_Type == ActivityData.ActivityType.Type_ShakeTreeNew) {
                // Both shake-tree types share one prefab.
                prafabPath = "Prefabs/Activity/GroupItem/ActivityGroupShakeTreeItem";
            } else if (activityData.Activity_Type == ActivityData.ActivityType.Type_FirstCharge) {
                prafabPath = "Prefabs/Activity/GroupItem/ActivityGroupFirstChargeItem";
            } else if (activityData.Activity_Type == ActivityData.ActivityType.Type_CumulativeRecharge) {
                prafabPath = "Prefabs/Activity/GroupItem/ActivityGroupCumulativeRechargeItem";
            } else if (activityData.Activity_Type == ActivityData.ActivityType.Type_CumulativeConsumer) {
                prafabPath = "Prefabs/Activity/GroupItem/ActivityGroupCumulativeConsumerItem";
            } else if (activityData.Activity_Type == ActivityData.ActivityType.Type_CaiQuanGame) {
                prafabPath = "Prefabs/Activity/GroupItem/ActivityGroupCaiquanGameItem";
            }
            
            // An unknown type ends the loop, so that entry and every later entry get no menu item.
            if (prafabPath==null) {
                break;
            }
            GameObject go = Resources.Load(prafabPath) as GameObject;
            gridPanel.SlidingGrid = go.transform;
            groupItemPrefab = gridPanel.AddElementWidth();
            ActivityGruopItem tmp = groupItemPrefab.GetComponent<ActivityGruopItem>();
            // tmp is declared inside the loop, so each button's closure selects its own stored
            // Index.
            tmp.Index = i;
            
            tmp.btn.onClick.AddListener(delegate () {
                Selected(tmp.Index);
            });
            // Item subclasses such as ActivityGroupChengqiItem add their own listener in
            // InitItemData that opens the panel, so one click both selects and opens.
            tmp.InitItemData(activityData);

            //弹出指定界面
            if (OpenType == 0) {
                // Only the first entry opens its panel here. Any panel already tagged
                // ActivityCenterSmallPanel is destroyed first so two panels do not stack.
                if (i == 0) {
                    GameObject th = GameObject.FindWithTag("ActivityCenterSmallPanel");
                    if (th != null) {
                        Destroy(th);
                    }
                    groupItemPrefab.GetComponent<ActivityGruopItem>().PopActivityPanel(activityData);
                }
            }
            if (IsOnlyPackage) {
                break;
            }
           
        }
        // Collected from the hierarchy after building, so the array order follows the children
        // order.
        groupItems = GetComponentsInChildren<ActivityGruopItem>();

        //default selected
        if (OpenType == 0) {
            if (groupItems.Length != 0) {
                // isFrist true keeps the panel just opened above and skips the click sound.
                Selected(0, true);
            }
        } else {
            ActivityData tmp = null;
            for (int i = 0; i < ActivityDataList.GetInstance().ActivityList.Count; i++) {
                tmp = ActivityDataList.GetInstance().ActivityList[i];
                // The i < groupItems.Length check keeps the index inside the built items, which
                // can be fewer than the list entries when the loop stopped early.
                if (tmp.Activity_Type == OpenType && i < groupItems.Length) {

                    GroupMove(i);
                    Selected(i);
                    groupItems[i].PopActivityPanel(tmp);
                    break;
                }
            }
        }

    }

    /// <summary>
    /// Shifts the menu so a far item comes into view. Indexes up to 4 stay put, and beyond that
    /// this object moves left by whole cells plus half a cell. Example: index 6 with cell width 200
    /// and spacing 30 moves 230 * 2.5 = 575 units left.
    /// </summary>
    private void GroupMove(int index) {
        int indexTo = 4;
        if (index > indexTo) {
            float width = gridPanel.GetGroup().cellSize.x + gridPanel.GetGroup().spacing.x;
            float jianju = width * (index - indexTo + 0.5f);
            RectTransform tmp = this.transform as RectTransform;
            tmp.anchoredPosition = new Vector2(tmp.anchoredPosition.x - jianju, tmp.anchoredPosition.y);
        }
    }

    /// <summary>
    /// Unless isFrist is set, destroys the current small panel at once and plays the click sound.
    /// Then the item at index gets the selected look and all others the normal look. An index out
    /// of range leaves every item normal.
    /// </summary>
    public void Selected(int index, bool isFrist = false) {
        Debuger.Log("selected");
        if (!isFrist) {
            DestroyImmediate(GameObject.FindWithTag("ActivityCenterSmallPanel"));
            WelrotroAudioSource.GetInstance().PlaySoundOnName("UI_Click_Yes");
        }
        
        for (int i = 0; i < groupItems.Length; i++) {
            if (i == index) {
                groupItems[i].SelectedState();
            } else {
                groupItems[i].NormalState();
            }
        }
        

    }
    /// <summary>
    /// Called after a successful shop purchase. It reloads the list, and init rebuilds the menu
    /// from the new data.
    /// </summary>
    public void LayoutReset(ShopData shopData) {
        NetLoading.GetInstance().ShowLoading();
        if (!IsOnlyPackage) {
            LinesGameHttpByPhp.GetInstance().GetActivityListByPHP(init);
        } else {
            LinesGameHttpByPhp.GetInstance().GetPackageListByPHP(init);
        }

    }

    /// <summary>
    /// In package mode, a purchase asks the server through CheckServelMessage and closes the menu
    /// when it answers.
    /// </summary>
    public void TestPackage(ShopData shopData) {
        NetLoading.GetInstance().ShowLoading();

        LinesGameHttpByPhp.GetInstance().CheckServelMessage(Close);
    }
    public void Close(bool isSuccess) {
        NetLoading.GetInstance().EndLoading();
        // Destroys the grandparent, so this object must sit two levels below the menu's root.
        Destroy(transform.parent.parent.gameObject);
    }


}
