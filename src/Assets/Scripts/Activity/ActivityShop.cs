using WelroTro.Data.Shop;

/// <summary>
/// Activity that sells one pack of the activity shop
/// </summary>
public class ActivityShop : ActivityData
{
    public ActivityShopData activityShopData;
}
