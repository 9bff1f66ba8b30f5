/*
 * Shows the cumulative-recharge tiers of one activity as a vertical list and lets the player claim
 * a tier. Init requests the tier list from the server, and its callback builds one
 * ActivityCumulativeItem per tier from the matching ActivityDataList entry. A click on a claimable
 * tier stores that item in tmpItem and sends the claim. On success the tier is marked claimed and
 * the activity's red-dot state is reported through RedTagEventCallback.
 */
using WelroTro.Data.Shop;
using WelroTro.HttpCommand;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class ActivityCumulativeRechargeSmallPanel : MonoBehaviour {
    Button btn;
    Text btnText;
    public ActivityCumulativeRechargeData data;
    UIGridPanel gridPanel;
    string _name;

    public delegate void ActivityRedTagEvent(int state);
    /// <summary>
    /// Receives 1 while any tier in data is still claimable, otherwise 2. It may be left null.
    /// </summary>
    public ActivityRedTagEvent RedTagEventCallback;


    void Awake() {
        
    }
    void OnDestroy() {
        // Releases the bundle name built in Init. The name is built the same way the group items
        // build it before their AddAssetName call.
        AssetResources.instance.RemoveUseAsseteName(_name);
    }
    public void Init(ActivityCumulativeRechargeData data) {
        this.data = data;
        NetLoading.GetInstance().ShowLoading();
        _name = "activity/" + data.Activity_PrefabFilaName;
        gridPanel=GetComponentInChildren<UIGridPanel>();
        
        LinesGameHttpByPhp.GetInstance().GetActivityCumulativeRechargeListByPhp(InitRechargeData,data.Activity_ID);
    }

    /// <summary>
    /// Runs whether or not the request succeeded, so the list is always rebuilt from whatever
    /// ActivityDataList holds.
    /// </summary>
    void InitRechargeData(bool isSuccess) {
        NetLoading.GetInstance().EndLoading();
        ShowRechargeDataByVertical();


    }
    public void ShowRechargeDataByVertical() {

        // Reads the global list rather than data and stops at the first cumulative-recharge entry.
        // An empty list leaves activityData null and builds nothing.
        ActivityData activityData = null;
        for (int i = 0; i < ActivityDataList.GetInstance().ActivityList.Count; i++) {
            activityData = ActivityDataList.GetInstance().ActivityList[i];
            if (activityData.Activity_Type == ActivityData.ActivityType.Type_CumulativeRecharge) {
                break;
            }
        }
        if (activityData != null) {
            ActivityCumulativeRechargeData cumulativeRechargeData = (ActivityCumulativeRechargeData)(activityData);


            CumulativeData cumulativeData;
            Transform groupItemPrefab = null;
            gridPanel.CleanElement(false);
            for (int i = 0; i < cumulativeRechargeData.dataList.Count; i++) {

                cumulativeData = cumulativeRechargeData.dataList[i];

                groupItemPrefab = gridPanel.AddElementHeight();
                ActivityCumulativeItem test = groupItemPrefab.GetComponent<ActivityCumulativeItem>();
                test.init(cumulativeData, cumulativeRechargeData.nowValue);

                // test is declared inside the loop, so each closure captures its own item.
                test.btn.onClick.AddListener(delegate () {
                    ReceiveFinish(test);
                });
            }


        }
    }
    void ReceiveFinish(ActivityCumulativeItem item) {
        // Only tier state 1 can be claimed. ReceiveSuccess sets the state to 2 after a claim.
        if (item.data.CurState != 1) {
            return;
        }
        // Kept in a field because the server callback gets only a bool. A second claim sent before
        // the reply replaces it.
        tmpItem = item;
        LinesGameHttpByPhp.GetInstance().ReceiveRechargeByPhp(ReceiveSuccess, data.Activity_ID, item.data.MaxValue);
        NetLoading.GetInstance().ShowLoading();
        
    }
    void ReceiveSuccess(bool isSuccess) {
        NetLoading.GetInstance().EndLoading();
        if (isSuccess) {
            SystemPopUpBox.GetInstance().ShowPromptInfoBg("领取成功", "PlayerInfoUICanvas");
            tmpItem.OnFinishState();
            tmpItem.data.CurState = 2;
            CheckReadTest();
        }
    }
    void CheckReadTest() {
        int state = 2;
        CumulativeData d = null;
        // Example: tier states 2, 1, 0 give state 1, and states 2, 0 give state 2.
        for (int i = 0; i < data.dataList.Count; i++) {
            d = data.dataList[i];
            if (d.CurState == 1) {
                state = 1;
            }
        }
        if (RedTagEventCallback != null) {
            RedTagEventCallback(state);
        }
    }

    ActivityCumulativeItem tmpItem;
    public void JumpShop() {
        VipShopMain.OpenShopPanel("PlayerInfoUICanvas", WelroTro.Data.Shop.ShopType.Type_Diamond);
    }
}
