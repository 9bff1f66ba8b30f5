/*
 * Shows one monthly card, either in an unpurchased state with a Buy button or in an active state
 * with a Renew button and the remaining days. Awake hides both buttons, InitData shows exactly one
 * and fills the reward texts from the card config, and the success methods switch the display
 * after MonthlyDetailPanel has updated the data.
 */
using UnityEngine;
using UnityEngine.UI;

public class MonthlyElement : MonoBehaviour
{
    public Button RenewButton;
    public Text RemainTime;
    public Text RenewPriceValue;

    public Button BuyButton;
    public Text PriceValue;
    public Text WelfareBuyValue;
    public Text WelfareEveryDayValue;
    public Text DurationDayValue;

    public GameObject WelfareEveryDayGOLeft;
    public Text WelfareEveryDayValueLeft;

    /// <summary>
    /// Set only when InitData receives a card with days left, or by MonthlyDetailPanel after a
    /// purchase; the buy path leaves it unchanged.
    /// </summary>
    public MyMonthlyData data;
    public MonthlyData config;

    private void Awake()
    {
        RenewButton.gameObject.SetActive(false);
        BuyButton.gameObject.SetActive(false);
    }

    //初始化信息
    public void InitData(int monthlyID, MyMonthlyData data)
    {
        // A null card and a card with RemainTime 0 or less are both shown as unpurchased.
        if (data == null ||data.RemainTime <= 0)
        {
            config = VipDataList.GetInstance().GetMonthlyConfigByID(monthlyID);
            BuyButton.gameObject.SetActive(true);
            // The buy price is formatted with two decimals, for example 30 becomes "￥30.00", while
            // the renew price below is printed as is, for example "￥30".
            PriceValue.text = "￥"+string.Format("{0:F2}",config.Item_Price);
        }
        else
        {
            this.data = data;
            config = data.dataConfig;
            RenewButton.gameObject.SetActive(true);
            RemainTime.text = data.RemainTime.ToString();
            RenewPriceValue.text = "￥"+config.Item_Price;
        }
        WelfareBuyValue.text = "X"+config.Item_WelfareBuy;
        WelfareEveryDayValue.text = "X"+config.Item_WelfareEveryDay;
        WelfareEveryDayValueLeft.text = "X" + config.Item_WelfareEveryDay;
        DurationDayValue.text = config.Item_DurationDay+"天";
        // Always hidden here; MonthlyDetailPanel.Start re-shows it after this call when a reward
        // is pending.
        WelfareEveryDayGOLeft.SetActive(false);
    }

    /// <summary>
    /// 购买成功
    /// </summary>
    public void BuySuccess()
    {
        BuyButton.gameObject.SetActive(false);
        RenewButton.gameObject.SetActive(true);
        // Shows the full configured duration, since a fresh purchase starts with that many days.
        RemainTime.text = config.Item_DurationDay.ToString();
        RenewPriceValue.text = "￥" + config.Item_Price;
        WelfareEveryDayGOLeft.SetActive(true);
    }

    /// <summary>
    /// 续费成功
    /// </summary>
    public void RenewSuccess()
    {
        // Expects the panel to have added the extra days to data.RemainTime before this is called.
        RemainTime.text = data.RemainTime.ToString();
        RenewPriceValue.text = "￥" + config.Item_Price;
    }

    /// <summary>
    /// 领取月卡每日奖励成功
    /// </summary>
    public void ReceiveRewardSuccess()
    {
        WelfareEveryDayGOLeft.SetActive(false);
    }
}
