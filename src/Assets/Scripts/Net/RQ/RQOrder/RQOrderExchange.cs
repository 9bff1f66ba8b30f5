/// <summary>
/// Posts redeemCode to the exchange action; it stays null when built without a code.
/// </summary>
public class RQOrderExchange : RQOrderBase
{
    public string redeemCode;
	public RQOrderExchange()
	{
        m_strAction = "PlayerAction/exchange/";
	}

    public RQOrderExchange(string code):this()
    {
        redeemCode = code;
    }
}
