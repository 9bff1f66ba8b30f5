/*
 * Shows one reward as a prop icon and a count. The icon path is built from the prop's
 * Item_IconFileName in PropDataList, the image is set to native size, and prop 111 is scaled down
 * to 0.58.
 */
using UnityEngine;
using UnityEngine.UI;

using WelroTro;
using WelroTro.Data.PlayerData;

public class LoginRewardItem : MonoBehaviour {
    public Image Icon;
    public Text Num;


    private RewardData data;

    public void Init(RewardData data) {
        this.data = data;
        this.Icon.sprite = WelrotroSprite.LoadSprite("Texture/PropIcon/" + PropDataList.GetInstance().GetPropdata(data.PropID).Item_IconFileName, null);
        this.Icon.SetNativeSize();
        // SetNativeSize runs first, so this scale applies on top of the native size.
        if (data.PropID == 111) {
            this.Icon.transform.localScale = new Vector3(0.58f, 0.58f, 1);
        }
        this.Num.text = data.PropNum.ToString();
    }
}
