/*
 * Drives the shake-the-money-tree activity panel. Init registers the asset name, sets the idle
 * animation, draws from the current counters and sends the init request. Each request (init, free
 * shake, paid shake) hands HttpManager a wrapper holding this panel's data object and a callback,
 * and the callbacks redraw through Refresh. A successful free or paid shake plays the shake
 * animation, credits gold and pops a GoldStand, then re-sends the init request, so the display is
 * rebuilt from a fresh init reply. A one-second coroutine counts down the free-shake cooldown and
 * calls Refresh when it ends.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using LitJson;
using System;
using Spine;
using WelroTro.Data.PlayerData;

public class ActivityShakeTreeSmallPanel : MonoBehaviour
{
    /// <summary>
    /// The object passed to Init. Every request wrapper receives this same instance, and every
    /// counter used by the panel is read from it.
    /// </summary>
    public ActivityShakeTreeData data;
    /// <summary>
    /// Asset key built in Init as "activity/" plus the prefab file name, and released again in
    /// OnDestroy.
    /// </summary>
    private string _name;
    public Image TenImg;
    public Image BitsImg;
    public Text FreeNumText;
    public Text FreeNumberText;
    public Text ResetTimeTxt;
    public Button PayButton;
    public Text PayBtnPriceTxt;
    public Button FreeButton;
    public Button GrayButton;
    public GameObject CountdownTxt;
    public Text CountdownNumTxt;
    public Button HelpButton;
    public SkeletonAnimation TreeAni;
    public SkeletonAnimation EffectAni;
    /// <summary>
    /// Handle of the running countdown. CountDown stops the previous coroutine before storing a new
    /// one, so only one tick loop runs at a time.
    /// </summary>
    public Coroutine TimeCoroutine;

    public GameObject HelpPanelPre;
    public GameObject AwardStandPre;

    /// <summary>
    /// Each state value maps onto which single child object is active. TextType.Null hides all
    /// three texts.
    /// </summary>
    public enum ButtonType : byte { Pay, Free, Gray };
    public enum TextType : byte { Null, Countdown, FreeNum, Tips };

    /// <summary>
    /// 显示活动帮助界面
    /// </summary>
    public void OpenHelpPanel()
    {
        GameObject helpPal = Instantiate(HelpPanelPre) as GameObject;
        // The canvas is looked up by name on every call, and the popup is parented there rather
        // than under this object.
        helpPal.transform.SetParent(GameObject.Find("PlayerInfoUICanvas").transform);
        helpPal.transform.localPosition = Vector3.zero;
        helpPal.transform.localScale = Vector3.one;
        helpPal.gameObject.SetActive(true);
    }

    //释放掉当前活动
    private void OnDestroy()
    {
        // Releases both the activity's own asset name and the shared reward-prefab name.
        StopCountDown();
        AssetResources.instance.RemoveUseAsseteName(_name);
        AssetResources.instance.RemoveUseAsseteName("activity/ShakeRewardPrefabs");
    }

    /// <summary>
    /// 活动初始化
    /// </summary>
    public void Init(ActivityShakeTreeData data)
    {
        this.data = data;
        _name = "activity/" + data.Activity_PrefabFilaName;
        AssetResources.instance.AddAssetName(_name);
        // Draws from whatever counters data already holds. The init request then redraws again
        // when its reply arrives.
        AnimNormal();
        Refresh();
        RefreshFreeNumberText();
        SendShakeTreeInitComm();
    }

    /// <summary>
    /// 刷新界面
    /// </summary>
    private void Refresh()
    {
        // Remaining is total minus free used minus paid used. When shakes are left and free shakes
        // are left, a running cooldown shows the countdown with the pay button; with no cooldown
        // it shows the free text and free button. With no free shakes left, only the pay button
        // shows. With nothing left, the tips text and gray button show. Example: total 10, free 3
        // with 3 used, paid 2 gives 5 left but 0 free, so the pay button shows with no text.
        if (((data.sysAllNum - data.alreadyFreeNum) - data.alreadyPayNum) > 0)
        {
            if ((data.sysFreeNum - data.alreadyFreeNum) > 0)
            {
                if (data.freeCountdown > 0)
                {
                    TextState(TextType.Countdown);
                    ButtonState(ButtonType.Pay);
                }
                else
                {
                    TextState(TextType.FreeNum);
                    ButtonState(ButtonType.Free);
                }
            }
            else
            {
                TextState(TextType.Null);
                ButtonState(ButtonType.Pay);
            }
        }
        else
        {
            TextState(TextType.Tips);
            ButtonState(ButtonType.Gray);
        }

        RefreshTotalNumber();
    }

    /// <summary>
    /// 刷新活动条数的显示
    /// </summary>
    private void RefreshTotalNumber()
    {
        // The remaining count is split into two digit sprites loaded by digit name. For example,
        // 17 gives bit 7 and ten 1, while 7 gives ten 0 and hides the tens image.
        int num = (data.sysAllNum - data.alreadyFreeNum) - data.alreadyPayNum;
        int bit = num % 10;
        int ten = num / 10;

        BitsImg.overrideSprite = Resources.Load<Sprite>("Texture/Sweepstake/Catsmall/" + bit);
        TenImg.overrideSprite = Resources.Load<Sprite>("Texture/Sweepstake/Catsmall/" + ten);
        TenImg.gameObject.SetActive(ten > 0);
    }

    /// <summary>
    /// 刷新可免费摇动数值显示
    /// </summary>
    private void RefreshFreeNumberText()
    {
        // Shown as free shakes remaining over free total. For example, 3 free with 1 used gives
        // "2/3".
        FreeNumberText.text = (data.sysFreeNum - data.alreadyFreeNum) + "/" + (data.sysFreeNum);
    }

    /// <summary>
    /// 刷新免费倒计时时间
    /// </summary>
    public void RefreshCountdownNumTxt()
    {
        // Decrements the stored cooldown itself, so data.freeCountdown tracks the seconds left.
        // The shown value is clamped at 0.
        data.freeCountdown -= 1;
        CountdownNumTxt.text = ActivityFortuneCatMediator.GetTime(data.freeCountdown < 0 ? 0 : data.freeCountdown);
    }

    /// <summary>
    /// 文本状态
    /// </summary>
    private void TextState(TextType type)
    {
        ResetTimeTxt.gameObject.SetActive(type == TextType.Tips);
        CountdownTxt.gameObject.SetActive(type == TextType.Countdown);
        FreeNumText.gameObject.SetActive(type == TextType.FreeNum);
    }

    /// <summary>
    /// 按钮状态
    /// </summary>
    private void ButtonState(ButtonType type)
    {
        FreeButton.gameObject.SetActive(type == ButtonType.Free);
        PayButton.gameObject.SetActive(type == ButtonType.Pay);
        GrayButton.gameObject.SetActive(type == ButtonType.Gray);
    }

    /// <summary>
    /// 开始倒计时
    /// </summary>
    /// <param name="num">倒计时数值</param>
    /// <param name="once">间隔执行的方法</param>
    /// <param name="end">结束后执行</param>
    public void CountDown(int num, Action once, Action end)
    {
        // Replaces any running countdown. once runs after each one-second wait, and end runs after
        // num ticks.
        StopCountDown();
        TimeCoroutine = StartCoroutine(WaitSameTime(num, once, end));
    }

    /// <summary>
    /// 停止倒计时
    /// </summary>
    public void StopCountDown()
    {
        if (TimeCoroutine != null)
        {
            StopCoroutine(TimeCoroutine);
        }
    }

    /// <summary>
    /// 倒计时结束
    /// </summary>
    public void TimeOver()
    {
        Refresh();
    }

    /// <summary>
    /// Waits one second before each tick. With num 3, once fires at 1 s, 2 s and 3 s, and end runs
    /// right after the third tick. With num 0 or less, end runs at once without waiting.
    /// </summary>
    public IEnumerator WaitSameTime(int num, Action once, Action end)
    {
        while (num > 0)
        {
            yield return new WaitForSeconds(1);
            num--;
            once();
        }
        end();
    }

    /// <summary>
    /// 发送摇钱初始化协议
    /// </summary>
    public void SendShakeTreeInitComm()
    {
        NetLoading.GetInstance().ShowLoading();

        RPQrderShakeTreeInit order = new RPQrderShakeTreeInit();
        // The request wrapper receives the data object and ShakeTreeInitCallBack. The order object
        // gets no fields set here.
        HttpManager.GetInstance().SendPost(order, new RPOrderShakeTreeInit(data, new WelroTro.WelrotroGameLayerDelegate(ShakeTreeInitCallBack)));
    }

    /// <summary>
    /// 摇钱树初始化协议回调
    /// </summary>
    /// <param name="isSuc"></param>
    /// <param name="objs"></param>
    public void ShakeTreeInitCallBack(bool isSuc, object[] objs)
    {
        NetLoading.GetInstance().EndLoading();

        // Redraws whether or not isSuc is true, unlike the two shake callbacks.
        PayBtnPriceTxt.text = data.payDiamondsNum.ToString();
        Refresh();
        RefreshFreeNumberText();

        // These are the same conditions as the countdown branch in Refresh: shakes left, free
        // shakes left, and a cooldown above zero. The first RefreshCountdownNumTxt call shows the
        // time at once and already subtracts a second, so CountDown gets the reduced value. For
        // example, a cooldown of 60 shows 59 immediately, 59 ticks bring it to 0, and then
        // TimeOver's Refresh shows the free button.
        if (((data.sysAllNum - data.alreadyPayNum) - data.alreadyFreeNum) > 0)
            if ((data.sysFreeNum - data.alreadyFreeNum) > 0)
                if (data.freeCountdown > 0)
                {
                    RefreshCountdownNumTxt();
                    CountDown(data.freeCountdown, RefreshCountdownNumTxt, TimeOver);
                }
    }

    /// <summary>
    /// 发送摇钱树免费协议
    /// </summary>
    public void SendShakeTreeFreeComm()
    {
        NetLoading.GetInstance().ShowLoading();

        RPQrderShakeTreeFree order = new RPQrderShakeTreeFree();
        HttpManager.GetInstance().SendPost(order, new RPOrderShakeTreeFree(data, new WelroTro.WelrotroGameLayerDelegate(ShakeTreeFreeCallBack)));
    }

    /// <summary>
    /// 摇钱树免费回调
    /// </summary>
    public void ShakeTreeFreeCallBack(bool isSuc, object[] objs)
    {
        NetLoading.GetInstance().EndLoading();
        // On failure nothing changes, and the init request is not re-sent.
        if (!isSuc) return;
        AnimShake();
        // objs[0] is taken as the multiplier and objs[1] as the gold gained. Gold is added locally
        // before the init request re-reads the server state.
        if (objs != null && objs.Length >= 2)
        {
            PlayerInfo.instance.playerData.playerGolds += (int)objs[1];
            ShowGoldStand((int)objs[0], (int)objs[1]);
        }
        SendShakeTreeInitComm();//发送摇钱树初始化
    }

    /// <summary>
    /// 发送摇钱树付费协议
    /// </summary>
    public void SendShakeTreePayComm()
    {
        NetLoading.GetInstance().ShowLoading();

        RPQrderShakeTreePay order = new RPQrderShakeTreePay();
        HttpManager.GetInstance().SendPost(order, new RPOrderShakeTreePay(data, new WelroTro.WelrotroGameLayerDelegate(ShakeTreePayCallBack)));
    }

    /// <summary>
    /// 摇钱树付费回调
    /// </summary>
    public void ShakeTreePayCallBack(bool isSuc, object[] objs)
    {
        NetLoading.GetInstance().EndLoading();
        if (!isSuc) return;
        AnimShake();
        // The price deducted is data.payDiamondsNum as it stands when this reply arrives.
        PlayerInfo.instance.playerData.playerDiamonds -= data.payDiamondsNum;

        if (objs != null && objs.Length >= 2)
        {
            PlayerInfo.instance.playerData.playerGolds += (int)objs[1];
            ShowGoldStand((int)objs[0], (int)objs[1]);
        }
        SendShakeTreeInitComm();//发送摇钱树初始化
    }

    /// <summary>
    /// 显示金币奖励数量
    /// </summary>
    /// <param name="multiple">倍数</param>
    /// <param name="num">数量</param>
    private void ShowGoldStand(int multiple, int num)
    {
        GameObject obj = Instantiate(AwardStandPre) as GameObject;
        obj.transform.SetParent(GameObject.Find("PlayerInfoUICanvas").transform);
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localScale = Vector3.one;
        RectTransform rect = obj.GetComponent<RectTransform>();
        // Zero left and right offsets put the popup's horizontal edges on its anchors. The
        // vertical offsets are kept.
        rect.offsetMax = new Vector2(0, rect.offsetMax.y);
        rect.offsetMin = new Vector2(0, rect.offsetMin.y);
        GoldStand gs = obj.GetComponent<GoldStand>();
        // GoldStand receives num / multiple as its first value, using integer division. For
        // example, 300 gold at multiple 3 shows 100 and +300.
        gs.SetData(num / multiple, num);
    }

    /// <summary>
    /// 动画变成静止状态
    /// </summary>
    void AnimNormal()
    {
        EffectAni.loop = true;
        TreeAni.loop = true;
        EffectAni.AnimationName = "shu_stop_add";
        TreeAni.AnimationName = "shu_stop";
        // Removes the completion handler so the looping idle animation does not call it. Removing
        // a handler that was never added does nothing.
        TreeAni.state.Complete -= new Spine.AnimationState.CompleteDelegate(CompleteCallBack);
    }

    /// <summary>
    /// 动画变成摇动状态
    /// </summary>
    void AnimShake()
    {
        EffectAni.loop = false;
        TreeAni.loop = false;
        EffectAni.AnimationName = "shu_Click_add";
        TreeAni.AnimationName = "shu_Click";
        // The non-looping shake returns to idle when its track completes. AnimNormal then removes
        // this subscription.
        TreeAni.state.Complete += new Spine.AnimationState.CompleteDelegate(CompleteCallBack);
    }

    public void CompleteCallBack(Spine.AnimationState state, int trackIndex, int loopCount)
    {
        AnimNormal();
    }
}
