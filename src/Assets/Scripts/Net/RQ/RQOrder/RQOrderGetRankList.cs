/// <summary>
/// Posts level to getNationwideRank; unlike the friend ranking, it sends no access_token.
/// </summary>
public class RQOrderGetRankList : RQOrderBase
{
    public int level;
    public RQOrderGetRankList()
	{
        m_strAction = "PlayerFriendInfoAction/getNationwideRank/";
	}

    public RQOrderGetRankList(int level) : this()
    {
        this.level = level;
    }
}
