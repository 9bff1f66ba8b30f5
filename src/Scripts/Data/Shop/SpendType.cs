namespace WelroTro.Data.Shop
{
  /// <summary>
  /// What a shop item is paid with; also the index of its price icon
  /// </summary>
  public enum SpendType
  {
    Type_Diamond = 0,
    Type_Diamonds = Type_Diamond,   //older name of Type_Diamond
    Type_Gold = 1,
    Type_Money = 2,
  }
}
