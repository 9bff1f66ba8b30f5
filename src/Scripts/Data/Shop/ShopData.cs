/*
 * Plain shop data holders: SpendData pairs a spend type with an amount, ShopData describes one
 * shop item, and ActivityShopData adds line and image file names and array forms of the prop ids
 * and counts.
 */
using UnityEngine;

namespace WelroTro.Data.Shop
{
  /// <summary>
  /// 消费类型定义
  /// </summary>
  public class SpendData
  {
    public SpendType Types;
    public float Value;
  }

  /// <summary>
  /// 商城数据
  /// </summary>
  public class ShopData
  {
    public int Item_Id;
    public ShopType Item_Type;
    public string Item_Name;
    public string Item_Description;
    public SpendData Item_SpendData;
    public string Item_IconFileName;
    public int Item_PropID;
    public int Item_PropCount;
    public string Item_AppleID;
    public int Item_Purchase;     //购买的钻石
    public int Item_NextShopID;
    public int Item_IsShow;
    public int Item_Discount;     // 折扣
    public int Item_DiscountPrice; // 折扣后价格
    public int ItemSort;           // 排序
    public int ItemGiveDiamond;         //充值赠送的钻石数量
  }

  /// <summary>
  /// 商城数据-活动商城
  /// </summary>
  public class ActivityShopData : ShopData
  {
    public string Item_LineFileName;

    public string Item_ImageFileName;

    /// <summary>
    /// This hides the int Item_PropID of ShopData, and Item_PropCount below does the same, so code
    /// that holds the object as a ShopData still reads the single int fields.
    /// </summary>
    public int[] Item_PropID;

    public int[] Item_PropCount;
  }
}
