/// <summary>
/// Uses the same action and redeemCode field as RQOrderExchange.
/// </summary>
public class RQOrderInitEnergy : RQOrderBase
{
    public string redeemCode;

    public RQOrderInitEnergy()
	{
        m_strAction = "PlayerAction/exchange/";
	}

    public RQOrderInitEnergy(string code):this()
    {
        redeemCode = code;
    }
}
