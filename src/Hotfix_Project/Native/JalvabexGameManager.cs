/*
 * Bridges Unity and the Android activity for login, payment, sharing, channel id and request
 * signing. Outgoing calls reach the activity through m_activity.Call. Java answers by calling the
 * public one-string methods such as LoginSuc, PaySuccess or OnAuthSuc, whose log text says Java
 * sent them. Each request first stores its callback in a field so that the later answer can find
 * it, and several answers clear that field after one use. m_activity is only set in Awake, so
 * every native call depends on Awake having run. Pay also starts TalkingData charge tracking under
 * a generated order id, which PaySuccess or SMSPaySuccess reports as complete.
 */
using UnityEngine;
using System.Collections;
using System;
using LitJson;
using System.Text;
using WelroTro.Data.PlayerData;

public class JalvabexGameManager : MonoBehaviour
{

	/// <summary>
	/// Current Android activity. It is set in Awake only outside the Windows and macOS editors and
	/// stays null inside them, which is why the calls below check the platform first.
	/// </summary>
	AndroidJavaObject m_activity;

	/// <summary>
	/// Set by Login. LoginSuc, LoginFailed and LoginCancel all call it: the first with the raw
	/// JSON, the others with the literal "error" or "cancel". It is never cleared, so it keeps
	/// serving later answers until Login replaces it.
	/// </summary>
	NativeManager.LoginSuc loginSuc;

	/// <summary>
	/// Set by SwitchAccount and called by SwitchAccountCallBack with the raw JSON. It is never
	/// cleared.
	/// </summary>
	NativeManager.SwitchAccountSuc switchAccountSuc;

	/// <summary>
	/// Set by Pay. Only PaySuccess and SMSPaySuccess call it, always with true. PayFailed and
	/// PayCancel never call it, so a caller gets no call on failure or cancel.
	/// </summary>
	NativeManager.PayCallBack paySuc;
    /// <summary>
    /// Set by GetNativeEncry. SetNativeEncry calls it at most once and then clears it.
    /// </summary>
    NativeManager.GetEncryString getEncry;
	/// <summary>
	/// Order id of the payment being tracked in TalkingData. Empty means none. Pay sets it, and
	/// PaySuccess, SMSPaySuccess, PayFailed and PayCancel reset it to empty.
	/// </summary>
	string orderid = string.Empty;
	/// <summary>
	/// Added to the tick count and used as a shift in GenerateCheckCodeNum, so two ids made within
	/// the same tick get different seeds. It only grows.
	/// </summary>
	int rep = 0;

	void Awake()
	{
        DontDestroyManager.AddDontDestroy(this.gameObject);
		// Outside the two editors the code assumes Android and takes UnityPlayer.currentActivity
		// as the target for all native calls.
		if (Application.platform != RuntimePlatform.WindowsEditor && Application.platform != RuntimePlatform.OSXEditor)
		{
			AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			m_activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
		}
	}

	public void Login(NativeManager.LoginSuc login)
	{
		if (Application.platform != RuntimePlatform.WindowsEditor && Application.platform != RuntimePlatform.OSXEditor)
		{
			loginSuc = login;
			// The callback is stored before the native call so that an immediate answer finds it.
			// In the editors nothing is stored and the callback never runs.
			m_activity.Call("Login");
		}
	}

	public void ReportUser(GameUser user)
	{
		if (Application.platform != RuntimePlatform.WindowsEditor && Application.platform != RuntimePlatform.OSXEditor)
		{
			// The activity receives GameUser's string form, so the format depends on
			// GameUser.ToString.
			m_activity.Call("ReportUser", user.ToString());
		}
	}

	public bool IsLogin()
	{
		if (Application.platform != RuntimePlatform.WindowsEditor && Application.platform != RuntimePlatform.OSXEditor)
		{
			// Asks the activity synchronously. The editors always get false.
			return m_activity.Call<bool>("IsLogin");
		}
		return false;
	}

