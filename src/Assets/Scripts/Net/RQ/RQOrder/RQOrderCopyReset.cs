/// <summary>
/// Sends just the inherited base fields to the resetCopyLevel action.
/// </summary>
public class RQOrderCopyReset : RQOrderBase
{
    public RQOrderCopyReset()
	{
        m_strAction = "PlayerLevelAction/resetCopyLevel/";
	}
}
