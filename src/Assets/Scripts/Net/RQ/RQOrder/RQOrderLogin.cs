/*
 * Builds the login form from playerData at construction: loginType, device ID, channel SUID and
 * login channel. Fixed playerVersion and systemType strings are posted alongside the base version
 * and platform fields.
 */
using UnityEngine;
using WelroTro.Data.PlayerData;

public class RQOrderLogin : RQOrderBase
{
    public int loginType;
    public string equipmentID;
    public string playerVersion; 
    public string systemType;
    public string suid;
    public string channel;

    public RQOrderLogin()
    {
        m_strAction = "LoginGame/login/";
        
        loginType = PlayerInfo.instance.playerData.loginType;
        equipmentID = PlayerInfo.instance.playerData.DeviceID;
        playerVersion = "1.1.3";
        systemType = "Android";
        suid = PlayerInfo.instance.playerData.channelSUID;
        channel = PlayerInfo.instance.playerData.LoginChannel;
    }
}