	public void Exit()
	{
		if (Application.platform != RuntimePlatform.WindowsEditor && Application.platform != RuntimePlatform.OSXEditor)
		{
			// A success answer arrives as ExitSuccess, which quits through PlayerInfo. ExitFailed
			// only logs.
			m_activity.Call("Exit");
		}
	}

	public void SwitchAccount(NativeManager.SwitchAccountSuc switchAccount)
	{
		if (Application.platform != RuntimePlatform.WindowsEditor && Application.platform != RuntimePlatform.OSXEditor)
		{
			switchAccountSuc = switchAccount;
			m_activity.Call("SwitchAccount");
		}
	}

	public void InitAdTracking()
	{
		if (Application.platform != RuntimePlatform.WindowsEditor && Application.platform != RuntimePlatform.OSXEditor)
		{
            // Sends NativeConstant.channelId as it is at call time. If SetNativeChannelID has not
            // run yet, the value it held before is sent.
            m_activity.Call("AdInit", "YOUR_AD_TRACKING_APP_KEY", NativeConstant.channelId);
		}
	}

	public void RegisterAccount(string userID)
	{
		if (Application.platform != RuntimePlatform.WindowsEditor && Application.platform != RuntimePlatform.OSXEditor)
		{
			m_activity.Call("AdRegister", userID);
		}
	}

	public void Pay(GameUser user, GameProduct product, NativeManager.PayCallBack callBack, int type = 0)
	{
		if (Application.platform != RuntimePlatform.WindowsEditor && Application.platform != RuntimePlatform.OSXEditor)
		{
			paySuc = callBack;
			// The order matters here: the native Pay is called before product.pt is parsed below.
			m_activity.Call("Pay", user.ToString(), product.ToString(), 
                type.ToString());
            // product.pt must have at least two '|'-separated parts, with an integer second part.
            // For example, "x|3" gives level 3. Anything else makes Split indexing or int.Parse
            // throw.
            string[] strs2 = product.pt.Split('|');
            int ptlevel = int.Parse(strs2[1]);
            // Replaces any earlier order id, so only the most recent Pay is tracked. The id is
            // "order" plus 50 digits, 55 characters in all.
            orderid = GenerateCheckCodeNum(50);
            // The amount is divided by 100 before reporting: an amount of 600 is reported as 6
            // CNY. The last argument labels the payment as third-party.
            TDGAVirtualCurrency.OnChargeRequest(orderid, product.productId, product.amount/100, "CNY", ptlevel, "第三方");
		}
	}

    /// <summary>
    /// Set by GetNaitiveChannelID. SetNativeChannelID runs it once and clears it.
    /// </summary>
    System.Action ChannelCall;
    public void GetNaitiveChannelID(System.Action call)
    {
        ChannelCall = call;
        //优先 服务器端返回的结果（使用安卓端接口获取代码）
        if (LinesDefine.isGetChannelID)
        {
            SetNativeChannelID(PlayerInfo.instance.playerData.channelID.ToString());
        }
        else
        {
            // This branch has no editor check. It reads the id from a static Java method instead
            // of asking the activity.
            AndroidJavaClass ajc = new AndroidJavaClass("com.wyx.game.xwz.Unity2Java");
            string id = ajc.CallStatic<string>("GetChannelID");
            SetNativeChannelID(id);
        }
    }

    public void SetNativeChannelID(string channelid)
    {
        // int.Parse throws on text that is not an integer. The round trip normalises the text, so
        // "007" becomes "7", and NativeConstant.channelId and playerData.channelID end up
        // agreeing.
        int id = int.Parse(channelid);
        NativeConstant.channelId = id.ToString();
        // Later GetNaitiveChannelID calls take the stored-id branch instead of asking Java again.
        LinesDefine.isGetChannelID = true;
        if (ChannelCall != null)
        {
            // The callback runs before playerData.channelID is written below. While it runs, only
            // NativeConstant.channelId holds the new id.
            ChannelCall();
            ChannelCall = null;
        }
        PlayerInfo.instance.playerData.channelID = id;     
    }

