/// <summary>
/// Holds a shop entry id and a count, both set by the constructor.
/// </summary>
public class BuyItemData
{
	public int shopID;

	public int shopNum;

	public BuyItemData(int shopId, int shopNum)
	{
		shopID = shopId;
		this.shopNum = shopNum;
	}
}
