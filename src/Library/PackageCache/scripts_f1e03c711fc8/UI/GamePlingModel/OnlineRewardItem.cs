/*
 * Fills one reward cell: loads the prop icon, writes the count and widens the background to fit
 * it.
 */
using UnityEngine;
using UnityEngine.UI;

public class OnlineRewardItem : MonoBehaviour {
	public Image AttachImg;
	public Text Num;
	public UINumberDynamicBG NumBG;

	public void InitRewardItem(string fileName,int num)
	{
		AttachImg.sprite = WelroTro.WelrotroSprite.LoadSprite("Texture/PropIcon/"+fileName, null);
		Num.text = num.ToString();
		// The fitter is applied first so that sizeDelta reflects the new text when the background
		// width is read.
		Num.GetComponent<ContentSizeFitter>().SetLayoutHorizontal();
		Num.GetComponent<ContentSizeFitter>().SetLayoutVertical();
		NumBG.ResetRcWidth(Num.rectTransform.sizeDelta.x);
	}
}
