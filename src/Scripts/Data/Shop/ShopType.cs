namespace WelroTro.Data.Shop
{
  /// <summary>
  /// Shop a shop item belongs to (the "Type" column of the shop table and of the server's shop list)
  /// </summary>
  public enum ShopType
  {
    Type_Prop = 1,        //props
    Type_Diamond = 2,     //diamonds (paid with money)
    Type_Activity = 3,    //activity packs
    Type_Vip = 4,         //vip
    Type_Monthly = 5,     //monthly card
  }
}
