/// <summary>
/// Request types for role synthesis, invite reward, friend search and star-up. Each sets its action
/// path, and those taking an argument chain to the parameterless constructor before storing it.
/// </summary>
public class RQOrderNewRole : RQOrderBase
{
    public int propID;

    public RQOrderNewRole()
    {
        m_strAction = "PlayerRoleAction/syntheticRole/";
    }
    /// <summary>
    /// Chaining to this() sets the action path first, then the code is stored as propID.
    /// </summary>
    public RQOrderNewRole(int code)
        : this()
    {
        propID = code;
    }
}

public class RQOrderPassReward : RQOrderBase
{
    public RQOrderPassReward()
    {
        m_strAction = "PlayerInviteAction/receiveInviteFriendReward";
    }
}

public class RQOrderSearchFriend : RQOrderBase
{
    public string friendID;

    public RQOrderSearchFriend()
    {
        m_strAction = "PlayerFriendInfoAction/findPlayer/";
    }
    public RQOrderSearchFriend(string code)
        : this()
    {
        friendID = code;
    }
}

public class RQOrderStarUp : RQOrderBase
{
    public int roleID;
    public RQOrderStarUp()
    {
        m_strAction = "PlayerRoleAction/starUpLevel/";
    }
    public RQOrderStarUp(int code)
        : this()
    {
        roleID = code;
    }
}
