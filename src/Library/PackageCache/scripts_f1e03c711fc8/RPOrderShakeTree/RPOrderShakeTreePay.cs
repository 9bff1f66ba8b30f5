/// <summary>
/// Request for the money tree paid-play action; the constructor only sets the path.
/// </summary>
public class RPQrderShakeTreePay : RQOrderBase
{
    public RPQrderShakeTreePay()
    {
        m_strAction = "playerMoneyTreeAction/payPlay/";
    }
}
