using UnityEngine;
using System.Security.Cryptography;

namespace WelroTro.HttpCommand.Data
{
	/// <summary>
	/// 日常任务数据.
	/// </summary>
	public class HttpTaskData
	{

		/// <summary>
		/// The task ID.  任务ID.
		/// </summary>
		public int taskID;
		/// <summary>
		/// The state of the task.    任务状态参考类型。
		/// </summary>
		public int taskState;
		/// <summary>
		/// The complete number.    任务完成数.
		/// </summary>
		public int completeNumber;

		public  HttpTaskData()
		{
		}

		//根据返回数据进行初始化。
		public void InitWithByte(WelrotroByte byteData)
		{
			taskID=byteData.ReadInt();
			taskState=byteData.ReadInt();
			completeNumber=byteData.ReadInt();
		}
	}
}
