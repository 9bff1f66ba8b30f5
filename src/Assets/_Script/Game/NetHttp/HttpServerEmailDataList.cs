/*
 * Decodes a count-prefixed list of email strings from a binary reply into a lazily created shared
 * instance.
 */
using UnityEngine;
using System.Security.Cryptography;

namespace WelroTro.HttpCommand.Data
{
	/// <summary>
	/// 服务器邮件.
	/// </summary>
	public class HttpServerEmailDataList
	{
		/// <summary>
		/// 服务器邮件列表.
		/// </summary>
		public string[] emailList;
		
		//单例
		public HttpServerEmailDataList()
		{
		}

		private static HttpServerEmailDataList _instance = null;
		public static HttpServerEmailDataList GetInstance()
		{
			if (_instance == null) {
				_instance = new HttpServerEmailDataList ();
			}
			return _instance;
		}

		/// <summary>
		/// 初始化服务器邮件列表.
		/// </summary>
		/// <param name="welrotroByte">Bytes.</param>
		public void InitServerEmails(WelrotroByte welrotroByte)
		{
			int emailCount = welrotroByte.ReadInt(); //获取服务器信件个数
			// A negative count shows an error and keeps the previous emailList. A count of zero
			// yields an empty array.
			if (emailCount < 0) 
			{
				SystemPopUpBox.GetInstance ().ShowOneBtn ("数据错误");
						return;
			}
			emailList=new string[emailCount];
			for(int i=0;i<emailCount;i++)
			{
				emailList[i]=welrotroByte.ReadString();
			}
		}
	}
}
