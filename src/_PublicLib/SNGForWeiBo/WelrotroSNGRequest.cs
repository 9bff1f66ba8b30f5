using UnityEngine;
using System.Text;//使用到Encoding类
using System;//使用到Exception类
using System.IO;//使到文件流类FileStream
using System.Diagnostics;
using LitJson;
using System.Runtime.InteropServices;


using WelroTro;
/*
	//暂时只用作与外部调用
 
 */
namespace WelroTro
{
/// <summary>
/// Static entry points for the social SDK. Android requests go through WelrotroSNGAndroid or
/// directly to the activity, and the iOS native functions are declared below.
/// </summary>
public class WelrotroSNGRequest {
	
	public static AndroidJavaClass jc = null;
	public static AndroidJavaObject activity = null;
	
	
	/// <summary>
	/// "__Internal" binds to functions linked into the iOS player binary, so these entry points
	/// exist only in an iOS build.
	/// </summary>
	[DllImport ("__Internal")]
	private static extern void InitSdk(string Appkey,string kredirectURI,string appid, string IDFA);
	
	
	[DllImport ("__Internal")]
	private static extern void login();
	
	[DllImport ("__Internal")]
	private static extern void logOut();
	
	[DllImport ("__Internal")]
	private static extern bool isAuthValid();
	
	[DllImport ("__Internal")]
	private static extern string getUserID();
	
	[DllImport ("__Internal")]
	private static extern string getUserToken();
	
	
	
	[DllImport ("__Internal")]
	private static extern bool isWeiboAppInstalled();
	
	
	
	
	// ******* for version info
	[DllImport ("__Internal")]
	private static extern void checkForUpdateWithChannelid(int channelid, int versionCode, string versionName_CStr, string packageName_CStr);
    
	
	// ******* gift for request , 发送请求
	// gift request info
	[DllImport ("__Internal")]
	private static extern void getGiftWithGiftKey(int gift_key, int status, int count, int page);
	
	// gift request info
	[DllImport ("__Internal")]
	private static extern void receiveGiftWithGiftKey(string giftIds);
	
	
    // send some message to targer users
	[DllImport ("__Internal")]
	private static extern void sendPrivateMessages(string UIDs, string text);
	

	
	// sendJalvabex  text  : 要分享的文本语句 ：必填
	//	pngData : 要分享的图片的地址 : 必填
	//	url : 要分享的URL : 非必填
	
	[DllImport ("__Internal")]
	private static extern void sendJalvabex(string text, string pngName);

	
	
	
	//只有在用户授权了 + (本地缓存) 的情况下， 才能获取
	[DllImport ("__Internal")]
	private static extern void getUserInfo();
	
	

	
	[DllImport ("__Internal")]
    private static extern void getArchiveWithArchiveKey(string Key);
    
    //获取用户排行榜
	
	// you can get the user rank list in two ways: in URL or in url you can get the full url
	// for you to use the website to get the info
	// or in sdk you can post to the gift_key_address to get the data
    [DllImport ("__Internal")]
	private static extern void  getRankingListWithRankKey(int rank_key, int rank_group, int scope, int myRank, int period, int receive_gift_status,int coun,int page);
        

			
	[DllImport ("__Internal")]
	private static extern void  getMyRankListWithRankKey(int rank_key, int rank_group, int scope, int period, int receive_gift_status);

    
    // 获取用户当前排名
    [DllImport ("__Internal")]
    private static extern void getRankOrderWithRankKey(int rank_key, int rank_group, int scope, int score,int period,int receive_gift_status);
   
    
    [DllImport ("__Internal")]
    private static extern void updateDataWithRankKey(int rank_key, int rank_group, string game_id, int score);
   
    [DllImport ("__Internal")]
    private static extern void upGameScore(int rank_key, int rank_group);  
    
    
    /****
     *	query from  * signature, android signature = (jalvabex_app_key + jalvabex_app_secret + user_id) md5
     *									ios signature = （jalvabex_app_key + jalvabex_app_secret + user_id）
     *	with user_id but after this api you should save the start time, and use the duration time to call  syncPowerWithPowerKey
     *	
     */
    [DllImport ("__Internal")]
    private static extern void startAppWithNeedPower(int need_power);
    
