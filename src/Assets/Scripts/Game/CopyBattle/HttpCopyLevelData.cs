/*
 * Holds one level result sent by the server: a level ID, a win status code and a reward string
 * that defaults to empty.
 */
using UnityEngine;

/// <summary>
/// 服务器发送的关卡数据类.
/// </summary>
public class HttpCopyLevelData
{
	// 关卡
	public int levelID;
	// 关卡胜负标记
	public int winStatus;

	// 奖励
	public string reward = string.Empty;
	
	public HttpCopyLevelData(int _levelID, int _winStatus, string _reward)
	{
        levelID = _levelID;
        winStatus = _winStatus;
        reward = _reward;
	}

    public HttpCopyLevelData()
    {}

}
