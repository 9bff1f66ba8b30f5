/*
 * Holds one bulletin's flag, title, time and content on a lazily created shared instance;
 * GetInstance builds it on the first call.
 */
using UnityEngine;
using WelroTro;
using WelroTro.HttpCommand;
using WelroTro.Data; 

namespace WelroTro.HttpCommand.Data{
	public class HttpBulletinData {
		
		private static HttpBulletinData _instance = null;
		public static HttpBulletinData GetInstance()
		{
			if(_instance == null)
			{
				_instance = new HttpBulletinData();
			}			
			return _instance ;
		}
		
		//是否有公告
		public bool haveBulletin;
		
		//公告标题
		public string title;
		
		//公告时间
		public string time;
		
		//公告内容
		public string content; 
	}
}
