/*
 * Settings panel with three tabs (sound, user, other), driven by SettingBtnType buttons found
 * among its children. Start wires the tab buttons, highlights the sound tab and calls InitData,
 * which copies slider values and toggle states from PlayerInfo.instance.playerData and starts the
 * avatar download. Toggle handlers write 1 for on and 2 for off back into that player data. The
 * friend toggle goes through a server request and redraws in its callback. Binding runs native
 * auth, fetches the screen name from the Weibo users API, posts a bind request and redraws the
 * account area.
 */
using WelroTro;
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using LitJson;
using WelroTro.Data.PlayerData;

public class Setting : MonoBehaviour
{

    public GameObject MessageCheck;
    public GameObject MessageNormal;

    public Slider MusicSlider;
    public Slider EffectSlider;

    /// <summary>
    /// Filled in Start by GetComponentsInChildren in hierarchy order; indexes 0 to 2 are then wired
    /// as the tab buttons.
    /// </summary>
    SettingBtnType[] TopBtns;

    public GameObject ObjSound;
    public GameObject ObjUser;
    public GameObject ObjOther;

    public Text PlayerName;
    public Text PlayerID;
    public Text Version;
    public Text VersionIOS;

    public Image PlayerIcon;

    public Text NiCheng;

    public Button BtnQuit;
    public Button BtnBind;
    public Button BtnExchange;

    public GameObject ExChange;

    public GameObject LightCheck;
    public GameObject LightNormal;
    public GameObject FriendCheck;
    public GameObject FriendNormal;

    public GameObject type1;
    public GameObject type2;
    public GameObject type3;
    public GameObject type4;

    public GameObject otherNormal;
    public GameObject otherIOS;
    public Button BtnQuitIOS;
    public Button BtnBindIOS;

    public Sprite HeadIcon;

    public GameObject TopButtonOther;

    private void LogAssetBundle()
    {
    }

    void OnDestroy()
    {
        // Pops the escape handler pushed in Start, so the escape key stops routing to this panel
        // once it is gone.
        KeyManager.GetInstance().PopEscapeDelegate(OnClickClose);
    }

    // Use this for initialization
    void Start ()
    {
        // Channel builds hide the extra top button and, further down, leave the third tab button
        // without a listener.
        if (LinesDefine.isChannelVersion)
        {
            TopButtonOther.SetActive(false);
        }
        else
        {
            TopButtonOther.SetActive(true);
        }
        KeyManager.GetInstance().PushEscapeDelegate(OnClickClose);
        // isShowReward chooses between the normal and iOS variants of the other tab; the same flag
        // also feeds GetShowState.
        if (PlayerInfo.instance.playerData.isShowReward)
        {
            otherNormal.SetActive(true);
            otherIOS.SetActive(false);
        }
        else
        {
            otherNormal.SetActive(false);
            otherIOS.SetActive(true);
        }
       // The indexes below are read directly, so at least two tab buttons are needed, or three
       // outside channel builds.
       TopBtns = gameObject.GetComponentsInChildren<SettingBtnType>();
        //按钮监听
        Button btn = null;
        var topbtn = TopBtns[0];
        btn = topbtn.GetComponent<Button>();
        // Each lambda reads TopBtns at a fixed index when clicked, so the tab shown comes from
        // that button's own Type field.
        btn.onClick.AddListener(() =>
        {
            InitStateByType(TopBtns[0].Type);
        });
        topbtn = TopBtns[1];
        btn = topbtn.GetComponent<Button>();
        btn.onClick.AddListener(() =>
        {
            InitStateByType(TopBtns[1].Type);
        });
        //根据情况修改渠道后屏蔽掉账号设置
        if (!LinesDefine.isChannelVersion)
        {
            topbtn = TopBtns[2];
            btn = topbtn.GetComponent<Button>();
            btn.onClick.AddListener(() =>
            {
                InitStateByType(TopBtns[2].Type);
            });
        }

        // This only moves the highlight; which content object is active stays as the prefab set
        // it, because InitStateByType is not called here.
        SelectTopButton(SettingType.Type_Sound);
        InitData();
        // Analytics event sent each time the panel opens.
        TalkDataManager.getInstance().EventWithLevelAndRole(TalkDataManager.ShowSetting, 0);
    }

