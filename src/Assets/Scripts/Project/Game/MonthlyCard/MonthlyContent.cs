/*
 * Shows how many days remain on each monthly card, or a description when neither card has time
 * left. Start hides all four remaining-time texts and shows the description, then UpdateEvent
 * walks the player's card list and turns on the pair of texts for each card with positive days.
 * Cards with ID 1001 drive the normal-card texts and cards with ID 1002 drive the senior ones.
 */
using UnityEngine;
using UnityEngine.UI;

public class MonthlyContent : MonoBehaviour {

    /// <summary>
    /// 普通月卡Text
    /// </summary>
    public Text MonthlyRemain;
    /// <summary>
    /// 普通月卡剩余时间
    /// </summary>
    public Text MonthlyRemainValue;
    /// <summary>
    /// 高级月卡Text
    /// </summary>
    public Text SeniorMonthlyRemain;
    /// <summary>
    /// 高级月卡剩余时间
    /// </summary>
    public Text SeniorMonthlyRemainValue;
    public Text DescribeText;

    // Use this for initialization
    void Start () {
        // Start sets the baseline here because UpdateEvent only switches texts on and never hides
        // them again.
        MonthlyRemain.gameObject.SetActive(false);
        MonthlyRemainValue.gameObject.SetActive(false);
        SeniorMonthlyRemain.gameObject.SetActive(false);
        SeniorMonthlyRemainValue.gameObject.SetActive(false);
        DescribeText.gameObject.SetActive(true);
        VipDataList.GetInstance();
        UpdateEvent();
    }

    /// <summary>
    /// 更新月卡信息
    /// </summary>
    public void UpdateEvent()
    {
        MyMonthlyData data = null;
        for (int i = 0; i < VipDataList.GetInstance().MyMonthlyDataList.Count; i++)
        {
            data = VipDataList.GetInstance().MyMonthlyDataList[i];
            // A card counts only with RemainTime above zero. For example, an entry with ID 1001
            // and RemainTime 7 shows "7天" and hides the description, while an entry with
            // RemainTime 0 leaves everything as Start set it.
            if (data.Item_ID == 1001 && data.RemainTime > 0)
            {
                MonthlyRemain.gameObject.SetActive(true);
                MonthlyRemainValue.gameObject.SetActive(true);
                MonthlyRemainValue.text = data.RemainTime + "天";
                DescribeText.gameObject.SetActive(false);
            }
            else if (data.Item_ID == 1002 && data.RemainTime > 0)
            {
                SeniorMonthlyRemain.gameObject.SetActive(true);
                SeniorMonthlyRemainValue.gameObject.SetActive(true);
                SeniorMonthlyRemainValue.text = data.RemainTime + "天";
                DescribeText.gameObject.SetActive(false);
            }
        }
    }

}
