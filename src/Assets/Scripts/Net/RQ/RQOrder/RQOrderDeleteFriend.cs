/*
 * friendID is an ArrayList, so ToFormData posts it as JSON text; when null it is posted as an
 * empty string.
 */
using System.Collections;

public class RQOrderDeleteFriend : RQOrderBase
{
    public ArrayList friendID;
    public RQOrderDeleteFriend()
	{
        m_strAction = "PlayerFriendInfoAction/deleteFriend/";
	}

    public RQOrderDeleteFriend (ArrayList code):this()
    {
        friendID = code;
    }
}