    void InitData()
    {
        MusicSlider.value = PlayerInfo.instance.playerData.playerMusicValue;
        EffectSlider.value = PlayerInfo.instance.playerData.playerSoundValue;

        Version.text = "V_1.1.3";
        VersionIOS.text = "V_1.1.3";

        PlayerID.text = "账号: " + PlayerInfo.instance.playerData.playerID.ToString();
        PlayerName.text = PlayerInfo.instance.playerData.channeName;

        //绑定
        SetAccount();

        // Any stored value other than 1 is shown as off, and SetMessageOff then rewrites it to 2.
        if (PlayerInfo.instance.playerData.playerNotifiy == 1)
        {
            SetMessageOn();
        }
        else
        {
            SetMessageOff();
        }

        // SetLightOn and SetLightOff also send analytics events, so one of them fires every time
        // the panel initialises, not only on a click.
        if (PlayerInfo.instance.playerData.playerLightProtect == 1)
        {
            SetLightOn();
        }
        else
        {
            SetLightOff();
        }

        // Unlike the two toggles above, the friend toggle only redraws here and writes nothing
        // back to player data.
        if (PlayerInfo.instance.playerData.playerFriendTurn == 1)
        {
            SetFriendOn();
        }
        else
        {
            SetFriendOff();
        }

        // The avatar loads in a coroutine; the icon keeps its prefab sprite until the download
        // finishes.
        StartCoroutine(LoadImg(PlayerInfo.instance.playerData.channelHead));
    }
    /// <summary>
    /// 设置界面账号状态显示
    /// </summary>
    public void SetAccount()
    {
        // All four account layouts and the nickname are hidden first, so exactly one layout is
        // visible after the switch.
        type1.SetActive(false);
        type2.SetActive(false);
        type3.SetActive(false);
        type4.SetActive(false);
        NiCheng.gameObject.SetActive(false);
        int curType = GetShowState();
        switch (curType)
        {
            case 1://绑定+未绑定
                type1.SetActive(true);
                break;
            case 2://绑定
                type2.SetActive(true);
                break;
            case 3://已绑定
                type3.SetActive(true);
                break;
            case 4://绑定+登陆
                type4.SetActive(true);
                break;
            default:
                break;
        }
        //验证3.0 U8渠道中设置面板中需要
        if (NativeManager.Instance.isWeiboBind)
        {
            NiCheng.gameObject.SetActive(true);
            NiCheng.text = PlayerInfo.instance.playerData.bindName;
        }
    }
    //检测是否显示绑定按钮
    public bool CheckBindShow()
    {
        // Players on the Weibo channel never get the bind button; others get it only while they
        // are neither logged in nor bound through Weibo.
        if (PlayerInfo.instance.playerData.channelID == LinesDefine.WeiBoChannelId)
        {
            return false;
        }
        else
        {
            if (NativeManager.Instance.isWeiboLogin || NativeManager.Instance.isWeiboBind)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
    }
    //1:绑定、未绑定 2：绑定 3：已绑定 4:绑定、登陆
    public int GetShowState()
    {
        // The four conditions below are mutually exclusive and cover every case, so the starting
        // value is always overwritten. Example: CheckBindShow true and isShowReward false gives 2;
        // CheckBindShow false and isShowReward true gives 3.
        int btnType = 4;
        if (CheckBindShow() && PlayerInfo.instance.playerData.isShowReward)
        {
            btnType = 1;
        }
        if (CheckBindShow() && !PlayerInfo.instance.playerData.isShowReward)
        {
            btnType = 2;
        }
        if (!CheckBindShow() && PlayerInfo.instance.playerData.isShowReward)
        {
            btnType = 3;
        }
        if (!CheckBindShow() && !PlayerInfo.instance.playerData.isShowReward)
        {
            btnType = 4;
        }
        return btnType;
    }

    IEnumerator LoadImg(string url)
    {
        Debuger.Log("~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~" + url);
        WWW w = new WWW(url);
        yield return w;
        if (w.error == null)
        {
            Texture2D texture2D = w.texture;
            // A texture narrower than 30 pixels counts as missing and is replaced by the default
            // HeadIcon.
            if (texture2D==null||texture2D.width<30)
            {
                PlayerIcon.sprite = HeadIcon;
            }
            else
            {
                //用下面的方法把texture2D可以转为Sprite
                Sprite tempSp = Sprite.Create(texture2D, new Rect(0, 0, texture2D.width, texture2D.height), new Vector2(0, 0));
                //在image中显示Sprite
                this.PlayerIcon.sprite = tempSp;
            }
        }
        else
        {
            // A download error also falls back to the default icon.
            this.PlayerIcon.sprite = HeadIcon;
        }


        yield return null;
    }

    /// <summary>
    /// 选中
    /// </summary>
    /// <param name="type"></param>
    public void SelectTopButton(SettingType type)
    {
        // Buttons whose Type matches are set to selected and every other button is reset, so
        // calling this again moves the highlight.
        for (int i = 0; i < TopBtns.Length; i++)
        {
            if (TopBtns[i].Type ==type)
            {
                TopBtns[i].SelectState();
            }
            else
            {
                TopBtns[i].NormalState();
            }
        }
    }

    public void SetMessageOn()
    {
        if (MessageCheck != null)
        {
            MessageCheck.SetActive(true);
        }
        if (MessageNormal != null)
        {
            MessageNormal.SetActive(false);
        }

        // Notification is stored as 1 for on and 2 for off; InitData reads only 1 as on.
        PlayerInfo.instance.playerData.playerNotifiy = 1;
    }

    public void SetMessageOff()
    {
        if (MessageCheck != null)
        {
            MessageCheck.SetActive(false);
        }
        if (MessageNormal != null)
        {
            MessageNormal.SetActive(true);
        }

        PlayerInfo.instance.playerData.playerNotifiy = 2;
    }

    public void SetLightOn()
    {
        TalkingDataGA.OnEvent("设置-声音-强光保护按钮开", null);

        if (LightCheck != null)
        {
            LightCheck.SetActive(true);
        }
        if (LightNormal != null)
        {
            LightNormal.SetActive(false);
        }

        // Stored as 1 for on and 2 for off, like the notification flag.
        PlayerInfo.instance.playerData.playerLightProtect = 1;
    }

    public void SetLightOff()
    {
        TalkingDataGA.OnEvent("设置-声音-强光保护按钮关", null);

        if (LightCheck != null)
        {
            LightCheck.SetActive(false);
        }
        if (LightNormal != null)
        {
            LightNormal.SetActive(true);
        }
        PlayerInfo.instance.playerData.playerLightProtect = 2;
    }

    public void SetFriendOn()
    {
        if (FriendCheck != null)
        {
            FriendCheck.SetActive(true);
        }
        if (FriendNormal != null)
        {
            FriendNormal.SetActive(false);
        }
    }

    public void SetFriendOff()
    {
        if (FriendCheck != null)
        {
            FriendCheck.SetActive(false);
        }
        if (FriendNormal != null)
        {
            FriendNormal.SetActive(true);
        }
    }

    public void OnClickFriendOn()
    {
        // Argument 1 asks the server to turn the friend setting on; OnClickFriendOff sends 2.
        RQOrderFriendTurn rq = new RQOrderFriendTurn(1);
        HttpManager.GetInstance().SendPost(rq, new RPOrderFriendTurn(SetFriendTurnCallBack), true);
    }

    public void SetFriendTurnCallBack(bool isSuc, params object[] objs)
    {
        if (isSuc)
        {
            // The view follows playerFriendTurn, not the button pressed, so it changes only if
            // that field holds the new value when this runs. A failed request leaves the view as
            // it was.
            if (PlayerInfo.instance.playerData.playerFriendTurn == 1)
            {
                SetFriendOn();
            }
            else
            {
                SetFriendOff();
            }
        }
    }

    public void OnClickFriendOff()
    {
        RQOrderFriendTurn rq = new RQOrderFriendTurn(2);
        HttpManager.GetInstance().SendPost(rq, new RPOrderFriendTurn(SetFriendTurnCallBack), true);
    }

    public void OnMusicValueChange()
    {
        // Each slider change is written into player data at once.
        PlayerInfo.instance.playerData.playerMusicValue = MusicSlider.value;
    }

    public void OnSoundValueChange()
    {
        PlayerInfo.instance.playerData.playerSoundValue = EffectSlider.value;
    }

    /// <summary>
    /// 根据界面类型状态显示
    /// </summary>
    /// <param name="type"></param>
    public void InitStateByType(SettingType type)
    {
        // Plays the click sound and moves the highlight before swapping content. Each case
        // activates one content object, deactivates the other two and sends its own analytics
        // event.
        WelrotroAudioSource.GetInstance().PlaySoundOnName("UI_Click_Yes");
        SelectTopButton(type);
        switch (type)
        {
            case SettingType.Type_Sound:
                ObjSound.SetActive(true);
                ObjOther.SetActive(false);
                ObjUser.SetActive(false);
                TalkingDataGA.OnEvent("设置-声音按钮", null);
                break;
            case SettingType.Type_User:
                ObjUser.SetActive(true);
                ObjSound.SetActive(false);
                ObjOther.SetActive(false);
                TalkingDataGA.OnEvent("设置-用户按钮", null);
                break;
            case SettingType.Type_Other:
                ObjOther.SetActive(true);
                ObjSound.SetActive(false);
                ObjUser.SetActive(false);
                TalkingDataGA.OnEvent("设置-其他按钮", null);
                break;
            default:
                break;
        }
    }

    public void OnClickClose()
    {
        // Clears the map flag before destroying the panel. Escape also reaches this through the
        // delegate pushed in Start.
        MainMap_Change.changeInstance.bigmapminyesorno = false;
        Destroy(this.gameObject);
    }

    public void OnClickWeiBo()
    {
        Debuger.Log("=============OnClickWeiBo===============");
        Application.OpenURL("http://weibo.com/u/1000000000");
        TalkDataManager.getInstance().EventWithLevel(TalkDataManager.ClickWeibo);
    }

    public void OnClickLunTan()
    {
        Debuger.Log("=============OnClickLunTan===============");
        Application.OpenURL("http://forum.example/forum-1-1.html");
        // Visiting the forum counts toward the level task of type Type24, and player data is then
        // synchronised.
        LevelTaskManager.getInstance().AddTaskData(LevelTaskManager.getInstance().Type24);
        PlayerInfo.instance.Synchronous();
        TalkDataManager.getInstance().EventWithLevel(TalkDataManager.ClickForum);
    }

    public void OnClickBind()
    {
        Debuger.Log("=============OnClickBind===============");
        // With no connection, a stored tip is shown and native auth is not started.
        if (!LinesDefine.IsConnnet)
        {
            SystemPopUpBox.GetInstance().ShowPromptInfoBg(PlayerInfo.instance.GetTipbyKey(10000), "PlayerInfoUICanvas");
            return;
        }
        NativeManager.Instance.GotoWBAuth(BindCallBack);
    }

    public void BindCallBack()
    {
        // Continues only when native auth left both a token and a user id; otherwise nothing
        // happens and no loading overlay appears.
        if (PlayerInfo.instance.playerData.bindToken.Trim() != string.Empty && PlayerInfo.instance.playerData.bindSuid.Trim() != string.Empty)
        {
            StartCoroutine(GetWeiBoUserByToken());
        }
    }

    IEnumerator GetWeiBoUserByToken()
    {
        // On a successful fetch the overlay stays up through the bind request until
        // BindingCallBack ends it.
        NetLoading.GetInstance().ShowLoading();
        string url = "https://api.weibo.com/2/users/show.json?access_token=" + PlayerInfo.instance.playerData.bindToken + "&uid=" + PlayerInfo.instance.playerData.bindSuid;
        Debuger.Log("===================uid=" + PlayerInfo.instance.playerData.bindSuid);
        WWW data = new WWW(url);
        yield return data;
        // Only a successful fetch updates bindName; the bind request below is sent either way.
        if (data.error == null)
        {
            JsonData json = JsonMapper.ToObject(data.text);
            // The screen_name field of the returned user JSON is cast straight to string.
            string name = (string)json["screen_name"];
            Debuger.Log("======================" + name);
            PlayerInfo.instance.playerData.bindName = name;
        }
        else
        {
            NetLoading.GetInstance().EndLoading();
            Debuger.Log("===================" + data.error);
        }
        RQOrderBind rq = new RQOrderBind();
        HttpManager.GetInstance().SendPost(rq, new RPOrderBind(BindingCallBack), true);
    }

    public void BindingCallBack(bool isSuc, params object[] objs)
    {
        NetLoading.GetInstance().EndLoading();
        if (isSuc)
        {
            // A successful bind marks the player as bound and redraws the account layouts.
            PlayerInfo.instance.playerData.isHaveBind = true;
            SetAccount();
        }
        else
        {
        }
    }

    public void OnClickChange()
    {
        if (!LinesDefine.IsConnnet)
        {
            SystemPopUpBox.GetInstance().ShowPromptInfoBg(PlayerInfo.instance.GetTipbyKey(10000), "PlayerInfoUICanvas");
            return;
        }
        TalkingDataGA.OnEvent("设置-兑换奖励", null);
        Debuger.Log("=============OnClickChange===============");
        // The exchange dialog goes under this panel, 600 units above its centre, with unit scale
        // and no rotation. The local values are set after parenting because assigning
        // transform.parent keeps the world pose.
        var com = GameObject.Instantiate(ExChange) as GameObject;
        com.transform.parent = this.transform;
        com.transform.localPosition = new Vector3(0, 600, 0);
        com.transform.localScale = Vector3.one;
        com.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
    }

    public void OnClickVersion()
    {
        Debuger.Log("=============OnClickVersion===============");
        TalkingDataGA.OnEvent("设置-点击检测更新", null);
        // Always reports the version as up to date; no request is made.
        SystemPopUpBox.GetInstance().ShowPromptInfoBg("该版本已是最新版本", "PlayerInfoUICanvas");
    }

    public void OnClickQuit()
    {
        StartCoroutine(LogOutAniShowOver());
        TalkDataManager.getInstance().EventWithLevel(TalkDataManager.ClickExit);
    }

    IEnumerator LogOutAniShowOver()
    {
        // Shows the loading screen and waits two frame ends so it is drawn before LogOutGame runs.
        NetLoading.GetInstance().ShowGameLoading(true);
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        PlayerInfo.instance.LogOutGame();
    }
}
