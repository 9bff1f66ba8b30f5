/*
 * Item-unlock panel that shows the item's description. On confirm it runs the base callback and
 * then destroys itself.
 */
using UnityEngine;
using UnityEngine.UI;
using WelroTro.Data.PlayerData;

public class NewFunctionItem : NewFunctionPanel {
    public Text itemDescLabel;
    public SpriteRenderer itemIconImage;
    public SpriteRenderer itemNameImage;

    /// <summary>
    /// 道具数据
    /// </summary>
    private PropData propData;

    public void InitWithItemData(PropData propData_) {
        // propData must not be null, because its description is read immediately.
        propData = propData_;
        itemDescLabel.text = propData.Item_Description;
    }

    /// <summary>
    /// 点击界面后客户端回调
    /// </summary>
    public new void ClickSure() {

        Debuger.Log("NewFunctionItem ClickSure!");
        base.ClickSure();
        //界面消失
        Destroy(gameObject);

    }



}
