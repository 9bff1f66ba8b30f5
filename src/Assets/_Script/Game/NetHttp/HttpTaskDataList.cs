/*
 * Decodes the daily task list from a binary reply into an eagerly created shared instance. A
 * listener is notified through dataCome once decoding ends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


namespace WelroTro.HttpCommand.Data
{
	/// <summary>
	/// Http新数据.
	/// </summary>
	public class HttpTaskDataList  
	{

		/// <summary>
		///任务数据列表.
		/// </summary>
		public IList<HttpTaskData> list;

		public delegate void DataComeDel(bool success);  //数据到达后的回调。
		/// <summary>
		/// 数据到达后的回调.
		/// </summary>
		public DataComeDel dataCome;
		
		private static HttpTaskDataList _instance=new HttpTaskDataList();
		public static HttpTaskDataList GetInstance()
		{
			return _instance;
		}


		//根据返回数据进行初始化。
		public void InitTaskDataList(WelrotroByte welrotroByte)
		{
			// The list is replaced before reading, so an empty reply leaves an empty list.
			list=new List<HttpTaskData>();
			int count=welrotroByte.ReadInt();
			if(count<=0)
			{
				// A count of zero or less still reports success to the listener before the prompt
				// is shown.
				InitOver(true);
				SystemPopUpBox.GetInstance().ShowPromptInfo("任务数据列表", "PlayerInfoUICanvas");
				return;
			}

			for(int i=0;i<count;i++)
			{
				HttpTaskData data=new HttpTaskData();
				data.InitWithByte(welrotroByte);

				list.Add(data);
			}

			InitOver(true);
		}

		/// <summary>
		/// Does nothing when no listener is set.
		/// </summary>
		public void InitOver(bool success)
		{
			if(dataCome!=null)
			{
				dataCome(success);
			}
		}
	}


}
