/*
 * VIP gift panel that shows a fixed VIP sprite. A click runs the base confirm callback and then
 * opens the VIP shop.
 */
using UnityEngine;
using WelroTro.Data.Shop;
using WelroTro.Data.PlayerData;

public class GiftVIPBoard : NewFunctionPanel {
    public SpriteRenderer VIPImage;

    // Use this for initialization
    void Start() {
        VIPImage.sprite = GetVIPImageSprite();
    }

    public Sprite GetVIPImageSprite() {
        // Always the same path; Resources.Load returns null if it is absent.
        return Resources.Load<Sprite>("Texture/Shop/VIP_level1");
    }

    /// <summary>
    /// 点击进入商店
    /// </summary>
    public void ClickShowVIP() {
        Debuger.Log("GiftVIPBoard ClickSure!");
        // The base callback runs before the shop opens.
        base.ClickSure();
        VipShopMain.OpenShopPanel(UIController.PanelName.PlayerInfoUICanvas.ToString(), ShopType.Type_Vip, null, PropData.PropID.ID_None);
    }
}
