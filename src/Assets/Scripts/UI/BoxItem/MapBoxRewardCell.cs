/*
 * Fills one reward cell: looks up the award's item to load its icon from Resources, writes the
 * amount, and at the end of the frame widens the number background to the text's laid-out width
 * plus 36.
 */
using UnityEngine;
using System.Collections;
using WelroTro.Data.PlayerData;
using UnityEngine.UI;

public class MapBoxRewardCell : MonoBehaviour {
	public Image 				iconImage;
	public Text					numberText;
	public RectTransform		numberBg;
	public void					InitWithData(AwardData data){
		PropData prop = PropDataList.GetInstance ().GetPropdata (data.ItemId);
		iconImage.sprite = GetSpriteWithSpriteName (prop.Item_IconFileName);
		numberText.text = data.Num.ToString ();
		StartCoroutine (ChangeNumberTextBackGroundSize ());
	}
	private IEnumerator			ChangeNumberTextBackGroundSize(){
		// Waiting lets layout pick up the new number before its width is read.
		yield return new WaitForEndOfFrame ();
		numberBg.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, numberText.rectTransform.rect.size.x+36f);
	}
	public static Sprite		GetSpriteWithSpriteName(string spriteName){
		return Resources.Load<Sprite>("Texture/PropIcon/"+spriteName);
	}
}
