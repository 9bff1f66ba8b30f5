/*
 * Runs the purchase panel for one battle item. InitData fills the display and fixes the unit
 * price. The minus and plus buttons change the quantity and total. The buy button either passes
 * count and total to BuyCallback or, when diamonds fall short, hides the panel and opens the
 * diamond shop. Closing re-enables board input and destroys the panel.
 */
using UnityEngine;

using UnityEngine.UI;

using WelroTro;
using WelroTro.Data.Shop;

public class BuyBattleItem : MonoBehaviour {

	public	Image	icon;

	public	Image	priceIcon;

	public	Sprite[] priceSprites;

	public	Text	count;

	public	Text	price;
	
	public	Text	name;

	public	Text	name1;

	public	Text	des;

	public	GameObject buyTipsObj;
	
	[HideInInspector]
	public	int BuyCount = 1;

	public	int BuyCountMax = 99; 
	public	float BuyPrice;

	float  onePrice;

	public	BuyPanelCallBack BuyCallback;
	
	public	Button	BuyButton;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public	void	InitData(string fileName,ShopType shopType,SpendType spendType,float pri,string desstr,string namestr)
	{
		icon.sprite = WelrotroSprite.LoadSprite("Texture/PropIcon/" + fileName, null);
		icon.SetNativeSize ();
		// Indexed by the SpendType value, so priceSprites needs one sprite per SpendType in enum
		// order.
		priceIcon.sprite = priceSprites [(int)spendType];
		priceIcon.SetNativeSize ();
		count.text = BuyCount.ToString ();
		des.text = desstr;
		name.text = namestr;
		name1.text = namestr;
		// BuyCount is still 1 unless set earlier, so onePrice equals pri. Later totals multiply
		// it: 3 items at 20 cost 60.
		BuyPrice = BuyCount * pri;

		onePrice = BuyPrice;

		price.text = BuyPrice.ToString();

		SetBuyButtonState (1);
	}

	public	void	LessButtonClick()
	{
		if (BuyCount <= 1) {
			return;		
		}
		BuyCount --;
		count.text = BuyCount.ToString();
		BuyPrice = BuyCount * onePrice;
		price.text = BuyPrice.ToString();
	}
	
	/// <summary>
	/// Turns the buy button on when _count units fit within the player's diamonds; otherwise leaves
	/// its state as it was.
	/// </summary>
	void SetBuyButtonState(int _count)
	{
		float havePeace = WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.playerDiamonds;
		float needPeace = _count * onePrice;
		if(needPeace > havePeace)
		{
		}else{
			BuyButton.interactable = true;
		}
	}

	public	void	MoreButtonClick()
	{
		// Raising stops at 9, or once BuyCount reaches the diamonds divided by the unit price.
		if (BuyCount >= 9) {
			return;		
		}

		float currentDiamond = WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.playerDiamonds;

		float count = currentDiamond / onePrice;

		if (BuyCount >= count) {
			return;		
		}

		BuyCount ++;
		this.count.text = BuyCount.ToString();
		BuyPrice = BuyCount * onePrice;
		price.text = BuyPrice.ToString();
	}

	public	void	BuyButtonClick()
	{
		float havePeace = WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.playerDiamonds;
		float needPeace = BuyCount * onePrice;
		if(needPeace > havePeace)
		{
			// With too few diamonds the shop's close callback shows this panel again, and neither
			// BuyCallback nor CloseSelf runs.
			VipShopMain.OpenShopPanel("PlayerInfoUICanvas",ShopType.Type_Diamond,new VipShopMain.CloseShopMainBack(()=>{gameObject.SetActive(true);}),WelroTro.Data.PlayerData.PropData.PropID.ID_None);
			gameObject.SetActive(false);
			return;
		}else if(BuyCallback != null)
		{
			BuyCallback(BuyCount,BuyPrice);
		}
		CloseSelf ();
	}

	public	void CloseSelf()
	{
		if(BlockManager.GetBlockManager() != null)
		{
			BlockManager.GetBlockManager().PlayerEventEnable_UI = true;
		}

		Destroy(this.gameObject);
		TalkDataManager.getInstance().EventWithLevelAndRole("ClickBattleBuyBoardClose", 0);
	}

	public	delegate void	BuyPanelCallBack(int count,float price);
}
