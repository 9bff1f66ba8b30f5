/// <summary>
/// Request for the money tree init action; the constructor only sets the path.
/// </summary>
public class RPQrderShakeTreeInit : RQOrderBase
{
    public RPQrderShakeTreeInit()
    {
        m_strAction = "playerMoneyTreeAction/getInitParam/";
    }
}
