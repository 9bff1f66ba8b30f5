/*
 * Shows one VIP reward: its prop icon at native size and its count.
 */
using UnityEngine;
using UnityEngine.UI;

using WelroTro;
public class VipRewardElement : MonoBehaviour {

    public Image Icon;
    public Text Num;
	public void InitElement(string iconFileName, int num)
	{
        Icon.sprite = WelrotroSprite.LoadSprite("Texture/PropIcon/" + iconFileName);
        Icon.SetNativeSize();
		Num.text = num.ToString();
	}
}
