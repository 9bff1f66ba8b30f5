/*
 * Fills one diamond shop row from a ShopData entry and keeps the entry for the panel's buy button.
 */
using UnityEngine;
using WelroTro.Data.Shop;
using WelroTro;
using UnityEngine.UI;
public class VipShopItem : MonoBehaviour {

    public Image icon;
	public Image priceIcon;
	public string[] priceSprites;
	
	public Text price;
	public Text name;
	public Text name2;
	public int PropID;
	public Button btn;
	public ShopData data;
	
	public GameObject PurchaseGo;
	
	public Text GiveNum;
	
	void Start () 
	{
	}
	
	void Update () 
	{
	
	}
	
	#region UI control
    public void InitItemData(ShopData data)
	{
		this.data = data;
	    icon.sprite = WelrotroSprite.LoadSprite("Texture/PropIcon/"+data.Item_IconFileName);
	    icon.SetNativeSize();
		
		// priceSprites is indexed by the spend type cast to int.
		priceIcon.sprite = WelrotroSprite.LoadSprite("Texture/PropIcon/" + priceSprites[(int)data.Item_SpendData.Types]);
		
		price.text = "￥" + data.Item_SpendData.Value.ToString();
		
		name.text = data.Item_Name;
		name2.text = data.Item_Name;

		// The bonus-diamond line, which is the parent of GiveNum, shows only when ItemGiveDiamond
		// is positive.
		if(data.ItemGiveDiamond > 0){
			GiveNum.transform.parent.gameObject.SetActive(true);
			GiveNum.text = data.ItemGiveDiamond.ToString();
		}
		else{
			GiveNum.transform.parent.gameObject.SetActive(false);
		}
		
		// An Item_Purchase of -1 hides PurchaseGo; any other value shows it.
		if(data.Item_Purchase == -1)
			PurchaseGo.SetActive(false);
		else
			PurchaseGo.SetActive(true);
    }
	#endregion
}
