/*
 * Forwards social-platform requests from C# to the current Android activity through Unity's Java
 * bridge. Each public method first checks WelrotroSNGRequest.isOpenPlatform and does nothing when
 * it is false. Otherwise it looks up UnityPlayer.currentActivity again and stores the class and
 * activity handles in the shared static fields. It then invokes a Java method with the same name
 * as the C# method, passing the arguments straight through. No method returns data;
 * WelrotroSNGCallBack has a method for each call name with a CallBack suffix, and
 * WelrotroSNGRequest reaches this class through GetInstance.
 */
using UnityEngine;
using WelroTro;

namespace WelroTro
{
public class WelrotroSNGAndroid  {

	/// <summary>
	/// Static and shared by all methods; each forwarding call overwrites it with a new UnityPlayer
	/// class handle.
	/// </summary>
	public static AndroidJavaClass jc = null;
	/// <summary>
	/// In this class it is assigned only inside the isOpenPlatform branch, so it stays null until a
	/// forwarding method runs with that flag true.
	/// </summary>
	public static AndroidJavaObject activity = null;
	
	/// <summary>
	/// Created when the type initializes, so GetInstance normally returns this object without
	/// entering its null branch.
	/// </summary>
	static WelrotroSNGAndroid _instance = new WelrotroSNGAndroid();

	public static WelrotroSNGAndroid GetInstance(){
		if(_instance ==null){
			_instance = new WelrotroSNGAndroid();
		}
		return _instance;
	}
	
	/// <summary>
	/// Starts the platform login with the app credentials; WelrotroSNGRequest.Login calls it with
	/// String.Empty as scope_. WelrotroSNGCallBack routes InitJalvabexLoginCallBack to
	/// JalvabexAuthorization.
	/// </summary>
	public void InitJalvabexLogin(string appkey_, string appSecret_ ,string redirect_url_,string scope_){
		if(WelrotroSNGRequest.isOpenPlatform)
		{
			WelrotroLog.Debug("这里是Android设备!!!");
			
			// Fetched again on every call instead of cached, so the activity used is the one Unity
			// reports as current at that moment.
			jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
			// Call finds the Java method by this name and by the JNI types of the arguments, here
			// four Strings, so renaming or retyping a parameter on either side makes the lookup
			// fail at run time.
			activity.Call("InitJalvabexLogin",appkey_,appSecret_,redirect_url_,scope_);
		}
	}
	
	/// <summary>
	/// Takes no arguments; its result is handled by CleckTokenCallBack, which passes it unchanged
	/// to WelrotroSNGAndroidCallBack.
	/// </summary>
	public void CleckToken(){
		if(WelrotroSNGRequest.isOpenPlatform)
		{
			WelrotroLog.Debug("这里是Android设备!!!");
			
			jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
			activity.Call("CleckToken");
		}
	}
	
	public void GetUserID(){
		if(WelrotroSNGRequest.isOpenPlatform)
		{
			WelrotroLog.Debug("这里是Android设备!!!");
			
			jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
			  activity.Call("GetUserID");
		}
	}

	/// <summary>
	/// Six ints are passed by position, so the Java method must take six ints in the same order:
	/// rank key, group, scope, period, count, page.
	/// </summary>
	public void GetRankInfo(int rank_key_,int rank_group_,int scope_,int period_, int count_, int page_){
		
		if(WelrotroSNGRequest.isOpenPlatform)
		{
			WelrotroLog.Debug("这里是Android设备!!!");
			
			jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
			activity.Call("GetRankInfo", rank_key_, rank_group_, scope_, period_, count_, page_);
		}
	}
	
	/// <summary>
	/// The three showRank methods share the argument list (rank_key, count, page) and differ only
	/// in the Java method name they call.
	/// </summary>
	public void showRankInAll(int rank_key,int count,int page){
		if(WelrotroSNGRequest.isOpenPlatform)
		{
			WelrotroLog.Debug("这里是Android设备!!!");
			
			jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
			activity.Call("showRankInAll", rank_key,count,page);
		}	
	}
	
	public void showRankInAttention(int rank_key,int count,int page){
		if(WelrotroSNGRequest.isOpenPlatform)
		{
			WelrotroLog.Debug("这里是Android设备!!!");
			jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
			activity.Call("showRankInAttention", rank_key,count,page);
		}
	}
	
	public void showRankInFriend(int rank_key,int count,int page){
		if(WelrotroSNGRequest.isOpenPlatform)
		{
			WelrotroLog.Debug("这里是Android设备!!!");
			jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
			activity.Call("showRankInFriend", rank_key,count,page);
		}
	}
	
