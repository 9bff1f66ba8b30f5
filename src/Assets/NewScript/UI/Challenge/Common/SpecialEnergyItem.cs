/*
 * Sells one special energy item from the shop table: a full refill, double energy or infinite
 * energy. Init reads the ShopData for the given id to show the price and currency icon. ClickBuy
 * checks the connection and applies per-type rules in JudgeIsCanBuy. BuyCallBack then checks funds
 * and asks the server to buy one unit. On server success, BuyShopSuccess deducts the price
 * locally, fills energy to the maximum, updates the type's count or timer and refreshes
 * BuyEnergyBoard. Init must run before ClickBuy, since ShopId is only set there.
 */
using UnityEngine;
using WelroTro;
using WelroTro.Data.Shop;
using UnityEngine.UI;
using WelroTro.HttpCommand;
using WelroTro.Data.PlayerData;
using System;

public enum SpecialEnergyType
{
	AllEnery = 0,
	DoubleEnery,
	InfiniteEnery,
}
public class SpecialEnergyItem : MonoBehaviour
{
	/// <summary>
	/// Selects which rules JudgeIsCanBuy and BuyShopSuccess apply; it is set on the component, not
	/// by Init.
	/// </summary>
	public SpecialEnergyType type;
	public Text SpendNum;
	public Image SpendIcon;
	public Text Info;
	public Text Info1;
	int ShopId;
	void Start ()
	{
		// At start only the Info panel is visible; the Info1 panel is hidden.
		if (Info1 != null)
		{
			Info1.transform.parent.gameObject.SetActive(false);
		}
		if (Info != null)
		{
			Info.transform.parent.gameObject.SetActive(true);
		}
	}
	public void Init(int id)
	{
		ShopId = id;
		ShopData data = ShopDataList.GetInstance().GetShopdata(id);
		// Any currency other than diamonds is shown with the gold icon.
		if (data.Item_SpendData.Types == WelroTro.Data.Shop.SpendType.Type_Diamond)
		{
			SpendIcon.sprite = WelrotroSprite.LoadSprite("Texture/PropIcon/Shops_Icon_Diamonds1");
		}
		else
		{
			SpendIcon.sprite = WelrotroSprite.LoadSprite("Texture/PropIcon/Shops_Icon_Gold1");
		}
		SpendNum.text = data.Item_SpendData.Value.ToString();


		if (Info != null )
		Info.text = PlayerInfo.instance.playerData.allEneryLeftCount.ToString();
	}

	public void ClickBuy()
	{
		
		if (!LinesDefine.IsConnnet)
		{
			SystemPopUpBox.GetInstance().ShowPromptInfoBg(PlayerInfo.instance.GetTipbyKey(10000),"PlayerInfoUICanvas");
			return;
		}
		// When JudgeIsCanBuy refuses, it has already shown its own prompt or opened the shop.
		if (!JudgeIsCanBuy()) return;
		Debuger.Log("@@@@@@@@@@@@@@@@@@@@@@@@@@@@"+ShopId);
		ShopData data =ShopDataList.GetInstance().GetShopdata(ShopId);
		// Always buys exactly one unit at the listed price.
		BuyCallBack(data, 1, data.Item_SpendData.Value);
	}


	bool JudgeIsCanBuy()
	{
		bool isCanBuy = true;
		switch (type)
		{
			case SpecialEnergyType.AllEnery:
				// A refill is refused when energy is already at or above the maximum, or when no
				// refills remain.
				if (PlayerInfo.instance.playerData.playerMaxEnergy<= PlayerInfo.instance.playerData.playerRemainEnergy)
				{
					SystemPopUpBox.GetInstance().ShowPromptInfoBg("体力已满",transform.parent);
					return false;
				}

				if (PlayerInfo.instance.playerData.allEneryLeftCount <= 0)
				{
					SystemPopUpBox.GetInstance().ShowPromptInfoBg("次数已达上限",transform.parent);
					return false;
				}
				break;
			case SpecialEnergyType.DoubleEnery:
				// A timed item cannot be bought again while its timer is still positive.
				if (PlayerInfo.instance.playerData.doubleEneryLeftTime > 0)
				{
					SystemPopUpBox.GetInstance().ShowPromptInfoBg("双倍体力还未到期哦",transform.parent);
					return false;
				}
            	break;
			case SpecialEnergyType.InfiniteEnery:
				if (PlayerInfo.instance.playerData.infiniteEneryLeftTime > 0)
				{
					SystemPopUpBox.GetInstance().ShowPromptInfoBg("无限体力还未到期哦",transform.parent);
					return false;
				}
            	break;
		}
		ShopData data =ShopDataList.GetInstance().GetShopdata(ShopId);
		// Only a diamond shortfall is caught here, and it opens the diamond shop instead of
		// buying; gold is checked later in BuyCallBack.
		if (data.Item_SpendData.Types == WelroTro.Data.Shop.SpendType.Type_Diamond && PlayerInfo.instance.playerData.playerDiamonds < data.Item_SpendData.Value)
		{
			isCanBuy = false;
			VipShopMain.OpenShopPanel("PlayerInfoUICanvas",WelroTro.Data.Shop.ShopType.Type_Diamond, DiamondCallBack);
		}
		return isCanBuy;
	}
	public void DiamondCallBack()
	{
		// Runs when the diamond shop opened by JudgeIsCanBuy calls back, and redraws the
		// BuyEnergyBoard text if that board is open.
		if (BuyEnergyBoard.instance!=null)
		{
			UITextResetWithFontTextureChange textChange = BuyEnergyBoard.instance.gameObject.GetComponent<UITextResetWithFontTextureChange>();
			if (textChange!=null)
			{
				textChange.ResetText();
			}
		}
	}
	public void BuyCallBack(ShopData data, int count, float price)
	{
		bool isEnoughMoney = false;

		// Currencies other than diamond and gold stop here with a third-party prompt, and no
		// request is sent.
		if (data.Item_SpendData.Types == WelroTro.Data.Shop.SpendType.Type_Diamond)
		{
			isEnoughMoney = PlayerInfo.instance.playerData.CheckPlayerDiamonds(price);
		}
		else if (data.Item_SpendData.Types == WelroTro.Data.Shop.SpendType.Type_Gold)
		{
			isEnoughMoney = PlayerInfo.instance.playerData.CheckPlayerGolds(price);
		}
		else
		{
			SystemPopUpBox.GetInstance().ShowPromptInfoBg("第三方购买",transform.parent);

            return;
		} 


		if (isEnoughMoney)
		{
			NetLoading.GetInstance().ShowLoading();
			// The loading indicator closes on any server reply, and a failed purchase changes
			// nothing locally.
			LinesGameHttpByPhp.GetInstance().BuyShopByPHP((bool IsSuccess) =>
			{
				NetLoading.GetInstance().EndLoading();
				if (IsSuccess)
				{
					BuyShopSuccess(data, count, price);

				}
			}, data.Item_Id, count);
		}
		else
		{
			BuyShopField(data);
		}
	}

