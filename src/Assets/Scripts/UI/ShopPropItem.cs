/*
 * Fills one prop shop cell from a ShopData entry and keeps the entry for the panel's buy button.
 * An Item_Discount of -1 shows only the normal price. Any other value shows the original price,
 * Item_DiscountPrice and a badge with the discount number.
 */
using UnityEngine;
using WelroTro.Data.Shop;
using WelroTro.Data;

using WelroTro;
using UnityEngine.UI;
public class ShopPropItem : MonoBehaviour {

    public Image PropIcon;
	public Text  PropName;
	public Image priceIcon;
	public string[] priceSprites;
	public Button btn;
	public ShopData data;

	public GameObject DiscountIcon;
	public Text DiscountIconNum;

	public GameObject NormalPriceGo;
	public Text PropPrice;
	
	public GameObject DiscountPriceGo;
	public Text DiscountPriceBefore;
	public Text DiscountPriceAfter;

	void Start () {
	}
	
	
	#region UI control
    public void InitItemData(ShopData data){
        this.data = data;
        PropIcon.sprite = WelrotroSprite.LoadSprite("Texture/PropIcon/"+data.Item_IconFileName);
        PropIcon.SetNativeSize();
		
		// priceSprites is indexed by the spend type cast to int, so it needs an entry for every
		// spend type value the shop uses.
		priceIcon.sprite = WelrotroSprite.LoadSprite("Texture/PropIcon/" + priceSprites[(int)data.Item_SpendData.Types]);
		
		PropName.text = data.Item_Name;
		
		if(data.Item_Discount == -1)
		{
			NormalPriceGo.SetActive(true);
			PropPrice.text = data.Item_SpendData.Value.ToString();
			DiscountPriceGo.SetActive(false);
			DiscountIcon.SetActive(false);
		}
		else
		{
			NormalPriceGo.SetActive(false);
			DiscountPriceGo.SetActive(true);
			DiscountPriceBefore.text = data.Item_SpendData.Value.ToString();
			DiscountPriceAfter.text = data.Item_DiscountPrice.ToString();
			
			DiscountIcon.SetActive(true);
			DiscountIconNum.text = data.Item_Discount.ToString();
		}
    }
	#endregion
}
