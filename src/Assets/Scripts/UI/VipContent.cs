/*
 * Shows the player's VIP level badge and progress toward the next level. Update polls every frame,
 * but UpdataData redraws only when VipDataList's CurExValueIsChange flag is set, and it clears the
 * flag, so each change is drawn once. Start sets the flag to force the first draw.
 */
using UnityEngine;
using UnityEngine.UI;
using WelroTro;
using WelroTro.Data;
public class VipContent : MonoBehaviour
{
    public Image VipLv;
    public Image NoVipIcon;
    public Material grapMaterial;
    public Text VipRechargeValue;
    public Slider ExSlider;
    public Text ExText;
    public Text NextLv;
    public Text RechargeLabels;
    void Start()
    {
        VipDataList.GetInstance().CurExValueIsChange = true;
    }

    void Update()
    {
        UpdataData(VipDataList.GetInstance().CurLv);
    }
    VipData curVipdata;
    public void UpdataData(int lv)
    {
        if (VipDataList.GetInstance().CurExValueIsChange)
            VipDataList.GetInstance().CurExValueIsChange = false;
        else
            return;
        string spriteName;
        // Level 0 reuses the VIP 1 sprite and also shows NoVipIcon.
        if (lv == 0)
        {
            spriteName = "Texture/Shop/Vip1";
            VipLv.sprite = WelrotroSprite.LoadSprite(spriteName);
            NoVipIcon.gameObject.SetActive(true);
        }
        else
        {
            spriteName = "Texture/Shop/Vip" + lv;
            VipLv.sprite = WelrotroSprite.LoadSprite(spriteName);
            NoVipIcon.gameObject.SetActive(false);
        }

        curVipdata = VipDataList.GetInstance().GetVipDataByLevel(lv + 1);
        // No data for the next level means the player is at the top level: the recharge text hides
        // and the slider shows full.
        if (curVipdata == null)
        {
            RechargeLabels.gameObject.SetActive(false);
            curVipdata = VipDataList.GetInstance().GetVipDataByLevel(lv);
            ExSlider.value = 1;
            ExText.text = curVipdata.ExMaxValue + "/" + curVipdata.ExMaxValue;
        }
        else
        {
            RechargeLabels.gameObject.SetActive(true);
            // Amount still needed: with a next-level SpendData.Value of 100 and a CurExValue of
            // 30, this shows 70.
            VipRechargeValue.text = (curVipdata.SpendData.Value - VipDataList.GetInstance().CurExValue).ToString();
            NextLv.text = "VIP"+(lv+1).ToString();
            ExSlider.value = VipDataList.GetInstance().CurExValue / curVipdata.ExMaxValue;
            ExText.text = VipDataList.GetInstance().CurExValue + "/" + curVipdata.ExMaxValue;
        }
    }
}
