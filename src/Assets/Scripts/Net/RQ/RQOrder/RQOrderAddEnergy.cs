/// <summary>
/// Posts redeemCode to the same exchange action as RQOrderExchange and RQOrderInitEnergy.
/// </summary>
public class RQOrderAddEnergy : RQOrderBase
{
    public string redeemCode;

    public RQOrderAddEnergy()
	{
        m_strAction = "PlayerAction/exchange/";
	}

    public RQOrderAddEnergy(string code):this()
    {
        redeemCode = code;
    }
}
