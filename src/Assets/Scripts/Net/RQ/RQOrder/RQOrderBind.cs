/*
 * Posts binding fields copied from playerData at construction to bingWeiboAccount. bindname skips
 * the encoding step because of its _notencode suffix, and bindchannelid comes from
 * LinesDefine.WeiBoChannelId.
 */
using UnityEngine;
using WelroTro.Data.PlayerData;

public class RQOrderBind : RQOrderBase
{
    public string bindsuid;
    public string bindname_notencode;
    public string bindtoken;
    public int bindchannelid;

    public RQOrderBind()
    {
        m_strAction = "LoginGame/bingWeiboAccount/";
        bindsuid = PlayerInfo.instance.playerData.bindSuid;
        bindname_notencode = PlayerInfo.instance.playerData.bindName;
        bindtoken = PlayerInfo.instance.playerData.bindToken;
        bindchannelid = LinesDefine.WeiBoChannelId;
    }
}
