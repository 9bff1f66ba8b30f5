/*
 * Holds the server list and bulletin decoded from a binary reply in a lazily created shared
 * instance. InitServer reads, in order, a server count, then one HttpServerData record per server,
 * then a bulletin flag. When the flag says a bulletin is present, the title, time and content
 * follow.
 */
using UnityEngine;
using System.Collections;
using System.Security.Cryptography;

namespace WelroTro.HttpCommand.Data
{
	/// <summary>
	/// 服务器数据列表.
	/// </summary>
	public class HttpServerDataList
	{
		/// <summary>
		/// 服务器列表.
		/// </summary>
		public ArrayList serverList = new ArrayList();

		//单例
		public HttpServerDataList()
		{
		}
		
		private static HttpServerDataList _instance = null;
		public static HttpServerDataList GetInstance()
		{
			if (_instance == null) {
				_instance = new HttpServerDataList ();
			}
			return _instance;
		}

		/// <summary>
		/// h初始化服务器列表.
		/// </summary>
		/// <param name="bytes">Bytes.</param>
		public void InitServer(byte[] bytes)
		{
			WelrotroByte welrotroByte = new WelrotroByte (bytes);
			// The old list is replaced before the count is checked, so a zero or negative count
			// leaves an empty list instead of the previous one.
			serverList = new ArrayList ();
			int serverCount = welrotroByte.ReadInt ();   //服务器个数
			if (serverCount <= 0) {
				SystemPopUpBox.GetInstance().ShowOneBtn ("数据错误");
				return;
			}
			for(int i=0;i<serverCount;i++) {
				HttpServerData serverData = new HttpServerData();
				serverData.GetDataWithByte (welrotroByte);
				serverList.Add(serverData);
			}
			// A flag of 0 means a bulletin follows. Any other value leaves HttpBulletinData
			// unchanged.
			int hava = welrotroByte.ReadInt ();  //是否有公告
			if(hava==0)
			{
				HttpBulletinData.GetInstance().title= welrotroByte.ReadString ();   //先读取标题
				HttpBulletinData.GetInstance().time=welrotroByte.ReadString ();      //再读取时间
				HttpBulletinData.GetInstance().content = welrotroByte.ReadString (); //最后读取内容
			}
		}
	}
}