		/******
		 * duration  in case of the double click
		 * should save one action time if networking no power also should save the start time
		 */
    [DllImport ("__Internal")]
    private static extern void syncPowerWithPowerKey(int power_key);
				
	
				//////////// gift open UI also open web
					
/******
 * 赠送礼物
 * 参数如下：
 * gift_key 礼物的标识符，注册后分配的，用于标识所赠送的礼物。 (整数) >
 * target_user 接收者的ID，可以单个赠送礼物，也可以批量赠送。 (字符串) >
 * description 接收者收到礼物的下载和安装说明，即获取参赛证书的方法。 (字符串) >
 * count 赠送礼物的个数 (整数) >
 * notification 是否发送站内通知。0表示不发送，1表示发送。 (字符串) >
 * notify_data 站内通知内容。(字符串) >
 * @return
 */


	[DllImport ("__Internal")]
	private static extern void giveGiftWithGiftKey(int gift_key, string targer_user_CStr, string description_CStr, int count, int notification, string notify_data_CStr);
                
													
/******
 * 赠送该礼物的好友所使用的用户账户用户补充这个礼物的内容信息使用的
 * 
 * @param gift_id
 * 
 * *
 * @param content
 * 
 * *
 * @return

 */

	[DllImport ("__Internal")]
	private static extern void giveGiftNotifyWithGiftId(string gift_id_CStr, string content_CStr);
        
		



/******
 * 实现 游戏内的礼物接收设置， 在微博平台的游戏礼物接收，可以在 API_UI_OPEN_WEB_PATH 但是当前可以使用原生标识更好
 * 
 * @param  ** setting_value  0 = off, 1 = on, 2 = friends only, 3 = on, trim the nick
 
 *
 * @cancel  的东西 当弹出提示的时候可以选择
 */
	[DllImport ("__Internal")]
	private static extern void updateReceiveGiftByUserSettingWithSettingValue(int setting_value);
        
		
   
	
	// 关注某个用户
	// 参数：uid - 要关注的微博用户id
	[DllImport ("__Internal")]
	private static extern void createFriendshipsWithUid(string uid, string screen_name);
        
		
	
	
	/*
	 * coin info
	 * coin product info
	 */
	[DllImport ("__Internal")]
	private static extern bool isHaveNotice();
	
	
	
	/******
	 * 拉取通知
	 * 目前支持：
	 *    1.@提到微博的
	 *    2.评论提到
	 * @param type
	 * @param max_id
	 * @param count
	 * @param page
	 */
	[DllImport ("__Internal")]
	private static extern void showNotificationWithType(int type, int max_id, int count, int page);
        

				
	// iOS unity 桥接
	[DllImport ("__Internal")]
	private static extern void ShowInterstitialAd();
	
	
	[DllImport ("__Internal")]
	private static extern void ShowVideoAd();
	
	
	[DllImport ("__Internal")]
	private static extern void getIdfa();
	
	[DllImport ("__Internal")]
	private static extern void LoginSuccessCpa(string userID , string first);
	
	[DllImport ("__Internal")]
	private static extern void SendMassageWeiXin(string title,string desc, string pageUrl,string shareImage,int scene, int messageeType);
	
	[DllImport ("__Internal")]
	private static extern void SendMassageWeiXinByteData(string title,string desc, string pageUrl,int scene, int messageeType,byte[] data,int length);
						
	[DllImport ("__Internal")]
	private static extern void CopyStringToPassboard(string copyString);
						
	[DllImport ("__Internal")]
	private static extern int HasInstallQQ();
						
	[DllImport ("__Internal")]
	private static extern void LoadingH5Game(string url);

	
	/// <summary>
	/// Gates every Android call in this class and in WelrotroSNGAndroid. When it is false, those
	/// calls do nothing.
	/// </summary>
	public static bool isOpenPlatform = true;
   	/// <summary>
   	/// Checked by OpenInterstitialAd and OpenVideoAd, and only outside the editor.
   	/// </summary>
   	public static bool canOpenInterstitialAd = true;
	
	
	/// <summary>
	/// Looks up the current activity on each call and invokes its InitSDK with the four strings in
	/// this order.
	/// </summary>
	public static void InitSDK(string Appkey , string kredirectURI , string appid , string IDFA)
	{
		if(isOpenPlatform)
		{
			WelrotroLog.Debug("这里是Android设备!!!");
			
			jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
			activity.Call("InitSDK",Appkey,kredirectURI,appid,IDFA);
		}
		
	}
	
	//登录认证
	public static void Login(string appkey_,string appSecret_,string redirect_url_)
	{
		Debuger.Log("=============Untiy调用微博登录方法 WelrotroSNGRequest===========");
		if(isOpenPlatform)
		{
			// The login scope is always sent as an empty string. The other three arguments pass
			// through unchanged.
			WelrotroSNGAndroid.GetInstance().InitJalvabexLogin(appkey_,appSecret_,redirect_url_,String.Empty);
		}
	}
	
	
	public static void GetUserInfo()
	{
		if(isOpenPlatform)
		{
		}
	}
	
