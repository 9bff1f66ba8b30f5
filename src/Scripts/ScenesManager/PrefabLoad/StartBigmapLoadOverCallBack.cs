/*
 * Runs the start screen. Awake sets up native services and asks for the channel id, and StartGame
 * begins the login. On a device it logs in through NativeManager and copies the returned JSON into
 * the player's channel fields; in the OSX or Windows editor it skips login. Both paths fetch the
 * server address, whose callback calls ChoseAssetsBundle. Because CheckAssets is false, that calls
 * Enter, which starts the chain of startup loaders on this GameObject. LoginBtnJudge.isLogIn
 * blocks repeated starts and is cleared on cancel, failure, BtnReset or an application pause.
 */
using System.Collections;
using System.Collections.Generic;
using WelroTro;
using WelroTro.HttpCommand;
using UnityEngine;
using WelroTro.Data.PlayerData;

/// <summary>
/// 启动时候的大地图的监听读取完毕
/// 添加SDK初始化和登陆按钮
/// </summary>

public class StartBigmapLoadOverCallBack : LoadAssetBundleClass
{
  void Awake()
  {
    NativeManager.Instance.InitNative();
    NativeManager.Instance.GetNativeChannelID(GetChannelIDCallBack);
  }

  public void GetChannelIDCallBack()
  {
    // TalkingData is set up only outside the OSX and Windows editors.
    if (Application.platform != RuntimePlatform.OSXEditor && Application.platform != RuntimePlatform.WindowsEditor)
    {
      NativeManager.Instance.InitTalkingData();
    }
  }

  void Start()
  {
  }

  /// <summary>
  /// 开始游戏按钮回调
  /// </summary>
  public void StartGame()
  {
    StartEnter();
  }

  /// <summary>
  /// 启动游戏
  /// </summary>
  void StartEnter()
  {
    Debuger.Log("==========================================" + gameObject.GetComponent<LoginBtnJudge>().isLogIn);

    // Ignores further taps while a login is running; the flag is set just below.
    if (gameObject.GetComponent<LoginBtnJudge>().isLogIn)
      return;
    WelrotroAudioSource.GetInstance().PlaySoundOnName("Music_UI_InMatch");
    gameObject.GetComponent<LoginBtnJudge>().isLogIn = true;
    if (Application.platform != RuntimePlatform.OSXEditor && Application.platform != RuntimePlatform.WindowsEditor)
    {
      NativeManager.Instance.Login(LoginSuc);
    }
    else
    {
      NetLoading.GetInstance().ShowLoading();
      LinesGameHttpByPhp.GetInstance().GetGameSeverDressByPHP(GetGameSeverDressSuccess);
    }
  }

  public void BtnReset()
  {
    gameObject.GetComponent<LoginBtnJudge>().isLogIn = false;
  }

  /// <summary>
  /// 获取服务器地址和版本号 回调
  /// </summary>
  public void GetGameSeverDressSuccess(bool isSuccess)
  {
    // Runs whether or not the request succeeded, since isSuccess is not checked.
    ChoseAssetsBundle();
  }

  IEnumerator EnterDelay()
  {
    yield return new WaitForSeconds(0.2f);
  }

  public void LoginSuc(string info)
  {
    Debuger.Log("@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@LoginSuc 111");
    if (info.Equals("error"))
    {
      // With an "error" reply, a player id of -1 counts as login failure; any other id goes on to
      // fetch the server address.
      if (PlayerInfo.instance.playerData.playerID == -1)
      {
        SystemPopUpBox.GetInstance().ShowPromptInfoBg("登录失败，请检查您的网络！", "PlayerInfoUICanvas");
        gameObject.GetComponent<LoginBtnJudge>().isLogIn = false;
        return;
      }
      else
      {
        NetLoading.GetInstance().ShowLoading();
        LinesGameHttpByPhp.GetInstance().GetGameSeverDressByPHP(GetGameSeverDressSuccess);
        return;
      }
    }
    if (info.Equals("cancel"))
    {
      // A cancelled login re-enables the start button and does nothing more.
      gameObject.GetComponent<LoginBtnJudge>().isLogIn = false;
      return;
    }
    Debuger.Log("@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@ login info received");
    // Each of userName, userID, sUid, token, channel and pt must be present as a string for the
    // casts below to succeed.
    LitJson.JsonData json = LitJson.JsonMapper.ToObject(info);
    PlayerInfo.instance.playerData.channeName = (string)json["userName"];
    string userId = (string)json["userID"];
    PlayerInfo.instance.playerData.channelSUID = (string)json["sUid"];
    PlayerInfo.instance.playerData.channel = (string)json["token"];
    // The channel value must be a decimal integer string for int.Parse.
    PlayerInfo.instance.playerData.channelID = int.Parse((string)json["channel"]);
    Debuger.Log("@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@sUid ====== " + PlayerInfo.instance.playerData.channelSUID);
    Debuger.Log("@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@token ====== ***");
    string channelLabel = (string)json["pt"];
    PlayerInfo.instance.playerData.loginType = (int)LoginBtnJudge.LoginType.NormalLogin;
    //测试包
    if (!PlayerInfo.instance.playerData.channel.StartsWith("2.0"))
    {
      // A token that does not start with "2.0" switches the login type to test.
      PlayerInfo.instance.playerData.loginType = (int)LoginBtnJudge.LoginType.TestLogin;
    }                    
    NetLoading.GetInstance().ShowLoading();
    LinesGameHttpByPhp.GetInstance().GetGameSeverDressByPHP(GetGameSeverDressSuccess);
  }

  public override bool CheckAssets()
  {
    return false;
  }

  public override void Enter()
  {
    Debuger.Log("@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@ Enter 111");
    // Next links in the chain are StartBattleMapOverCallBack, StartPetIconOverCallBack and
    // StartPetPrefabOverCallBack, each found on this same GameObject.
    StartBattleMapOverCallBack lp = gameObject.GetComponent<StartBattleMapOverCallBack>();
    lp.ChoseAssetsBundle();
  }

  public void GotoMapScene()
  {
  }

  void OnApplicationPause()
  {
    // Any application pause clears the flag, so the start button can be pressed again.
    gameObject.GetComponent<LoginBtnJudge>().isLogIn = false;
  }
}