	public void query(int rank_key,int rank_group,int scope,int period,int score){
		if(WelrotroSNGRequest.isOpenPlatform) 
		{
			WelrotroLog.Debug("这里是Android设备!!!");
			jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
			activity.Call("query", rank_key,rank_group,scope,period,score);
		}
	}
	
	/// <summary>
	/// The three query variants differ only in the Java method name; the caller picks friend,
	/// attention or all by the method it calls, while query passes scope and period as explicit
	/// ints.
	/// </summary>
	public void queryInFriend(int rank_key,int rank_group,int score){
		if(WelrotroSNGRequest.isOpenPlatform)
		{
			WelrotroLog.Debug("这里是Android设备!!!");
			jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
			activity.Call("queryInFriend", rank_key,rank_group,score);
		}
	}
	
	public void queryInAttention(int rank_key,int rank_group,int score){
		if(WelrotroSNGRequest.isOpenPlatform)
		{
			WelrotroLog.Debug("这里是Android设备!!!");
			jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
			activity.Call("queryInAttention", rank_key,rank_group,score);
		}
	}
	
	public void queryInAll(int rank_key,int rank_group,int score){
		if(WelrotroSNGRequest.isOpenPlatform)
		{
			WelrotroLog.Debug("这里是Android设备!!!");
			jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
			activity.Call("queryInAll", rank_key, rank_group, score);
		}
	}
	
	public void invate(string uids , string content , string imageUrl){
		if(WelrotroSNGRequest.isOpenPlatform)
		{
			WelrotroLog.Debug("这里是Android设备!!!");
			jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
			activity.Call("invate", uids, content, imageUrl);
		}
	}
	
	/// <summary>
	/// uids is a string[] and goes across as a Java String array, unlike invate, which takes the
	/// ids as one string.
	/// </summary>
	public void showOffByMessage(string[] uids, string content , string imageUrl){
		if(WelrotroSNGRequest.isOpenPlatform)
		{
			WelrotroLog.Debug("这里是Android设备!!!");
			jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
			activity.Call("showOffByMessage" ,uids, content ,imageUrl);
		}
		
	}

	public void showOffByFeed(string[] uNames,string content , string imagePath){
		if(WelrotroSNGRequest.isOpenPlatform)
		{
			WelrotroLog.Debug("这里是Android设备!!!");
			jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
			activity.Call("showOffByFeed" , uNames , content, imagePath);
		}
	}
	
	/// <summary>
	/// show passes a user id and showByName a screen name, each as a single Java String.
	/// </summary>
	public void show(string uid){
		if(WelrotroSNGRequest.isOpenPlatform)
		{
			WelrotroLog.Debug("这里是Android设备!!!");
			jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
			activity.Call("show", uid);
		}
	}
	
	public void showByName(string screen_name){
		if(WelrotroSNGRequest.isOpenPlatform)
		{
			WelrotroLog.Debug("这里是Android设备!!!");
			jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
			activity.Call("showByName", screen_name);
		}		
	}

	
	/******
     * get the  no app friend list
     *
     * @param appKey
     * @param uid
     * @param count optional: single page return the number of records, default 50, maximum 100
     * @param cursor optional: specifies the relative of the current page result set; defaults to 0
     * @param trim_status optional: false value is said to return status information for each piece; default false
     */
	public void getNoAppFriendInfos(string appKey,long uid,int count,int page,bool trim_status){
		if(WelrotroSNGRequest.isOpenPlatform)
		{
			WelrotroLog.Debug("这里是Android设备!!!");
			jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
			// uid is a C# long and trim_status a bool, so the Java side must declare long and
			// boolean in those positions for Call to resolve the method.
			activity.Call("getNoAppFriendInfos", appKey,uid,count,page,trim_status);
		}
	}
	
	/******
	 * 获取邀请用户加入列表
	 */
	public void getUsedBilaterals(int count , int page)
	{
		if(WelrotroSNGRequest.isOpenPlatform)
		{
			WelrotroLog.Debug("这里是Android设备!!!");
			jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
			activity.Call("getUsedBilaterals", count,page);
		}
	}
	
	
	public void invateUI(string message_,string logo_url_){
		if(WelrotroSNGRequest.isOpenPlatform)
		{
			WelrotroLog.Debug("这里是Android设备!!!");
			jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
			// The result arrives at invateUICallBack in WelrotroSNGCallBack, which handles it
			// locally in InvateFriend.
			activity.Call("invateUI", message_, logo_url_);
		}
	}
	
}
}
