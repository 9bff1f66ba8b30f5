/// <summary>
/// Posts inviteID to PlayerInviteAction; the code constructor chains to this() so the action is set
/// first.
/// </summary>
public class RQOrdeFriendReward : RQOrderBase
{
    public string inviteID;
	public RQOrdeFriendReward()
	{
        m_strAction = "PlayerInviteAction/bulidInviteRelation/";
	}

    public RQOrdeFriendReward(string code):this()
    {
        inviteID = code;
    }
}
