/*
 * Supplies the game server and login addresses, each read from local save storage with a fixed
 * default used when the saved value is empty. InitServerAddress picks one server at random from a
 * received list and saves it, so later GetServerAddress calls return that choice.
 */
using WelroTro;
using WelroTro.Data.PlayerData; 
using UnityEngine;

namespace WelroTro.HttpCommand.Data
{
	/// <summary>
	/// TP端 存储ip地址
	/// </summary>
	public class HttpAddressData {

		public HttpAddressData()
		{
		
		}
		
		static HttpAddressData _instance = new HttpAddressData() ;
		
		public static HttpAddressData GetInstance()
		{
			return _instance ;
		}
		
		/// <summary>
		/// 得到游戏服务器地址
		/// </summary>
		public string  GetServerAddress()
		{
			string addrStr = WelrotroSave.GetString("ADDRESS_SERVER") ;
			if( addrStr.Equals(string.Empty) )
				addrStr = PlayerDataDefine.ServerAddress ;
		
			return addrStr;
		}
		
		
		/// <summary>
		/// 得到游戏登陆地址
		/// </summary>
		/// <returns>
		/// The login address.
		/// </returns>
		public string  GetLoginAddress()
		{
			string addrStr = WelrotroSave.GetString("ADDRESS_LOGIN");
			if( addrStr.Equals(string.Empty) )
				addrStr = "http://login.example/api/game_server_ios/index.php/LoginGame/getRequestAdress/";
			
			return addrStr ;
		}
		
		public void InitServerAddress( byte[] bytes )
		{
			WelrotroByte  welrotroByte = new WelrotroByte( bytes );
			int count = welrotroByte.ReadInt();
			// A count of zero or less leaves the saved server address unchanged.
			if( count <= 0 )
				return ;
			string[] allip = new string[ count ];
			for( int i = 0 ; i < count ; i ++ )
			{
				allip[ i ] = welrotroByte.ReadString() ;
			}
			
			// Random.Range with int arguments excludes the upper bound, so with 3 entries the
			// index is 0, 1 or 2.
			int serverIndex = UnityEngine.Random.Range( 0 , allip.Length );
			
			WelrotroSave.SetString("ADDRESS_SERVER", "http://"+ allip[ serverIndex ] +"/" , true );
		}
	}
}
