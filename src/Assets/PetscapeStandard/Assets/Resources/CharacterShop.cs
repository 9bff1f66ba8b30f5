/*
 * Builds the panel that lists the currencies a player lacks for a character upgrade. StartShop
 * picks a level table by id, walks that level's goods whose costType matches the id, and lights up
 * one slot per missing currency. It adds each slot's price into Shaderss, which Golders shows.
 * CharacterShopStart hands that total to characterboard.Initdata and closes the panel, while
 * Xbutton closes it without buying. A gold shortfall switches the panel to a gold-exchange look
 * through ExchangeGolds.
 */
using WelroTro;
using WelroTro.Data.CharacterData;
using WelroTro.Data.PlayerData;
using WelroTro.Data.Shop;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CharacterShop : MonoBehaviour
{
	public PlayerCharacterData characterData;

	/// <summary>
	/// _shopPrefabs, CharacterShopIcon and ShopNumberText are parallel arrays indexed by slot
	/// number. Slots fill from 0 upward in goods order.
	/// </summary>
	public GameObject[] _shopPrefabs;

	public Image[] CharacterShopIcon;

	/// <summary>
	/// Index 0 is the gold icon, 1 the virus icon and 2 the germs icon.
	/// </summary>
	public Sprite[] _charactericonsprite;

	public Text[] ShopNumberText;

	public Text Golders;

	public Image GoldersImage;

	/// <summary>
	/// Running price total. StartShop adds to it without resetting, so repeated calls on one
	/// instance accumulate.
	/// </summary>
	public int Shaderss;

	public CharacterDetailLevelUp characterboard;

	public GameObject ShopData;

	public Text description;

	/// <summary>
	/// Shop entries 38 (virus) and 37 (germs). Their Item_PropCount is the pack size used as a
	/// divisor, so it must not be zero.
	/// </summary>
	public ShopData ShopDataVires;

	public ShopData ShopDataGerms;

	private bool Money;

	public Sprite duihuanjinbi;

	public void Start()
	{
		WelrotroAudioSource.GetInstance().PlaySoundOnName("UI_Eject");
	}

	/// <summary>
	/// Returns false when no level data exists, when diamonds fall short, or, for id 1, when gold
	/// falls short. Otherwise it returns true, even if slots were shown.
	/// </summary>
	public bool StartShop(int level, int id)
	{
		ShopDataVires = ShopDataList.GetInstance().GetShopdata(38);
		ShopDataGerms = ShopDataList.GetInstance().GetShopdata(37);
		// The id both selects the level table (1 uses CharacterLevelList, 2 uses
		// CharacterLevelList1) and filters goods by costType. Any other id skips everything and
		// returns true.
		if (id == 1)
		{
			CharacterLevelData oneByLevel = CharacterLevelList.instance.getOneByLevel(level, true);
			if (oneByLevel == null)
			{
				return false;
			}
			PlayerData playerData = PlayerInfo.instance.playerData;
			IList<CharacterLevelOrGrowDataGoods> goodsList = oneByLevel.goodsList;
			int num = 0;
			for (int i = 0; i < goodsList.Count; i++)
			{
				CharacterLevelOrGrowDataGoods characterLevelOrGrowDataGoods = goodsList[i];
				if (id != characterLevelOrGrowDataGoods.costType)
				{
					continue;
				}
				switch (characterLevelOrGrowDataGoods.type)
				{
				// For id 1 a gold shortfall fills the slot, switches to exchange mode and returns
				// at once. The slot counter is not advanced, and later goods are not processed.
				case LinesDefine.CURRENCY_TYPE.GOLDS:
					if (characterLevelOrGrowDataGoods.count > playerData.playerGolds)
					{
						_shopPrefabs[num].gameObject.SetActive(true);
						CharacterShopIcon[num].sprite = _charactericonsprite[0];
						CharacterShopIcon[num].SetNativeSize();
						ShopChildTransform(num);
						ShopNumberText[num].text = characterLevelOrGrowDataGoods.count - playerData.playerGolds + string.Empty;
						ExchangeGolds();
						return false;
					}
					break;
				// A diamond shortfall aborts with no slot shown.
				case LinesDefine.CURRENCY_TYPE.DIAMONDS:
					if (characterLevelOrGrowDataGoods.count > playerData.playerDiamonds)
					{
						return false;
					}
					break;
				case LinesDefine.CURRENCY_TYPE.VIRUS:
					if (characterLevelOrGrowDataGoods.count > playerData.playerVirus)
					{
						_shopPrefabs[num].gameObject.SetActive(true);
						CharacterShopIcon[num].sprite = _charactericonsprite[1];
						CharacterShopIcon[num].SetNativeSize();
						ShopChildTransform(num);
						ShopNumberText[num].text = characterLevelOrGrowDataGoods.count - playerData.playerVirus + string.Empty;
						// Rounds the shortfall up to whole packs and charges 2 per pack. The label
						// shows the raw shortfall. For example, a shortfall of 25 with pack size
						// 10 gives (25+9)/10 = 3 packs, so 6 is added and the label reads 25.
						int num2 = (characterLevelOrGrowDataGoods.count - playerData.playerVirus + ShopDataVires.Item_PropCount - 1) / ShopDataVires.Item_PropCount;
						Shaderss += 2 * num2;
						num++;
					}
					break;
				case LinesDefine.CURRENCY_TYPE.GERMS:
					if (characterLevelOrGrowDataGoods.count > playerData.playerGerms)
					{
						_shopPrefabs[num].gameObject.SetActive(true);
						CharacterShopIcon[num].sprite = _charactericonsprite[2];
						CharacterShopIcon[num].SetNativeSize();
						ShopChildTransform(num);
						int num3;
						// Same round-up, done with a remainder check, at 1 per pack. The label
						// shows the amount actually bought. A shortfall of 25 with pack size 10
						// gives 3 packs, adds 3 and shows 30.
						if ((characterLevelOrGrowDataGoods.count - playerData.playerGerms) % ShopDataGerms.Item_PropCount == 0)
						{
							num3 = (characterLevelOrGrowDataGoods.count - playerData.playerGerms) / ShopDataGerms.Item_PropCount;
						}
						else
						{
							num3 = (characterLevelOrGrowDataGoods.count - playerData.playerGerms) / ShopDataGerms.Item_PropCount + 1;
						}
						Shaderss += num3;
						ShopNumberText[num].text = num3 * ShopDataGerms.Item_PropCount + string.Empty;
						num++;
					}
					break;
				}
				// Refreshed after every good whose costType matches, so the label always shows the
				// running total.
				Golders.text = string.Empty + Shaderss;
			}
		}
		else if (id == 2)
		{
			// Mirrors the id 1 branch, except that a gold shortfall does not return. It switches
			// to exchange mode, advances the slot counter and keeps processing goods.
			CharacterLevelData oneByLevel2 = CharacterLevelList1.instance.getOneByLevel(level, true);
			if (oneByLevel2 == null)
			{
				return false;
			}
			PlayerData playerData2 = PlayerInfo.instance.playerData;
			IList<CharacterLevelOrGrowDataGoods> goodsList2 = oneByLevel2.goodsList;
			int num4 = 0;
			for (int j = 0; j < goodsList2.Count; j++)
			{
				CharacterLevelOrGrowDataGoods characterLevelOrGrowDataGoods2 = goodsList2[j];
				if (id != characterLevelOrGrowDataGoods2.costType)
				{
					continue;
				}
				switch (characterLevelOrGrowDataGoods2.type)
				{
				case LinesDefine.CURRENCY_TYPE.GOLDS:
					if (characterLevelOrGrowDataGoods2.count > playerData2.playerGolds)
					{
						_shopPrefabs[num4].gameObject.SetActive(true);
						CharacterShopIcon[num4].sprite = _charactericonsprite[0];
						CharacterShopIcon[num4].SetNativeSize();
						ShopChildTransform(num4);
						ShopNumberText[num4].text = characterLevelOrGrowDataGoods2.count - playerData2.playerGolds + string.Empty;
						ExchangeGolds();
						num4++;
					}
					break;
				case LinesDefine.CURRENCY_TYPE.DIAMONDS:
					if (characterLevelOrGrowDataGoods2.count > playerData2.playerDiamonds)
					{
						return false;
					}
					break;
				case LinesDefine.CURRENCY_TYPE.VIRUS:
					if (characterLevelOrGrowDataGoods2.count > playerData2.playerVirus)
					{
						_shopPrefabs[num4].gameObject.SetActive(true);
						CharacterShopIcon[num4].sprite = _charactericonsprite[1];
						CharacterShopIcon[num4].SetNativeSize();
						ShopChildTransform(num4);
						ShopNumberText[num4].text = characterLevelOrGrowDataGoods2.count - playerData2.playerVirus + string.Empty;
						int num5 = (characterLevelOrGrowDataGoods2.count - playerData2.playerVirus + ShopDataVires.Item_PropCount - 1) / ShopDataVires.Item_PropCount;
						Shaderss += 2 * num5;
						num4++;
					}
					break;
				case LinesDefine.CURRENCY_TYPE.GERMS:
					if (characterLevelOrGrowDataGoods2.count > playerData2.playerGerms)
					{
						_shopPrefabs[num4].gameObject.SetActive(true);
						CharacterShopIcon[num4].sprite = _charactericonsprite[2];
						CharacterShopIcon[num4].SetNativeSize();
						ShopChildTransform(num4);
						int num6;
						if ((characterLevelOrGrowDataGoods2.count - playerData2.playerGerms) % ShopDataGerms.Item_PropCount == 0)
						{
							num6 = (characterLevelOrGrowDataGoods2.count - playerData2.playerGerms) / ShopDataGerms.Item_PropCount;
						}
						else
						{
							num6 = (characterLevelOrGrowDataGoods2.count - playerData2.playerGerms) / ShopDataGerms.Item_PropCount + 1;
						}
						Shaderss += num6;
						ShopNumberText[num4].text = num6 * ShopDataGerms.Item_PropCount + string.Empty;
						num4++;
					}
					break;
				}
				Golders.text = string.Empty + Shaderss;
			}
		}
		return true;
	}

	/// <summary>
	/// Hides the ShopData object, replaces the description text and swaps the price icon to the
	/// exchange sprite, nudged to y 8.2.
	/// </summary>
	public void ExchangeGolds()
	{
		ShopData.gameObject.SetActive(false);
		description.text = "兑换缺少的金币";
		GoldersImage.sprite = duihuanjinbi;
		GoldersImage.SetNativeSize();
		GoldersImage.gameObject.transform.localPosition = new Vector3(0f, 8.2f, 0f);
	}

	/// <summary>
	/// Called with the index of each newly filled slot, so the last call sets the layout for the
	/// final count. One slot is centred, two sit at ±130, and three sit at -240, 0 and 240. An
	/// index above 2 changes nothing.
	/// </summary>
	public void ShopChildTransform(int i)
	{
		if (i == 0)
		{
			_shopPrefabs[i].transform.localPosition = new Vector3(0f, 24f, 0f);
		}
		if (i == 1)
		{
			_shopPrefabs[0].transform.localPosition = new Vector3(-130f, 24f, 0f);
			_shopPrefabs[1].transform.localPosition = new Vector3(130f, 24f, 0f);
		}
		if (i == 2)
		{
			_shopPrefabs[0].transform.localPosition = new Vector3(-240f, 24f, 0f);
			_shopPrefabs[1].transform.localPosition = new Vector3(0f, 24f, 0f);
			_shopPrefabs[2].transform.localPosition = new Vector3(240f, 24f, 0f);
		}
	}

	/// <summary>
	/// Clears the character board's list, then destroys the panel. Unity defers the destroy to the
	/// end of the frame, so the close event below still fires.
	/// </summary>
	public void Xbutton()
	{
		characterboard.ClearList();
		UnityEngine.Object.Destroy(base.gameObject);
		TalkDataManager.getInstance().EventWithLevelAndRole("OnClickRoleShopClose", 0);
	}

	/// <summary>
	/// Hands the accumulated price to the board before the panel is destroyed.
	/// </summary>
	public void CharacterShopStart()
	{
		characterboard.Initdata(Shaderss);
		UnityEngine.Object.Destroy(base.gameObject);
		TalkDataManager.getInstance().EventWithLevelAndRole("OnClickRoleShopBuy", 0);
	}
}
