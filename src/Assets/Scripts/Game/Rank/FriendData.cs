/*
 * Plain record for one friend or ranking entry; type defaults to the friend package type.
 */
using WelroTro.Data.Level;
using WelroTro.Data.CharacterData;
using WelroTro.Data.PlayerData;
using WelroTro.Data;
using static LinesDefine;
using UnityEngine;

public class FriendData
{
	public int type = (int)Enums.FriendPackageType.friend;
	public long Item_Id;
	/// <summary>
	/// 服务器UserID
	/// </summary>
	public long Item_Suid;
	
	public string Item_Name;
	public int Item_Rank;
	public int Item_PassLevel;
	/// <summary>
	/// Score and Star are the two sort keys FriendCompare uses, highest first.
	/// </summary>
	public int Score;
	public int[] Item_PassLevelScore;
	public string Item_IconFileName;
	public bool Item_IsSendPhysical;
	public bool Item_IsAskPhysical;
	public int Star;
	
	/// <summary>
	/// 性别
	/// </summary>
	public string Item_Sex;
	/// <summary>
	/// 省份和市
	/// </summary>
	public string Item_Area;


}
