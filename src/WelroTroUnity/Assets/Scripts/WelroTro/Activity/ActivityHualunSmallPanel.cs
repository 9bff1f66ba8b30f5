/*
 * Shows the sign-in reward list for one activity. Init stores the activity, shows the loading
 * indicator and requests the sign list from the server, and the InitSignData callback hides the
 * indicator and rebuilds the grid. The grid is built from the Type_Hualun entry of the shared
 * ActivityDataList, not from the object passed to Init, with one SignItem per reward and a click
 * listener on each. Clicking an item in state 2 sends a claim request. On success that item moves
 * to state 3 and CheckReadTest reports a new prompt state through RedTagEventCallback.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

using WelroTro;
using WelroTro.HttpCommand;

/// <summary>
/// 活动3(签到)小面板
/// </summary>
public class ActivityHualunSmallPanel : MonoBehaviour {
    /// <summary>
    /// Receives 1 when CheckReadTest finds at least one reward in state 2, and 2 otherwise.
    /// </summary>
    public delegate void ActivityRedTagEvent(int state);

    private Image bg;
    private Button btn;
    private Text btnText;
    public Text SignNum;

    public ActivityHualunData data;
    public ActivityHualunSmallPanel.ActivityRedTagEvent RedTagEventCallback;

    private UIGridPanel gridPanel;
    private string _name;
    /// <summary>
    /// Remembers the item whose claim request is in flight, so ReceiveSuccess knows which entry to
    /// mark. A second claim sent before the reply replaces it.
    /// </summary>
    private SignItem item;

    /// <summary>
    /// Requires a child named "BGImage". The background stays hidden until Init turns it on.
    /// </summary>
    private void Awake() {
        this.bg = this.transform.FindChild("BGImage").GetComponent<Image>();
        this.btn = base.GetComponentInChildren<Button>();
        this.bg.gameObject.SetActive(false);
    }

    private void OnDestroy() {
        // Releases whatever name _name holds last; Init sets it to the prefab path.
        AssetResources.instance.RemoveUseAsseteName(_name);
    }

    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="data"></param>
    public void Init(ActivityHualunData data) {

        this.data = data;
        NetLoading.GetInstance().ShowLoading();
        this.bg.gameObject.SetActive(true);
        // Built as "activity/" plus the prefab file name, so OnDestroy has a name to release.
        _name = "activity/" + data.Activity_PrefabFilaName;
        this.gridPanel = base.GetComponentInChildren<UIGridPanel>();
        LinesGameHttpByPhp.GetInstance().GetActivitySignListByPhp(InitSignData, this.data.Activity_ID);
    }

    /// <summary>
    /// Counts the image bundle, polls once per frame until the request is done, then applies the
    /// sprite and requests the sign list the same way Init does.
    /// </summary>
    private IEnumerator LoadSpriteAndShow() {
        _name = "activity/" + data.Activity_ImageFileName;
        // 加入资源计数
        AssetResources.instance.AddAssetName(_name);
        AssetResources.instance.LoadAssetBundleByName(_name);
        while (!AssetResources.instance.IsRequestDone(_name)) {
            yield return 0;
        }
        if (this.bg != null) {
            this.bg.sprite = WelrotroSprite.LoadSprite(data.Activity_ImageFileName, "ActivityBg");
            this.bg.gameObject.SetActive(true);
        }
        this.gridPanel = base.GetComponentInChildren<UIGridPanel>();
        LinesGameHttpByPhp.GetInstance().GetActivitySignListByPhp(this.InitSignData, this.data.Activity_ID);
    }

    /// <summary>
    /// isSuccess is not checked, so the grid is rebuilt from the current list data even when the
    /// request failed.
    /// </summary>
    private void InitSignData(bool isSuccess) {
        NetLoading.GetInstance().EndLoading();
        ShowSignDataByVertical();
    }

    public void ShowSignDataByVertical() {
        ActivityData tempdata = null;

        // Stops at the first Type_Hualun entry. With no match, tempdata ends on the last entry of
        // the list, and it is null only when the list is empty.
        for (int i = 0; i < ActivityDataList.GetInstance().ActivityList.Count; i++) {
            tempdata = ActivityDataList.GetInstance().ActivityList[i];
            if (tempdata.Activity_Type == ActivityData.ActivityType.Type_Hualun) {
                break;
            }
        }

        if (tempdata != null) {
            ActivityHualunData tempdata1 = (ActivityHualunData)tempdata;
            // For example, signDayNum 3 and signDayMax 7 display "3/7".
            this.SignNum.text = tempdata1.signDayNum + "/" + tempdata1.signDayMax;

            SignData signData = null;

            Transform element = null;
            // Empties the grid before refilling, so repeated refreshes do not stack duplicate
            // items.
            this.gridPanel.CleanElement(false);

            for (int j = 0; j < tempdata1.SignRewardDatas.Count; j++) {
                signData = tempdata1.SignRewardDatas[j];

                element = this.gridPanel.AddElementWidth();

                // Declared inside the loop, so each click lambda captures its own SignItem and not
                // the last one added.
                SignItem item = element.GetComponent<SignItem>();
                item.InitItemData(signData);

                item.btn.onClick.AddListener(() => {
                    ReceiveFinish(item);
                });

            }
        }
    }

    public void ReceiveFinish(SignItem item) {
        // Only state 2 can be claimed; any other state returns before a request or loading
        // indicator.
        if (item.data.State != 2) return;
        this.item = item;
        LinesGameHttpByPhp.GetInstance().ReceiveActivitySignRewardByPhp(this.ReceiveSuccess, item.data.DayNum, data.Activity_ID);
        NetLoading.GetInstance().ShowLoading();
    }

    private void ReceiveSuccess(bool isSuccess) {
        NetLoading.GetInstance().EndLoading();
        if (isSuccess) {
            // Setting state 3 on the shared SignData makes CheckReadTest stop counting this
            // reward.
            this.item.data.State = 3;
            this.item.OnFinishState();
            CheckReadTest();
        }
    }

    /// <summary>
    /// 红点提示
    /// </summary>
    public void CheckReadTest() {

        // Starts at 2 (nothing to claim) and becomes 1 at the first reward found in state 2.
        int state = 2;
        ActivityData tempdata = null;

        for (int i = 0; i < ActivityDataList.GetInstance().ActivityList.Count; i++) {
            tempdata = ActivityDataList.GetInstance().ActivityList[i];
            if (tempdata.Activity_Type == ActivityData.ActivityType.Type_Hualun) {
                break;
            }
        }

        if (tempdata != null) {
            ActivityHualunData tempdata1 = (ActivityHualunData)tempdata;
            SignData signData = null;

            for (int j = 0; j < tempdata1.SignRewardDatas.Count; j++) {
                signData = tempdata1.SignRewardDatas[j];
                if (signData.State == 2) {
                    state = 1;
                    break;
                }
            }
        }

        if (RedTagEventCallback != null) {
            RedTagEventCallback(state);
        }
    }
}
