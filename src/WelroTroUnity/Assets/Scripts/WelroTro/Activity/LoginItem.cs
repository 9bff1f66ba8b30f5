/*
 * Drives one day in the login reward panel. Start caches the grid and wires the claim button.
 * init, called from ActivityLoginRewardSmallPanel.Layout, fills the grid with one LoginRewardItem
 * per reward and picks a layout from curState 0, 1 or 2. A click sends a claim for LoginDay. On
 * success each prop is added to PlayerInfo and curState becomes 2. Props 35 or 36 open
 * NewMonthCardBoard; otherwise the award popup is shown. The parent panel then recomputes its
 * prompts.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

using WelroTro.HttpCommand;
using WelroTro.Data.PlayerData;
using WelroTro.Data.Shop;

public class LoginItem : MonoBehaviour {
    public Button btn;

    public GameObject UnFinishGO;
    public GameObject FinishIcon;

    /// <summary>
    /// Set per item, 1-based; the parent indexes LoginRewardDatas by LoginDay - 1, and the claim
    /// request sends it as the day.
    /// </summary>
    public int LoginDay;   //为几日 1 2 3 4 5 6
    private UIGridPanel gridPanel;


    public LoginRewardData data;

    private int activityID;

    public ActivityLoginRewardSmallPanel parentPanel;

    /// <summary>
    /// init uses gridPanel, so this Start must run before the parent's Layout calls init.
    /// </summary>
    private void Start() {
        this.gridPanel = GetComponentInChildren<UIGridPanel>();
        // Added once here, so re-running init does not stack listeners.
        btn.onClick.AddListener(ReceiveRewardCallBack);
    }

    public void init(LoginRewardData data, int activityID) {
        this.data = data;
        this.activityID = activityID;

        
        this.gridPanel.CleanElement(false);

        RewardData daydata = null;
        Transform element = null;

        for (int i = 0; i < data.LoginRewardDatas.Count; i++) {
            daydata = data.LoginRewardDatas[i];
            element = this.gridPanel.AddElementWidth();
            LoginRewardItem ditem = element.GetComponent<LoginRewardItem>();
            ditem.Init(daydata);
        }

        // 0 hides the button and shows UnFinishGO, 1 shows only the button, 2 shows only
        // FinishIcon; any other value leaves the views as they are.
        if (data.curState == 0) {
            UnFinishState();
        } else if (data.curState == 1) {
            FinishState();
        } else if (data.curState == 2) {
            OnFinishState();
        }
    }

    public void UnFinishState() {
        btn.gameObject.SetActive(false);
        this.UnFinishGO.SetActive(true);
        this.FinishIcon.SetActive(false);
    }

    public void FinishState() {
        btn.gameObject.SetActive(true);
        this.UnFinishGO.SetActive(false);
        this.FinishIcon.SetActive(false);
    }

    public void OnFinishState() {
        btn.gameObject.SetActive(false);
        this.UnFinishGO.SetActive(false);
        this.FinishIcon.SetActive(true);
    }

    private void ReceiveRewardCallBack() {
        LinesGameHttpByPhp.GetInstance().ReceiveLoginRewardByPHP(ReceiveRewardSuccess, LoginDay, activityID);
        NetLoading.GetInstance().ShowLoading();
        TalkDataManager.getInstance().EventWithLevel("ClickActivityLoginFunButton" + LoginDay + "day");
    }

    private void ReceiveRewardSuccess(bool isSuccess) {
        NetLoading.GetInstance().EndLoading();
        if(isSuccess) {
            List<AwardData> rewardDatas = new List<AwardData>();
            for (int i = 0; i < data.LoginRewardDatas.Count; i++) {
                // Each reward is added to the local player data before anything is displayed.
                PlayerInfo.instance.AddInfoDataByPropID(data.LoginRewardDatas[i].PropID, data.LoginRewardDatas[i].PropNum);
                AwardData data1 = new AwardData(data.LoginRewardDatas[i].PropID, data.LoginRewardDatas[i].PropNum);
                rewardDatas.Add(data1);
            }
            // Setting curState 2 on the shared data means the parent's CheckReadTest no longer
            // counts this day.
            data.curState = 2;
            OnFinishState();

            bool isSPCard = false;
            for (int i = 0; i < data.LoginRewardDatas.Count; i++) {
                // A list holding both 35 and 36 opens two boards, with modes 1 and 2. Either one
                // suppresses the generic award popup below.
                if (data.LoginRewardDatas[i].PropID == 35) {
                    NewMonthCardBoard.AddNewMonthCardBoard(1, BuyRewardCallBack);
                    isSPCard = true;
                }
                else if (data.LoginRewardDatas[i].PropID == 36) {
                    NewMonthCardBoard.AddNewMonthCardBoard(2, BuyRewardCallBack);
                    isSPCard = true;
                }
            }

            if (!isSPCard) {
                AwardManager.GetInstance().ShowAward(rewardDatas, GameObject.Find("PlayerInfoUICanvas").transform, 0);
            }

            // parentPanel is assigned by the parent's Layout and must be set before a claim
            // succeeds.
            this.parentPanel.CheckReadTest();
        }
    }

    /// <summary>
    /// Adds each reward to PlayerInfo and shows the award popup; NewMonthCardBoard receives this as
    /// its callback.
    /// </summary>
    public void BuyRewardCallBack() {
        List<AwardData> rewardDatas = new List<AwardData>();
        for (int i = 0; i < data.LoginRewardDatas.Count; i++) {
            PlayerInfo.instance.AddInfoDataByPropID(data.LoginRewardDatas[i].PropID, data.LoginRewardDatas[i].PropNum);
            AwardData data1 = new AwardData(data.LoginRewardDatas[i].PropID, data.LoginRewardDatas[i].PropNum);
            rewardDatas.Add(data1);
        }

        AwardManager.GetInstance().ShowAward(rewardDatas, GameObject.Find("PlayerInfoUICanvas").transform, 0);
    }
}
