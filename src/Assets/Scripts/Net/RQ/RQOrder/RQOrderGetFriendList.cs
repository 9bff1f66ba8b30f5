/*
 * access_token is copied from playerData.channel at construction and posted under the key
 * access_token.
 */
using WelroTro.Data.PlayerData;

public class RQOrderGetFriendList : RQOrderBase
{
    public string access_token;
	public RQOrderGetFriendList()
	{
        m_strAction = "PlayerFriendInfoAction/getFriendList/";
        access_token = PlayerInfo.instance.playerData.channel;
	}
}
