/*
 * Runs the fortune cat lottery for one panel. It wires the panel's buttons, asks the server for
 * the activity's basic info, and chooses a free, ticket or diamond draw when a draw button is
 * pressed. The shared `data` object is handed to the init request's response handler, and
 * `BasicInfoCallBack` reads it back to refresh the view. Call `Init` first, then `Run`. After a
 * free or ticket draw the basic info is fetched again. After a diamond draw it is not, so counts
 * and prices stay as they were until the next fetch.
 */
using System;
using System.Collections.Generic;
using WelroTro;
using WelroTro.Data.PlayerData;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

public class ActivityFortuneCatMediator {
    public ActivityFortuneCatSmallPanel view;
    public ActivityFortuneCatData data;
    /// <summary>
    /// Set when the view's countdown coroutine is started, and cleared in `Run` and `CountDownEnd`.
    /// It keeps a refetch during a running countdown from starting a second one.
    /// </summary>
    private bool isCountingDown;

    public Dictionary<Button, Action<GameObject>> btnEvents = new Dictionary<Button, Action<GameObject>>();

    public ActivityFortuneCatMediator(ActivityFortuneCatSmallPanel view) {
        this.view = view;
    }

    /// <summary>
    /// Each button's listeners are removed before one is added, so calling `Init` again never
    /// stacks handlers. The reward lists stay hidden until a basic info fetch succeeds.
    /// </summary>
    public void Init() {
        btnEvents.Clear();

        view.LotteryOnceButton.onClick.RemoveAllListeners();
        view.LotteryOnceButton.onClick.AddListener(OnOnceButtonClick);

        view.LotteryTenButton.onClick.RemoveAllListeners();
        view.LotteryTenButton.onClick.AddListener(OnTenButtonClick);

        view.HelpButton.onClick.RemoveAllListeners();
        view.HelpButton.onClick.AddListener(OnHelpBtnClick);

        view.HelpBG.onClick.RemoveAllListeners();
        view.HelpBG.onClick.AddListener(CloseHelpPopup);

        view.HelpTips.onClick.RemoveAllListeners();
        view.HelpTips.onClick.AddListener(CloseHelpPopup);

        view.LeftItemList.gameObject.SetActive(false);
        view.RightItemList.gameObject.SetActive(false);
    }

    public void Run() {
        view.AnimNormal();
        isCountingDown = false;
        SendGetBasicInfoComm();
    }

    /// <summary>
    /// Uses the first source available, in order: remaining free draws (`sysFreeNum -
    /// alreadyFreeNum`), tickets, then diamonds. For example, with `sysFreeNum` 3, `alreadyFreeNum`
    /// 3 and `playerFreePropNum` 2, nothing free is left, so one ticket draw is sent.
    /// </summary>
    public void OnOnceButtonClick() {
        NetLoading.GetInstance().ShowLoading();

        if (data.sysFreeNum - data.alreadyFreeNum > 0) {
            SendFreeLotteryComm(false);
        }
        else if (data.playerFreePropNum > 0) {
            SendTicketLotteryComm(false);
        }
        else {
            SendPayLotteryComm(false);
        }
    }

    /// <summary>
    /// A ten-draw needs at least 10 tickets; with 9 it falls through to the diamond draw. Free
    /// draws are never used for the ten-draw.
    /// </summary>
    public void OnTenButtonClick() {
        NetLoading.GetInstance().ShowLoading();

        if (data.playerFreePropNum >= 10) {
            SendTicketLotteryComm(true);
        }
        else {
            SendPayLotteryComm(true);
        }
    }
    /// <summary>
    /// The cat animation is hidden while the help popup is open and shown again by
    /// `CloseHelpPopup`.
    /// </summary>
    public void OnHelpBtnClick() {
        view.CatAni.gameObject.SetActive(false);
        view.HelpPopup.gameObject.SetActive(true);
    }

    public void CloseHelpPopup() {
        view.CatAni.gameObject.SetActive(true);
        view.HelpPopup.gameObject.SetActive(false);
    }

    /// <summary>
    /// The view's countdown coroutine calls this once per second. It decrements the shared
    /// `data.countdown` and redraws it as hh:mm:ss.
    /// </summary>
    public void CountDownOnce() {
        data.countdown -= 1;
        view.ChangeFreeTimeTxt(GetTime(data.countdown));
    }

    /// <summary>
    /// When the countdown ends, the free-draw state is fetched again from the server.
    /// </summary>
    public void CountDownEnd() {
        isCountingDown = false;
        SendGetBasicInfoComm();
    }

    #region  获取基础信息

    public void SendGetBasicInfoComm() {
        NetLoading.GetInstance().ShowLoading();

        RPQrderFortuneCatInit keyValue = new RPQrderFortuneCatInit();
        HttpManager.GetInstance().SendPost(keyValue, new RPOrderFortuneCatInit(data, new WelrotroGameLayerDelegate(BasicInfoCallBack)));
    }

