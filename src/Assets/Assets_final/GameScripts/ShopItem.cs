/*
 * Displays one shop entry: its icon loaded by file name, its name, and its price with a currency
 * icon. The currency icon is picked from priceSprites by the integer value of the item's spend
 * type, so that array must cover every spend type.
 */
using UnityEngine;
using UnityEngine.UI;
using WelroTro.Data.Shop;
using WelroTro;


public class ShopItem : MonoBehaviour
{
    public Image icon;
    public Image priceIcon;
    public Sprite[] priceSprites;
    public Text price;
    public Text name;
    public int PropID;
    public Button btn;
    public ShopData data;

    void Start()
    {

    }

    void Update()
    {

    }

    public void InitItemData(ShopData data)
    {
        this.data = data;
        icon.sprite = WelrotroSprite.LoadSprite("Texture/PropIcon/" + data.Item_IconFileName);
        icon.SetNativeSize();
        priceIcon.sprite = priceSprites[(int)data.Item_SpendData.Types];
        price.text = data.Item_SpendData.Value.ToString();
        name.text = data.Item_Name;
    }
}
