/*
 * Runs one energy prop slot on BuyEnergyBoard, bound by Init to shop id 22, 23 or 24. It shows the
 * prop icon and either a count badge with a Use button when the player owns some, or btnBuy or
 * btnHui when not, chosen by channel build and Weibo binding or by id. Buying goes through a
 * BuyBattleItem dialog, a currency check, a server request and a local grant; using consumes one
 * prop, adds 1, 3 or 5 energy and asks the board to animate. It reaches the board through
 * BuyEnergyBoard.instance, so the board must have run Start.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using LitJson;
using WelroTro.HttpCommand;
using WelroTro.Data.PlayerData;

public class BuyEnergyItem : MonoBehaviour
{
    public Image Icon;
    public Text num;
    public Image numBg;
    public Button btnUse;
    public Button btnHui;
    public Button btnBuy;
    WelroTro.Data.Shop.ShopData propData;
    int ItemId = 1;

    public int lastTimeNum = -1;
    // Use this for initialization
    void Start()
    {

    }

    public void Init(int id)
    {
        ItemId = id;

        // In a channel build btnBuy shows only when Weibo is bound, otherwise btnHui; in other
        // builds only id 22 shows btnBuy.
        if (LinesDefine.isChannelVersion)
        {
            if (NativeManager.Instance.isWeiboBind)
            {
                btnBuy.gameObject.SetActive(true);
                btnHui.gameObject.SetActive(false);
            }
            else
            {
                btnBuy.gameObject.SetActive(false);
                btnHui.gameObject.SetActive(true);
            }
        }
        else
        {
            if (id == 22)
            {
                btnBuy.gameObject.SetActive(true);
                btnHui.gameObject.SetActive(false);
            }
            else
            {
                btnBuy.gameObject.SetActive(false);
                btnHui.gameObject.SetActive(true);
            }
        }



        // Shop data must exist for the id; its icon name and prop id are read here and in SetNum.
        propData = WelroTro.Data.Shop.ShopDataList.GetInstance().GetShopdata(ItemId);

        Icon.sprite = WelroTro.WelrotroSprite.LoadSprite("Texture/PropIcon/" + propData.Item_IconFileName, null);
        Icon.SetNativeSize();

          SetNum();
    }
    void SetNum()
    {
        // The owned count is BuyNumber from the prop record, or 0 when there is no record.
        int totalNum = 0;
        WelroTro.Data.PlayerData.PropCkData propCkData = WelroTro.Data.PlayerData.PropCkDataList.GetInstance().GetPropCkdata(propData.Item_PropID);

        if(propCkData !=null)
        {
            totalNum = propCkData.BuyNumber;
        }

        // With none owned, the buy buttons follow the same rule as Init and Use is hidden; with
        // some owned only Use shows.
        if (totalNum <= 0)
        {
            numBg.gameObject.SetActive(false);

            if (LinesDefine.isChannelVersion)
            {
                if (NativeManager.Instance.isWeiboBind)
                {
                    btnBuy.gameObject.SetActive(true);
                    btnHui.gameObject.SetActive(false);
                }
                else
                {
                    btnBuy.gameObject.SetActive(false);
                    btnHui.gameObject.SetActive(true);
                }
            }
            else
            {
                if (ItemId == 22)
                {
                    btnBuy.gameObject.SetActive(true);
                    btnHui.gameObject.SetActive(false);
                }
                else
                {
                    btnBuy.gameObject.SetActive(false);
                    btnHui.gameObject.SetActive(true);
                }
            }

            btnUse.gameObject.SetActive(false);
        }
        else
        {
            numBg.gameObject.SetActive(true);

            num.text = totalNum.ToString();

            Rect rect = numBg.rectTransform.rect;

            // Badge width is 36 per digit, at least 52: 7 gives 52, 123 gives 108.
            float width = totalNum.ToString().Length * 36;

            if (width < 52)
            {
                width = 52;
            }
             
            numBg.rectTransform.sizeDelta = new Vector2(width, rect.height);

            btnUse.gameObject.SetActive(true);
            btnBuy.gameObject.SetActive(false);
            btnHui.gameObject.SetActive(false);
        }
    }

    public void OnClickBuy()
    {
        Debuger.Log("=============================" + ItemId);
        // Id 22 opens the energy request flow under the board's parent instead of a purchase.
        if (ItemId == 22)
        {
            AskEnergyManager.Instance.AskForEnergy(BuyEnergyBoard.instance.transform.parent);
        }
        else
        {
            SetBuyEnery(ItemId);
        }
    }

    public void SetBuyEnery(int shopId)
    {
        // The dialog comes from the board's BuyPrefab and is parented to the board, not to this
        // slot.
        BuyBattleItem buy = Instantiate(BuyEnergyBoard.instance.BuyPrefab, transform.position, Quaternion.identity) as BuyBattleItem;

        buy.transform.SetParent(BuyEnergyBoard.instance.transform);
        buy.transform.localPosition = new Vector3(0, 0, 0);
        buy.transform.localScale = new Vector3(1, 1, 1);

        WelroTro.Data.Shop.ShopData _shopData = WelroTro.Data.Shop.ShopDataList.GetInstance().GetShopdata(shopId);

        buy.InitData(_shopData.Item_IconFileName, _shopData.Item_Type, _shopData.Item_SpendData.Types, _shopData.Item_SpendData.Value, _shopData.Item_Description, _shopData.Item_Name);

        buy.BuyCallback = (int a, float b) =>
        {
            BuyCallBack(_shopData, buy.BuyCount, buy.BuyPrice);
        };
    }

    /// <summary>
    /// Diamond and gold prices are checked against the balance, other types only show a third-party
    /// prompt, and local changes wait for a true server result.
    /// </summary>
    public void BuyCallBack(WelroTro.Data.Shop.ShopData data, int count, float price)
    {
        bool haveEnoughMoney = false;

        if (data.Item_SpendData.Types == WelroTro.Data.Shop.SpendType.Type_Diamonds)
        {
            haveEnoughMoney = PlayerInfo.instance.playerData.CheckPlayerDiamonds(price);
        }
        else if (data.Item_SpendData.Types == WelroTro.Data.Shop.SpendType.Type_Gold)
        {
            haveEnoughMoney = PlayerInfo.instance.playerData.CheckPlayerGolds(price);
        }
        else
        {
            SystemPopUpBox.GetInstance().ShowPromptInfoBg("第三方购买", transform.parent);
            return;
        }
        if (haveEnoughMoney)
        {
            LinesGameHttpByPhp.GetInstance().BuyShopByPHP((bool a) =>
            {
                if (a)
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
    public void BuyShopSuccess(WelroTro.Data.Shop.ShopData data, int buyCount,float price)
    {
        if (data.Item_SpendData.Types == WelroTro.Data.Shop.SpendType.Type_Money)
        {
            SystemPopUpBox.GetInstance().ShowPromptInfoBg("第三方购买", transform.parent);
        }
        else if (data.Item_SpendData.Types == WelroTro.Data.Shop.SpendType.Type_Gold)
        {
            PlayerInfo.instance.playerData.addPlayerGolds(-(price));
        }
        else if (data.Item_SpendData.Types == WelroTro.Data.Shop.SpendType.Type_Diamonds)
        {
            PlayerInfo.instance.playerData.addPlayerDiamonds(-(price));
        }

        SystemPopUpBox.GetInstance().ShowPromptInfoBg("购买成功", transform.parent);

        // Activity items grant Item_PropCount once regardless of buyCount; others grant per-item
        // count times buyCount, e.g. 2 times 3 gives 6.
        if (data.Item_Type == WelroTro.Data.Shop.ShopType.Type_Activity)
        {
            WelroTro.Data.Shop.ActivityShopData activity_shopData = (WelroTro.Data.Shop.ActivityShopData)(data);
            WelroTro.Data.PlayerData.PlayerInfo.instance.AddInfoDataByPropID(activity_shopData.Item_PropID, activity_shopData.Item_PropCount);
        }
        else
        {
            WelroTro.Data.PlayerData.PlayerInfo.instance.AddInfoDataByPropID(data.Item_PropID, data.Item_PropCount * buyCount);
        }
        // Refreshes badge and buttons with the new count before logging the purchase.
        SetNum();

        TalkDataManager.getInstance().BuyItem(data.Item_Id, buyCount,"体力界面" , DateTime.Now.ToString());
    }
    public void BuyShopField(WelroTro.Data.Shop.ShopData data)
    {
        if (data.Item_SpendData.Types == WelroTro.Data.Shop.SpendType.Type_Diamonds)
        {
            SystemPopUpBox.GetInstance().ShowPromptInfoBg("钻石不足", transform.parent);
        }
        else
        {
            SystemPopUpBox.GetInstance().ShowPromptInfoBg("金币不足", transform.parent);
        }
    }

   

    public void OnClickUse()
    {
        // Refuses when energy has reached playerLimitEnergy, a cap separate from playerMaxEnergy.
        if (PlayerInfo.instance.playerData.playerRemainEnergy >= PlayerInfo.instance.playerData.playerLimitEnergy)
        {
            SystemPopUpBox.GetInstance().ShowPromptInfoBg("体力已达上限！", "PlayerInfoUICanvas");
            return;
        }
        // One prop is consumed before the id check; ids 22, 23, 24 add 1, 3, 5 energy and pass
        // type 1, 2, 3, which PlaySpineAnim maps back to gains of 1, 3, 5. Any other id adds
        // nothing and passes type 0.
        PropCkDataList.GetInstance().UseProp(propData.Item_PropID);
        int energyNum = 0;
        int type = 0;
        if (ItemId == 22)
        {
            WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.addPlayerRemainEnergy(1,false);
            energyNum = 1;
            type = 1;
            TalkDataManager.getInstance().EventWithLevel("AddEnergy_1");
        }
        else if (ItemId == 23)
        {
            WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.addPlayerRemainEnergy(3,false);

            energyNum = 3;
            type = 2;
            TalkDataManager.getInstance().EventWithLevel("AddEnergy_3");
        }
        else if (ItemId == 24)
        {
            WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.addPlayerRemainEnergy(5,false);
            energyNum = 5;
            type = 3;
            TalkDataManager.getInstance().EventWithLevel("AddEnergy_5");
        }

        BuyEnergyBoard.instance.PlaySpineAnim(type);

        SetNum();
        TalkDataManager.getInstance().UseItem(propData.Item_PropID, 1, "体力", DateTime.Now.ToString());
    }
}
