/*
 * Shows one VIP level's details from a VipData. InitData appends one blank reward slot per
 * RewardID and one text line per Welfare entry, to grids found by child name in Awake. The level
 * label shows VipDataList's current level rather than data.Lv.
 */
using UnityEngine;
using UnityEngine.UI;
using WelroTro;
using WelroTro.Data;
public class VipDetailElement : MonoBehaviour
{
    public Text VipLv;
    VipData curVipdata;
    UIGridPanel weifareContent;
    UIGridPanel rewardContent;
    void Awake()
    {
        weifareContent = transform.Find("WelfareContent").GetComponent<UIGridPanel>();
        rewardContent = transform.Find("RewardContent").GetComponent<UIGridPanel>();
    }

    public void InitData(VipData data)
    {
        curVipdata = data;
        VipLv.text = VipDataList.GetInstance().CurLv.ToString();

        Transform t = null;
        for (int i = 0; i < data.RewardID.Length; i++)
        {
            rewardContent.AddElementWidth();
        }

        Transform t2 = null;
        Text welfreText = null;
        for (int i = 0; i < data.Welfare.Length; i++)
        {
            t2 = weifareContent.AddElementHeight(true);
            welfreText = t2.GetComponent<Text>();
            welfreText.text = data.Welfare[i];
        }
    }
}