    string GenerateCheckCodeNum(int codeCount)
    {
        string str = string.Empty;
        // Reads rep before incrementing it. On the first call the seed uses ticks plus 0 and then
        // a shift of 1.
        long num2 = DateTime.Now.Ticks + rep;
        rep++;
        // Seed is the low 32 bits of num2, OR-ed with num2 shifted right by rep and truncated to
        // int. A long shift only uses the low 6 bits of the count, so rep 64 shifts by 0 again.
        System.Random random = new System.Random(((int)(((ulong)num2) & 0xffffffffL)) | ((int)(num2 >> rep)));
        for (int i = 0; i < codeCount; i++)
        {
            int num = random.Next();
            // Random.Next is never negative, so num % 10 is 0 to 9, and adding 0x30 gives the
            // characters '0' to '9'.
            str = str + ((char)(0x30 + ((ushort)(num % 10)))).ToString();
        }
        return "order" + str;
    }


	public void LoginSuc(string json)
	{
		// Passes the raw JSON on unchanged. The receiver tells it apart from the "error" and
		// "cancel" markers used by the two methods below.
		Debuger.Log("===========java 通知unity LoginSuc================" + json);
		if (loginSuc != null)
		{
			loginSuc(json);
		}
	}

	public void LoginFailed(string str)
	{
		Debuger.Log("===========java 通知unity LoginFailed================" + str);
		if (loginSuc != null)
		{
			// Failure reuses the login delegate with the literal "error" rather than a separate
			// callback.
			loginSuc("error");
		}
	}

	public void LoginCancel(string str)
	{
		Debuger.Log("===========java 通知unity LoginCancel================" + str);
		if (loginSuc != null)
		{
			loginSuc("cancel");
		}
	}
    /// <summary>
    /// 微博登出退出游戏
    /// </summary>
    /// <param name="str"></param>
	public void Logout(string str)
	{
        Debuger.Log("===========unity 通知java Logout================" + str);
        // The editors have no native side, so there OnLogout is called directly to run the same
        // game-side logout.
        if (Application.platform != RuntimePlatform.WindowsEditor && Application.platform != RuntimePlatform.OSXEditor)
        {
            m_activity.Call("logout");
        }
        else 
        {
            OnLogout(string.Empty);
        }
        
	}
    /// <summary>
    /// java 通知unity退出游戏
    /// </summary>
    /// <param name="str"></param>
    public void OnLogout(string str)
    {
        Debuger.Log("===========java 通知unity OnLogout================" + str);
        // Game-side logout is done entirely by PlayerInfo.LogOutCallBack. It runs both for Java's
        // notice and for the editor path of Logout.
        PlayerInfo.instance.LogOutCallBack();
    }

	public void PaySuccess(string str)
	{
		Debuger.Log("===========java 通知unity PaySuccess================" + str);
		// paySuc is not cleared, so a repeated success answer runs the same callback again.
		if (paySuc != null)
		{
			paySuc(true);
		}
        // The charge is reported once: clearing orderid makes a second success skip this block.
        if (orderid != string.Empty)
        {
            TDGAVirtualCurrency.OnChargeSuccess(orderid);
            orderid = string.Empty;
        }
	}

	public void PayFailed(string str)
	{
		Debuger.Log("===========java 通知unity PayFailed================" + str);
        // Shows a "payment failed" prompt on PlayerInfoUICanvas and drops the order id without
        // reporting it.
        SystemPopUpBox.GetInstance().ShowPromptInfoBg("支付失败", "PlayerInfoUICanvas");
        orderid = string.Empty;
    }

	public void PayCancel(string str)
	{
		Debuger.Log("===========java 通知unity onPayCancel================" + str);
        orderid = string.Empty;
	}

