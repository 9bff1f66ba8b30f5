/*
 * Receives string results from the native social layer on a Unity component and routes them by
 * method name. The region marked for iOS only logs each JSON payload; getUserInfo and
 * getRankingListWithRankKey also show it through TestSNG.DebugText. In the Android region, most
 * payloads are passed unchanged to the WelrotroSNGAndroidCallBack singleton. The login and
 * invite-UI results are handled here by JalvabexAuthorization and InvateFriend instead, and
 * showOffByMessageCallBack drops its payload. HasErrowCode is the shared test those local handlers
 * use to decide whether a payload succeeded.
 */
using UnityEngine;
using System.Text;//使用到Encoding类
using System;//使用到Exception类
using System.IO;//使到文件流类FileStream
using System.Collections.Generic;
using WelroTro;
using LitJson;

namespace WelroTro
{
/// <summary>
/// Every handler takes one string and returns void, the shape needed for a method to be reached by
/// name through Unity's message dispatch on the GameObject that carries this component.
/// </summary>
public class WelrotroSNGCallBack:MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	#region IOS actionback
	#region iOS初始化sdk
	public void checkForUpdateWithChannelid(string jsonInfo){
		WelrotroLog.Debug(jsonInfo);
	}
    #endregion

    public void showGiftWithGiftKey(string jsonInfo)
    {
        WelrotroLog.Debug(jsonInfo);
    }

    public void receiveBatchGiftWithGiftIds(string jsonInfo)
    {
        WelrotroLog.Debug(jsonInfo);
    }

    public void showoffFriendWithUids(string jsonInfo)
    {
        WelrotroLog.Debug(jsonInfo);
    }

    public void sendWeiboWithPic(string jsonInfo)
    {
        WelrotroLog.Debug(jsonInfo);
    }

    public void getUserInfo(string jsonInfo)
    {
        WelrotroLog.Debug(jsonInfo);
        TestSNG.DebugText(jsonInfo);
    }

    public void getArchiveWithArchiveKey(string jsonInfo)
    {
        WelrotroLog.Debug(jsonInfo);
    }

    public void getRankingListWithRankKey(string jsonInfo)
    {
        WelrotroLog.Debug(jsonInfo);
        TestSNG.DebugText(jsonInfo);
    }

    public void getMyRankListWithRankKey(string jsonInfo)
    {
        WelrotroLog.Debug(jsonInfo);
    }

    public void getRankOrderWithRankKey(string jsonInfo)
    {
        WelrotroLog.Debug(jsonInfo);
    }

    public void updateDataWithRankKey(string jsonInfo)
    {
        WelrotroLog.Debug(jsonInfo);
    }

    public void startAppWithNeedPower(string jsonInfo)
    {
        WelrotroLog.Debug(jsonInfo);
    }

    public void syncPowerWithPowerKey(string jsonInfo)
    {
        WelrotroLog.Debug(jsonInfo);
    }

    public void giveGiftWithGiftKey(string jsonInfo)
    {
        WelrotroLog.Debug(jsonInfo);
    }

    public void giveGiftNotifyWithGiftId(string jsonInfo)
    {
        WelrotroLog.Debug(jsonInfo);
    }

    public void updateReceiveGiftByUserSettingWithSettingValue(string jsonInfo)
    {
        WelrotroLog.Debug(jsonInfo);
    }

    public void createFriendshipsWithUid(string jsonInfo)
    {
        WelrotroLog.Debug(jsonInfo);
    }
    public void showNotificationWithType(string jsonInfo)
    {
        WelrotroLog.Debug(jsonInfo);
    }
    #endregion



    #region andriod actionback
    /// <summary>
    /// The login result stays in this class instead of going to WelrotroSNGAndroidCallBack like the
    /// other Android results.
    /// </summary>
    public void InitJalvabexLoginCallBack(string json)
    {
            JalvabexAuthorization(json);
    }

    public void CleckTokenCallBack(string json)
    {
        WelrotroSNGAndroidCallBack.GetInstance().CleckTokenCallBack(json);
    }

   
    public void GetUserIDCallBack(string json)
    {
        WelrotroSNGAndroidCallBack.GetInstance().GetUserIDCallBack(json);
    }

    public void GetRankInfoCallBack(string json)
    {
        WelrotroSNGAndroidCallBack.GetInstance().GetRankInfoCallBack(json);
    }

    public void showRankInAllCallBack(string json)
    {
        WelrotroSNGAndroidCallBack.GetInstance().showRankInAllCallBack(json);
    }

