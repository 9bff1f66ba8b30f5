/// <summary>
/// Request for the money tree free-play action; the constructor only sets the path.
/// </summary>
public class RPQrderShakeTreeFree : RQOrderBase
{
    public RPQrderShakeTreeFree()
    {
        m_strAction = "playerMoneyTreeAction/freePlay/";
    }
}