	public void InitSuccess(string str)
	{
		Debuger.Log("===========java 通知unity InitSuccess================" + str);
	}

	public void InitFailed(string str)
	{
		Debuger.Log("===========java 通知unity InitFailed================" + str);
	}

	public void ExitSuccess(string str)
	{
		Debuger.Log("===========java 通知unity ExitSuccess================" + str);
        // A successful native exit ends the game through PlayerInfo.QuitGame.
        PlayerInfo.instance.QuitGame();
	}

	public void ExitFailed(string str)
	{
		Debuger.Log("===========java 通知unity ExitFailed================" + str);
	}

	public void SwitchAccountCallBack(string json)
	{
		Debuger.Log("===========SwitchAccount================" + json);
		if (switchAccountSuc != null)
		{
			// Forwards the raw JSON. The delegate stays set for later switches.
			switchAccountSuc(json);
		}
	}

    /// <summary>
    /// Set by GotoWBAuth, even in the editors. OnAuthSuc runs it once and clears it.
    /// </summary>
    System.Action authCallBack;
    /// <summary>
    /// 跳转至授权绑定微博界面
    /// </summary>
    public void GotoWBAuth(System.Action call)
    {
        authCallBack = call;
        if (Application.platform != RuntimePlatform.WindowsEditor && Application.platform != RuntimePlatform.OSXEditor)
        {
            // The answer arrives as OnAuthSuc or OnAuthFail.
            m_activity.Call("GotoWBAuth");
        }
    }

    /// <summary>
    /// 授权绑定微博成功回调
    /// </summary>
    public void OnAuthSuc(string tokeninfo)
    {
        // Expects "suid|token|..." with at least three parts. For example, "a|b|c" gives bindSuid
        // "a" and bindToken "b", and the third part is never read.
        string[] strInfo = tokeninfo.Split(('|'));
        foreach (string str in strInfo)
        {
            Debuger.Log("===================="+str);
        }
        if (strInfo.Length < 3)
        {
            // With fewer than three parts nothing is stored and authCallBack stays set for a later
            // answer.
            return;
        }
        // A non-empty bindSuid is what NativeManager.isWeiboBind checks, together with isHaveBind.
        PlayerInfo.instance.playerData.bindSuid =  strInfo[0];
        PlayerInfo.instance.playerData.bindToken = strInfo[1];
        if (authCallBack != null)
        {
            authCallBack();
            authCallBack = null;
        }
    }
    /// <summary>
    /// 授权绑定微博失败回调
    /// </summary>
    public void OnAuthFail(string error)
    {
        // Only logs. authCallBack is left set.
        Debuger.Log("========OnAuthFail============");
    }

    /// <summary>
    /// 获取用户绑定状态信息
    /// </summary>
    public void SetAuthTime(string info)
    {
        Debuger.Log("========SetAuthTime============");
        // Same three-part parse as OnAuthSuc, but it runs no callback.
        string[] strInfo = info.Split(('|'));
        foreach (string str in strInfo)
        {
            Debuger.Log("====================" + str);
        }
        if (strInfo.Length < 3)
        {
            return;
        }
        PlayerInfo.instance.playerData.bindSuid = strInfo[0];
        PlayerInfo.instance.playerData.bindToken = strInfo[1];
    }
    /// <summary>
    /// 添加本地推送
    /// </summary>
    /// <param name="json"></param>
    public void AddLocalNotify(string json)
    {
        if (Application.platform != RuntimePlatform.WindowsEditor && Application.platform != RuntimePlatform.OSXEditor)
        {
        }
    }
    /// <summary>
    /// 开启本地推送
    /// </summary>
    public void SetNotifyOpen()
    {
        if (Application.platform != RuntimePlatform.WindowsEditor && Application.platform != RuntimePlatform.OSXEditor)
        {
        }
    }
    /// <summary>
    /// 关闭本地推送
    /// </summary>
    public void SetNotifyClose()
    {
        if (Application.platform != RuntimePlatform.WindowsEditor && Application.platform != RuntimePlatform.OSXEditor)
        {
        }
    }

