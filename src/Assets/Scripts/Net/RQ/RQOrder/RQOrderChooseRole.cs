/*
 * Posts roleID to changeFightRole. The parameterless constructor leaves it 0, which is still sent.
 */
using UnityEngine;

public class RQOrderChooseRole : RQOrderBase
{
    public int roleID;

    public RQOrderChooseRole()
    {
        m_strAction = "PlayerRoleAction/changeFightRole/";
    }

    public RQOrderChooseRole(int code)
        : this()
    {
        roleID = code;
    }
}