    /// <summary>
    /// On failure the request is sent again at once, and this repeats until a call succeeds. On
    /// success all button prices, ticket counts and reward icons are redrawn from `data`.
    /// </summary>
    public void BasicInfoCallBack(bool isSuc, object[] objs) {
        NetLoading.GetInstance().EndLoading();

        if (isSuc) {
            view.ChangeRewardList(data.reward);
            view.LeftItemList.gameObject.SetActive(true);
            view.RightItemList.gameObject.SetActive(true);
            view.ChangeHelpItemList(data.reward);

            view.ChangeOnceButton(true, (data.sysFreeNum - data.alreadyFreeNum) > 0, data.singlePayDiamondsNum);
            // The ten button is never shown as free.
            view.ChangeTenButton(true, false, data.manyPayDiamondsNum);
            view.GrayOnceBtnTxt.text = data.singlePayDiamondsNum.ToString();
            view.GrayTenBtnTxt.text = data.manyPayDiamondsNum.ToString();
            view.ChangerFreeTicketTxt(data.playerFreePropNum.ToString());

            view.ChangeFreeTimeTxt(GetTime(data.countdown));
            // The countdown runs only when no free draws are left, time remains and no countdown
            // is active. When free draws remain, `TimeOver` shows the free label instead.
            if (data.sysFreeNum - data.alreadyFreeNum <= 0) {
                if (data.countdown > 0 && !isCountingDown) {
                    isCountingDown = true;
                    view.CountDown(data.countdown, CountDownOnce, CountDownEnd);
                }
            }
            else {
                view.TimeOver();
            }
        }
        else {
            SendGetBasicInfoComm();
        }
    }

    #endregion

    #region  免费召唤

    public void SendFreeLotteryComm(bool isTen) {
        NetLoading.GetInstance().ShowLoading();

        // The draw count sent is 10 or 1; the once button always passes false.
        RPQrderFortuneCatFree keyValue = new RPQrderFortuneCatFree(isTen ? 10 : 1);
        HttpManager.GetInstance().SendPost(keyValue, new RPOrderFortuneCatFree(new WelrotroGameLayerDelegate(FreeLotteryCallBack)));
    }

    /// <summary>
    /// `objs` is cast as an award array. Awards are queued on the view, then the basic info is
    /// fetched again so the free-draw count and countdown update.
    /// </summary>
    public void FreeLotteryCallBack(bool isSuc, object[] objs) {
        NetLoading.GetInstance().EndLoading();

        if (!isSuc) {
            return;
        }
        AwardData[] prizes = (AwardData[])objs;
        if (prizes.Length > 0) {
            view.AddAward(prizes);
        }

        SendGetBasicInfoComm();
    }

    #endregion

    #region  道具召唤

    public void SendTicketLotteryComm(bool isTen) {
        NetLoading.GetInstance().ShowLoading();

        RPQrderFortuneCatTicket keyValue = new RPQrderFortuneCatTicket(isTen ? 10 : 1);
        HttpManager.GetInstance().SendPost(keyValue, new RPOrderFortuneCatTicket(new WelrotroGameLayerDelegate(TicketLotteryCallBack)));
    }

    /// <summary>
    /// Same flow as the free draw: awards are queued and the basic info is fetched again so the
    /// ticket count updates.
    /// </summary>
    public void TicketLotteryCallBack(bool isSuc, object[] objs) {
        NetLoading.GetInstance().EndLoading();

        if (!isSuc) {
            return;
        }
        AwardData[] prizes = (AwardData[])objs;
        if (prizes.Length > 0) {
            view.AddAward(prizes);
        }

        SendGetBasicInfoComm();
    }

    #endregion

    #region  钻石召唤

    public void SendPayLotteryComm(bool isTen) {
        NetLoading.GetInstance().ShowLoading();

        RPQrderFortuneCatPay keyValue = new RPQrderFortuneCatPay(isTen ? 10 : 1);
        HttpManager.GetInstance().SendPost(keyValue, new RPOrderFortuneCatPay(new WelrotroGameLayerDelegate(PayLotteryCallBack)));
    }

    /// <summary>
    /// Unlike the free and ticket callbacks, this one does not fetch the basic info again.
    /// </summary>
    public void PayLotteryCallBack(bool isSuc, object[] objs) {
        NetLoading.GetInstance().EndLoading();

        if (!isSuc) {
            return;
        }
        AwardData[] prizes = (AwardData[])objs;
        if (prizes.Length > 0) {
            view.AddAward(prizes);
        }
    }

    #endregion

    /// <summary>
    /// Days are folded into the hour field. For example, 90061 seconds is 1 day, 1 h, 1 min and 1
    /// s, which gives "25:01:01".
    /// </summary>
    public static string GetTime(int fixedTime) {
        TimeSpan ts = new TimeSpan(0, 0, fixedTime);
        return string.Format("{0:00}:", (ts.Days * 24 + ts.Hours))
            + string.Format("{0:00}:", ts.Minutes)
            + string.Format("{0:00}", ts.Seconds);
    }
}
