/*
 * Drives the timed-challenge level overlay. It toggles the top, right and bottom groups, shows the
 * remaining reset-ticket count, opens the help window and handles the reset and back buttons.
 * Help, reset and the camera share the view's isLocked flag, and while it is set the reset button
 * only shows a prompt. The countdown text is fed by TimedChallengeView.CountDown, which calls
 * TimeUpdate once per second and TimeOver at the end. TimeOver asks the server for the config
 * again and GetConfigCallBack starts the next countdown, so the two form a loop for as long as
 * requests succeed.
 */
using UnityEngine;
using UnityEngine.UI;
using WelroTro.Data; 
using WelroTro.Data.PlayerData;
using WelroTro.HttpCommand;

public class TimedChallengeLevelUI : MonoBehaviour {

	/// <summary>
    /// 限时挑战上面的UI
	/// </summary>
	public GameObject UpGroup;
	/// <summary>
    /// 限时挑战右侧的UI
	/// </summary>
	public GameObject RightGroup;
	/// <summary>
    /// 限时挑战下面的UI
	/// </summary>
	public GameObject DownGroup;
	/// <summary>
    /// 关卡重置按钮文字
	/// </summary>
	public Text ResetBtnTxt;
	/// <summary>
    /// 倒计时文字
	/// </summary>
	public Text CountDownTxt;
    /// <summary>
    /// 帮助窗口
    /// </summary>
    public GameObject HelpPopup;
	/// <summary>
    /// 倒计时协程
	/// </summary>
	public Coroutine CountDownCor;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
    /// 显示上面UI
	/// </summary>
	public void ShowUpUI(bool isIn){
		UpGroup.gameObject.SetActive (isIn);
	}

	/// <summary>
    /// 显示右侧UI
	/// </summary>
	public void ShowRightUI(bool isIn){
		RightGroup.gameObject.SetActive (isIn);
        // The count is refreshed on hide as well as on show, so the label is current whenever the
        // group next appears.
        RefreshResetNum();
	}
	
	/// <summary>
    /// 显示下面UI
	/// </summary>
	public void ShowDownUI(bool isIn){
		DownGroup.gameObject.SetActive (isIn);
	}
	
	/// <summary>
    /// 显示所有UI
	/// </summary>
	public void ShowAllUI(bool isIn){
		ShowUpUI (isIn);
		ShowRightUI (isIn);
        ShowDownUI(isIn);
	}

    /// <summary>
    /// 更新重置数量
    /// </summary>
    public void RefreshResetNum() {
        // Shows the locally held purchase count of the PROP_Scout item, which is what each reset
        // spends; with 2 of them the text reads "X2".
        ResetBtnTxt.text = "X" + PropCkDataList.GetInstance().GetBuyNumber(Prop.ProID.PROP_Scout).ToString();
    }

    /// <summary>
    /// 帮助按钮
    /// </summary>
    public void OnHelpBtnClick()
    {
        // Locking the view blocks the reset button and makes the camera's nowLevel setter ignore
        // writes while the help window is open.
        TimedChallengeController.instance().view.isLocked = true;
        HelpPopup.SetActive(true);
    }

    /// <summary>
    /// 关闭帮助窗口
    /// </summary>
    public void OnCloseHelpBtnClick()
    {
        HelpPopup.SetActive(false);
        TimedChallengeController.instance().view.isLocked = false;
    }

    /// <summary>
    /// 返回按钮
    /// </summary>
	public void OnBackBtnClick(){
        TimedChallengeController.instance().Dispose();
	}
    
	/// <summary>
    /// 重置按钮
	/// </summary>
	public void OnRefreshBtnClick(){
        // Checks run in this order: the animation lock, then a max level of 1 (nothing challenged
        // yet), then the ticket count. A request is sent only when all of them pass.
        if (TimedChallengeController.instance().view.isLocked)
        {
            SystemPopUpBox.GetInstance().ShowPromptInfoBg("动画播放中，不可重置", "PlayerInfoUICanvas");
            return;
        }

        if (LevelRecordDataList.GetInstance().GetTimePassMaxLevel() == 1) {
			SystemPopUpBox.GetInstance ().ShowPromptInfoBg ("尚未挑战关卡，不能刷新", "PlayerInfoUICanvas");
			return;
		}
		
		if (PropCkDataList.GetInstance().GetBuyNumber(Prop.ProID.PROP_Scout) > 0) {
			SendResetComm();
		} else {
			SystemPopUpBox.GetInstance ().ShowPromptInfoBg ("刷新券不足", "PlayerInfoUICanvas");
		}
	}

