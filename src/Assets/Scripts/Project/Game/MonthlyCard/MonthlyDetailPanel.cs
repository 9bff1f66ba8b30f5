/*
 * Runs the monthly-card detail panel: buying, renewing and claiming the daily reward for the two
 * cards, IDs 1001 and 1002. Start fills each child MonthlyElement from VipDataList and sets the
 * shared receive button from card time and the isReceive flag. A buy or renew click stores the
 * element in tmpElement, sends a purchase through ShopDataList and subscribes a success handler.
 * That handler updates the card data and the element, grants prop 12, unsubscribes itself and
 * opens a board whose callback shows the award. Claiming goes to the server and, on success, greys
 * the button and clears every element's pending-reward marker.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using WelroTro.Data.PlayerData;
using WelroTro.Data.Shop;
using WelroTro.HttpCommand;

public class MonthlyDetailPanel : MonoBehaviour {
    /// <summary>
    /// Signature for the callback that Close invokes so the caller can refresh its own monthly-card
    /// display.
    /// </summary>
    public delegate void UpdateEvent();

    private MonthlyElement[] monthlyElements;

    public UpdateEvent UpdateMonthlyUICallBack;

    /// <summary>
    /// When true, Close destroys the panel's parent object; otherwise it only deactivates this
    /// panel.
    /// </summary>
    public bool isImmediatelyClose = false;

    public Button ReciveBtn;
    public Text ReciveText;
    public Text ReciveTextDark;
    public Material GrayMaterial;
    public Sprite NormalImage;
    public Sprite GrayImage;

    /// <summary>
    /// Element of the purchase in progress, set by BuyCallBack or RenewCallBack and read later by
    /// the success handlers and BuyRewardCallBack.
    /// </summary>
    private MonthlyElement tmpElement;

    private void Awake()
    {
        // Collected in Awake so the array exists before Start and ReceiveSuccess use it.
        monthlyElements = GetComponentsInChildren<MonthlyElement>();
    }

    // Use this for initialization
    void Start () {
        MonthlyElement element = null;
        MyMonthlyData data = null;

        for (int i = 0; i < monthlyElements.Length; i++)
        {
            element = monthlyElements[i];
            // Elements are matched by GameObject name, so renaming them in the scene stops them
            // from being filled.
            if (element.name == "NormalMonthlyElement")
            {
                data = VipDataList.GetInstance().GetMyMonthlyDataByID(1001);
                element.InitData(1001, data);
                // InitData hides WelfareEveryDayGOLeft at its end, so this re-show must come after
                // it. A flag value of 1 marks a reward still waiting for that card.
                if (VipDataList.GetInstance().NormalMonlythReceiveReward == 1)
                {
                    element.WelfareEveryDayGOLeft.SetActive(true);
                }
            }
            if (element.name == "SeniorMonthlyElement")
            {
                data = VipDataList.GetInstance().GetMyMonthlyDataByID(1002);
                element.InitData(1002, data);
                if (VipDataList.GetInstance().SeniorMonlythReceiveReward == 1)
                {
                    element.WelfareEveryDayGOLeft.SetActive(true);
                }
            }
        }
        // The button is hidden only when both cards are missing or out of days. For example, if
        // card 1001 is null and card 1002 has RemainTime 5, control falls through to
        // OpenReceiveBtn, and isReceive then picks the greyed or active look.
        if (VipDataList.GetInstance().GetMyMonthlyDataByID(1001) == null || VipDataList.GetInstance().GetMyMonthlyDataByID(1001).RemainTime <=0)
        {
            if (VipDataList.GetInstance().GetMyMonthlyDataByID(1002) == null || VipDataList.GetInstance().GetMyMonthlyDataByID(1002).RemainTime <= 0)
            {
                CloseReceiveBtn();
                return;
            }
        }
        OpenReceiveBtn();
        if (VipDataList.GetInstance().isReceive)
        {
            ReceiveBtnDisable();
        }
        else
        {
            ReceiveBtnEnable();
        }
    }

    /// <summary>
    /// 点击购买
    /// </summary>
    public void BuyCallBack(MonthlyElement element)
    {
        if (element.config.Item_ID == 1001)
        {
            TalkingDataGA.OnEvent("超值月卡-点击普通月卡立即购买", null);
        }
        else if (element.config.Item_ID == 1002)
        {
            TalkingDataGA.OnEvent("超值月卡-点击高级月卡立即购买", null);
        }

        // Stored for the success handler, which receives only the ShopData and must know which
        // element to update.
        tmpElement = element;

        //构造商品数据
        ShopData shopData = new ShopData();
        shopData.Item_Id = tmpElement.config.Item_ID;
        shopData.Item_Description = "购买月卡";
        shopData.Item_SpendData = new SpendData();
        shopData.Item_SpendData.Types = SpendType.Type_Money;
        shopData.Item_SpendData.Value = element.config.Item_Price;
        shopData.Item_Name = element.config.Item_Name;
        shopData.Item_AppleID = element.config.Item_AppleID;
        // Both price fields take the configured price, and the quantity is 1.
        ShopDataList.GetInstance().BuyCallBack(shopData, 1, element.config.Item_Price,false);
        ShopDataList.GetInstance().ClearBuyDelegate();
        // The handler is attached after ClearBuyDelegate, so that call cannot drop it. BuySuccess
        // removes it again once it runs.
        ShopDataList.GetInstance().successEventCallBack += BuySuccess;

        if (element.config.Item_ID == 1001)
        {
            TalkDataManager.getInstance().EventWithLevelAndRole("ClickMonthNormalBuy", 0);
        }
        else if (element.config.Item_ID == 1002)
        {
            TalkDataManager.getInstance().EventWithLevelAndRole("ClickMonthSeniorBuy", 0);
        }
    }

    /// <summary>
    /// 购买成功
    /// </summary>
    public void BuySuccess(ShopData shopData)
    {
        NetLoading.GetInstance().EndLoading();
        // Creates a new card entry for this ID with the configured duration and hands it to the
        // element, because the element's data stays unset on the buy path of InitData.
        MyMonthlyData data = VipDataList.GetInstance().AddMyMonthlyDataByID(tmpElement.config.Item_ID, tmpElement.config.Item_DurationDay);
        tmpElement.data = data;
        tmpElement.BuySuccess();
        // Grants the configured purchase bonus as prop 12. BuyRewardCallBack later shows that same
        // amount to the player.
        PlayerInfo.instance.AddInfoDataByPropID(12, data.dataConfig.Item_WelfareBuy);
        OpenReceiveBtn();
        // Unsubscribing here stops a later purchase from also being handled as a monthly-card buy.
        ShopDataList.GetInstance().successEventCallBack -= BuySuccess;

        // The board receives 1 for card 1001 and 2 for card 1002, and BuyRewardCallBack is passed
        // as its callback.
        if (tmpElement.config.Item_ID == 1001)
        {
            NewMonthCardBoard.AddNewMonthCardBoard(1, BuyRewardCallBack);
        }
        else if (tmpElement.config.Item_ID == 1002)
        {
            NewMonthCardBoard.AddNewMonthCardBoard(2, BuyRewardCallBack);
        }
    }

    /// <summary>
    /// 点击续费
    /// </summary>
    public void RenewCallBack(MonthlyElement element)
    {
        tmpElement = element;
        //构造商品数据
        ShopData shopData = new ShopData();
        shopData.Item_Id = tmpElement.config.Item_ID;
        shopData.Item_Description = "续费月卡";
        shopData.Item_SpendData = new SpendData();
        shopData.Item_SpendData.Types = SpendType.Type_Money;
        shopData.Item_SpendData.Value = element.config.Item_Price;
        shopData.Item_Name = element.config.Item_Name;
        shopData.Item_AppleID = element.config.Item_AppleID;
        ShopDataList.GetInstance().BuyCallBack(shopData, 1, element.config.Item_Price,false);
        ShopDataList.GetInstance().ClearBuyDelegate();
        // Same flow as BuyCallBack, but it subscribes RenewSuccess, and no analytics events are
        // sent.
        ShopDataList.GetInstance().successEventCallBack += RenewSuccess;
    }

    /// <summary>
    /// 续费成功
    /// </summary>
    public void RenewSuccess(ShopData shopData)
    {
        NetLoading.GetInstance().EndLoading();
        // Renewal extends the existing entry in place. For example, 3 days left plus a 30-day
        // duration gives 33, and tmpElement.RenewSuccess then reads that updated value.
        MyMonthlyData data = VipDataList.GetInstance().GetMyMonthlyDataByID(tmpElement.config.Item_ID);
        data.RemainTime += data.dataConfig.Item_DurationDay;
        tmpElement.RenewSuccess();
        PlayerInfo.instance.AddInfoDataByPropID(12, data.dataConfig.Item_WelfareBuy);
        ShopDataList.GetInstance().successEventCallBack -= RenewSuccess;

        if (tmpElement.config.Item_ID == 1001)
        {
            NewMonthCardBoard.AddNewMonthCardBoard(1, BuyRewardCallBack);
        }
        else if (tmpElement.config.Item_ID == 1002)
        {
            NewMonthCardBoard.AddNewMonthCardBoard(2, BuyRewardCallBack);
        }
    }


    //领取奖励
    public void BuyRewardCallBack()
    {
        List<AwardData> data = new List<AwardData>();
        // Reads the bonus through tmpElement.data, which BuySuccess assigns and InitData assigns
        // for cards that already have time left.
        AwardData rank = new AwardData(12, tmpElement.data.dataConfig.Item_WelfareBuy);
        data.Add(rank);
        // Needs an object named "CanvasChoose" in the scene; GameObject.Find returns null when
        // none exists.
        AwardManager.GetInstance().ShowAward(data, GameObject.Find("CanvasChoose").transform, 2);
    }


    /// <summary>
    /// 点击领取
    /// </summary>
	public void ReceiveCallBack()
    {
        MyMonthlyData data1 = VipDataList.GetInstance().GetMyMonthlyDataByID(1001);
        MyMonthlyData data2 = VipDataList.GetInstance().GetMyMonthlyDataByID(1002);

        // The result comes back asynchronously in ReceiveSuccess, which ends the loading overlay
        // shown on the next line.
        LinesGameHttpByPhp.GetInstance().ReceiveCardRewardByPHP(ReceiveSuccess);
        NetLoading.GetInstance().ShowLoading();
    }

    //领取函数
    private void ReceiveSuccess(bool isSuccess)
    {
        // The analytics event is sent whether or not the claim succeeded.
        TalkingDataGA.OnEvent("超值月卡-点击领取钻石", null);
        NetLoading.GetInstance().EndLoading();
        if (isSuccess)
        {
            ReceiveBtnDisable();
            for (int i = 0; i < monthlyElements.Length; i++)
            {
                monthlyElements[i].ReceiveRewardSuccess();
            }
            // Recording the claim here makes Start show the greyed "今日已领" state the next time the
            // panel opens.
            VipDataList.GetInstance().isReceive = true;
        }
    }

    //领取按钮不可用状态
    private void ReceiveBtnDisable()
    {
        ReciveBtn.gameObject.SetActive(true);
        // Turning off the Button component and the press animation, and not deactivating the
        // object, keeps the greyed button visible.
        ReciveBtn.GetComponent<Button>().enabled = false;
        ReciveBtn.image.sprite = GrayImage;
        ReciveBtn.GetComponent<UIButtonAnimation>().animationEnable = false;
        ReciveTextDark.gameObject.SetActive(true);
        ReciveTextDark.text = "今日已领";
        ReciveText.gameObject.SetActive(false);
    }

    //领取按钮可用状态
    private void ReceiveBtnEnable()
    {
        ReciveBtn.gameObject.SetActive(true);
        ReciveBtn.GetComponent<Button>().enabled = true;
        // Clears any material left on the image, such as GrayMaterial, so the normal sprite
        // renders in its own colors.
        ReciveBtn.GetComponent<Button>().image.material = null;
        ReciveBtn.GetComponent<UIButtonAnimation>().animationEnable = true;
        ReciveBtn.image.sprite = NormalImage;
        ReciveTextDark.gameObject.SetActive(false);
        ReciveText.gameObject.SetActive(true);
        ReciveText.text = "领取奖励";
        ReciveText.color = new Color(1f, 1f, 1f, 1f);
        ReciveText.GetComponent<Outline>().effectColor = new Color(137f / 255f, 31f / 255f, 0f, 1f);
        ReciveText.GetComponent<Shadow>().effectColor = new Color(137f / 255f, 31f / 255f, 0f, 1f);
    }

    //打开领取按钮
    private void OpenReceiveBtn()
    {
        ReciveBtn.gameObject.SetActive(true);
        ReciveBtn.GetComponent<Button>().enabled = true;
        ReciveBtn.GetComponent<Button>().image.material = null;
        ReciveBtn.GetComponent<UIButtonAnimation>().animationEnable = true;
        ReciveBtn.image.sprite = NormalImage;
        ReciveTextDark.gameObject.SetActive(false);
        ReciveText.gameObject.SetActive(true);
        ReciveText.text = "领取奖励";
        ReciveText.color = new Color(1f, 1f, 1f, 1f);
        ReciveText.GetComponent<Outline>().effectColor = new Color(137f / 255f, 31f / 255f, 0f, 1f);
        ReciveText.GetComponent<Shadow>().effectColor = new Color(137f / 255f, 31f / 255f, 0f, 1f);
    }

    //关闭领取按钮
    private void CloseReceiveBtn()
    {
        // Resets the button to its enabled look while hiding it, so a later OpenReceiveBtn or
        // ReceiveBtnEnable starts from a consistent state.
        ReciveBtn.gameObject.SetActive(false);
        ReciveBtn.GetComponent<Button>().enabled = true;
        ReciveBtn.GetComponent<Button>().image.material = null;
        ReciveBtn.GetComponent<UIButtonAnimation>().animationEnable = true;
        ReciveBtn.image.sprite = NormalImage;
        ReciveTextDark.gameObject.SetActive(false);
        ReciveText.gameObject.SetActive(true);
        ReciveText.text = "领取奖励";
        ReciveText.color = new Color(1f, 1f, 1f, 1f);
        ReciveText.GetComponent<Outline>().effectColor = new Color(137f / 255f, 31f / 255f, 0f, 1f);
        ReciveText.GetComponent<Shadow>().effectColor = new Color(137f / 255f, 31f / 255f, 0f, 1f);
    }

    /// <summary>
    /// 点击关闭
    /// </summary>
    public void Close()
    {
        if (UpdateMonthlyUICallBack != null)
        {
            // The callback runs before the panel is destroyed or hidden, so the caller can refresh
            // while this object still exists.
            UpdateMonthlyUICallBack();
        }
        if (isImmediatelyClose)
        {
            Destroy(transform.parent.gameObject);
        }
        else
        {
            this.gameObject.SetActive(false);
        }
        TalkDataManager.getInstance().EventWithLevelAndRole("ClickMonthDetailClose", 0);
    }

    private void OnDisable()
    {
        // Runs whenever the panel is hidden or destroyed, so pending purchase handlers from this
        // panel do not outlive it.
        ShopDataList.GetInstance().ClearBuyDelegate();
    }
}
