using LitJson;

/// <summary>
/// A shop item as the native pay SDK gets it.
/// </summary>
public class GameProduct
{
    public string productId;
    public string goodsId;
    public string name;
    public string description;
    public long amount;         //price in cents
    public string pt;           //pass-through pay info: playerID|count|pay environment|shop item id
    public string appleId;

    public GameProduct(string productId, string goodsId, string name, string description, long amount, string pt, string appleId)
    {
        this.productId = productId;
        this.goodsId = goodsId;
        this.name = name;
        this.description = description;
        this.amount = amount;
        this.pt = pt;
        this.appleId = appleId;
    }

    //handed to the native side as JSON
    public override string ToString()
    {
        return JsonMapper.ToJson(this);
    }
}