    /// <summary>
    /// Set by LoadH5Games. H5GameCallBack runs it once and clears it.
    /// </summary>
    System.Action action;

    public void LoadH5Games(string url,System.Action fun)
    {
        action = fun;
        if (Application.platform != RuntimePlatform.WindowsEditor && Application.platform != RuntimePlatform.OSXEditor)
        {
            // The callback is stored even in the editors, where no answer will come.
            m_activity.Call("LoadH5Game", url);
        }
    }

    public void OnBackKeyDown(string str)
    {
        // Only logs. The back key needs no game action here.
        Debuger.Log("===========java 通知unity OnBackKeyDown================" + str);
    }

    public void GetNativeEncry(NativeManager.GetEncryString Encry)
    {
        // The callback is stored before the platform check, so in the editors it stays pending and
        // never runs.
        getEncry = Encry;
        if (Application.platform != RuntimePlatform.WindowsEditor && Application.platform != RuntimePlatform.OSXEditor)
        {
            m_activity.Call("GetEncryStr");
        }
    }

    public void SetNativeEncry(string str)
    {
        // The signature is stored before the callback runs, so the callback can already read
        // HttpFormData.signatureValue.
        HttpFormData.signatureValue = str;
        if (getEncry != null)
        {
            getEncry();
        }
        getEncry = null;
    }

    public void H5GameCallBack(string str)
    {
        if (action != null)
        {
            // Runs at most once per LoadH5Games. The field is cleared whether or not it was set.
            action ();
        }
        action = null;
    }

    public void H5ButtonPressed(string str)
    {
        string tip = "请先安装微信客户端";
        // CheckOpenOtherApp launches WeChat if a launch intent exists; otherwise it shows the
        // "install WeChat first" prompt.
        NativeManager.Instance.CheckOpenOtherApp("com.tencent.mm", tip);
    }

	public void ClearLocalNotify()
	{
		if (Application.platform != RuntimePlatform.WindowsEditor && Application.platform != RuntimePlatform.OSXEditor)
		{
		}
	}

    System.Action weixinCallBack;
    /// <summary>
    /// 发送微信朋友圈分享
    /// </summary>
    /// <param name="callBack"></param>
    /// <param name="title"></param>
    /// <param name="des"></param>
    /// <param name="icon"></param>
    /// <param name="type"></param>
	public void SendWeixinShare(System.Action callBack, string title, string des, string icon, int type, int messageeType,bool isslot)
	{
        // With isslot the share goes through the screenshot coroutine. Otherwise it is sent at
        // once, with the share text taken from AssetResources.
        string message = AssetResources.instance.weChatShareMessage;
        weixinCallBack = callBack;
		if (isslot)
		{
            StartCoroutine(CaptureScreenshotJPG(title, des, message, type, messageeType));
		}  
        else
        {
            // OpenOtherApp returns 1 only when WeChat has a launch intent. This branch has no
            // editor check of its own; NativeManager.WeixinShare only calls here outside the
            // editors.
            if (NativeManager.Instance.OpenOtherApp("com.tencent.mm") == 1)
            {
                m_activity.Call("shareToWeiXin", title.ToString(), des.ToString(),
                    message.ToString(), icon.ToString(), type.ToString(), messageeType.ToString());
            }
            else
            {
                SystemPopUpBox.GetInstance().ShowPromptInfoBg("请先安装微信客户端哦", "PlayerInfoUICanvas");
            }
        }
	}

