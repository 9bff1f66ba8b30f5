/// <summary>
/// Sends just the inherited base fields to the getCopyLevelReward action.
/// </summary>
public class RQOrderCopyRward : RQOrderBase
{
    public RQOrderCopyRward()
    {
        m_strAction = "PlayerLevelAction/getCopyLevelReward/";
    }
}
