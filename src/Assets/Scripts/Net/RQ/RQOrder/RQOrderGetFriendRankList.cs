/*
 * Only the level constructor fills access_token from playerData.channel. The parameterless one
 * leaves it null, which is posted as an empty string.
 */
using WelroTro.Data.PlayerData;

public class RQOrderGetFriendRankList : RQOrderBase
{
    public int level;
    public string access_token;
    public RQOrderGetFriendRankList()
	{
        m_strAction = "PlayerFriendInfoAction/getFriendRank/";
	}

    public RQOrderGetFriendRankList(int level) : this()
    {
        this.level = level;
        access_token = PlayerInfo.instance.playerData.channel;
    }
}