    public void WeixinShareCallBack(string str)
    {
        Debuger.Log("=========WeixinShareCallBack=============="+str);
        // Only the exact text "success" counts. Any other answer is shown to the player as prompt
        // text.
        if(str.Equals("success"))
        {
            if(weixinCallBack != null)
            {
                weixinCallBack();
            }
        }
        else
        {
            Debuger.Log("====WeixinShareCallBack====="+str);
            SystemPopUpBox.GetInstance().ShowPromptInfoBg(str, "PlayerInfoUICanvas");
        }
        // Cleared on both paths, so one share answer ends the request.
        weixinCallBack = null;
    }
    /// <summary>
    /// 发送微博调用方法
    /// </summary>
    /// <param name="_message"></param>
    /// <param name="_picUrl"></param>
    /// <param name="_callBack"></param>
    /// <param name="_usePicUrl"></param>
    public void SendWeiBoMessageControine(string _message, string _picUrl, Action _callBack, 
        bool _usePicUrl, Transform promptParent = null)
    {
        // NativeManager is a plain class and cannot start coroutines, so the upload runs on this
        // MonoBehaviour.
        StartCoroutine(SendWeiBoMessage(_message,_picUrl,_callBack
            ,_usePicUrl,promptParent));
    }
    
    /// <summary>
    /// 发送微博分享
    /// </summary>
    /// <param name="_message">需要发送的微博信息</param>
    /// <param name="_picUrl">图片地址</param>
    /// <param name="promptParent">用于显示浮动提示的父节点 为 null时候使用MainCanvas</param>
    /// <param name="_callBack"></param>
    /// <param name="_usePicUrl">是否用网页地址来作为微博图片地址  false 则使用 截屏</param>
    /// <returns></returns>
    IEnumerator SendWeiBoMessage(string _message, string _picUrl, Action _callBack, 
        bool _usePicUrl, Transform promptParent = null)
    {
        //判断是否支持微博分享
        string _token = PlayerInfo.instance.playerData.channel;
        int _channelId = PlayerInfo.instance.playerData.channelID;
        // Sharing needs either a Weibo login or a Weibo bind. Without one, the player only gets a
        // prompt.
        if (NativeManager.Instance.canShareMessage)
        {
            NetLoading.GetInstance().ShowLoading();
            //微博分享调用
            WWWForm _form = new WWWForm();
            // Starts with the login channel string as the token. A bound account's bindToken takes
            // priority.
            string access_token = PlayerInfo.instance.playerData.channel;
            if (NativeManager.Instance.isWeiboBind)
            {
                access_token = PlayerInfo.instance.playerData.bindToken;
            }
            _form.AddField("access_token", access_token);
            _form.AddField("status", _message);
            // By default the pic endpoint is used with a screenshot. With _usePicUrl the text
            // endpoint is used instead, with the picture given as a url field.
            string _url = LinesDefine.WeiBoUpLoadUrlPic;
            if (_usePicUrl)
            {
                _form.AddField("url", _picUrl);
                _url = LinesDefine.WeiBoUpLoadUrlText;
            }
            else
            {
                // Waiting for the end of the frame ensures the frame is fully rendered before
                // CaptureScreenshot2 reads the screen pixels.
                yield return new WaitForEndOfFrame();
                _form.AddBinaryData("pic", CaptureScreenshot2());
            }
            WWW _getData = new WWW(_url, _form);
            yield return _getData;
            if (_getData.error != null)
            {
                Debuger.LogWarning("发送微博失败:error:  " + _getData.error);
                // The error text is matched by substring: "403" means incomplete Weibo
                // information, "timed out" asks for a retry, and anything else is treated as a
                // network problem.
                if (_getData.error.Contains("403"))
                {
                    SystemPopUpBox.GetInstance().ShowPromptWithParentAndDefaultCanvas("微博信息不足，分享失败", promptParent);
                }
                else if (_getData.error.Contains("timed out"))
                {
                    SystemPopUpBox.GetInstance().ShowPromptWithParentAndDefaultCanvas("分享超时请再次尝试", promptParent);
                }
                else
                {
                    SystemPopUpBox.GetInstance().ShowPromptWithParentAndDefaultCanvas("请连接网络后再次尝试", promptParent);
                }
                NetLoading.GetInstance().EndLoading();
            }
            else
            {
                JSONObject _json = new JSONObject(_getData.text);
                if (_json != null)
                {
                    NetLoading.GetInstance().EndLoading();
                    // A reply that parses but carries an "error" field counts as a failure even
                    // though the request itself succeeded.
                    if (_json.HasField("error"))
                    {
                        Debuger.LogWarning("发送微博失败:错误信息:" + _json.GetField("error") + ",ErrorCode:" + _json.GetField("error_code"));
                        SystemPopUpBox.GetInstance().ShowPromptWithParentAndDefaultCanvas("数据异常，请再次尝试", promptParent);
                        NetLoading.GetInstance().EndLoading();
                    }
                    else
                    {
                        // The callback runs only on a reply with no error field, before the
                        // success prompt is shown.
                        if (_callBack != null)
                        {
                            _callBack();
                        }
                        SystemPopUpBox.GetInstance().ShowPromptWithParentAndDefaultCanvas("分享成功!", promptParent);
                    }

                    NetLoading.GetInstance().EndLoading();
                }
            }
        }
        else
        {
            // The prompt depends on the build. Channel versions ask the player to bind Weibo in
            // settings; others ask them to log in with a Weibo account.
            if (LinesDefine.isChannelVersion)
            {
                SystemPopUpBox.GetInstance().ShowPromptWithParentAndDefaultCanvas("请前往设置内绑定微博", promptParent);
            }
            else
            {
                SystemPopUpBox.GetInstance().ShowPromptWithParentAndDefaultCanvas("请退出游戏，使用微博账号登录", promptParent);
            }
            NetLoading.GetInstance().EndLoading();
        }
    }

