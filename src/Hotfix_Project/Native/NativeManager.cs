/*
 * Singleton front for native features, created on first access to Instance; it is a plain class,
 * not a MonoBehaviour. InitNative must run first to create the JalvabexGameManager component.
 * Until then the forwarding methods either log a warning or do nothing, and IsLogin returns false.
 * Apart from forwarding, it works out Weibo login and bind status from PlayerInfo's playerData and
 * checks for installed apps through Android's PackageManager. The delegate types it declares are
 * the callbacks that JalvabexGameManager stores until the native answer arrives.
 */
using System;
using UnityEngine;
using WelroTro.Data.PlayerData;

/// <summary>
/// 调用native方法管理类
/// </summary>
public class NativeManager  {

    #region 静态单例
	/// <summary>
	/// Created the first time Instance is read. It has no component until InitNative runs.
	/// </summary>
	private static NativeManager _instance;
	/// <summary>
	/// Set only by InitNative. Every forwarding method checks it for null.
	/// </summary>
	private JalvabexGameManager jalvabexGameManager;

    public static NativeManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new NativeManager();
            }
            return _instance;
        }
    }
	#endregion

	/// <summary>
	/// 初始化渠道
	/// </summary>
	public void InitNative()
	{
        // Each call creates a new GameObject with its own component and keeps a reference only to
        // the newest one.
        GameObject jalvabexGameObj = new GameObject();
        jalvabexGameObj.name = "NativeManager";
        jalvabexGameManager = jalvabexGameObj.AddComponent<JalvabexGameManager>();
	}

    /// <summary>
    /// 第三方分析
    /// </summary>
    public void InitTalkingData()
    {
        // Starts TalkingData with NativeConstant.channelId as it is at call time.
        TalkingDataGA.OnStart("YOUR_TALKINGDATA_APP_ID", NativeConstant.channelId);
        // Looks the object up by name, so repeated calls create at most one TalkingDataManager
        // object.
        GameObject updateObj = GameObject.Find("TalkingDataManager");
        if (updateObj == null)
        {
            GameObject go = new GameObject();
            go.name = "TalkingDataManager";
            go.AddComponent<TalkingDataManager>();
        }
    }   

    /// <summary>
    /// 外部平台登录
    /// </summary>
    /// <param name="login"></param>
    public void Login(LoginSuc login)
    {
        Debuger.Log("=============Untiy调用微博登录方法===========");
        // All the forwarding methods below follow this pattern: if InitNative has not run, the
        // request is dropped with a warning and its callback never runs.
        if (jalvabexGameManager != null)
        {
            jalvabexGameManager.Login(login);
        }
        else {
            Debuger.LogWarning("jalvabexGameManager = null");
        }
    }

    /// <summary>
    /// 外部平台注销
    /// </summary>
    public void Logout()
    {
        Debuger.Log("=============Untiy调用微博注销方法===========");
        if (jalvabexGameManager != null)
        {
            jalvabexGameManager.Logout(string.Empty);
        }
        else
        {
            Debuger.LogWarning("jalvabexGameManager = null");
        }
    }

    /// <summary>
    /// 外部平台用户信息上传
    /// </summary>
    /// <param name="user"></param>
    public void ReportUser(GameUser user)
    {
        Debuger.Log("=============Untiy调用微博用户信息方法==========="+user.ToString());
        if (jalvabexGameManager != null)
        {
            jalvabexGameManager.ReportUser(user);
        }
        else
        {
            Debuger.LogWarning("jalvabexGameManager = null");
        }
    }

    /// <summary>
    /// 外部平台是否登录
    /// </summary>
    /// <returns></returns>
    public bool IsLogin()
    {
        Debuger.Log("=============Untiy调用是否登录过方法===========");
        if (jalvabexGameManager != null)
        {
            // Gives false both before InitNative and in the editors.
            return jalvabexGameManager.IsLogin();
        }
        Debuger.LogWarning("jalvabexGameManager = null");
        return false;
    }

    /// <summary>
    /// 退出游戏
    /// </summary>
    public void Exit()
    {
        Debuger.Log("=============Untiy调用退出方法===========");
        if (jalvabexGameManager != null)
        {
            jalvabexGameManager.Exit();
        }
        else
        {
            Debuger.LogWarning("jalvabexGameManager = null");
        }
    }

    /// <summary>
    /// 切换其他平台账号
    /// </summary>
    /// <param name="switchAccount"></param>
    public void SwitchAccount(SwitchAccountSuc switchAccount)
    {
        Debuger.Log("=============Untiy调用切换账号方法===========");
        if (jalvabexGameManager != null)
        {
            jalvabexGameManager.SwitchAccount(switchAccount);
        }
        else
        {
            Debuger.LogWarning("jalvabexGameManager = null");
        }
    }

    /// <summary>
    /// 调用第三方平台支付方法
    /// </summary>
    /// <param name="user"></param>
    /// <param name="product"></param>
    /// <param name="call"></param>
    /// <param name="type"></param>
    public void Pay(GameUser user, GameProduct product, PayCallBack call,int type = 0)
    {
        Debuger.Log("=============Untiy调用支付方法===========");
        if (jalvabexGameManager != null)
        {
            jalvabexGameManager.Pay(user, product, call, type);
        }
        else
        {
            Debuger.LogWarning("jalvabexGameManager = null");
        }
    }

    /// <summary>
    /// 本地分享类型
    /// </summary>
    /// <returns></returns>
    public int GetShareType()
    {
        // Fixed value. No platform or player data is consulted.
        return 2;
    }

    /// <summary>
    /// Takes no data. The signature itself is placed in HttpFormData.signatureValue before this is
    /// called.
    /// </summary>
    public delegate void GetEncryString();

    /// <summary>
    /// Receives the login JSON, or the literal "error" or "cancel" on failure or cancellation.
    /// </summary>
    public delegate void LoginSuc(string info);

    /// <summary>
    /// In the code shown it is only ever called with true.
    /// </summary>
    public delegate void PayCallBack(bool isSuc);

    public delegate void SwitchAccountSuc(string info);

    /// <summary>
    /// 获取渠道加密随机数
    /// </summary>
    /// <param name="encry"></param>
    public void GetNativeEncryStr(GetEncryString encry)
    {
        // Unlike the methods above, it gives no warning when not initialised; the callback simply
        // never runs.
        if (jalvabexGameManager != null)
        {
            jalvabexGameManager.GetNativeEncry(encry);
        }
    }

    /// <summary>
    /// 获取渠道ID
    /// </summary>
    /// <param name="encry"></param>
    public void GetNativeChannelID(System.Action encry)  
    {
        if (jalvabexGameManager != null)
        {
            jalvabexGameManager.GetNaitiveChannelID(encry);
        }
    }

    /// <summary>
    /// 发送微信分享
    /// </summary>
    /// <param name="callback">成功回掉</param>
    /// <param name="title">分享标题</param>
    /// <param name="des">分享描述</param>
    /// <param name="icon">中奖连线icon</param>
    /// <param name="type">中奖列数</param>
    /// <param name="messageeType">分享微信所需参数</param>
    public void WeixinShare( Action callback, string title, string des, string icon, int type, int messageeType ,bool isSlot = false)
    {
        Debuger.Log("============WeixinShare===================");
        // Skipped entirely in the editors, so the callback never runs there.
        if (Application.platform != RuntimePlatform.WindowsEditor && Application.platform != RuntimePlatform.OSXEditor && jalvabexGameManager != null)
        {
            jalvabexGameManager.SendWeixinShare( callback, title, des, icon, type, messageeType,isSlot);
        }
    }

    /// <summary>
    /// 客户端本地方法 复制字符串到粘贴版
    /// </summary>
    /// <param name="str"></param>
    public void CopyToClipBoard(string str)
    {
        Debuger.Log("============CopyToClipBoard===================");
        // Guards the platform because JalvabexGameManager.CopyStringToClipboard does not.
        if (Application.platform != RuntimePlatform.WindowsEditor && Application.platform != RuntimePlatform.OSXEditor && jalvabexGameManager != null)
        {
            jalvabexGameManager.CopyStringToClipboard(str);
        }
    }

    /// <summary>
    /// 客户端本地方法 跳转至绑定微博
    /// </summary>
    /// <param name="callback"></param>
    public void GotoWBAuth(Action callback) 
    {
        if (jalvabexGameManager != null)
        {
            jalvabexGameManager.GotoWBAuth(callback);
        }
    }

    /// <summary>
    /// 客户端本地方法 打开本地推送消息
    /// </summary>
    public void OpenLocalNotify()
    {
        if (jalvabexGameManager != null)
        {
            jalvabexGameManager.SetNotifyOpen();
        }
    }

    /// <summary>
    /// 客户端本地方法 关闭本地推送消息
    /// </summary>
    public void ClolseLocalNotify()
    {
        if (jalvabexGameManager != null)
        {
            jalvabexGameManager.SetNotifyClose();
        }
    }

    /// <summary>
    /// 客户端本地方法 清空推送
    /// </summary>
    public void ClearLocalNotify()
    {
        if (jalvabexGameManager != null)
        {
            jalvabexGameManager.ClearLocalNotify();
        }
    }

    /// <summary>
    /// 是否微博用户  （微博登录或者绑定微博）
    /// </summary>
    public bool canShareMessage
    {
        get
        {
            string channel = PlayerInfo.instance.playerData.channel;
            int channelID = PlayerInfo.instance.playerData.channelID;
            // True for a Weibo login, meaning a channel starting with "2.0" and channelID equal to
            // WeiBoChannelId, or for a Weibo bind. It is the same test as isWeiboLogin OR
            // isWeiboBind.
            if ((channel.StartsWith("2.0") && channelID == LinesDefine.WeiBoChannelId)
                || isWeiboBind)
            {
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// 是否微博登录
    /// </summary>
    public bool isWeiboLogin
    {
        get
        {
            string channel = PlayerInfo.instance.playerData.channel;
            int channelID = PlayerInfo.instance.playerData.channelID;
            if (channel.StartsWith("2.0") && channelID == LinesDefine.WeiBoChannelId)
            {
                return true;
            }
            return false;
        }
    }

    /// <summary> 
    /// 是否绑定过微博
    /// </summary>
    public bool isWeiboBind
    {
        get
        {
            // Both the bind flag and a non-empty bindSuid are needed. OnAuthSuc and SetAuthTime
            // are what fill bindSuid.
            return PlayerInfo.instance.playerData.isHaveBind && PlayerInfo.instance.playerData.bindSuid != string.Empty;
        }
    }

    /// <summary>
    /// 发送微博分享消息
    /// </summary>
    /// <param name="_message"></param>
    /// <param name="_picUrl"></param>
    /// <param name="_callBack"></param>
    /// <param name="promptParent">用于显示浮动提示的父节点 为 null时候使用MainCanvas</param>
    /// <param name="_usePicUrl">是否用网页地址来作为微博图片地址  false 则使用 截屏</param>
    public void SendWeiBoMessage(string _message, string _picUrl,Action _callBack, bool _usePicUrl ,Transform promptParent = null)
    {

        if(jalvabexGameManager != null)
        {
            jalvabexGameManager.SendWeiBoMessageControine(_message,_picUrl,_callBack,_usePicUrl,promptParent);
        }
    }

    /// <summary>
    /// 检查客户端是否安装
    /// </summary>
    /// <param name="tip"></param>
    public void CheckOpenOtherApp(string bundleId, string tip)
    {
        if (Application.platform != RuntimePlatform.WindowsEditor && Application.platform != RuntimePlatform.OSXEditor)
        {
            // flag records that the lookup threw, so the prompt is shown only once and no launch
            // is tried.
            bool flag = false;
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");

            AndroidJavaObject packageManager = currentActivity.Call<AndroidJavaObject>("getPackageManager");
            AndroidJavaObject intent = null;
            try
            {
                // Android returns null here when the package has no launch intent, which the next
                // branch treats the same as not installed.
                intent = packageManager.Call<AndroidJavaObject>("getLaunchIntentForPackage", bundleId);
            }
            catch (Exception)
            {
                SystemPopUpBox.GetInstance().ShowPromptInfoBg(tip, "PlayerInfoUICanvas");
                flag = true;
            }

            if (!flag && intent == null)
            {
                SystemPopUpBox.GetInstance().ShowPromptInfoBg(tip, "PlayerInfoUICanvas");
            }
            else if (!flag)
            {
                // The app is started only when a launch intent was found. In the editors the whole
                // method does nothing.
                currentActivity.Call("startActivity", intent);
            }
        }
    }

    /// <summary>
    /// 检查客户端是否安装
    /// </summary>
    /// <param name="bundleId"></param>
    /// <returns>0=失败 1=成功</returns>
    public int OpenOtherApp(string bundleId)
    {
        // Only looks up the launch intent and never starts the app. It returns 1 when an intent
        // exists, and 0 in the editors, on an exception or when there is no intent.
        if (Application.platform != RuntimePlatform.WindowsEditor && Application.platform != RuntimePlatform.OSXEditor)
        {
            bool flag = false;
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");

            AndroidJavaObject packageManager = currentActivity.Call<AndroidJavaObject>("getPackageManager");
            AndroidJavaObject intent = null;
            try
            {
                intent = packageManager.Call<AndroidJavaObject>("getLaunchIntentForPackage", bundleId);
            }
            catch (Exception)
            {
                flag = true;
            }

            if (flag || intent == null)
            {
                return 0;
            }
            else 
            {
                return 1;
            }
        }
        return 0;
    }

    /// <summary>
    /// 打开客服QQ
    /// </summary>
    public bool OpenServiceQQ()
    {
          if(jalvabexGameManager != null)
        {
            // Opens a QQ chat URL only when QQ has a launch intent. It returns false otherwise, or
            // before InitNative.
            if(jalvabexGameManager.HasInstallQQ() == 1)
            {
                Application.OpenURL("mqqwpa://im/chat?chat_type=wpa&uin=800000000");
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 打开自定义浏览器
    /// </summary>
    /// <param name="url"></param>
    /// <param name="a"></param>
    public void LoadH5Game(string url,System.Action a)
    {
        if(jalvabexGameManager != null)
        {
            // The callback is stored and later run once by H5GameCallBack.
            jalvabexGameManager.LoadH5Games(url,a);
        }
    }
}
