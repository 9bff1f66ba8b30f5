/// <summary>
/// Carries no fields of its own, so only the inherited base fields are posted.
/// </summary>
public class RQOrderAskFriend : RQOrderBase
{
    public RQOrderAskFriend()
	{
        m_strAction = "PlayerInviteAction/getInviteInfo/";
	}
}
