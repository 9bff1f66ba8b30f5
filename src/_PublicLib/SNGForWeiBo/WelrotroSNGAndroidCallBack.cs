using System.Collections;
using LitJson;

namespace WelroTro
{
/// <summary>
/// Answers of the Weibo SDK on Android, handed on by WelrotroSNGCallBack: each is a JSON
/// text, with an "error" field when the request failed.
/// </summary>
public class WelrotroSNGAndroidCallBack {

	static WelrotroSNGAndroidCallBack _instance = null;

	public static WelrotroSNGAndroidCallBack GetInstance(){
		if(_instance == null){
			_instance = new WelrotroSNGAndroidCallBack();
		}
		return _instance;
	}

	public void CleckTokenCallBack(string json){
		OnAnswer("CleckToken", json);
	}

	public void GetUserIDCallBack(string json){
		OnAnswer("GetUserID", json);
	}

	public void GetRankInfoCallBack(string json){
		OnAnswer("GetRankInfo", json);
	}

	public void showRankInAllCallBack(string json){
		OnAnswer("showRankInAll", json);
	}

	public void showRankInAttentionCallBack(string json){
		OnAnswer("showRankInAttention", json);
	}

	public void showRankInFriendCallBack(string json){
		OnAnswer("showRankInFriend", json);
	}

	public void queryCallBack(string json){
		OnAnswer("query", json);
	}

	public void queryInFriendCallBack(string json){
		OnAnswer("queryInFriend", json);
	}

	public void queryInAttentionCallBack(string json){
		OnAnswer("queryInAttention", json);
	}

	public void queryInAllCallBack(string json){
		OnAnswer("queryInAll", json);
	}

	public void invateCallBack(string json){
		OnAnswer("invate", json);
	}

	public void showOffByFeedCallBack(string json){
		OnAnswer("showOffByFeed", json);
	}

	public void showCallBack(string json){
		OnAnswer("show", json);
	}

	public void showByNameCallBack(string json){
		OnAnswer("showByName", json);
	}

	public void getNoAppFriendInfosCallBack(string json){
		OnAnswer("getNoAppFriendInfos", json);
	}

	public void getUsedBilateralsCallBack(string json){
		OnAnswer("getUsedBilaterals", json);
	}

	// logs the answer, as a failure when the SDK reported an error
	void OnAnswer(string action, string json){
		JsonData data = JsonMapper.ToObject(json);
		if(((IDictionary)data).Contains("error")){
			WelrotroLog.warn(action + " failed : " + json);
			return;
		}
		WelrotroLog.Debug(action + " : " + json);
	}
}
}
