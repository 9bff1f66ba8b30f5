/*
 * Instantiates shop item prefabs as children of this panel and initializes each one with its
 * ShopData. Scale and local position are reset after SetParent, so each item starts at unit scale
 * at the panel's origin.
 */
using UnityEngine;
using UnityEngine.UI;

using WelroTro.Data.Shop;
using WelroTro;

/// <summary>
/// 每个页面上面的元素
/// </summary>

public class NewShopSlidingPanel : MonoBehaviour
{
    public Transform shopItemPrefab;

    public int ElementMax = 9;

    public ShopItem CreateItem(ShopData data)
    {
        Transform temp = Instantiate(shopItemPrefab) as Transform;
        temp.transform.SetParent(this.transform);
        temp.transform.localScale = Vector3.one;
        temp.transform.localPosition = Vector3.zero;
        ShopItem shopItem = temp.GetComponent<ShopItem>();
        shopItem.InitItemData(data);
        return shopItem;
    }
}
