/// <summary>
/// Sends only the inherited base fields to the getLoactionPlayer action.
/// </summary>
public class RQOrderGetLocationFriendList : RQOrderBase
{
    public RQOrderGetLocationFriendList()
	{
        m_strAction = "PlayerFriendInfoAction/getLoactionPlayer/";
	}
}
