/*
 * Runs the multi-day login reward panel. Awake collects every LoginItem child. Init logs a
 * page-view event, shows loading and requests login reward data. Layout then gives each LoginItem
 * the LoginRewardData at index LoginDay - 1 of the Type_Login entry and links the item back to
 * this panel. After an item claims its reward it calls CheckReadTest, which reports one state
 * covering all items and a second state for day 2 alone, through two separate callbacks.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

using WelroTro;
using WelroTro.HttpCommand;
using WelroTro.Data.PlayerData;

public class ActivityLoginRewardSmallPanel : MonoBehaviour {
    /// <summary>
    /// Called with 1 when a reward is claimable (curState 1) and 2 otherwise.
    /// </summary>
    public delegate void ActivityRedTagEvent(int state);

    private Image bg;
    private Button btn;
    private Text btnText;
    public ActivityLoginRewardData data;

    private LoginItem[] loginItems;

    private string _name;
    public ActivityLoginRewardSmallPanel.ActivityRedTagEvent RedTagEventCallback;
    /// <summary>
    /// Gets the same 1/2 state, computed only from the day-2 reward.
    /// </summary>
    public ActivityLoginRewardSmallPanel.ActivityRedTagEvent ChengqiRedTagEventCallback;


    private void Awake() {
        // GetComponentInChildren also searches this GameObject itself, so bg is the first Image
        // found on this object or its children.
        this.bg = GetComponentInChildren<Image>();
        this.btn = GetComponentInChildren<Button>();
        // Collected once here; Layout and CheckReadTest both walk this array in the same order.
        this.loginItems = GetComponentsInChildren<LoginItem>();
        this.bg.gameObject.SetActive(false);
    }

    private void OnDestroy() {
        AssetResources.instance.RemoveUseAsseteName(_name);
    }

    public void Init(ActivityLoginRewardData data) {
        PlayerData playerInfo = PlayerInfo.instance.playerData;
        this.data = data;
        NetLoading.GetInstance().ShowLoading();
        TalkDataManager.getInstance().TalkData(data.Activity_Name, TalkDataManager.ShowActivityPage, 1);
        this.bg.gameObject.SetActive(true);
        _name = "activity/" + data.Activity_PrefabFilaName;
        LinesGameHttpByPhp.GetInstance().GetLoginRewardByPHP(Layout, this.data.Activity_ID);
    }

    /// <summary>
    /// Counts and waits for the image bundle, applies the sprite, then repeats the reward request
    /// made by Init.
    /// </summary>
    private IEnumerator LoadSpriteAndShow() {
        _name = "activity/" + data.Activity_ImageFileName;
        AssetResources.instance.LoadAssetBundleByName(_name);
        AssetResources.instance.AddAssetName(_name);
        while (!AssetResources.instance.IsRequestDone(_name)) {
            yield return 0;
        }
        if (this.bg != null) {
            this.bg.sprite = WelrotroSprite.LoadSprite(data.Activity_ImageFileName,"ActivityBg");
            this.bg.gameObject.SetActive(true);
        }
        LinesGameHttpByPhp.GetInstance().GetLoginRewardByPHP(Layout, this.data.Activity_ID);
    }

    private void Layout(bool isSuccess) {
        // The indicator is closed before isSuccess is checked, so it also closes when the request
        // fails.
        NetLoading.GetInstance().EndLoading();
        if (isSuccess) {
            ActivityData tempdata = null;

            for (int i = 0; i < ActivityDataList.GetInstance().ActivityList.Count; i++) {
                tempdata = ActivityDataList.GetInstance().ActivityList[i];
                if (tempdata.Activity_Type == ActivityData.ActivityType.Type_Login) {
                    break;
                }
            }

            if (tempdata != null) {
                ActivityLoginRewardData tempdata1 = (ActivityLoginRewardData)tempdata;
                LoginRewardData tempdata2 = null;

                for (int i = 0; i < this.loginItems.Length; i++) {
                    // LoginDay is 1-based: an item with LoginDay 3 reads LoginRewardDatas[2]. The
                    // list needs at least as many entries as the largest LoginDay.
                    tempdata2 = tempdata1.LoginRewardDatas[this.loginItems[i].LoginDay - 1];
                    this.loginItems[i].init(tempdata2, this.data.Activity_ID);
                    // Lets the item call CheckReadTest after its claim succeeds.
                    this.loginItems[i].parentPanel = this;
                }
            }
        }
    }

    /// <summary>
    /// Has no body; the claim requests are sent from LoginItem.
    /// </summary>
    public void ClickRewardButton(int dayNumber) {
    }

    /// <summary>
    /// 红点提示(两处)
    /// </summary>
    public void CheckReadTest() {

        // curState 1 is the state in which LoginItem shows its claim button, so any such day sets
        // 1.
        int state = 2;
        ActivityData tempdata = null;
        for (int i = 0; i < ActivityDataList.GetInstance().ActivityList.Count; i++) {
            tempdata = ActivityDataList.GetInstance().ActivityList[i];
            if (tempdata.Activity_Type == ActivityData.ActivityType.Type_Login) {
                break;
            }
        }

        if (tempdata != null) {
            ActivityLoginRewardData tempdata1 = (ActivityLoginRewardData)tempdata;
            LoginRewardData tempdata2 = null;

            for (int i = 0; i < this.loginItems.Length; i++) {
                tempdata2 = tempdata1.LoginRewardDatas[this.loginItems[i].LoginDay - 1];
                if (tempdata2.curState == 1) {
                    state = 1;
                    break;
                }
            }

        }

        if (RedTagEventCallback != null) {
            RedTagEventCallback(state);
        }

        // The second pass resets state and repeats the lookup, then checks only index 1. That is
        // the day an item with LoginDay 2 reads.
        state = 2;
        tempdata = null;
        for (int i = 0; i < ActivityDataList.GetInstance().ActivityList.Count; i++) {
            tempdata = ActivityDataList.GetInstance().ActivityList[i];
            if (tempdata.Activity_Type == ActivityData.ActivityType.Type_Login) {
                break;
            }
        }

        if (tempdata != null) {
            ActivityLoginRewardData tempdata1 = (ActivityLoginRewardData)tempdata;
            LoginRewardData tempdata2 = null;
            tempdata2 = tempdata1.LoginRewardDatas[1];// 第2天
            if (tempdata2.curState == 1) {
                state = 1;
            }
        }

        if (ChengqiRedTagEventCallback != null) {
            ChengqiRedTagEventCallback(state);
        }
    }
}
