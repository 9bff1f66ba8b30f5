/*
 * Shows a purchase dialog for one shop item, lets the player step the quantity up or down, and
 * reports the chosen count and total price through BuyCallback before destroying itself. InitData
 * has to run first, because it stores the ShopData and the unit price that every later button
 * handler reads. CloseSelf is registered with KeyManager in Start and removed in OnDestroy, so the
 * escape key closes the panel while it exists.
 */
using UnityEngine;
using UnityEngine.UI;
using WelroTro.Data.Shop;
using WelroTro.Data;
using WelroTro;

public class BuyPanel : MonoBehaviour
{
    public Image icon;
    public Image priceIcon;
    public string[] priceSprites;
    public Text count;
    public Text price;
    public Text name;
    public Text nameD;
    public Text des;
    public GameObject buyTipsObj;

    private ShopData data;
    [HideInInspector]
    public int BuyCount = 1;
    public int BuyCountMax = 99;
    public float BuyPrice = 0;
    private float onePrice;

    /// <summary>
    /// Receives the final quantity and the total price when the buy button is pressed.
    /// </summary>
    public delegate void BuyPanelCallBack(int count, float price);
    public BuyPanelCallBack BuyCallback;

    void Start()
    {
        KeyManager.GetInstance().PushEscapeDelegate(CloseSelf);
    }

    void OnDestroy()
    {
        KeyManager.GetInstance().PopEscapeDelegate(CloseSelf);
    }
    void Update()
    {

    }

    /// <summary>
    /// The integer value of data.Item_SpendData.Types indexes priceSprites, so that array needs an
    /// entry for every spend type value. With BuyCount still at its initial 1, onePrice equals pri.
    /// </summary>
    public void InitData(ShopData data,string fileName, ShopType shopType, SpendType spendType ,float pri,string desstr,string namestr)
    {
        this.data = data;
        icon.sprite = WelrotroSprite.LoadSprite("Texture/PropIcon/" + fileName);
        icon.SetNativeSize();
        priceIcon.sprite = WelrotroSprite.LoadSprite("Texture/PropIcon/" + priceSprites[(int)data.Item_SpendData.Types]);
        priceIcon.SetNativeSize();
        count.text = BuyCount.ToString();
        des.text = desstr;
        name.text = namestr;
        nameD.text = name.text;
        BuyPrice = BuyCount * pri;
        onePrice = BuyPrice;
        price.text = BuyPrice.ToString();
        TalkDataManager.getInstance().EventWithLevel("ClickUIBuy" + data.Item_Name);
    }

    public void LessButtonClick()
    {
        if (BuyCount <= 1)
            return;
        BuyCount -= 1;
        count.text = BuyCount.ToString();
        BuyPrice = BuyCount * onePrice;
        price.text = BuyPrice.ToString();
    }

    public void MoreButtonClick()
    {
        if (data.Item_PropID == 13)
            return;

        // The cap is how many units the current diamonds or gold can pay for: with 250 gold and a
        // unit price of 100, 250/100 truncates to 2, so the count stops at 2.
        float money = data.Item_SpendData.Types == SpendType.Type_Diamond ? WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.playerDiamonds : WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.playerGolds;
        int tempInt = (int)(money / onePrice);
        if (BuyCount >= tempInt)
            return;
        BuyCount += 1;
        count.text = BuyCount.ToString();
        BuyPrice = BuyCount * onePrice;
        price.text = BuyPrice.ToString();
    }

    public void BuyButtonClick()
    {
        if (BuyCallback != null)
        {
            BuyCallback(BuyCount, BuyPrice);
        }
        CloseSelf();
    }

    public void CloseSelf()
    {
        TalkDataManager.getInstance().EventWithLevel("CloseUIBuy" + data.Item_Name);
        Destroy(gameObject);
    }
}
