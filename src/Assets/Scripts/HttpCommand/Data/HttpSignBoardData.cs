/*
 * A check-in record that serializes itself two ways, as bytes and as a comma-separated string.
 */
using UnityEngine;
using WelroTro;
using WelroTro.HttpCommand;
using WelroTro.Data.PlayerData;

namespace WelroTro.HttpCommand.Data
{
	/// <summary>
	/// 签到数据
	/// </summary>
	public class HttpSignBoardData {
		public int playerID;			//玩家ID
		public int checkInType;			//签到类型
		public string lastcheckTime;	//上次签到时间
		public int dayNum;				//签到天数
		public int diamondNum;			//钻石数量
		
		public HttpSignBoardData()
		{
		
		}
		
		public WelrotroByte GetSignBoardByte()
		{
			WelrotroByte b1 = new WelrotroByte(256);
			b1.WriteInt(playerID);
			// The byte form writes player ID, last check time, type, days, diamonds;
			// GetSignBoardStr puts the type before the time, so the two orders differ.
			b1.WriteString(lastcheckTime);
			b1.WriteInt(checkInType);
			b1.WriteInt(dayNum);
			b1.WriteInt(diamondNum);
			return b1;
		}
		
		public string GetSignBoardStr()
		{
			string temp_ = string.Empty + playerID + "," + checkInType + "," + lastcheckTime + "," + dayNum + "," + diamondNum;
			return temp_;
		}
	}
}
