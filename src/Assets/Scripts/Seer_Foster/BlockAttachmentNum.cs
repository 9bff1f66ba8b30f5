using UnityEngine;

/// <summary>
/// The health number drawn on a cage attachment.
/// </summary>
public class BlockAttachmentNum : MonoBehaviour {

	public SpriteRenderer numSprite;		// units
	public SpriteRenderer tensSprite;		// tens, hidden below 10

	public void ShowNum(int num)
	{
		num = Mathf.Max(0, num);
		numSprite.sprite = WelroTro.WelrotroSprite.LoadSprite("num_" + (num % 10), "PublicTexture");
		if (num >= 10)
		{
			tensSprite.gameObject.SetActive(true);
			tensSprite.sprite = WelroTro.WelrotroSprite.LoadSprite("num_" + (num / 10 % 10), "PublicTexture");
		}
		else
		{
			tensSprite.gameObject.SetActive(false);
		}
	}

	public void SetSortingOrder(int order)
	{
		numSprite.sortingOrder = order;
		tensSprite.sortingOrder = order;
	}
}