    IEnumerator CaptureScreenshotJPG(string title, string des, string icon, int type,
        int messageeType)
    {
        // Screen pixels can only be read after the frame has rendered.
        yield return new WaitForEndOfFrame();
        Rect rect = new Rect(0, 0, Screen.width, Screen.height);
        Texture2D screenShot = new Texture2D((int)rect.width, (int)rect.height, TextureFormat.RGB24, false);
        screenShot.ReadPixels(rect, 0, 0);
        screenShot.Apply();
        byte[] bytes = screenShot.EncodeToJPG();
        Debuger.Log("==============11111==================="+bytes.Length);
        // Size is in thousands of bytes, with integer division: 80500 bytes gives 80.
        var size = bytes.Length/1000;
        var quality = 100;
        JPGEncoder encoder = null;
        // Re-encodes at quality 100, 90, …, 10 until the size is at most 32, about 32 000 bytes.
        // That is at most ten passes, since 0 fails quality > 1. Example: 80 000 bytes at 100,
        // then 50 000 at 90, then 30 000 at 80 stops with the 30 000-byte result.
        while (size > 32 && quality > 1)
        {
            encoder = new JPGEncoder(screenShot, quality);
            encoder.doEncoding();

            // Wait until encoding is done
            while (!encoder.isDone)
            {
                // The encoder works over several frames, so the coroutine waits here each frame
                // until it is done.
                yield return null;
            }

            size = encoder.GetBytes().Length / 1000;
            quality -= 10;
            Debuger.Log("============2222222============" + encoder.GetBytes().Length);
        }
        // encoder is null only when the first JPG was already small enough, in which case those
        // bytes are shared.
        byte[] shareBytes = encoder != null ? encoder.GetBytes() : bytes;
        if (NativeManager.Instance.OpenOtherApp("com.tencent.mm") == 1)
        {
            m_activity.Call("shareToWeiXin", title.ToString(), des.ToString(), System.Text.Encoding.Default.GetString(shareBytes)
                , icon.ToString(), type.ToString(), messageeType.ToString());
        }
        else
        {
            SystemPopUpBox.GetInstance().ShowPromptInfoBg("请先安装微信客户端哦", "PlayerInfoUICanvas");
        }
    }