    /// <summary>
    /// 发送重置
    /// </summary>
    public void SendResetComm() {
        RPQrderTimedChallengeReset rpCommand = new RPQrderTimedChallengeReset();
        HttpManager.GetInstance().SendPost(rpCommand, new RPOrderTimedChallengeReset(ResetCallBack));
    }

    /// <summary>
    /// 重置回调
    /// </summary>
    /// <param name="isSuc"></param>
    /// <param name="objs"></param>
    public void ResetCallBack(bool isSuc, object[] objs)
    {
        if (isSuc)
        {
            // The challenge screen may have been closed while the request was in flight; in that
            // case nothing local is changed.
            if (TimedChallengeController.instance().view == null)
            {
                return;
            }
            // The local ticket count is lowered by one but never below zero, and the label is then
            // redrawn from it.
            if (PropCkDataList.GetInstance().GetPropCkdata(Prop.ProID.PROP_Scout).BuyNumber > 0)
            {
                PropCkDataList.GetInstance().GetPropCkdata(Prop.ProID.PROP_Scout).BuyNumber--;
            }
            RefreshResetNum();
            LevelRecordDataList.GetInstance().ClearTimeLevelPassData();
            TimedChallengeController.instance().ResetLevel(true);
            SystemPopUpBox.GetInstance().ShowPromptInfoBg("限时挑战关卡已重置", "PlayerInfoUICanvas");
        }
    }
    /// <summary>
    /// 限时挑战倒计时
    /// </summary>
    public void TimeUpdate()
    {
        // Lowers the shared countdown in step with the coroutine's own counter, so data.countdown
        // keeps matching the seconds left shown on screen.
        TimedChallengeController.instance().data.countdown--;
        CountDownTxt.text = GlobleTime.GetyTimeStringTypeOne(TimedChallengeController.instance().data.countdown) + "后重置";
    }

    /// <summary>
    /// Used for the 5-second sync countdown that starts when the config gave no positive time left.
    /// It still lowers data.countdown, which goes further below zero.
    /// </summary>
    public void TimeErrorUpdate()
    {
        TimedChallengeController.instance().data.countdown--;
        CountDownTxt.text = "同步中，请稍后";
    }

    public void TimeOver()
    {
        RPQrderTimedChallengeGetConfig rpCommand = new RPQrderTimedChallengeGetConfig();
        HttpManager.GetInstance().SendPost(rpCommand, new RPOrderTimedChallengeGetConfig(GetConfigCallBack), false);

    }

    /// <summary>
    /// Does the same as the view's config callback but without the camera and UI changes. It
    /// restarts the countdown, then resets the level if the server flagged a reset and no animation
    /// holds the lock. On failure no countdown is restarted, so the text stays at its last value.
    /// </summary>
    public void GetConfigCallBack(bool isSuc, object[] objs)
    {
        if (isSuc)
        {
            Debuger.Log(TimedChallengeController.instance().data.countdown);
            if (TimedChallengeController.instance().view == null)
            {
                return;
            }
            // A positive remaining time restarts the normal countdown; otherwise a 5-second sync
            // countdown runs and its TimeOver asks again.
            if (TimedChallengeController.instance().data.countdown > 0)
            {
                TimedChallengeController.instance().view.CountDown(TimedChallengeController.instance().data.countdown, TimeUpdate, TimeOver);
            }
            else if (TimedChallengeController.instance().data.countdown <= 0)
            {
                TimedChallengeController.instance().view.CountDown(5, TimeErrorUpdate, TimeOver);
            }
            if (TimedChallengeController.instance().data.isReset && !TimedChallengeController.instance().view.isLocked)
            {
                PlayerInfo.instance.Synchronous(TimedChallengeController.instance().ResetLevel);
            }
        }
    }
}