    public void showRankInAttentionCallBack(string json)
    {
        WelrotroSNGAndroidCallBack.GetInstance().showRankInAttentionCallBack(json);
    }

    public void showRankInFriendCallBack(string json)
    {
        WelrotroSNGAndroidCallBack.GetInstance().showRankInFriendCallBack(json);
    }

    public void queryCallBack(string json)
    {
        WelrotroSNGAndroidCallBack.GetInstance().queryCallBack(json);
    }

    public void queryInFriendCallBack(string json)
    {
        WelrotroSNGAndroidCallBack.GetInstance().queryInFriendCallBack(json);
    }

    public void queryInAttentionCallBack(string json)
    {
        WelrotroSNGAndroidCallBack.GetInstance().queryInAttentionCallBack(json);
    }

    public void queryInAllCallBack(string json)
    {
        WelrotroSNGAndroidCallBack.GetInstance().queryInAllCallBack(json);
    }

    public void invateCallBack(string json)
    {
        WelrotroSNGAndroidCallBack.GetInstance().invateCallBack(json);
    }

    /// <summary>
    /// Empty body, so this payload is neither logged nor forwarded.
    /// </summary>
    public void showOffByMessageCallBack(string json)
    {
    }

    public void showOffByFeedCallBack(string json)
    {
        WelrotroSNGAndroidCallBack.GetInstance().showOffByFeedCallBack(json);
    }

    public void showCallBack(string json)
    {
        WelrotroSNGAndroidCallBack.GetInstance().showCallBack(json);
    }

    public void showByNameCallBack(string json)
    {
        WelrotroSNGAndroidCallBack.GetInstance().showByNameCallBack(json);
    }

    public void getNoAppFriendInfosCallBack(string json)
    {
        WelrotroSNGAndroidCallBack.GetInstance().getNoAppFriendInfosCallBack(json);
    }

    public void getUsedBilateralsCallBack(string json)
    {
        WelrotroSNGAndroidCallBack.GetInstance().getUsedBilateralsCallBack(json);
    }

    public void invateUICallBack(string json)
    {
        InvateFriend(json);
    }
    #endregion


    #region CallBack
    /// <summary>
    /// Reads the account fields only when HasErrowCode returns true. A payload without an
    /// AccountParameter object, or without any of its three keys, throws KeyNotFoundException out
    /// of this method.
    /// </summary>
    public void JalvabexAuthorization(string json) {
			
            if (HasErrowCode(json))
            {
                JsonData data1 = JsonMapper.ToObject(json);
                JsonData data  = data1["AccountParameter"];
                // The cast needs userId to be a JSON string holding digits: "42" parses to 42,
                // while "12a" makes long.Parse throw FormatException.
                long uuserIdss = long.Parse((string)data["userId"]);
                string uaccessToken = (string)data["accessToken"];
                string uexpiresIns = (string)data["expiresIn"];

            }
			
			
		}
	
	

		/// <summary>
		/// Logs the whole payload when it has no error key and does nothing otherwise.
		/// </summary>
		public void InvateFriend(string json) {
			if (HasErrowCode(json))
            {
               
                WelrotroLog.Debug("成功 ID : " +json);
            }
        }

        public void ShowOffFriend(string json)
        {
            if (HasErrowCode(json))
            {

                WelrotroLog.Debug("炫耀成功 : " + json);
            }
        }

        /// <summary>
        /// Uses the same success test and the same log text as ShowOffFriend.
        /// </summary>
        public void GetUsedBilaterals(string json)
        {
            if (HasErrowCode(json))
            {
                WelrotroLog.Debug("炫耀成功 : " + json);
            }
        }

        /// <summary>
        /// Returns true when the payload has no "error" key and false when it has one. For example,
        /// {"userId":"1"} gives true and {"error":"x"} gives false, so callers treat true as
        /// success.
        /// </summary>
        public bool HasErrowCode(string json)
        {
            // Parsing happens outside the try, so malformed JSON throws out of this method instead
            // of returning either value.
            JsonData data  =  JsonMapper.ToObject(json);
            try
            {
                // Only the presence of the key is tested; any string value stored under "error"
                // makes the method return false.
                string errorcode = (string)data["error"];
            }
            catch(KeyNotFoundException)
            {
                // LitJson's object indexer raises KeyNotFoundException for a missing key, and that
                // exception is what signals success here.
                return true;
            }
            return false;
        }
	#endregion
}
}