	public void BuyShopSuccess(ShopData data, int buyCount, float price)
	{
		// Local balances are reduced only after the server reports success, by the same price that
		// was checked earlier.
		if (data.Item_SpendData.Types == WelroTro.Data.Shop.SpendType.Type_Money)
		{
			SystemPopUpBox.GetInstance().ShowPromptInfoBg("第三方购买",transform.parent);
		}
		else if (data.Item_SpendData.Types == WelroTro.Data.Shop.SpendType.Type_Gold)
		{
			PlayerInfo.instance.playerData.addPlayerGolds(-price);
		}
		else if (data.Item_SpendData.Types == WelroTro.Data.Shop.SpendType.Type_Diamond)
		{
			PlayerInfo.instance.playerData.addPlayerDiamonds(-price);
		}
		SystemPopUpBox.GetInstance().ShowPromptInfoBg("购买成功",transform.parent);

		int residuaryEnergy = 0;
		if (type == SpecialEnergyType.AllEnery)
		{
			// The energy gained is the gap to the maximum, never negative; e.g. maximum 30 and
			// remaining 12 give 18.
			residuaryEnergy = PlayerInfo.instance.playerData.playerMaxEnergy - PlayerInfo.instance.playerData.playerRemainEnergy;
			if (residuaryEnergy < 0) residuaryEnergy = 0;
			PlayerInfo.instance.playerData.allEneryLeftCount--;
			PlayerInfo.instance.playerData.addPlayerRemainEnergy(residuaryEnergy,false,2);
			if (Info!=null)
			Info.text = PlayerInfo.instance.playerData.allEneryLeftCount.ToString();
			TalkDataManager.getInstance().EventWithLevel("AddEnergy_BuyAllEnery");
		}
		else if (type == SpecialEnergyType.DoubleEnery)
		{
			residuaryEnergy = PlayerInfo.instance.playerData.playerMaxEnergy - PlayerInfo.instance.playerData.playerRemainEnergy;
			if (residuaryEnergy < 0) residuaryEnergy = 0;
			PlayerInfo.instance.playerData.addPlayerRemainEnergy(residuaryEnergy, false,2);
			// The double and infinite timers are set to fixed values in whatever units those
			// fields use.
			PlayerInfo.instance.playerData.doubleEneryLeftTime = 86400;
			TalkDataManager.getInstance().EventWithLevel("AddEnergy_DoubleEnery");
		}
		else if (type == SpecialEnergyType.InfiniteEnery)
		{
			residuaryEnergy = PlayerInfo.instance.playerData.playerMaxEnergy - PlayerInfo.instance.playerData.playerRemainEnergy;
			if (residuaryEnergy < 0) residuaryEnergy = 0;
			PlayerInfo.instance.playerData.addPlayerRemainEnergy(residuaryEnergy, false,2);
			PlayerInfo.instance.playerData.infiniteEneryLeftTime = 3600;
			TalkDataManager.getInstance().EventWithLevel("AddEnergy_InfiniteEnery");
		}
		// When energy was added, BuyEnergyBoard.instance is used directly and must exist; a full
		// gauge skips the refresh.
		if (residuaryEnergy > 0)
		{
			BuyEnergyBoard.instance.UpdateProgress();
			BuyEnergyBoard.instance.SetEneryAnim(residuaryEnergy);
		}

		TalkDataManager.getInstance().BuyItem(data.Item_Id, buyCount, "体力界面", DateTime.Now.ToString());
	}

	public  void BuyShopField(ShopData data)
	{
		// Only diamond items get the diamond shortage message; any other type reaching here is
		// reported as a gold shortage.
		if (data.Item_SpendData.Types == WelroTro.Data.Shop.SpendType.Type_Diamond)
		{
			SystemPopUpBox.GetInstance().ShowPromptInfoBg("钻石不足", transform.parent);
		}
		else
		{
			SystemPopUpBox.GetInstance().ShowPromptInfoBg("金币不足", transform.parent);
		}
	}
	
}
