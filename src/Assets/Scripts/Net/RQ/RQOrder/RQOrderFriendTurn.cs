/// <summary>
/// Posts type to operationApplyFriend. The parameterless constructor leaves it 0.
/// </summary>
public class RQOrderFriendTurn : RQOrderBase
{
    /// <summary>
    /// 0:拒绝  1:接受
    /// </summary>
    public int type;
    public RQOrderFriendTurn()
	{
        m_strAction = "PlayerFriendInfoAction/operationApplyFriend/";
	}

    public RQOrderFriendTurn (int code):this()
    {
        type = code;
    }
}