	/******
	 * get the rank scope -
	 * case GLOBAL  = 0;
	 * case FRIEND  = 1;
	 * case ATTENTION = 2;
	 * 
	 * case DAY       = 0;
	 * case WEEK      = 1;
	 * case MOUNTH = 2;
	 * case ALL = 3;
	 */
	public static void GetRankingListWithRankKey(int rank_key , int rank_group , int scope , int myRank , int period , int receive_gift_status , int coun , int page)
	{
		if(isOpenPlatform)
		{
		}

	}
	
	
	/// <summary>
	/// These wrappers need no isOpenPlatform check of their own, because WelrotroSNGAndroid checks
	/// it.
	/// </summary>
	public static void GetUserID(){
		WelrotroSNGAndroid.GetInstance().GetUserID();
	}
	
	public static void CleckToken(){
		WelrotroSNGAndroid.GetInstance().CleckToken();	
	}
	
	public static void GetRankInfo(int rank_key_,int rank_group_,int scope_,int period_,int count_,int page_){
		WelrotroSNGAndroid.GetInstance().GetRankInfo(rank_key_,rank_group_,scope_,period_,count_,page_);	
	}
	
	public static void invateUI(string message_,string logo_url_){
		WelrotroSNGAndroid.GetInstance().invateUI(message_,logo_url_);	
	}
	
	public static void getUsedBilaterals(int count , int page){
		WelrotroSNGAndroid.GetInstance().getUsedBilaterals(count, page);	
	}

	public static void showByName(string screen_name){

		WelrotroSNGAndroid.GetInstance().showByName(screen_name);
	}
	
	/*
	 * ！！！！！！！！以下为iOS的广告代码！！！！！！！！！
	 */
	
	public static void OpenInterstitialAd(){

		// The Unity Editor on macOS and Windows is excluded here, so the flag matters only in a
		// player build.
		if(Application.platform != RuntimePlatform.OSXEditor
			&& Application.platform != RuntimePlatform.WindowsEditor)
		{
			if(canOpenInterstitialAd == false)
			{
				return;
			}
		}
	}
	
	public static void OpenVideoAd()
	{
		if(Application.platform != RuntimePlatform.OSXEditor
			&& Application.platform != RuntimePlatform.WindowsEditor)
		{
			if(canOpenInterstitialAd == false)
			{
				return;
			}
		}
	}
	
	public static void GetDeviceIdfa()
	{
		if(Application.platform != RuntimePlatform.OSXEditor
			&& Application.platform != RuntimePlatform.WindowsEditor)
		{
		}
	}
	
	public static void LoginSuccessForCpa(string userID , string first)
	{
		if(Application.platform != RuntimePlatform.OSXEditor
			&& Application.platform != RuntimePlatform.WindowsEditor)
		{
		}
		
	}
	
	public static void LogOutGame(){
		if(Application.platform != RuntimePlatform.OSXEditor
			&& Application.platform != RuntimePlatform.WindowsEditor)
		{
		}
	}
	
	/// <summary>
	/// Unlike the methods around it, this calls the native entry point directly with no platform
	/// check. It runs only where that function is linked in.
	/// </summary>
	public static void SendMassageWX(string title , string des , string url ,string icon, int type , int messageeType)
	{
		SendMassageWeiXin(title , des ,url , icon, type ,messageeType);
	}
	
	public static void SendByteToiOS(string title,string des, string url ,int type,int messageeType,byte[] data,int length)
	{
		if(Application.platform != RuntimePlatform.OSXEditor
			&& Application.platform != RuntimePlatform.WindowsEditor)
		{
		}
	}
	
	public static void CopyStringToPlatformPassboard(string copyString)
	{
		if(Application.platform != RuntimePlatform.OSXEditor
			&& Application.platform != RuntimePlatform.WindowsEditor)
		{
		}
	}
	
	public static int HasInstallQQCheck()
	{
		if(Application.platform != RuntimePlatform.OSXEditor
			&& Application.platform != RuntimePlatform.WindowsEditor)
		{
		}
		return 0;
	}
	
	public static void LoadH5Game(string url)
	{
		if(Application.platform != RuntimePlatform.OSXEditor
			&& Application.platform != RuntimePlatform.WindowsEditor)
		{
		}
	}
}
}
