/*
 * Decides which login buttons the main screen shows and runs the tourist login sequence. Start
 * keeps the scene's own layout unless LastLoginType records an earlier non-tourist login. In that
 * case only the play and switch-account buttons stay visible. The play, switch-account and
 * account-login callbacks only record LoginAccount. A tourist login posts a login order, then runs
 * SynchronousCallBack, Synchronous, GetFriendData and StartGame in turn, each starting the next
 * request only on success. A failure along the chain ends the loading indicator and clears
 * isLogIn; success loads MapScene.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 用于判断登录及切换账户按钮的显现状态 
/// PlayGameButton 直接开始游戏按钮
/// SwitchAccountButton 切换账户按钮
/// AccountLoginButton 玩家账户登陆
/// TouristLoginButton 游客模式进入 
/// </summary>
public class LoginBtnJudge : MonoBehaviour
{
    // playerData.loginType of an SDK login (0 tourist, 1 Weibo, 2 WeChat); a test package's token logs in as a test.
    public enum LoginType
    {
        NormalLogin = 1,
        TestLogin = 3
    }

    public GameObject PlayGameButton;

    public GameObject SwitchAccountButton;

    public GameObject AccountLoginButton;

    public GameObject TouristLoginButton;

    public Transform loadingAni;

    public UIButtonAnimation loginButton;

    private bool _isLogIn;

    /// <summary>
    /// Setting this keeps loginButton's animation off while a login is in progress, and turns it
    /// back on when a failure path sets it false. loginButton may be left unassigned.
    /// </summary>
    public bool isLogIn
    {
        get { return _isLogIn; }
        set
        {
            _isLogIn = value;
            if (loginButton != null)
            {
                loginButton.animationEnable = !_isLogIn;
            }
        }
    }

    void Start()
    {
        // LoginNone and LoginTourist leave the buttons as the scene set them; any other stored
        // type swaps to the play and switch-account pair.
        if (WelroTro.Data.PlayerData.LoginData.LastLoginType== WelroTro.Data.PlayerData.LoginData.LoginType.LoginNone ||
             WelroTro.Data.PlayerData.LoginData.LastLoginType == WelroTro.Data.PlayerData.LoginData.LoginType.LoginTourist)
        {
        }
        else
        {
            PlayGameButton.SetActive(true);
            SwitchAccountButton.SetActive(true);
            AccountLoginButton.SetActive(false);
            TouristLoginButton.SetActive(false);
        }
    }

    /// <summary>
    /// 直接开始游戏按钮 
    /// </summary>
    public void PlayGameCallBack()
    {
        WelroTro.Data.PlayerData.LoginData.LastLoginType = WelroTro.Data.PlayerData.LoginData.LoginType.LoginAccount;
    }

    /// <summary>
    /// 切换账户按钮  
    /// </summary>
    public void SwitchAccountCallBack()
    {
        WelroTro.Data.PlayerData.LoginData.LastLoginType = WelroTro.Data.PlayerData.LoginData.LoginType.LoginAccount;
    }

    /// <summary>
    /// 玩家账户登陆   
    /// </summary>
    public void AccountLoginCallBack()
    {
        WelroTro.Data.PlayerData.LoginData.LastLoginType = WelroTro.Data.PlayerData.LoginData.LoginType.LoginAccount;
    }

    /// <summary>
    /// 游客模式进入   
    /// </summary>
    public void TouristLoginCallBack()
    {
        Debuger.Log("@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@ Enter TouristLoginCallBack");
        // Offline, the server round trip is skipped. StartGame(true, null) marks the player logged
        // in and loads MapScene, and LastLoginType stays as it was.
        if (!LinesDefine.IsConnnet)
        {
            StartGame(true, null);
            return;
        }
        // The tourist type is stored before the request is posted, so it stays set even if the
        // login reply fails.
        WelroTro.Data.PlayerData.LoginData.LastLoginType = WelroTro.Data.PlayerData.LoginData.LoginType.LoginTourist;
        RQOrderLogin order = new RQOrderLogin();
        HttpManager.GetInstance().SendPost(order, new RPOrderLogin(SynchronousCallBack), true);
    }

    /// <summary>
    /// Reply handler for the login order; the reply objects are dropped and only the success flag
    /// goes on.
    /// </summary>
    public void SynchronousCallBack(bool isSuc, object[] objs)
    {
        Synchronous(isSuc);
    }


    /// <summary>
    /// Asks SynchronousDataManager for login data and passes its result to Synchronous. On failure
    /// it ends the loading indicator and clears isLogIn.
    /// </summary>
    public void GetPlayerInfo(bool isSuccess)
    {
        Debuger.Log("@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@ Enter Synchronous is isSuccess = " + isSuccess);
        if (isSuccess)
        {
            SynchronousDataManager.GetInstance().GetPlayerDataForLogin(this.Synchronous);
        }
        else
        {
            NetLoading.GetInstance().EndLoading();
            isLogIn = false;
        }
    }

    public void Synchronous(bool isSuccess)
    {
        TalkingDataGA.OnEvent("登录成功", null);
        Debuger.Log("@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@ Enter Synchronous is isSuccess = " + isSuccess);
        if (isSuccess)
        {
            // PlayerInfo.Synchronous gets GetFriendData as its completion, which continues the
            // chain. The sign-in config request beside it does not gate the chain.
            WelroTro.Data.PlayerData.PlayerInfo.instance.Synchronous(GetFriendData);
            SignDataManager.GetInstance().GetSignConfigData();
        }
        else
        {
            NetLoading.GetInstance().EndLoading();
            isLogIn = false;
        }
    }

    public void GetFriendData(bool isSuccess)
    {
        Debuger.Log("@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@ Enter GetFriendData is isSuccess = " + isSuccess);
        if (isSuccess)
        {
            RQOrderGetFriendList order = new RQOrderGetFriendList();
            // StartGame is the reply handler, the last link of the chain.
            HttpManager.GetInstance().SendPost(order, new RPOrderGetFriendList(StartGame), true);
        }
        else
        {
            isLogIn = false;
            NetLoading.GetInstance().EndLoading();
        }
    }

    public void StartGame(bool isSuccess, object[] objs)
    {
        Debuger.Log("@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@ Enter StartGame is isSuccess = " + isSuccess);
        if (isSuccess)
        {
            // The only place in this class that sets PlayerInfo.IsLogin to true.
            WelroTro.Data.PlayerData.PlayerInfo.instance.IsLogin = true;
            Debuger.Log("StartGame CallBack Success");
            //进入游戏地图场景

            LoadingScene.Load("MapScene");
        }
        else
        {
            isLogIn = false;
        }
        // The loading indicator closes on both success and failure.
        NetLoading.GetInstance().EndLoading();
    }

    /// <summary>
    /// Shows loadingAni and waits one frame end. It then loads MapScene asynchronously and logs
    /// progress at each frame end until the load is done.
    /// </summary>
    IEnumerator Loading()
    {
        loadingAni.gameObject.SetActive(true);
        yield return new WaitForEndOfFrame();
        AsyncOperation async_ = Application.LoadLevelAsync("MapScene");
        while (!async_.isDone)
        {
            Debuger.Log("async_.progress = " + async_.progress);
            yield return new WaitForEndOfFrame();
        }
    }
}
