/// <summary>
/// Posts roleID to upPlayerRoleLevel; it is 0 unless the int constructor is used.
/// </summary>
public class RQOrderLevelUp : RQOrderBase
{
    public int roleID;

    public RQOrderLevelUp()
	{
        m_strAction = "PlayerRoleAction/upPlayerRoleLevel/";
	}

    public RQOrderLevelUp(int code):this()
    {
        roleID = code;
    }
}