    #region 公共方法工具
    /// <summary>
    /// 客户端本地方法,复制字符串到粘帖板
    /// </summary>
    /// <param name="text"></param>
    public void CopyStringToClipboard(string text)
    {
        // No editor check here. NativeManager.CopyToClipBoard applies it before calling.
        m_activity.Call("copyText", text);
    }

    /// <summary>
    /// 检查客户端是否安装QQ
    /// </summary>
    /// <returns> 0=失败 1=成功</returns>
    public int HasInstallQQ()
    {
        // Returns 1 only when QQ has a launch intent, and 0 otherwise or in the editors.
        return NativeManager.Instance.OpenOtherApp("com.tencent.mobileqq");
    }

    /// <summary>
    /// 截屏转化为字节数组
    /// </summary>
    /// <param name="isNeedResize"></param>
    /// <returns></returns>
    byte[] CaptureScreenshot2(bool isNeedResize = false)
    {
        // Reads the current screen, so the caller must wait for the end of the frame first, as
        // SendWeiBoMessage does.
        Rect rect = new Rect(0, 0, Screen.width, Screen.height);
        Texture2D screenShot = new Texture2D((int)rect.width, (int)rect.height, TextureFormat.RGB24, false);
        screenShot.ReadPixels(rect, 0, 0);
        if (isNeedResize)
        {
            // Resizing happens before Apply, and only when asked. The default gives a PNG at full
            // screen size.
            screenShot.Resize(400, 400);
        }
        screenShot.Apply();
        byte[] basebyte = screenShot.EncodeToPNG();
        Debuger.Log("CaptureScreenshot2CaptureScreenshot2=" +basebyte.Length);
        return basebyte;
    }
    #endregion

    #region 游戏逻辑方法
    /// <summary>
    /// 退出游戏
    /// </summary>
    void OnDestroy()
    {
        Debuger.Log("=================OnDestroy===============");
    }
    /// <summary>
    /// 推送消息
    /// </summary>
    private void SetNotifyTime()
    {
        // Only players with playerNotifiy equal to 1 get the reminder.
        if (PlayerInfo.instance.playerData.playerNotifiy != 1)
            return;
        if (PlayerInfo.instance.playerData.playerRemainEnergy < PlayerInfo.instance.playerData.playerMaxEnergy)
        {
            // The next point comes at GetNextGiveEnergyTime, so one point is removed before
            // multiplying. Example: max 10, current 7, timer 300 gives remain 2 and a send time of
            // the next-point time plus 600.
            int remain = PlayerInfo.instance.playerData.playerMaxEnergy - PlayerInfo.instance.playerData.playerRemainEnergy - 1;
            long remainTime = remain * PlayerInfo.instance.playerData.flashRefillTimer;
            long sendTime = PlayerInfo.instance.GetNextGiveEnergyTime() + remainTime;
            PushMessageLocalData localData = new PushMessageLocalData("樱桃小丸子提醒", "您的体力已经回复满！！！", sendTime);
            // Passes the notification as JSON, built by PushMessageLocalData.ToString.
            AddLocalNotify(localData.ToString());
        }
    }
    #endregion

    #region 短信计费方法
    /// <summary>
    /// 短信计费成功回调
    /// </summary>
    public void SMSPaySuccess(string str)
    {
        Debuger.Log("===========java 通知unity SMSPaySuccess================" + str);
        // The SMS record is stored and, when LinesDefine.IsConnnet is true, sent straight away.
        // Both steps happen only when a pay callback is registered.
        if (paySuc != null)
        {
            paySuc(true);
            SMSPayDataManager.GetInstance().AddSMSPayData(str);
            if (LinesDefine.IsConnnet)
            {
                SMSPayDataManager.GetInstance().SendSMSPay(null);
            }
        }
        // Same one-time charge report as in PaySuccess.
        if (orderid != string.Empty)
        {
            TDGAVirtualCurrency.OnChargeSuccess(orderid);
            orderid = string.Empty;
        }
    }
    #endregion

}
