/// <summary>
/// Sends friendID to applyForFriend. The default constructor leaves it null, which is posted as an
/// empty string.
/// </summary>
public class RQOrderAddFriend : RQOrderBase
{
    public string friendID;
    public RQOrderAddFriend()
	{
        m_strAction = "PlayerFriendInfoAction/applyForFriend/";
	}
    public RQOrderAddFriend(string code):this()
    {
        friendID = code;
    }
}
