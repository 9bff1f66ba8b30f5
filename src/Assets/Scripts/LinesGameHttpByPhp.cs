/*
 * Wraps the game's server requests: most public XxxByPHP methods fill an HttpFormData with the
 * player ID and request fields, then hand it to a new HttpCommandByPhp together with a paired
 * XxxCallBack and the caller's CommandDelegateGameCallBack, which travels with the request and
 * comes back to that callback with the transport flag and raw response text. Most callbacks parse
 * the text with LitJson, treat a top-level status of 1 as success, write parsed values into shared
 * singletons such as PlayerInfo, VipDataList, MailDataList, ShopDataList and ActivityDataList, and
 * show the server's info.message in a popup on failure. Every callback ends by passing a possibly
 * downgraded success flag to the caller's delegate, when one was given. A few requests go by full
 * URL to an external rank or notice service instead of a game-server path.
 * CheckServelMessageCallBack turns one status response into red-dot flags and raises the check
 * events so subscribed panels can refresh.
 */
using System;
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using LitJson;
using WelroTro;
using WelroTro.HttpCommand;
using WelroTro.HttpCommand.Data;
using WelroTro.Data.PlayerData;
using WelroTro.Data.Shop;
using WelroTro.Data;
/// <summary>
/// Used as a singleton through GetInstance. Holds no per-request state: each request builds its own
/// form and command object, so several requests can be in flight at once, and their callbacks may
/// finish in any order.
/// </summary>
public class LinesGameHttpByPhp
{
    //活动检查
    public event CommandDelegateGameCheckCallBack PackageCheckCallBack;
    /// <summary>
    /// These events, with PackageCheckCallBack above, carry one integer status each.
    /// CheckServelMessageCallBack raises the first seven through their XxxCheckEvent wrappers.
    /// FriendCheckCallBack is raised only through FriendCheckEvent. Subscribers attach to the
    /// shared instance, so they receive updates caused by any caller.
    /// </summary>
    public event CommandDelegateGameCheckCallBack MailCheckCallBack;
    public event CommandDelegateGameCheckCallBack ActivityCheckCallBack;
    public event CommandDelegateGameCheckCallBack ShopCheckCallBack;
    public event CommandDelegateGameCheckCallBack SignCheckCallBack;
    public event CommandDelegateGameCheckCallBack CatCheckCallBack;
    public event CommandDelegateGameCheckCallBack TurntableCheckCallBack;
    public event CommandDelegateGameCheckCallBack FriendCheckCallBack;


    /// <summary>
    /// Created when the type is first used. GetInstance always returns this same object, so event
    /// subscriptions made through it are visible to every caller, including the login callback,
    /// which calls CheckServelMessage on it.
    /// </summary>
    private static LinesGameHttpByPhp _instance = new LinesGameHttpByPhp();
    /// <summary>
    /// True from the moment SynchronousByPHP sends a sync until the end of
    /// SynchronousByPHPCallBack. It is reset on both the success path and the transport-failure
    /// path of that callback.
    /// </summary>
    private static bool isSynchronous = false;
    public static LinesGameHttpByPhp GetInstance()
    {
        return _instance;
    }

    //获取服务器地址
    public void GetGameSeverDressByPHP(CommandDelegateGameCallBack gameEventCallBack)
    {
        // This request passes no form fields and no path, only the two callbacks, so its target
        // and parameters are decided inside HttpCommandByPhp.GetGameSeverDressByPHP. Its answer
        // sets the server address that later requests depend on.
        HttpCommandByPhp httpCommand = new HttpCommandByPhp();
        httpCommand.GetGameSeverDressByPHP(GetGameSeverDressByPHPCallBack, gameEventCallBack);
    }
    /// <summary>
    /// On status 1, stores data (a plain JSON string) as PlayerDataDefine.ServerAddress and picks
    /// the view variant. On any other status, shows info.message and downgrades isSuccess.
    /// LinesDefine.IsConnnet ends true whenever the HTTP exchange itself worked, even if the server
    /// rejected the call. It ends false only when the transport failed.
    /// </summary>
    public void GetGameSeverDressByPHPCallBack(bool isSuccess, string result, CommandDelegateGameCallBack gameEventCallBack)
    {
        if (isSuccess)
        {
            JsonData getJson = JsonMapper.ToObject(result);
            int status = (int)getJson["status"];
            if (status == 1)
            {
                JsonData data = getJson["data"];
                PlayerDataDefine.ServerAddress = (string)data;
                // clientVersion is optional. If the key is missing or is not a string, the cast
                // throws and the empty catch leaves the current view type as it was. Only the
                // exact string "A" selects variant A. Any other string, such as "a" or "", selects
                // variant B.
                try
                {
                    JsonData clientVersion = getJson["clientVersion"];

                    string clientVersonString = (string)clientVersion;
                    if (clientVersonString == "A")
                    {
                        ViewVersonManager.instance.SetViewType(ViewVersonManager.ViewVersonType.ViewVersonA);
                    }
                    else
                    {
                        ViewVersonManager.instance.SetViewType(ViewVersonManager.ViewVersonType.ViewVersonB);
                    }
                }
                catch
                {

                }   
            }
            else
            {
                // On failure, info.message is read as a string. Elsewhere, such as the login
                // callback's -20 case, the same key holds an object.
                string message = (string)getJson["info"]["message"];
                SystemPopUpBox.GetInstance().ShowPromptInfoBg(message, "PlayerInfoUICanvas");
                isSuccess = false;
            }
            // Set after both status branches, so a server-side rejection still counts as
            // connected. Only the transport-failure branch below clears the flag.
            LinesDefine.IsConnnet = true;
        }
        else
        {
            // Transport failure: the loading indicator is closed here and result is not parsed,
            // since no reliable JSON can be expected.
            NetLoading.GetInstance().EndLoading();
            LinesDefine.IsConnnet = false;	
        }
        // Every callback in this class ends with this step. The caller's delegate, when non-null,
        // receives the final flag only after the shared state has been updated, so the caller can
        // read the new values inside it.
        if (gameEventCallBack != null)
        {
            gameEventCallBack(isSuccess);
        }
    }

    //登录游戏
    public void LoginGameNoTPByPHP(CommandDelegateGameCallBack gameEventCallBack)
    {
        // The device's unique identifier from Unity's SystemInfo is sent as equipmentID. It is
        // logged twice under two labels.
        string machineCode = SystemInfo.deviceUniqueIdentifier;
        Debuger.Log("SystemInfo.deviceUniqueIdentifier = " + machineCode);

        Debuger.Log("machineCode = "+ machineCode);

        // playerID goes up as a string. For a player the callback has never stored, it may be 0 or
        // -1, which the callback treats as having no earlier identity.
        string name = PlayerInfo.instance.playerData.playerID.ToString();
        HttpFormData formData = new HttpFormData();
        formData.AddField("loginType", PlayerInfo.instance.playerData.loginType);
        formData.AddField("playerID", name);
        formData.AddField("equipmentID", machineCode);
        // Version and system type are fixed strings here, whatever platform the build actually
        // runs on.
        formData.AddField("playerVersion", "1.1.3");
        formData.AddField("systemType", "Android");

        // Optional fields are added only when the stored value is neither null nor empty, so the
        // server receives no empty suid.
        if (PlayerInfo.instance.playerData.channelSUID != null && PlayerInfo.instance.playerData.channelSUID != string.Empty)
        {
            formData.AddField("suid", PlayerInfo.instance.playerData.channelSUID);
        }
        // The presence test reads playerData.channel, while the value sent is
        // playerData.LoginChannel.
        if (PlayerInfo.instance.playerData.channel != null && PlayerInfo.instance.playerData.channel != string.Empty)
        {
            formData.AddField("channel", PlayerInfo.instance.playerData.LoginChannel);
        }
        // A channelID of -1 counts as unset and is replaced by a fixed default ID string. Any
        // other value, including 0, is sent as it is.
        if (PlayerInfo.instance.playerData.channelID != -1)
        {
            formData.AddField("channelID", PlayerInfo.instance.playerData.channelID.ToString());
        }
        else
        {
            formData.AddField("channelID", "10961003");
        }

        HttpCommandByPhp httpCommand = new HttpCommandByPhp();
        // The path is relative, so the request goes to the game-server address stored by the
        // server-address request.
        httpCommand.HttpCommandByPHP(LoginGameNoTPByPHPCallBack, gameEventCallBack, "LoginGame/login/", formData);
    }
    /// <summary>
    /// Accepts status 1 and status -20 as successful logins. Both adopt the server's player ID,
    /// read asset URLs, pay type and feature switches, and fire a status check. For -20 the method
    /// then opens the version dialog and downgrades isSuccess, so the caller sees a failed login.
    /// Any other status shows info.message. Transport failure skips parsing and passes false
    /// through unchanged.
    /// </summary>
    public void LoginGameNoTPByPHPCallBack(bool isSuccess, string result, CommandDelegateGameCallBack gameEventCallBack)
    {
        Debuger.Log("LoginGame/login/ isSuccess = " + isSuccess + "\nresult = " + result);

        if (isSuccess)
        {
            JsonData getJson = JsonMapper.ToObject(result);
            int status = (int)getJson["status"];
            if (status == 1 || status == -20)
            {
                JsonData data = getJson["data"];
                PlayerData playerData = PlayerInfo.instance.playerData;
                long localPlayer = playerData.playerID;
                // The server sends playerID as a JSON string, so it is cast to string and parsed
                // with long.Parse. A numeric JSON value would make the cast throw.
                long netPlayerID = long.Parse((string)data["playerID"]);
                // Local data is cleared only when a real earlier ID (not 0 or -1) differs from the
                // server's. Example: local 500 and server 700 clears before 700 is stored. Local 0
                // with server 700, or local 500 with server 500, keeps the data.
                if (localPlayer != 0 && localPlayer != -1 && localPlayer != netPlayerID)
                {
                    PlayerInfo.instance.ClearLocalData();
                }
                playerData.playerID = netPlayerID;

                try
                {
                    // payType is optional. A missing or non-integer value is logged, and
                    // IsPayChoose keeps its previous value.
                    LinesDefine.IsPayChoose = (int)data["payType"];//0为信用卡 ，1为话费
                }
                catch (Exception ex)
                {
                    WelrotroLog.Debug(ex.ToString());
                }
                // These keys are read without a catch. A missing key or a wrong JSON type throws
                // and ends the callback here, before the status check is fired and before the
                // caller's delegate runs.
                LinesDefine.AssetInfoUrlAndroid = (string)data["assetInfoUrlAndroid"];
                LinesDefine.AssetInfoUrlIphone = (string)data["assetInfoUrlIphone"];
                LinesDefine.AssetResourceUrl = (string)data["assetResourceUrl"];
                LinesDefine.isSecond = (bool)data["isSecondDayLogin"]; //判断是否是第二天第一次登陆
                int rank = (int)data["levelRage"];
                // levelRage is written to PlayerPrefs under LevelRecordKey, so it persists across
                // sessions without another login.
                PlayerPrefs.SetInt(LinesDefine.LevelRecordKey, rank);
                LinesDefine.PayEnvironment = (string)data["payEnvironment"]; //判断是否是充值测试环境
                LinesDefine.isOpenLevelDifficulty = (bool)data["isOpenLevelDifficulty"];//难度版本开关

                if(data.Contains("isBinding"))
                playerData.isHaveBind = ((int)data["isBinding"]) == 2 ? true : false;//账号绑定状态
          
                if (data.Contains("bindSuid"))
                    playerData.bindSuid = (string)data["bindSuid"];

                if (data.Contains("bindName"))
                    playerData.bindName = (string)data["bindName"];

                if (data.Contains("bindToken"))
                    playerData.bindToken = (string)data["bindToken"];

                // A client-side switch that replaces the server's asset URLs. The Ticks query
                // string gives each info URL a new value on every login, so a cached copy of an
                // older file is not reused.
                if (LinesDefine.OpenTestAssetUrl)
                {
                    LinesDefine.AssetInfoUrlAndroid = "http://cdn.example/20160601/asset_info/asset_info_android.json?version=" + DateTime.Now.Ticks;
                    LinesDefine.AssetInfoUrlIphone = "http://cdn.example/20160601/asset_info/asset_info_iphone.json?version=" + DateTime.Now.Ticks;
                    LinesDefine.AssetResourceUrl = "http://cdn.example/20160601/unity/";
                }

                //检查服务端消息
                GetInstance().CheckServelMessage(null);

                //判断游戏是否有版本更新
                if (status == -20)
                {
                    // For -20, the update details sit under info.message as an object. Its url is
                    // handed to the dialog, and its status, a numeric string, is parsed and passed
                    // to GameVersion.Init as the update type.
                    string url = (string)getJson["info"]["message"]["url"];
                    Debuger.Log("=========================url=" + url);
                    int updateType = int.Parse((string)getJson["info"]["message"]["status"]);    
                    // The dialog prefab is loaded from Resources, instantiated without a parent,
                    // placed at z -100 and given unit scale.
                    GameObject version = Resources.Load("GameDialog/GameVersion") as GameObject;
                    GameObject go = GameObject.Instantiate(version) as GameObject;
                    go.transform.localPosition = new Vector3(0, 0, -100);
                    go.transform.localScale = Vector3.one;
                    GameVersion VersionScript = go.GetComponent<GameVersion>();
                    VersionScript.Init(url, updateType);
                    // Downgrading the flag makes a login that requires an update look like a
                    // failure to the caller, even though the player data above has already been
                    // applied.
                    isSuccess = false;
                }
            }
            else
            {
                string message = (string)getJson["info"]["message"];
                SystemPopUpBox.GetInstance().ShowPromptInfoBg(message, "PlayerInfoUICanvas");
                isSuccess = false;
            }
        }
        if (gameEventCallBack != null)
        {
            gameEventCallBack(isSuccess);
        }
    }

    //同步数据
    public void SynchronousByPHP(CommandDelegateGameCallBack gameEventCallBack, ArrayList Synchronous)
    {
        // Marks a sync as in flight. It is cleared at the very end of SynchronousByPHPCallBack.
        isSynchronous = true;
        HttpFormData formData = new HttpFormData();
        formData.AddField("playerID", PlayerInfo.instance.playerData.playerID);
        // The channel value doubles as access_token, the same field GetFriendListByPHP sends when
        // no bind token is used.
        formData.AddField("access_token", PlayerInfo.instance.playerData.channel);

        // The pending entries go up as one JSON array serialized by LitJson. An empty list still
        // adds the data field, with an empty string, so the key is present on every sync.
        if (Synchronous.Count > 0)
        {
            string jsonstr = JsonMapper.ToJson(Synchronous);
            formData.AddField("data", jsonstr);
        }
        else
        {

            formData.AddField("data", string.Empty);
        }

        HttpCommandByPhp httpCommand = new HttpCommandByPhp();
        httpCommand.HttpCommandByPHP(SynchronousByPHPCallBack, gameEventCallBack, "SynchroDataAction/index/", formData);
        // Guide progress is saved locally right after the request is handed off, before any
        // answer, so it is written whether or not the sync later succeeds.
        GuideDataManager.instance.SaveGuideDataToLocal();
    }

    /// <summary>
    /// Applies the server's full player snapshot after a sync. The sync manager learns the status
    /// first. Then, unless status is -25, each part of data overwrites its local copy in turn:
    /// currencies, month cards, VIP, props, level records, roles, guide, energy, map boxes and
    /// story. Status 1 then checks guide characters. Any other status, -25 included, logs
    /// info.message and refreshes level data. Only -25 downgrades isSuccess, so another non-1
    /// status still applies the data and reports success.
    /// </summary>
    public void SynchronousByPHPCallBack(bool isSuccess, string result, CommandDelegateGameCallBack gameEventCallBack)
    {
        if (isSuccess)
        {
			Debuger.Log ("SynchronousByPHPCallBack ==="+result);
            //发送未发送成功的短信
            SMSPayDataManager.GetInstance().SendSMSPay(null);

            JsonData getJson = JsonMapper.ToObject(result);
            int status = (int)getJson["status"];
            // The raw status is also kept in GuideViewManager for guide code to read later.
            GuideViewManager.guideSynchronousstatus = status;
            // The outcome is reported with the index of the last batch sent, before any parsing,
            // so a later exception in this method cannot stop that report.
            SynchronousDataManager.GetInstance().SynchronousOver(status,SynchronousDataManager.GetInstance().lastSynchronousIndex);
            if (status != -25)
            {
                JsonData data = getJson["data"];
                JsonData player = data["player"];
                //基础数据保存
                if (player != null)
                {
                    // Player counters arrive as JSON strings and go through int.Parse. A numeric
                    // JSON value would fail the string cast.
                    PlayerData playerData = PlayerInfo.instance.playerData;
                    playerData.playerRemainEnergy = int.Parse((string)player["energyNum"]);
                    playerData.playerMaxEnergy = int.Parse((string)player["maxEnergyNum"]);
                    // playerUsedEnergy is zeroed each time a snapshot is applied, leaving the
                    // server's remaining and maximum energy as the only counts.
                    playerData.playerUsedEnergy = 0;

                    playerData.playerGolds = int.Parse((string)player["goldsNum"]);
                    playerData.playerDiamonds = int.Parse((string)player["diamondsNum"]);
                    playerData.playerGerms = int.Parse((string)player["germsNum"]);
                    playerData.playerVirus = int.Parse((string)player["mouldNum"]);
                    // refillTime is parsed with Convert.ToDateTime, which follows the current
                    // culture's date format.
                    playerData.energyLastGiveTime = Convert.ToDateTime((string)player["refillTime"]);

                    // The two draw fields live on data, not on data.player.
                    playerData.ShakeTreeNumber = int.Parse((string)data["luckDrawNum"]);
                    playerData.sweepstakeGiveTime = int.Parse((string)data["luckDrawFreeTime"]);
                    // The free-draw count, its maximum and the diamond cost are fixed client
                    // values here, not read from the response.
                    playerData.ShakeTreeFreeNumber = 5;
                    playerData.ShakeTreeFreeNumberMax = 5;
                    playerData.ShakeTreeNeedDimond = 10;

                    playerData.LuckyFreeGiveTime = int.Parse((string)data["LuckyFreeTime"]);

                    playerData.loginDayNum = int.Parse((string)player["loginDayNum"]);

                    VipDataList.GetInstance().CurLv = int.Parse((string)player["vip"]);

                    playerData.fiveStarRewardStatus = int.Parse((string)player["fiveStar"]);

                    // energyLimit and friendState are optional. friendState is read as a JSON
                    // number, unlike the string-typed fields above it.
                    if (player.Contains("energyLimit"))
                    {
                        playerData.playerLimitEnergy = int.Parse((string)player["energyLimit"]);//记录上限;
                    }

                    if (player.Contains("friendState"))
                    {
                        playerData.playerFriendTurn = (int)player["friendState"];
                    }
                    
                }

                // Each array slot stands for one card type. Slot i maps to card ID 1001 + i, and
                // an empty string skips that slot. Example: ["", "12"] registers only card 1002,
                // with value 12.
                for (int i = 0; i < data["monthCard"].Count; i++)
                {
                    if ((string)data["monthCard"][i] != string.Empty)
                    {
                        MyMonthlyData month = VipDataList.GetInstance().AddMyMonthlyDataByID(i + 1001, Int32.Parse((string)data["monthCard"][i]));
                    }
                }
                JsonData vip = data["vip"];
                // The VIP amount is a numeric string parsed as float.
                VipDataList.GetInstance().CurExValue = float.Parse((string)vip["amount"]);

                // ReceiveReward is replaced with a new array sized to vipStatus, so its length
                // always matches the server's list.
                VipDataList.GetInstance().ReceiveReward = new int[vip["vipStatus"].Count];
                for (int i = 0; i < vip["vipStatus"].Count; i++)
                {
                    VipDataList.GetInstance().ReceiveReward[i] = Int32.Parse((string)vip["vipStatus"][i]);
                }

                // Server prop counts are merged into the local prop list. SynchronousSuccess runs
                // before the merge and SetData after it.
                JsonData prop = data["prop"];
                if (prop != null)
                {
                    PropCkDataList.GetInstance().SynchronousSuccess();
                    ArrayList ckList = PropCkDataList.GetInstance().PropCkList;
                    for (int i = 0; i < prop.Count; i++)
                    {
                        bool isExist = false;
                        PropCkData ck;
                        // Looks for a local entry with the same ItemID. On a hit, the server count
                        // becomes BuyNumber and UseNumber resets to 0, so local usage recorded
                        // before the sync is dropped.
                        for (int j = 0; j < ckList.Count; j++)
                        {
                            ck = (PropCkData)ckList[j];
                            if (ck.ItemID == Int32.Parse((string)prop[i]["propID"]))
                            {

                                ck.BuyNumber = Int32.Parse((string)prop[i]["propNum"]);
                                ck.UseNumber = 0;

                                isExist = true;
                                break;
                            }
                        }
                        // A server prop with no local entry is added through SetBuyNum with the
                        // server's count.
                        if (!isExist)
                        {
                            PropCkDataList.GetInstance().SetBuyNum(Int32.Parse((string)prop[i]["propID"]), Int32.Parse((string)prop[i]["propNum"]));
                        }
                    }
                    PropCkDataList.GetInstance().SetData();
                }
                JsonData levelData = data["level"];
                if (levelData != null)
                {
                    // Best records are cleared and rebuilt from the server list, then saved, and
                    // maxLevel is recomputed from them. The server list therefore fully replaces
                    // local records. An empty array leaves no records.
                    LevelRecordDataList.GetInstance().ClearLevelBestRecordData();
                    for (int i = 0; i < levelData.Count; i++)
                    {
                        int levelId = 0, score = 0, star = 0;
                        levelId = Int32.Parse((string)levelData[i]["levelID"]);
                        score = Int32.Parse((string)levelData[i]["levelScore"]);
                        star = Int32.Parse((string)levelData[i]["levelStar"]);
                        LevelRecordDataList.GetInstance().SetLevelBestRecordDataFromSynchronous(levelId, score, star);
                    }
                    LevelRecordDataList.GetInstance().SynchronousSuccess();
                    LevelRecordDataList.GetInstance().SaveLevelBestRecordData();
                    PlayerInfo.instance.playerData.maxLevel = LevelRecordDataList.GetInstance().GetMaxOpenLevel();

                }

                //copyLevel
                JsonData copyLevelData = data["copyLevel"];
                if (copyLevelData != null)
                {
                    // Same replace-all pattern for copy levels. Each listed level is added with
                    // count 1 and the string "-1".
                    LevelRecordDataList.GetInstance().ClearCopyLevelPassData();
                    for (int i = 0; i < copyLevelData.Count; i++)
                    {
                        int levelId = 0;
                        levelId = Int32.Parse((string)copyLevelData[i]["levelID"]);
                        LevelRecordDataList.GetInstance().AddCopyLevelPassData(levelId, 1, "-1");
                    }
                    LevelRecordDataList.GetInstance().CopyLevelSynchronousSuccess();
                }

                // timeLevel is optional. When the key is absent, local time-level data is left
                // untouched rather than cleared.
                if (data.Contains("timeLevel"))
                {
                    JsonData timeLevelData = data["timeLevel"];
                    if (timeLevelData != null)
                    {
                        LevelRecordDataList.GetInstance().ClearTimeLevelPassData();
                        for (int i = 0; i < timeLevelData.Count; i++)
                        {
                            int levelId = 0;
                            levelId = Int32.Parse((string)timeLevelData[i]["levelID"]);
                            LevelRecordDataList.GetInstance().AddTimeLevelPassData(levelId, 1, "-1");
                        }
                        LevelRecordDataList.GetInstance().TimeLevelSynchronousSuccess();
                    }
                }


                //卡牌
                JsonData cardData = data["role"];

                if (cardData != null)
                {
                    // 离线游戏时，生成角色数据
                    if (!PlayerInfo.instance.IsLogin)
                    {
                        // When the player is not logged in, the list is cleared so server roles
                        // rebuild it from scratch. When logged in, existing roles are kept and
                        // only updated.
                        PlayerInfo.instance.characterList.ClearCharacterList();
                    }

                    for (int i = 0; i < cardData.Count; i++)
                    {
                        int roleID = 0;
                        roleID = Int32.Parse((string)cardData[i]["roleID"]);
                        PlayerCharacterData PCD = PlayerInfo.instance.characterList.getOneByID(roleID);
                        // A role the list doesn't know is created first. When logged in, it is
                        // also cached, except for role ID 0.
                        if (PCD == null)
                        {
                            PlayerInfo.instance.characterList.newOne(roleID);
                            PCD = PlayerInfo.instance.characterList.getOneByID(roleID);
                            if (PlayerInfo.instance.IsLogin && PCD != null && roleID != 0)
                            {
                                PlayerInfo.instance.characterList.SetCacheCharacterData(PCD);
                            }
                        }
                        if (PCD != null)
                        {
                            // Level, star and fight state come as numeric strings. fightStatus "1"
                            // marks the role as fighting, and any other value marks it as not
                            // fighting.
                            PCD.level = Int32.Parse((string)cardData[i]["roleLevel"]);
                            PCD.starLevel = Int32.Parse((string)cardData[i]["roleStar"]);
                            PCD.isFighting = Int32.Parse((string)cardData[i]["fightStatus"]) == 1 ? true : false;
                        }
                    }
                    // Flags the role list as changed, so code that watches this flag can redraw.
                    PlayerInfo.instance.characterList.isNewChange = true;
                }

                //新手引导
                JsonData guideData = data["story"];
                // Each entry is a two-element array [key, value] of numeric strings. Key 0 gives
                // the guide level, and keys 1 to 3 are read into locals. Only level and the sync
                // status reach SetGuideData, and level stays 0 without a key-0 entry. Example:
                // [["0","4"],["2","1"]] calls SetGuideData(4, status).
                if (guideData != null)
                {
                    int level = 0;
                    int copyType = -1;
                    int energyType = -1;
                    int purePackge = -1;
                    for (int i = 0; i < guideData.Count; i++)
                    {
                        JsonData gui = guideData[i];
                        if (Int32.Parse((string)gui[0]) == 0)
                        {
                            level = Int32.Parse((string)gui[1]);
                        }
                        if (Int32.Parse((string)gui[0]) == 1)
                        {
                            copyType = Int32.Parse((string)gui[1]);
                        }
                        if (Int32.Parse((string)gui[0]) == 2)
                        {
                            energyType = Int32.Parse((string)gui[1]);
                        }
                        if (Int32.Parse((string)gui[0]) == 3)
                        {
                            purePackge = Int32.Parse((string)gui[1]);
                        }
                    }
                    GuideDataManager.instance.SetGuideData(level, status);
                }

                //新手获得武器
                JsonData guideTriggerData = data["GuideTriggerData"];
                // The trigger data is passed on as one string for GuideTriggerManager to decode.
                if (guideTriggerData != null)
                    GuideTriggerManager.instance.SetGuideData((string)guideTriggerData);
                

                //体力数据
                JsonData energyData = data["energyMark"];
                if (energyData != null)
                {
                    // Counts and remaining seconds arrive as strings and are parsed. The two time
                    // strings hourEnergy and dayEnergy are stored unparsed next to them.
                    int allEneryLeftCount = Int32.Parse((string)energyData["energyNum"]);
                    int infiniteEneryLeftTime = Int32.Parse((string)energyData["hourEnergySeconds"]);
                    int doubleEneryLeftTime = Int32.Parse((string)energyData["dayEnergySeconds"]);
                    string infiniteEnery = (string)energyData["hourEnergy"];
                    string doubleEnery = (string)energyData["dayEnergy"];
      
                    PlayerInfo.instance.playerData.doubleEneryLeftTime = doubleEneryLeftTime;
                    PlayerInfo.instance.playerData.allEneryLeftCount = allEneryLeftCount;
                    PlayerInfo.instance.playerData.infiniteEneryLeftTime = infiniteEneryLeftTime;

                    PlayerInfo.instance.playerData.doubleEneryTime = doubleEnery;
                    PlayerInfo.instance.playerData.infiniteEneryTime = infiniteEnery;
                    Debuger.Log("@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@" + doubleEneryLeftTime + "   " + allEneryLeftCount + "  " + infiniteEneryLeftTime);
                }

                //地图宝箱数据
                if (data.Contains("playerLevelBoxStatus"))
                {
                    // The JsonData node itself is stored, not a parsed copy, so its structure is
                    // read later by MapBoxRewardPlayerDataManager.
                    MapBoxRewardPlayerDataManager.GetInstance().boxState = data["playerLevelBoxStatus"];

                   
                }

                if (data.Contains("StoryData"))
                {
                    // StoryData is optional and must be a JSON string. StoryLocalData receives the
                    // text and parses it itself.
                    JsonData dt = data["StoryData"];
                    StoryLocalData.GetInstance().ReceiveServerData((string)dt);
                }
            }
            else
            {
                // Status -25 skips every data section above and reports failure to the caller.
                isSuccess = false;
            }
            // Only status 1 checks whether the guide character was obtained. Every other status
            // logs info.message and reloads level data.
            if (status == 1)
            {
                GuideDataManager.instance.CheckGuideCharacterIsGet();
            }

            else
            {
                string message = (string)getJson["info"]["message"];
                Debuger.Log("同步出现异常" + message);
                ChangeScene.RefreshLevelData();
            }
        }
        if (gameEventCallBack != null)
        {
            gameEventCallBack(isSuccess);
        }
        // Cleared after the caller's delegate has run, so code inside that delegate still sees the
        // sync as in flight.
        isSynchronous = false;
    }

    //升级角色
    public void GetLevelUpByPHP(CommandDelegateGameCallBack gameEventCallBack, int role)
    {
        // Requests a level-up for the given role. Any resulting change to roles reaches the client
        // through the next sync, not through this callback.
        HttpFormData formData = new HttpFormData();
        formData.AddField("playerID", PlayerInfo.instance.playerData.playerID);
        formData.AddField("roleID", role);

        HttpCommandByPhp httpCommand = new HttpCommandByPhp();
        httpCommand.HttpCommandByPHP(GetLevelUpCallBack, gameEventCallBack, "PlayerRoleAction/upPlayerRoleLevel/", formData);
    }

    /// <summary>
    /// Status 1 changes no local state. Any other status shows info.message and downgrades the
    /// flag. Unlike most callbacks, a transport failure here also shows a fixed network prompt.
    /// </summary>
    public void GetLevelUpCallBack(bool isSuccess, string result, CommandDelegateGameCallBack gameEventCallBack)
    {
        if (isSuccess)
        {
            JsonData getJson = JsonMapper.ToObject(result);
            int status = (int)getJson["status"];
            if (status == 1)
            {
            }

            else
            {
                string message = (string)getJson["info"]["message"];
                SystemPopUpBox.GetInstance().ShowPromptInfoBg(message, "PlayerInfoUICanvas");
                isSuccess = false;
                Debuger.Log("@@@@@@@@@@@@@@@@@@@@@@@@@@@" + isSuccess);
            }
        }
        else
        {
            SystemPopUpBox.GetInstance().ShowPromptInfoBg("请检查您的网络", "PlayerInfoUICanvas");
        }
        if (gameEventCallBack != null)
        {
            gameEventCallBack(isSuccess);
        }
    }

    //角色升星
    public void GetStarUpByPHP(CommandDelegateGameCallBack gameEventCallBack, int role)
    {
        // Sends the same fields to the same path as RoleStarUpByPHP. The two differ only in
        // parameter order and in when their callbacks downgrade the flag.
        HttpFormData formData = new HttpFormData();
        formData.AddField("playerID", PlayerInfo.instance.playerData.playerID);
        formData.AddField("roleID", role);

        HttpCommandByPhp httpCommand = new HttpCommandByPhp();
        httpCommand.HttpCommandByPHP(GetStarUpCallBack, gameEventCallBack, "PlayerRoleAction/starUpLevel/", formData);
    }

    /// <summary>
    /// Status 1 changes nothing local. Another status shows info.message and reports failure. A
    /// transport failure passes false through silently.
    /// </summary>
    public void GetStarUpCallBack(bool isSuccess, string result, CommandDelegateGameCallBack gameEventCallBack)
    {
        if (isSuccess)
        {
            JsonData getJson = JsonMapper.ToObject(result);
            int status = (int)getJson["status"];
            if (status == 1)
            {
            }
            else
            {
                string message = (string)getJson["info"]["message"];
                SystemPopUpBox.GetInstance().ShowPromptInfoBg(message, "PlayerInfoUICanvas");
                isSuccess = false;
            }
        }
        if (gameEventCallBack != null)
        {
            gameEventCallBack(isSuccess);
        }
    }

    //角色合成
    public void GetNewRoleByPHP(CommandDelegateGameCallBack gameEventCallBack, int propID)
    {
        // Synthesis is keyed by a prop ID, not a role ID. The server decides which role results.
        HttpFormData formData = new HttpFormData();
        formData.AddField("playerID", PlayerInfo.instance.playerData.playerID);

        formData.AddField("propID", propID);

        HttpCommandByPhp httpCommand = new HttpCommandByPhp();
        httpCommand.HttpCommandByPHP(GetNewRoleCallBack, gameEventCallBack, "PlayerRoleAction/syntheticRole/", formData);
    }

    /// <summary>
    /// Same handling as the star-up callback: there is no local change on success and a popup on
    /// server rejection.
    /// </summary>
    public void GetNewRoleCallBack(bool isSuccess, string result, CommandDelegateGameCallBack gameEventCallBack)
    {
        if (isSuccess)
        {
            JsonData getJson = JsonMapper.ToObject(result);
            int status = (int)getJson["status"];
            if (status == 1)
            {
            }

            else
            {
                string message = (string)getJson["info"]["message"];
                SystemPopUpBox.GetInstance().ShowPromptInfoBg(message, "PlayerInfoUICanvas");
                isSuccess = false;
            }
        }
        if (gameEventCallBack != null)
        {
            gameEventCallBack(isSuccess);
        }
    }

    public void GetBuyItemByPHP(CommandDelegateGameCallBack gameEventCallBack, ArrayList array)
    {
        // The log loop runs before the null check below, so array must not be null, and every
        // element must be a BuyItemData or the foreach cast throws.
        foreach (BuyItemData data in array)
        {
            Debuger.Log("#################" + data.shopID + "   " + data.shopNum);
        }
        HttpFormData formData = new HttpFormData();
        formData.AddField("playerID", PlayerInfo.instance.playerData.playerID);
        // propArr is sent only when the list is non-empty. An empty list sends just the player ID.
        if (array != null && array.Count > 0)
        {
            formData.AddField("propArr", JsonMapper.ToJson(array));
        }
        HttpCommandByPhp httpCommand = new HttpCommandByPhp();
        httpCommand.HttpCommandByPHP(GetBuyItemCallBack, gameEventCallBack, "PlayerShopAction/buyRoleUpMaterial/", formData);
    }

    /// <summary>
    /// Success changes no local state here. Bought materials reach PlayerInfo through a later sync.
    /// </summary>
    public void GetBuyItemCallBack(bool isSuccess, string result, CommandDelegateGameCallBack gameEventCallBack)
    {
        if (isSuccess)
        {
            JsonData getJson = JsonMapper.ToObject(result);
            PlayerData playerData = PlayerInfo.instance.playerData;
            int status = (int)getJson["status"];
            if (status == 1)
            {
            }
            else
            {
                string message = (string)getJson["info"]["message"];
                SystemPopUpBox.GetInstance().ShowPromptInfoBg(message, "PlayerInfoUICanvas");
                isSuccess = false;
            }
        }
        if (gameEventCallBack != null)
        {
            gameEventCallBack(isSuccess);
        }
    }

    //获取好友列表
    public void GetFriendListByPHP(CommandDelegateGameCallBack gameEventCallBack)
    {
        HttpFormData formData = new HttpFormData();

        // When a bind is active, the bind token is sent as access_token. Otherwise
        // playerData.channel is sent, the same value the sync request uses.
        if (NativeManager.Instance.isWeiboBind)
        {
            string token = PlayerInfo.instance.playerData.bindToken;
            formData.AddField("access_token", token);
        }
        else
        {
            formData.AddField("access_token", PlayerInfo.instance.playerData.channel);
        }

        formData.AddField("appkey", "YOUR_WEIBO_APPKEY");

        // Rank parameters are fixed numbers passed through unchanged to the external rank service.
        formData.AddField("rank_key", 2);
        formData.AddField("rank_group", 1);
        formData.AddField("scope", 0);
        formData.AddField("my_rank", 1);

        HttpCommandByPhp httpCommand = new HttpCommandByPhp();

        // An empty path plus a full URL sends this request to the external rank service rather
        // than to a game-server path.
        string url = "http://m.game.weibo.cn/api/mgp/rank/show?";
        httpCommand.HttpCommandByPHP(GetFriendListByPHPCallBack, gameEventCallBack, string.Empty, formData, url);
        Debuger.Log("==========================================================================================================================================");
    }

    /// <summary>
    /// Parses the external rank response, which has no status field. The player's own entry becomes
    /// MyFriend, and each ranks entry is appended to Friendlist. Any exception is logged and
    /// swallowed, so the caller still sees success with whatever was parsed before the error.
    /// </summary>
    public void GetFriendListByPHPCallBack(bool isSuccess, string result, CommandDelegateGameCallBack gameEventCallBack)
    {
        if (isSuccess)
        {
            JsonData getJson = JsonMapper.ToObject(result);

            // Cleared before parsing, so after an error the list is empty or holds only the
            // entries parsed so far.
            FriendDataList.GetInstance().Friendlist.Clear();

            try
            {
                // An error_code is handled only for logged-in players. Any code downgrades the
                // flag.
                if (PlayerInfo.instance.IsLogin && getJson.Contains("error_code"))
                {
                    int errorCode = (int)getJson["error_code"];
                    // Error 21315, or an active bind whose stored token is empty, opens the bind
                    // dialog. Other codes only fail.
                    if (errorCode == 21315 || (NativeManager.Instance.isWeiboBind && PlayerInfo.instance.playerData.bindToken == string.Empty))
                    {
                        BindManager.GetInstance().ShowBindDialog(null);
                    }
                    isSuccess = false;
                }
                else
                {
                    JsonData myRankData = getJson["my_rank"];
                    FriendData f = new FriendData();

                    JsonData user = myRankData["user"];
                    JsonData suid = user["id"];
                    // id goes through ToString before long.Parse, so it parses whether the service
                    // sends it as a number or as a string.
                    f.Item_Suid = long.Parse(suid.ToString());
                    f.Item_Name = (string)user["name"];
                    f.Item_Rank = (int)myRankData["order"];
                    f.Item_IconFileName = (string)user["avatar_large"];
                    int star = 0;
                    // ex carries the star count. A missing or non-numeric value leaves Star at its
                    // default.
                    string starstr = (string)myRankData["ex"];
                    if (int.TryParse(starstr, out star))
                    {
                        f.Star = star;
                    }
                    string score = (string)myRankData["score"];
                    // Score packs two numbers: the last six digits are the score and anything
                    // before them is the passed level. Example: "12000345" gives level 12 and
                    // score 345. A score of six digits or fewer sets neither field.
                    if (score.Length > 6)
                    {
                        string passLevel = score.Substring(0, score.Length - 6);
                        string strscore = score.Substring((score.Length - 6), 6);
                        f.Item_PassLevel = int.Parse(passLevel);
                        f.Score = int.Parse(strscore);
                    }
                    FriendDataList.GetInstance().MyFriend = f;

                    // Each ranks entry is parsed like the player's own, with the rank taken from
                    // the service's order field.
                    JsonData data = getJson["ranks"];
                    for (int i = 0; i < data.Count; i++)
                    {
                        f = new FriendData();

                        user = data[i]["user"];
                        suid = data[i]["user"]["id"];
                        f.Item_Suid = long.Parse(suid.ToString());
                        f.Item_Name = (string)data[i]["user"]["name"];
                        f.Item_Rank = (int)data[i]["order"];
                        f.Item_IconFileName = (string)data[i]["user"]["avatar_large"];
                        star = 0;
                        starstr = (string)data[i]["ex"];
                        if (int.TryParse(starstr, out star))
                        {
                            f.Star = star;
                        }
                        score = (string)data[i]["score"];
                        // Same six-digit split as for the player's own score.
                        if (score.Length > 6)
                        {
                            string passLevel = score.Substring(0, score.Length - 6);
                            string strscore = score.Substring((score.Length - 6), 6);
                            f.Item_PassLevel = int.Parse(passLevel);
                            f.Score = int.Parse(strscore);
                        }
                        Debuger.Log("==========================" + score + " " + f.Item_PassLevel + "   " + f.Score);
                        FriendDataList.GetInstance().Friendlist.Add(f);
                    }
                }
            }
            catch (Exception ex)
            {
                WelrotroLog.Debug(ex.ToString());
            }
        }
        if (gameEventCallBack != null)
        {
            gameEventCallBack(isSuccess);
        }
    }

    //赠送体力
    public void SendPhysicalByPHP(CommandDelegateGameCallBack gameEventCallBack, string sendSUID, string sendUID, int type)
    {
        HttpFormData formData = new HttpFormData();
        // Sends both the sender's game ID and the target's suid and game ID. type is passed
        // through unchanged.
        formData.AddField("senderID", PlayerInfo.instance.playerData.playerID);
        formData.AddField("suid", sendSUID);
        formData.AddField("accepterID", sendUID);
        formData.AddField("type", type);

        HttpCommandByPhp httpCommand = new HttpCommandByPhp();
        httpCommand.HttpCommandByPHP(SendPhysicalByPHPCallBack, gameEventCallBack, "PlayerFriendAction/sendFriendMail/", formData);
    }

    /// <summary>
    /// A non-1 status only downgrades the flag. No popup is shown for this request.
    /// </summary>
    public void SendPhysicalByPHPCallBack(bool isSuccess, string result, CommandDelegateGameCallBack gameEventCallBack)
    {
        if (isSuccess)
        {
            JsonData getJson = JsonMapper.ToObject(result);
            int status = (int)getJson["status"];
            if (status == 1)
            {
            }
            else
            {
                isSuccess = false;
            }
        }
        if (gameEventCallBack != null)
        {
            gameEventCallBack(isSuccess);
        }
    }

    //获取赠送体力标记
    public void GetSendMailMarkByPHP(CommandDelegateGameCallBack gameEventCallBack)
    {
        HttpFormData formData = new HttpFormData();
        // Fetches which friends were already sent energy or asked for it. FriendDataList must be
        // loaded first, since only existing entries are updated.
        formData.AddField("playerID", PlayerInfo.instance.playerData.playerID);

        HttpCommandByPhp httpCommand = new HttpCommandByPhp();
        httpCommand.HttpCommandByPHP(GetSendMailMarkByPHPCallBack, gameEventCallBack, "PlayerFriendAction/GetSendMailMark/", formData);
    }

    /// <summary>
    /// Sets per-friend send and ask flags and the accept switch from one response. A parse error
    /// inside the try is logged and still reports success. A non-1 status shows a fixed prompt and
    /// fails.
    /// </summary>
    public void GetSendMailMarkByPHPCallBack(bool isSuccess, string result, CommandDelegateGameCallBack gameEventCallBack)
    {
        if (isSuccess)
        {
            JsonData getJson = JsonMapper.ToObject(result);
            int status = (int)getJson["status"];
            if (status == 1)
            {
                try
                {
                    JsonData data = getJson["data"];
                    JsonData markData = data["MarkList"];
                    FriendData f = null;
                    JsonData markData2 = data["AskFor"];
                    // For each friend, MarkList is scanned by accepterID against Item_Id. A match
                    // sets the flag true and stops. Each miss before a match sets it false, so the
                    // flag ends true exactly when a match exists. An empty MarkList leaves the
                    // flag untouched.
                    for (int i = 0; i < FriendDataList.GetInstance().Friendlist.Count; i++)
                    {
                        for (int j = 0; j < markData.Count; j++)
                        {
                            f = (FriendData)FriendDataList.GetInstance().Friendlist[i];
                            // accepterID goes through ToString before parsing, so it works as a
                            // number or as a string.
                            if (f.Item_Id == long.Parse(markData[j]["accepterID"].ToString()))
                            {
                                f.Item_IsSendPhysical = true;
                                break;
                            }
                            f.Item_IsSendPhysical = false;
                        }
                    }

                    //设置请求体力状态
                    for (int i = 0; i < FriendDataList.GetInstance().Friendlist.Count; i++)
                    {
                        // AskFor is scanned by the same rule, driving Item_IsAskPhysical.
                        for (int j = 0; j < markData2.Count; j++)
                        {
                            f = (FriendData)FriendDataList.GetInstance().Friendlist[i];
                            if (f.Item_Id == long.Parse(markData2[j]["accepterID"].ToString()))
                            {
                                f.Item_IsAskPhysical = true;
                                break;
                            }
                            f.Item_IsAskPhysical = false;
                        }
                    }

                    // CloseStatus 1 sets IsAccept true and 2 sets it false. Any other value leaves
                    // it as it was.
                    int status2 = int.Parse(data["CloseStatus"].ToString());
                    if (status2 == 1)
                    {
                        FriendDataList.GetInstance().IsAccept = true;
                    }
                    else if (status2 == 2)
                    {
                        FriendDataList.GetInstance().IsAccept = false;
                    }
                }
                catch (Exception ex)
                {
                    WelrotroLog.Debug(ex.ToString());
                }
            }
            else
            {
                SystemPopUpBox.GetInstance().ShowPromptInfoBg("获取发送邮件列表 失败", "PlayerInfoUICanvas");
                isSuccess = false;
            }
        }
        if (gameEventCallBack != null)
        {
            gameEventCallBack(isSuccess);
        }
    }

    //获取排行榜
    public void GetMyRankByPHP(CommandDelegateGameCallBack gameEventCallBack)
    {
        HttpFormData formData = new HttpFormData();
        // Always sends the channel token, with no bind-token choice, and omits the my_rank field
        // used by the friend-list request.
        formData.AddField("access_token", PlayerInfo.instance.playerData.channel);
        formData.AddField("appkey", "YOUR_WEIBO_APPKEY");
        formData.AddField("rank_key", 2);
        formData.AddField("rank_group", 1);
        formData.AddField("scope", 0);

        HttpCommandByPhp httpCommand = new HttpCommandByPhp();

        // An empty path plus this full URL sends the request to the external rank service.
        string url = "http://m.game.weibo.cn/api/mgp/rank/my_rank?";
        httpCommand.HttpCommandByPHP(GetMyRankByPHPCallBack, gameEventCallBack, string.Empty, formData, url);
    }

    /// <summary>
    /// Replaces MyRanklist with the returned ranks. Exceptions are logged and swallowed, so the
    /// flag stays true with a partial list.
    /// </summary>
    public void GetMyRankByPHPCallBack(bool isSuccess, string result, CommandDelegateGameCallBack gameEventCallBack)
    {
        if (isSuccess)
        {
            JsonData getJson = JsonMapper.ToObject(result);

            FriendDataList.GetInstance().MyRanklist.Clear();

            try
            {
                JsonData data = getJson["ranks"];
                for (int i = 0; i < data.Count; i++)
                {

                    FriendData f = new FriendData();
                    JsonData user = data[i]["user"];
                    JsonData suid = data[i]["user"]["id"];
                    f.Item_Suid = long.Parse(suid.ToString());
                    f.Item_Name = (string)data[i]["user"]["name"];
                    // The rank comes from the position in the returned array, so the third entry
                    // gets rank 3. The friend-list parser reads order instead.
                    f.Item_Rank = i + 1;
                    f.Item_IconFileName = (string)data[i]["user"]["avatar_large"];

                    string score = (string)data[i]["score"];
                    // Same six-digit split as in the friend list: "12000345" gives level 12 and
                    // score 345.
                    if (score.Length > 6)
                    {
                        string passLevel = score.Substring(0, score.Length - 6);
                        string strscore = score.Substring((score.Length - 6), 6);
                        f.Item_PassLevel = int.Parse(passLevel);
                        f.Score = int.Parse(strscore);
                    }

                    Debuger.Log("==========================" + score + " " + f.Item_PassLevel + "   " + f.Score);
                    FriendDataList.GetInstance().MyRanklist.Add(f);

                }
            }
            catch (Exception ex)
            {
                WelrotroLog.Debug(ex.ToString());
            }
        }
        if (gameEventCallBack != null)
        {
            gameEventCallBack(isSuccess);
        }
    }

    public void GetActivityListByPHP(CommandDelegateGameCallBack gameEventCallBack)
    {
        HttpFormData formData = new HttpFormData();
        formData.AddField("playerID", PlayerInfo.instance.playerData.playerID);

        HttpCommandByPhp httpCommand = new HttpCommandByPhp();
        // This path is also used by GetPackageListByPHP, which parses only the goods part of the
        // answer.
        httpCommand.HttpCommandByPHP(GetActivityListByPHPCallBack, gameEventCallBack, "PlayerShopAction/getActivitList/", formData);
    }

    /// <summary>
    /// On status 1 the shared ActivityList is cleared and rebuilt in two passes: data.activity
    /// entries first, one subclass per type, then data.Goods appended as shop activities. Each pass
    /// has its own try, so bad activity JSON still lets goods load, but an exception mid-pass drops
    /// the rest of that pass. A non-1 status and a transport failure show the same network prompt.
    /// </summary>
    public void GetActivityListByPHPCallBack(bool isSuccess, string result, CommandDelegateGameCallBack gameEventCallBack)
    {
        if (isSuccess)
        {
            JsonData getJson = JsonMapper.ToObject(result);
            int status = (int)getJson["status"];
            if (status == 1)
            {
                ActivityDataList.GetInstance().ActivityList.Clear();
                JsonData data = getJson["data"];
                try
                {
                    JsonData activity = data["activity"];
                    ActivityData ac = null;
                    for (int i = 0; i < activity.Count; i++)
                    {
                        // Type is a numeric string cast to the enum. Both shake-tree types use
                        // ActivityShakeTreeData. An unknown value is logged and skipped before
                        // anything is added.
                        ActivityData.ActivityType type = (ActivityData.ActivityType)int.Parse((string)activity[i]["Type"]);
                        if (type == ActivityData.ActivityType.Type_Chengqi)
                        {
                            ac = new ActivityChengqiData();
                            ActivityChengqiData activityChengqi = (ActivityChengqiData)ac;
                        }
                        else if (type == ActivityData.ActivityType.Type_Hualun)
                        {
                            ac = new ActivityHualunData();
                            ActivityHualunData activityHualun = (ActivityHualunData)ac;
                        }
                        else if (type == ActivityData.ActivityType.Type_Task)
                        {
                            ac = new ActivityTaskData();
                            ActivityTaskData activityTask = (ActivityTaskData)ac;
                        }
                        else if (type == ActivityData.ActivityType.Type_Recharge)
                        {
                            ac = new ActivityRechargeData();
                            ActivityRechargeData activityRecharge = (ActivityRechargeData)ac;
                        }
                        else if (type == ActivityData.ActivityType.Type_Monthly)
                        {
                            ac = new ActivityMonthlyData();
                            ActivityMonthlyData activityMonthly = (ActivityMonthlyData)ac;
                        }
                        else if (type == ActivityData.ActivityType.Type_AddEnergy)
                        {
                            ac = new ActivityAddEnergyData();
                            ActivityAddEnergyData activityAddEnergy = (ActivityAddEnergyData)ac;
                        }
                        else if (type == ActivityData.ActivityType.Type_Login)
                        {
                            ac = new ActivityLoginRewardData();
                            ActivityLoginRewardData activityLoginReward = (ActivityLoginRewardData)ac;
                        }
                        else if (type == ActivityData.ActivityType.Type_ShakeTree)
                        {
                            ac = new ActivityShakeTreeData();
                            ActivityShakeTreeData activityShakeTreeData = (ActivityShakeTreeData)ac;
                        }
                        else if (type == ActivityData.ActivityType.Type_LuckyCatNew)
                        {
                            ac = new ActivityFortuneCatData();
                            ActivityFortuneCatData activityFortuneCatData = (ActivityFortuneCatData)ac;
                        }
                        else if (type == ActivityData.ActivityType.Type_ShakeTreeNew)
                        {
                            ac = new ActivityShakeTreeData();
                            ActivityShakeTreeData activityShakeTreeData = (ActivityShakeTreeData)ac;
                        }
                        else if (type == ActivityData.ActivityType.Type_FirstCharge)
                        {
                            ac = new ActivityFirstChargeData();
                            ActivityFirstChargeData activityFirstChargeData = (ActivityFirstChargeData)ac;
                        }
                        else if (type == ActivityData.ActivityType.Type_CumulativeRecharge)
                        {
                            ac = new ActivityCumulativeRechargeData();
                            ActivityCumulativeRechargeData activityCumulativeRechargeData = (ActivityCumulativeRechargeData)ac;
                        }
                        else if (type == ActivityData.ActivityType.Type_CumulativeConsumer)
                        {
                            ac = new ActivityCumulativeConsumerData();
                            ActivityCumulativeConsumerData activityCumulativeConsumerData = (ActivityCumulativeConsumerData)ac;
                        }
                        else if (type == ActivityData.ActivityType.Type_CaiQuanGame)
                        {
                            ac = new ActivitycaiquangameData();
                            ActivitycaiquangameData activityCumulativeConsumerData = (ActivitycaiquangameData)ac;
                        }
                        else
                        {
                            Debuger.Log("——————没有这个类型——————");
                            continue;
                        }
                        // Common fields are filled for every known type. Type is parsed a second
                        // time from the same key.
                        ac.Activity_ID = int.Parse((string)activity[i]["id"]);
                        ac.Activity_Type = (ActivityData.ActivityType)int.Parse((string)activity[i]["Type"]);
                        ac.Activity_Name = (string)activity[i]["Name"];
                        ac.Activity_Description = (string)activity[i]["Description"];
                        ac.Activity_FunButtonText = (string)activity[i]["FunButtonText"];
                        ac.Activity_OpenURL = (string)activity[i]["OpenURL"];
                        ac.Activity_Status = int.Parse((string)activity[i]["status"]);
                        ac.Activity_IsFinish = int.Parse((string)activity[i]["resultStatus"]);
                        // IconFileName holds image|icon[|prefab]. "bg|ic" gives image bg, icon ic
                        // and an empty prefab. "bg|ic|pf" also sets prefab pf. A value with no '|'
                        // throws and ends the pass.
                        string temp = (string)activity[i]["IconFileName"];
                        string[] ss = temp.Split(new char[] { '|' });
                        ac.Activity_ImageFileName = ss[0];
                        ac.Activity_IconFileName = ss[1];
                        if (ss.Length > 2)
                        {
                            ac.Activity_PrefabFilaName = ss[2];
                        }
                        else
                        {
                            ac.Activity_PrefabFilaName = string.Empty;
                        }
                        ActivityDataList.GetInstance().ActivityList.Add(ac);
                    }
                }
                catch (Exception e)
                {
                    WelrotroLog.Debug(e.ToString());
                }

                data = getJson["data"];
                try
                {
                    JsonData goods = data["Goods"];
                    for (int i = 0; i < goods.Count; i++)
                    {
                        // Each goods entry becomes an ActivityShop wrapping an ActivityShopData,
                        // tagged as a shop activity, so it sits in the same list as the events.
                        ActivityData ac = new ActivityShop();
                        ActivityShop activityShopData = (ActivityShop)ac;
                        activityShopData.Activity_Type = ActivityData.ActivityType.Type_Shop;
                        activityShopData.activityShopData = new ActivityShopData();
                        activityShopData.activityShopData.Item_Type = ShopType.Type_Activity;
                        activityShopData.activityShopData.Item_Id = int.Parse((string)goods[i]["id"]);
                        activityShopData.activityShopData.Item_Name = (string)goods[i]["Name"];
                        ac.Activity_Name = activityShopData.activityShopData.Item_Name;
                        activityShopData.activityShopData.Item_Description = (string)goods[i]["Description"];
                        activityShopData.Activity_Status = int.Parse((string)goods[i]["status"]);
                        activityShopData.activityShopData.Item_SpendData = new SpendData();
                        // Prices arrive as integer strings, and Money is in hundredths, so "1800"
                        // becomes 18. Only the first positive of diamond, gold and money sets the
                        // spend type. Example: Diamond "0", Gold "300", Money "600" gives a gold
                        // price of 300. If none is positive, SpendData keeps its defaults.
                        float diamond = int.Parse((string)goods[i]["Diamond"]);
                        float gold = int.Parse((string)goods[i]["Gold"]);
                        float money = int.Parse((string)goods[i]["Money"]);
                        money /= 100f;
                        if (diamond > 0)
                        {
                            activityShopData.activityShopData.Item_SpendData.Types = SpendType.Type_Diamond;
                            activityShopData.activityShopData.Item_SpendData.Value = diamond;
                        }
                        else if (gold > 0)
                        {
                            activityShopData.activityShopData.Item_SpendData.Types = SpendType.Type_Gold;
                            activityShopData.activityShopData.Item_SpendData.Value = gold;
                        }
                        else if (money > 0)
                        {
                            activityShopData.activityShopData.Item_SpendData.Types = SpendType.Type_Money;
                            activityShopData.activityShopData.Item_SpendData.Value = money;
                        }

                        activityShopData.activityShopData.Item_AppleID = (string)goods[i]["AppleID"];
                        string jpgName = (string)goods[i]["IconFileName"];
                        // Here IconFileName must have three parts, image|line|icon. Fewer parts
                        // throw and stop the goods pass.
                        string[] temp = jpgName.Split(new char[] { '|' });
                        activityShopData.activityShopData.Item_ImageFileName = temp[0];
                        activityShopData.activityShopData.Item_LineFileName = temp[1];
                        activityShopData.activityShopData.Item_IconFileName = temp[2];

                        // PropID and PropCount are pipe lists parsed into int arrays kept side by
                        // side. "101|102" with "5|1" gives props 101 and 102 with counts 5 and 1.
                        // A non-numeric part throws.
                        jpgName = (string)goods[i]["PropID"];
                        temp = jpgName.Split(new char[] { '|' });
                        activityShopData.activityShopData.Item_PropID = System.Array.ConvertAll<string, int>(temp, new System.Converter<string, int>(s => int.Parse(s)));

                        jpgName = (string)goods[i]["PropCount"];
                        temp = jpgName.Split(new char[] { '|' });
                        activityShopData.activityShopData.Item_PropCount = System.Array.ConvertAll<string, int>(temp, new System.Converter<string, int>(s => int.Parse(s)));

                        ActivityDataList.GetInstance().ActivityList.Add(activityShopData);
                    }
                }
                catch (Exception e)
                {
                    WelrotroLog.Debug(e.ToString());
                }
            }
            else
            {
                // A server rejection and a transport failure show the same prompt. Only the
                // rejection branch changes the flag.
                SystemPopUpBox.GetInstance().ShowPromptInfoBg("请检查您的网络哦", "PlayerInfoUICanvas");
                isSuccess = false;
            }
        }
        else
        {
            SystemPopUpBox.GetInstance().ShowPromptInfoBg("请检查您的网络哦", "PlayerInfoUICanvas");
        }
        if (gameEventCallBack != null)
        {
            gameEventCallBack(isSuccess);
        }

    }

    public void GetOnlineRewardListByPHP(CommandDelegateGameCallBack gameEventCallBack)
    {
        HttpFormData formData = new HttpFormData();
        formData.AddField("playerID", PlayerInfo.instance.playerData.playerID);

        HttpCommandByPhp httpCommand = new HttpCommandByPhp();
        // Fetches the online-time reward table and the minutes already played.
        httpCommand.HttpCommandByPHP(GetOnlineRewardListByPHPCallBack, gameEventCallBack, "PlayerOnLineActivityAction/getOnLineReward/", formData);
    }

    /// <summary>
    /// On status 1, rebuilds OnlineRewardDataList from RewardList, each entry with its state,
    /// threshold, title and reward props. Any other status shows a fixed prompt and fails.
    /// </summary>
    public void GetOnlineRewardListByPHPCallBack(bool isSuccess, string result, CommandDelegateGameCallBack gameEventCallBack)
    {
        if (isSuccess)
        {
            JsonData getJson = JsonMapper.ToObject(result);
            int status = (int)getJson["status"];
            if (status == 1)
            {
                JsonData data = getJson["data"];
                OnlineRewardDataList.GetInstance().dataList.Clear();
                // These two values are read as JSON numbers, while RewardList's status, onlinetime
                // and title are strings. A type mismatch throws from the cast.
                OnlineRewardDataList.GetInstance().curTimeValue_min = (int)data["online_minute"];
                OnlineRewardDataList.GetInstance().AllTimeValue_s = (int)data["total_time"];

                for (int i = 0; i < data["RewardList"].Count; i++)
                {
                    CumulativeData dataItem = new CumulativeData();
                    dataItem.CurState = int.Parse((string)data["RewardList"][i]["status"]);
                    dataItem.MaxValue = int.Parse((string)data["RewardList"][i]["onlinetime"]);
                    dataItem.Des = (string)data["RewardList"][i]["title"];
                    JsonData rewardlist = data["RewardList"][i]["reward"];
                    dataItem.rewardDatas = new System.Collections.Generic.List<RewardData>();
                    for (int j = 0; j < rewardlist.Count; j++)
                    {
                        RewardData rd = new RewardData();
                        // Reward propID and propNum are JSON numbers here, not strings.
                        rd.PropID = (int)rewardlist[j]["propID"];
                        rd.PropNum = (int)rewardlist[j]["propNum"];
                        dataItem.rewardDatas.Add(rd);
                    }
                    OnlineRewardDataList.GetInstance().dataList.Add(dataItem);
                }
            }
            else
            {
                SystemPopUpBox.GetInstance().ShowPromptInfoBg("请求商品列表失败", "PlayerInfoUICanvas");
                isSuccess = false;
            }
        }
        if (gameEventCallBack != null)
        {
            gameEventCallBack(isSuccess);
        }
    }

    public void ReceiveOnlineRewardByPhp(CommandDelegateGameCallBack gameEventCallBack, int activityID, int onlinetime)
    {
        HttpFormData formData = new HttpFormData();
        formData.AddField("playerID", PlayerInfo.instance.playerData.playerID);
        // Identifies the tier by its onlinetime threshold, the same value stored as MaxValue in
        // the list callback.
        formData.AddField("onlinetime", onlinetime);

        HttpCommandByPhp httpCommand = new HttpCommandByPhp();
        httpCommand.HttpCommandByPHP(ReceiveOnlineRewardByPhpCallBack, gameEventCallBack, "PlayerOnLineActivityAction/receiveOnLineReward/", formData);
    }

    /// <summary>
    /// On status 1, adds each reward prop to the player locally, shows them in one award popup,
    /// then restarts the countdown from residual_time. Any other status shows info.message and
    /// fails.
    /// </summary>
    public void ReceiveOnlineRewardByPhpCallBack(bool isSuccess, string result, CommandDelegateGameCallBack gameEventCallBack)
    {
        if (isSuccess)
        {
            JsonData getJson = JsonMapper.ToObject(result);
            int status = (int)getJson["status"];
            if (status == 1)
            {
                JsonData data = getJson["data"];
                List<AwardData> list = new System.Collections.Generic.List<AwardData>();
                for (int i = 0; i < data["Reward"].Count; i++)
                {
                    RewardData rd = new RewardData();
                    rd.PropID = (int)data["Reward"][i]["propID"];
                    rd.PropNum = (int)data["Reward"][i]["propNum"];
                    PlayerInfo.instance.AddInfoDataByPropID(rd.PropID, rd.PropNum);
                    AwardData adata = new AwardData(rd.PropID, rd.PropNum);
                    list.Add(adata);
                }
                OnlineRewardDataList.GetInstance().residualTimeValue_s = (int)data["residual_time"];
                // GameObject.Find returns null when no active object has that name, and .transform
                // then throws, so this callback needs CanvasChoose active in the scene.
                AwardManager.GetInstance().ShowAward(list, GameObject.Find("CanvasChoose").transform, 0);

                // The event is raised with the new remaining seconds after the value is stored, so
                // listeners may read either.
                OnlineRewardDataList.GetInstance().TimeDownUpdateEvent(OnlineRewardDataList.GetInstance().residualTimeValue_s);
            }
            else
            {
                string message = (string)getJson["info"]["message"];
                SystemPopUpBox.GetInstance().ShowPromptInfoBg(message, "PlayerInfoUICanvas");
                isSuccess = false;
            }
        }

        if (gameEventCallBack != null)
        {
            gameEventCallBack(isSuccess);
        }
    }

    public void GetPackageListByPHP(CommandDelegateGameCallBack gameEventCallBack)
    {
        HttpFormData formData = new HttpFormData();
        formData.AddField("playerID", PlayerInfo.instance.playerData.playerID);

        HttpCommandByPhp httpCommand = new HttpCommandByPhp();
        // Same path as GetActivityListByPHP, but the callback below reads only the goods part of
        // the answer.
        httpCommand.HttpCommandByPHP(GetPackageListByPHPCallBack, gameEventCallBack, "PlayerShopAction/getActivitList/", formData);
    }

    /// <summary>
    /// Clears ActivityList and refills it with goods only, so any activity entries loaded by
    /// GetActivityListByPHP are dropped. Price and prop parsing follow the activity-list rules.
    /// Parse errors are logged and the flag stays true.
    /// </summary>
    public void GetPackageListByPHPCallBack(bool isSuccess, string result, CommandDelegateGameCallBack gameEventCallBack)
    {
        if (isSuccess)
        {
            JsonData getJson = JsonMapper.ToObject(result);
            int status = (int)getJson["status"];
            if (status == 1)
            {
                ActivityDataList.GetInstance().ActivityList.Clear();
                JsonData data = getJson["data"];
                try
                {
                    JsonData goods = data["Goods"];
                    for (int i = 0; i < goods.Count; i++)
                    {
                        ActivityData ac = new ActivityShop();
                        ActivityShop activityShopData = (ActivityShop)ac;
                        activityShopData.Activity_Type = ActivityData.ActivityType.Type_Shop;
                        activityShopData.activityShopData = new ActivityShopData();
                        activityShopData.activityShopData.Item_Type = ShopType.Type_Activity;
                        activityShopData.activityShopData.Item_Id = int.Parse((string)goods[i]["id"]);
                        activityShopData.activityShopData.Item_Name = (string)goods[i]["Name"];
                        activityShopData.activityShopData.Item_Description = (string)goods[i]["Description"];

                        activityShopData.Activity_Status = int.Parse((string)goods[i]["status"]);

                        activityShopData.activityShopData.Item_SpendData = new SpendData();
                        // Same price rule as the activity list: Money is in hundredths, and the
                        // first positive of diamond, gold and money wins.
                        float diamond = int.Parse((string)goods[i]["Diamond"]);
                        float gold = int.Parse((string)goods[i]["Gold"]);
                        float money = int.Parse((string)goods[i]["Money"]);
                        money /= 100f;
                        activityShopData.activityShopData.Item_AppleID = (string)goods[i]["AppleID"];
                        if (diamond > 0)
                        {
                            activityShopData.activityShopData.Item_SpendData.Types = SpendType.Type_Diamond;
                            activityShopData.activityShopData.Item_SpendData.Value = diamond;
                        }
                        else if (gold > 0)
                        {
                            activityShopData.activityShopData.Item_SpendData.Types = SpendType.Type_Gold;
                            activityShopData.activityShopData.Item_SpendData.Value = gold;
                        }
                        else if (money > 0)
                        {
                            activityShopData.activityShopData.Item_SpendData.Types = SpendType.Type_Money;
                            activityShopData.activityShopData.Item_SpendData.Value = money;
                        }

                        // IconFileName must have three parts here too, image|line|icon.
                        string jpgName = (string)goods[i]["IconFileName"];
                        string[] temp = jpgName.Split(new char[] { '|' });
                        activityShopData.activityShopData.Item_ImageFileName = temp[0];
                        activityShopData.activityShopData.Item_LineFileName = temp[1];
                        activityShopData.activityShopData.Item_IconFileName = temp[2];

                        jpgName = (string)goods[i]["PropID"];
                        temp = jpgName.Split(new char[] { '|' });
                        activityShopData.activityShopData.Item_PropID = System.Array.ConvertAll<string, int>(temp, new System.Converter<string, int>(s => int.Parse(s)));

                        jpgName = (string)goods[i]["PropCount"];
                        temp = jpgName.Split(new char[] { '|' });
                        activityShopData.activityShopData.Item_PropCount = System.Array.ConvertAll<string, int>(temp, new System.Converter<string, int>(s => int.Parse(s)));

                        ActivityDataList.GetInstance().ActivityList.Add(activityShopData);
                    }
                }
                catch (Exception e)
                {
                    WelrotroLog.Debug(e.ToString());
                }

            }
            else
            {
                SystemPopUpBox.GetInstance().ShowPromptInfoBg("请检查您的网络哦", "PlayerInfoUICanvas");
                isSuccess = false;
            }


        }
        else
        {
            SystemPopUpBox.GetInstance().ShowPromptInfoBg("请检查您的网络哦", "PlayerInfoUICanvas");
        }

        if (gameEventCallBack != null)
        {
            gameEventCallBack(isSuccess);
        }

    }

    public void GetFriendMailListByPHP(CommandDelegateGameCallBack gameEventCallBack)
    {
        HttpFormData formData = new HttpFormData();
        formData.AddField("playerID", PlayerInfo.instance.playerData.playerID);

        HttpCommandByPhp httpCommand = new HttpCommandByPhp();
        // Fetches energy gift and request mails from friends.
        httpCommand.HttpCommandByPHP(GetFriendMailListByPHPCallBack, gameEventCallBack, "PlayerFriendAction/getFriendMailList/", formData);
    }

    /// <summary>
    /// Rebuilds FriendMaillist. friendType 1 marks a gift sent to the player and 2 a request to the
    /// player. Other values keep the default state. A non-1 status shows a fixed prompt and fails.
    /// </summary>
    public void GetFriendMailListByPHPCallBack(bool isSuccess, string result, CommandDelegateGameCallBack gameEventCallBack)
    {
        if (isSuccess)
        {
            JsonData getJson = JsonMapper.ToObject(result);
            int status = (int)getJson["status"];
            if (status == 1)
            {
                JsonData data = getJson["data"];
                MailDataList.GetInstance().FriendMaillist.Clear();
                for (int i = 0; i < data.Count; i++)
                {
                    FriendMailData fmd = new FriendMailData();
                    fmd.Item_ID = int.Parse((string)data[i]["id"]);

                    int friendType = int.Parse((string)data[i]["friendType"]);
                    if (friendType == 1)
                    {
                        fmd.Item_MailStatus = MailData.MailState.State_SendMe;
                    }
                    else if (friendType == 2)
                    {
                        fmd.Item_MailStatus = MailData.MailState.State_RequestMe;
                    }
                    fmd.Item_MailContent = (string)data[i]["mailContent"];
                    long sender_suid = long.Parse((string)data[i]["senderID"]);
                    // Mails from senders missing from FriendDataList are dropped, so the friend
                    // list has to be loaded first for those mails to appear.
                    FriendData fd = FriendDataList.GetInstance().GetFriendDataByID(sender_suid);
                    if (fd == null)
                    {
                        continue;
                    }
                    fmd.Friend = fd;
                    MailDataList.GetInstance().FriendMaillist.Add(fmd);
                }
            }
            else
            {
                SystemPopUpBox.GetInstance().ShowPromptInfoBg("请求好友邮件列表失败", "PlayerInfoUICanvas");
                isSuccess = false;
            }
        }
        if (gameEventCallBack != null)
        {
            gameEventCallBack(isSuccess);
        }
    }

    public void IgnoreFriendMailByPHP(CommandDelegateGameCallBack gameEventCallBack, int mailID = 0)
    {
        HttpFormData formData = new HttpFormData();
        formData.AddField("playerID", PlayerInfo.instance.playerData.playerID);
        // A mailID of 0 means all mails. MailID is then omitted, and the answer goes to the
        // all-ignore callback, which also clears the local list.
        if (mailID != 0)
        {
            formData.AddField("MailID", mailID);
        }

        HttpCommandByPhp httpCommand = new HttpCommandByPhp();
        if (mailID == 0)
        {
            httpCommand.HttpCommandByPHP(AllIgnoreFriendMailByPHPCallBack, gameEventCallBack, "PlayerFriendAction/deleteFriendMail/", formData);
        }
        else
        {
            httpCommand.HttpCommandByPHP(IgnoreFriendMailByPHPCallBack, gameEventCallBack, "PlayerFriendAction/deleteFriendMail/", formData);
        }
    }

    /// <summary>
    /// Single-mail ignore: success changes nothing locally, so the caller removes the entry itself
    /// if needed.
    /// </summary>
    public void IgnoreFriendMailByPHPCallBack(bool isSuccess, string result, CommandDelegateGameCallBack gameEventCallBack)
    {
        if (isSuccess)
        {
            JsonData getJson = JsonMapper.ToObject(result);
            int status = (int)getJson["status"];
            if (status == 1)
            {
            }
            else
            {
                SystemPopUpBox.GetInstance().ShowPromptInfoBg("请求忽略失败", "PlayerInfoUICanvas");
                isSuccess = false;
            }
        }
        if (gameEventCallBack != null)
        {
            gameEventCallBack(isSuccess);
        }
    }

    /// <summary>
    /// All-ignore: on success the whole local friend-mail list is cleared to match the server.
    /// </summary>
    public void AllIgnoreFriendMailByPHPCallBack(bool isSuccess, string result, CommandDelegateGameCallBack gameEventCallBack)
    {
        if (isSuccess)
        {
            JsonData getJson = JsonMapper.ToObject(result);
            int status = (int)getJson["status"];
            if (status == 1)
            {
                MailDataList.GetInstance().FriendMaillist.Clear();
            }
            else
            {
                SystemPopUpBox.GetInstance().ShowPromptInfoBg("请求忽略失败", "PlayerInfoUICanvas");
                isSuccess = false;
            }
        }
        if (gameEventCallBack != null)
        {
            gameEventCallBack(isSuccess);
        }
    }

    public void AgreeFriendMailByPHP(CommandDelegateGameCallBack gameEventCallBack, int mailID = 0)
    {
        HttpFormData formData = new HttpFormData();
        formData.AddField("playerID", PlayerInfo.instance.playerData.playerID);
        // As with ignore, a mailID of 0 omits MailID. Both cases go to the same path and the same
        // callback.
        if (mailID != 0)
        {
            formData.AddField("MailID", mailID);
        }

        HttpCommandByPhp httpCommand = new HttpCommandByPhp();
        httpCommand.HttpCommandByPHP(AgreeFriendMailByPHPCallBack, gameEventCallBack, "PlayerFriendAction/agreeReplyMail/", formData);
    }

    /// <summary>
    /// Success changes no local state. A rejection shows info.message and fails.
    /// </summary>
    public void AgreeFriendMailByPHPCallBack(bool isSuccess, string result, CommandDelegateGameCallBack gameEventCallBack)
    {
        if (isSuccess)
        {
            JsonData getJson = JsonMapper.ToObject(result);
            int status = (int)getJson["status"];
            if (status == 1)
            {
            }
            else
            {
                string message = (string)getJson["info"]["message"];
                SystemPopUpBox.GetInstance().ShowPromptInfoBg(message, "PlayerInfoUICanvas");
                isSuccess = false;
            }
        }
        if (gameEventCallBack != null)
        {
            gameEventCallBack(isSuccess);
        }
    }

    public void ReceiveFriendMailByPHP(CommandDelegateGameCallBack gameEventCallBack, int mailID = 0)
    {
        HttpFormData formData = new HttpFormData();
        formData.AddField("playerID", PlayerInfo.instance.playerData.playerID);
        // A mailID of 0 omits MailID. Both cases use the same path and callback.
        if (mailID != 0)
        {
            formData.AddField("MailID", mailID);
        }

        HttpCommandByPhp httpCommand = new HttpCommandByPhp();
        httpCommand.HttpCommandByPHP(ReceiveFriendMailByPHPCallBack, gameEventCallBack, "PlayerFriendAction/receiveMailEnergy/", formData);
    }

    /// <summary>
    /// Success changes no local state. Energy from a single mail reaches PlayerInfo through a later
    /// sync.
    /// </summary>
    public void ReceiveFriendMailByPHPCallBack(bool isSuccess, string result, CommandDelegateGameCallBack gameEventCallBack)
    {
        if (isSuccess)
        {
            JsonData getJson = JsonMapper.ToObject(result);
            int status = (int)getJson["status"];
            if (status == 1)
            {
            }
            else
            {
                string message = (string)getJson["info"]["message"];
                SystemPopUpBox.GetInstance().ShowPromptInfoBg(message, "PlayerInfoUICanvas");
                isSuccess = false;
            }
        }
        if (gameEventCallBack != null)
        {
            gameEventCallBack(isSuccess);
        }
    }

    public void AllReceiveFriendMailByPHP(CommandDelegateGameCallBack gameEventCallBack)
    {
        HttpFormData formData = new HttpFormData();
        formData.AddField("playerID", PlayerInfo.instance.playerData.playerID);

        HttpCommandByPhp httpCommand = new HttpCommandByPhp();
        // Sends only the player ID. The server handles every friend mail at once.
        httpCommand.HttpCommandByPHP(AllReceiveFriendMailByPHPCallBack, gameEventCallBack, "PlayerFriendAction/receiveAndReturn/", formData);
    }

    /// <summary>
    /// On status 1, rebuilds FriendMaillist from data.MailList and adds data.Num energy to the
    /// player. Both steps sit in one try, so an error while rebuilding skips the energy grant.
    /// Errors are logged and the flag stays true.
    /// </summary>
    public void AllReceiveFriendMailByPHPCallBack(bool isSuccess, string result, CommandDelegateGameCallBack gameEventCallBack)
    {
        if (isSuccess)
        {
            JsonData getJson = JsonMapper.ToObject(result);
            int status = (int)getJson["status"];
            if (status == 1)
            {
                try
                {
                    JsonData data = getJson["data"];
                    MailDataList.GetInstance().FriendMaillist.Clear();

                    JsonData dataMail = data["MailList"];
                    for (int i = 0; i < dataMail.Count; i++)
                    {
                        FriendMailData fmd = new FriendMailData();
                        fmd.Item_ID = int.Parse((string)dataMail[i]["id"]);

                        int friendType = int.Parse((string)dataMail[i]["friendType"]);
                        if (friendType == 1)
                        {
                            fmd.Item_MailStatus = MailData.MailState.State_SendMe;
                        }
                        else if (friendType == 2)
                        {
                            fmd.Item_MailStatus = MailData.MailState.State_RequestMe;
                        }
                        fmd.Item_MailContent = (string)dataMail[i]["mailContent"];
                        long sender_suid = long.Parse((string)dataMail[i]["sender_suid"]);
                        // These entries key the sender by sender_suid and look it up by SUID. The
                        // list callback looks up senderID by ID.
                        FriendData fd = FriendDataList.GetInstance().GetFriendDataBySUID(sender_suid);
                        if (fd == null)
                        {
                            continue;
                        }
                        fmd.Friend = fd;
                        MailDataList.GetInstance().FriendMaillist.Add(fmd);
                    }

                    // Num is a JSON number. It is added as energy through ItemUseType.Energry.
                    int amount = (int)data["Num"];
                    PlayerInfo.instance.AddInfoDataByPropID((int)ItemUseType.Energry, amount);
                }
                catch (Exception e)
                {
                    WelrotroLog.Debug(e.ToString());
                }



            }
            else
            {
                string message = (string)getJson["info"]["message"];
                SystemPopUpBox.GetInstance().ShowPromptInfoBg(message, "PlayerInfoUICanvas");
                isSuccess = false;
            }
        }
        if (gameEventCallBack != null)
        {
            gameEventCallBack(isSuccess);
        }
    }

    public void GetAddFriendMailListByPHP(CommandDelegateGameCallBack gameEventCallBack)
    {
        HttpFormData formData = new HttpFormData();
        formData.AddField("playerID", PlayerInfo.instance.playerData.playerID);

        HttpCommandByPhp httpCommand = new HttpCommandByPhp();
        // Fetches friend-add applications, a separate list from the energy friend mails.
        httpCommand.HttpCommandByPHP(GetAddFriendMailListByPHPCallBack, gameEventCallBack, "PlayerFriendInfoAction/getApplyMailList/", formData);
    }

    /// <summary>
    /// Rebuilds AddFriendMaillist. friendType 3, 4 and 5 map to the request, agree and ignore
    /// states, and other values keep the default. Sender ID, name and picture come from each entry,
    /// so no friend lookup is needed.
    /// </summary>
    public void GetAddFriendMailListByPHPCallBack(bool isSuccess, string result, CommandDelegateGameCallBack gameEventCallBack)
    {
        if (isSuccess)
        {
            JsonData getJson = JsonMapper.ToObject(result);
            int status = (int)getJson["status"];
            if (status == 1)
            {
                JsonData data = getJson["data"];
                MailDataList.GetInstance().AddFriendMaillist.Clear();
                for (int i = 0; i < data.Count; i++)
                {
                    AddFriendMailData fmd = new AddFriendMailData();
                    fmd.Item_ID = int.Parse((string)data[i]["id"]);

                    int friendType = int.Parse((string)data[i]["friendType"]);
                    if (friendType == 3)
                    {
                        fmd.Item_MailStatus = MailData.MailState.State_AddFriendRequest;
                    }
                    else if (friendType == 4)
                    {
                        fmd.Item_MailStatus = MailData.MailState.State_AddFriendAgree;
                    }
                    else if (friendType == 5)
                    {
                        fmd.Item_MailStatus = MailData.MailState.State_AddFriendIgnore;
                    }
                    fmd.Item_MailContent = (string)data[i]["mailContent"];

                    fmd.FriendID = long.Parse((string)data[i]["senderID"]);
                    fmd.Item_SendName = (string)data[i]["name"];
                    fmd.Item_IconFileName = (string)data[i]["pic"];

                    MailDataList.GetInstance().AddFriendMaillist.Add(fmd);
                }
            }
            else
            {
                SystemPopUpBox.GetInstance().ShowPromptInfoBg("请求添加好友请求列表失败", "PlayerInfoUICanvas");
                isSuccess = false;
            }
        }
        if (gameEventCallBack != null)
        {
            gameEventCallBack(isSuccess);
        }
    }

    public void IgnoreAddFriendByPHP(CommandDelegateGameCallBack gameEventCallBack, long friendID)
    {
        HttpFormData formData = new HttpFormData();
        formData.AddField("playerID", PlayerInfo.instance.playerData.playerID);
        formData.AddField("friendID", friendID);

        //2表示拒绝1表示同意
        formData.AddField("type", 2);

        HttpCommandByPhp httpCommand = new HttpCommandByPhp();
        // Shares its path with AgreeAddFriendByPHP. Only the type field tells the two apart.
        httpCommand.HttpCommandByPHP(IgnoreAddFriendByPHPCallBack, gameEventCallBack, "PlayerFriendInfoAction/operationApplyMail/", formData);
    }

    /// <summary>
    /// Success changes no local state. A rejection shows a fixed prompt instead of the server's
    /// message.
    /// </summary>
    public void IgnoreAddFriendByPHPCallBack(bool isSuccess, string result, CommandDelegateGameCallBack gameEventCallBack)
    {
        if (isSuccess)
        {
            JsonData getJson = JsonMapper.ToObject(result);
            int status = (int)getJson["status"];
            if (status == 1)
            {
            }
            else
            {
                SystemPopUpBox.GetInstance().ShowPromptInfoBg("请求拒绝失败", "PlayerInfoUICanvas");
                isSuccess = false;
            }
        }
        if (gameEventCallBack != null)
        {
            gameEventCallBack(isSuccess);
        }
    }

    public void AgreeAddFriendByPHP(CommandDelegateGameCallBack gameEventCallBack, long friendID)
    {
        HttpFormData formData = new HttpFormData();
        formData.AddField("playerID", PlayerInfo.instance.playerData.playerID);
        formData.AddField("friendID", friendID);

        //2表示拒绝1表示同意
        formData.AddField("type", 1);
        HttpCommandByPhp httpCommand = new HttpCommandByPhp();
        // Same path as the ignore request, with type 1.
        httpCommand.HttpCommandByPHP(AgreeAddFriendByPHPCallBack, gameEventCallBack, "PlayerFriendInfoAction/operationApplyMail/", formData);
    }
    /// <summary>
    /// Success changes no local state. A rejection shows info.message and fails.
    /// </summary>
    public void AgreeAddFriendByPHPCallBack(bool isSuccess, string result, CommandDelegateGameCallBack gameEventCallBack)
    {
        if (isSuccess)
        {
            JsonData getJson = JsonMapper.ToObject(result);
            int status = (int)getJson["status"];
            if (status == 1)
            {
            }
            else
            {
                string message = (string)getJson["info"]["message"];
                SystemPopUpBox.GetInstance().ShowPromptInfoBg(message, "PlayerInfoUICanvas");
                isSuccess = false;
            }
        }
        if (gameEventCallBack != null)
        {
            gameEventCallBack(isSuccess);
        }
    }

    public void UpdateFriendStatusByPHP(CommandDelegateGameCallBack gameEventCallBack, bool isAccept)
    {
        HttpFormData formData = new HttpFormData();
        formData.AddField("playerID", PlayerInfo.instance.playerData.playerID);
        if (isAccept)
        {
            //1表示允许收赠
            formData.AddField("type", 1);
        }
        else
        {
            //2表示拒绝收赠
            formData.AddField("type", 2);
        }
        HttpCommandByPhp httpCommand = new HttpCommandByPhp();
        // Changes only the server-side setting. The local FriendDataList.IsAccept is refreshed by
        // GetSendMailMarkByPHP.
        httpCommand.HttpCommandByPHP(UpdateFriendStatusByPHPCallBack, gameEventCallBack, "PlayerFriendAction/updateFriendStatus/", formData);
    }

    /// <summary>
    /// Success changes no local state. A rejection shows info.message and fails.
    /// </summary>
    public void UpdateFriendStatusByPHPCallBack(bool isSuccess, string result, CommandDelegateGameCallBack gameEventCallBack)
    {
        if (isSuccess)
        {
            JsonData getJson = JsonMapper.ToObject(result);
            int status = (int)getJson["status"];
            if (status == 1)
            {
            }
            else
            {
                string message = (string)getJson["info"]["message"];
                SystemPopUpBox.GetInstance().ShowPromptInfoBg(message, "PlayerInfoUICanvas");
                isSuccess = false;
            }
        }
        if (gameEventCallBack != null)
        {
            gameEventCallBack(isSuccess);
        }
    }

    public void GetMailListByPHP(CommandDelegateGameCallBack gameEventCallBack)
    {
        HttpFormData formData = new HttpFormData();
        formData.AddField("playerID", PlayerInfo.instance.playerData.playerID);

        HttpCommandByPhp httpCommand = new HttpCommandByPhp();
        // Fetches system mails, kept apart from friend mails.
        httpCommand.HttpCommandByPHP(GetMailListByPHPCallBack, gameEventCallBack, "PlayerMailAction/getSystemMailList/", formData);
    }

    /// <summary>
    /// Rebuilds Maillist from data, one MailData per entry with ID, sender, title, state and
    /// creation time. A non-1 status shows a fixed prompt and fails.
    /// </summary>
    public void GetMailListByPHPCallBack(bool isSuccess, string result, CommandDelegateGameCallBack gameEventCallBack)
    {
        if (isSuccess)
        {
            JsonData getJson = JsonMapper.ToObject(result);
            int status = (int)getJson["status"];
            if (status == 1)
            {
                JsonData data = getJson["data"];
                MailDataList.GetInstance().Maillist.Clear();
                for (int i = 0; i < data.Count; i++)
                {
                    MailData md = new MailData();
                    md.Item_ID = int.Parse((string)data[i]["id"]);
                    md.Item_SendName = (string)data[i]["senderID"];
                    md.Item_MailTitle = (string)data[i]["mailTitle"];

                    int mailStatus = int.Parse((string)data[i]["mailStatus"]);

                    int attachment = int.Parse((string)data[i]["attachmentStatus"]);

                    // State mapping by (attachmentStatus, mailStatus): (1,1) is State_Normal,
                    // (1,2) State_NormalOpen, (2,1) State_Add and (2,2) State_AddOpen. Any other
                    // pair leaves the default state.
                    if (attachment == 1)
                    {
                        if (mailStatus == 1)
                        {
                            md.Item_MailStatus = MailData.MailState.State_Normal;
                        }
                        else if (mailStatus == 2)
                        {
                            md.Item_MailStatus = MailData.MailState.State_NormalOpen;
                        }
                    }
                    else if (attachment == 2)
                    {
                        if (mailStatus == 1)
                        {
                            md.Item_MailStatus = MailData.MailState.State_Add;
                        }
                        else if (mailStatus == 2)
                        {
                            md.Item_MailStatus = MailData.MailState.State_AddOpen;
                        }
                    }
                    md.Item_CreateTime = (string)data[i]["createTime"];
                    MailDataList.GetInstance().Maillist.Add(md);
                }
            }
            else
            {
                SystemPopUpBox.GetInstance().ShowPromptInfoBg("请求商品列表失败", "PlayerInfoUICanvas");
                isSuccess = false;
            }
        }
        if (gameEventCallBack != null)
        {
            gameEventCallBack(isSuccess);
        }
    }

    public void OpenMailByPHP(CommandDelegateGameCallBack gameEventCallBack, int mailID)
    {
        HttpFormData formData = new HttpFormData();
        formData.AddField("playerID", PlayerInfo.instance.playerData.playerID);
        formData.AddField("id", mailID);

        HttpCommandByPhp httpCommand = new HttpCommandByPhp();
        // Fetches one mail's body and attachments. The mail must already be in Maillist, since the
        // callback updates the existing entry.
        httpCommand.HttpCommandByPHP(OpenMailByPHPCallBack, gameEventCallBack, "PlayerMailAction/getMailDetail/", formData);
    }

    /// <summary>
    /// Finds the local mail by the returned id and fills its content and attachment arrays. The
    /// entry is not null-checked, so GetMailListByPHP must have run first. An attachment parse
    /// error is logged and the content stays set.
    /// </summary>
    public void OpenMailByPHPCallBack(bool isSuccess, string result, CommandDelegateGameCallBack gameEventCallBack)
    {
        if (isSuccess)
        {
            JsonData getJson = JsonMapper.ToObject(result);
            int status = (int)getJson["status"];
            if (status == 1)
            {
                JsonData data = getJson["data"];
                int id = int.Parse((string)data["id"]);
                MailData md = MailDataList.GetInstance().GetMaildata(id);
                string msg = ((string)data["mailContent"]).ToString();
                // Every space becomes a tab, and every literal two-character \n becomes a real
                // line break. Example: "a b\nc" as text becomes a, tab, b, a new line and c.
                msg = msg.Replace(" ", "\t");
                msg = msg.Replace(@"\n", "\n");
                md.Item_MailContent = msg;

                try
                {

                    JsonData items = data["attachment"];
                    // PropID and PropCount arrays are sized to the attachment count, so an empty
                    // attachment list leaves two empty arrays.
                    md.Item_PropID = new int[items.Count];
                    md.Item_PropCount = new int[items.Count];
                    for (int i = 0; i < items.Count; i++)
                    {
                        md.Item_PropID[i] = (int)items[i]["propID"];
                        md.Item_PropCount[i] = (int)items[i]["propNum"];
                    }
                }
                catch (Exception e)
                {
                    WelrotroLog.Debug(e.ToString());
                }


            }
            else
            {
                SystemPopUpBox.GetInstance().ShowPromptInfoBg("打开邮件失败", "PlayerInfoUICanvas");
                isSuccess = false;
            }
        }
        if (gameEventCallBack != null)
        {
            gameEventCallBack(isSuccess);
        }
    }

    public void GetMailAttachByPHP(CommandDelegateGameCallBack gameEventCallBack, int mailID)
    {
        HttpFormData formData = new HttpFormData();
        formData.AddField("id", mailID);
        formData.AddField("playerID", PlayerInfo.instance.playerData.playerID);

        HttpCommandByPhp httpCommand = new HttpCommandByPhp();
        // Claims one mail's attachment by id. The GetAllMailAttachAndDelete request uses the same
        // path without an id.
        httpCommand.HttpCommandByPHP(GetMailAttachByPHPCallBack, gameEventCallBack, "PlayerMailAction/receiveMailAttachment/", formData);
    }

    /// <summary>
    /// Success changes no local state. A server rejection shows info.message, and a transport
    /// failure shows a fixed prompt. Both fail.
    /// </summary>
    public void GetMailAttachByPHPCallBack(bool isSuccess, string result, CommandDelegateGameCallBack gameEventCallBack)
    {
        if (isSuccess)
        {
            JsonData getJson = JsonMapper.ToObject(result);
            int status = (int)getJson["status"];
            if (status == 1)
            {
                JsonData data = getJson["data"];
            }
            else
            {
                string message = (string)getJson["info"]["message"];
                SystemPopUpBox.GetInstance().ShowPromptInfoBg(message, "PlayerInfoUICanvas");
                isSuccess = false;
            }
        }

        else
        {
            SystemPopUpBox.GetInstance().ShowPromptInfoBg("获取附件失败", "PlayerInfoUICanvas");
            isSuccess = false;
        }

        if (gameEventCallBack != null)
        {
            gameEventCallBack(isSuccess);
        }
    }

    public void GetAllMailAttachAndDeleteByPHP(CommandDelegateGameCallBack gameEventCallBack)
    {
        HttpFormData formData = new HttpFormData();
        formData.AddField("playerID", PlayerInfo.instance.playerData.playerID);

        HttpCommandByPhp httpCommand = new HttpCommandByPhp();
        // Same path as a single claim but with no id. The callback reads the remaining mail list
        // and all granted attachments from the answer.
        httpCommand.HttpCommandByPHP(GetAllMailAttachAndDeleteByPHPCallBack, gameEventCallBack, "PlayerMailAction/receiveMailAttachment/", formData);
    }

    /// <summary>
    /// On status 1, rebuilds Maillist from data.list with the same state mapping as the list
    /// request, then grants every attachment in one call. The two steps have separate tries, so a
    /// bad list still lets the rewards be granted.
    /// </summary>
    public void GetAllMailAttachAndDeleteByPHPCallBack(bool isSuccess, string result, CommandDelegateGameCallBack gameEventCallBack)
    {
        if (isSuccess)
        {
            JsonData getJson = JsonMapper.ToObject(result);
            int status = (int)getJson["status"];
            if (status == 1)
            {
                JsonData data = getJson["data"];
                MailDataList.GetInstance().Maillist.Clear();
                try
                {
                    JsonData list = data["list"];
                    for (int i = 0; i < list.Count; i++)
                    {
                        MailData md = new MailData();
                        md.Item_ID = int.Parse((string)list[i]["id"]);
                        md.Item_SendName = (string)list[i]["senderID"];
                        md.Item_MailTitle = (string)list[i]["mailTitle"];

                        int mailStatus = int.Parse((string)list[i]["mailStatus"]);

                        int attachment = int.Parse((string)list[i]["attachmentStatus"]);

                        if (attachment == 1)
                        {
                            if (mailStatus == 1)
                            {
                                md.Item_MailStatus = MailData.MailState.State_Normal;
                            }
                            else if (mailStatus == 2)
                            {
                                md.Item_MailStatus = MailData.MailState.State_NormalOpen;
                            }
                        }
                        else if (attachment == 2)
                        {
                            if (mailStatus == 1)
                            {
                                md.Item_MailStatus = MailData.MailState.State_Add;
                            }
                            else if (mailStatus == 2)
                            {
                                md.Item_MailStatus = MailData.MailState.State_AddOpen;
                            }
                        }
                        md.Item_CreateTime = (string)list[i]["createTime"];

                        MailDataList.GetInstance().Maillist.Add(md);
                    }
                }
                catch (Exception e)
                {
                    WelrotroLog.Debug(e.ToString());
                }
                try
                {
                    JsonData attachmentss = data["attachment"];
                    int[] propID = new int[attachmentss.Count];
                    int[] propNum = new int[attachmentss.Count];
                    for (int i = 0; i < attachmentss.Count; i++)
                    {
                        propID[i] = (int)attachmentss[i]["propID"];
                        propNum[i] = (int)attachmentss[i]["propNum"];
                    }
                    // The prop IDs and counts go over in two arrays side by side, in the order the
                    // server listed them.
                    PlayerInfo.instance.AddInfoDataByPropID(propID, propNum);
                }
                catch (Exception e)
                {
                    WelrotroLog.Debug(e.ToString());
                }
            }
            else
            {
                string message = (string)getJson["info"]["message"];
                SystemPopUpBox.GetInstance().ShowPromptInfoBg(message, "PlayerInfoUICanvas");
                isSuccess = false;
            }
        }
        else
        {
            SystemPopUpBox.GetInstance().ShowPromptInfoBg("请检查您的网络", "PlayerInfoUICanvas");
            isSuccess = false;
        }

        if (gameEventCallBack != null)
        {
            gameEventCallBack(isSuccess);
        }
    }

    public void GetAllMailDeleteByPHP(CommandDelegateGameCallBack gameEventCallBack)
    {
        HttpFormData formData = new HttpFormData();
        formData.AddField("playerID", PlayerInfo.instance.playerData.playerID);

        HttpCommandByPhp httpCommand = new HttpCommandByPhp();
        // Deletes system mails on the server. The answer carries what remains and any attachments
        // claimed along the way.
        httpCommand.HttpCommandByPHP(GetAllMailDeleteByPHPCallBack, gameEventCallBack, "PlayerMailAction/deleteSystemMail/", formData);
    }

    /// <summary>
    /// Rebuilds Maillist from the entries in data, using the same state mapping as the list
    /// request. Then, in its own try, grants data.attachment props. The rebuild has no try, so a
    /// bad entry throws out of the callback before the caller's delegate runs.
    /// </summary>
    public void GetAllMailDeleteByPHPCallBack(bool isSuccess, string result, CommandDelegateGameCallBack gameEventCallBack)
    {
        if (isSuccess)
        {
            JsonData getJson = JsonMapper.ToObject(result);
            int status = (int)getJson["status"];
            if (status == 1)
            {
                JsonData data = getJson["data"];
                MailDataList.GetInstance().Maillist.Clear();

                for (int i = 0; i < data.Count; i++)
                {
                    MailData md = new MailData();
                    md.Item_ID = int.Parse((string)data[i]["id"]);
                    md.Item_SendName = (string)data[i]["senderID"];
                    md.Item_MailTitle = (string)data[i]["mailTitle"];

                    int mailStatus = int.Parse((string)data[i]["mailStatus"]);

                    int attachment = int.Parse((string)data[i]["attachmentStatus"]);

                    if (attachment == 1)
                    {
                        if (mailStatus == 1)
                        {
                            md.Item_MailStatus = MailData.MailState.State_Normal;
                        }
                        else if (mailStatus == 2)
                        {
                            md.Item_MailStatus = MailData.MailState.State_NormalOpen;
                        }
                    }
                    else if (attachment == 2)
                    {
                        if (mailStatus == 1)
                        {
                            md.Item_MailStatus = MailData.MailState.State_Add;
                        }
                        else if (mailStatus == 2)
                        {
                            md.Item_MailStatus = MailData.MailState.State_AddOpen;
                        }
                    }
                    md.Item_CreateTime = (string)data[i]["createTime"];

                    MailDataList.GetInstance().Maillist.Add(md);
                }

                try
                {
                    JsonData attachmentss = data["attachment"];
                    int[] propID = new int[attachmentss.Count];
                    int[] propNum = new int[attachmentss.Count];
                    for (int i = 0; i < attachmentss.Count; i++)
                    {
                        propID[i] = (int)attachmentss[i]["propID"];
                        propNum[i] = (int)attachmentss[i]["propNum"];
                    }
                    PlayerInfo.instance.AddInfoDataByPropID(propID, propNum);
                }
                catch (Exception e)
                {
                    WelrotroLog.Debug(e.ToString());
                }

            }
            else
            {
                string message = (string)getJson["info"]["message"];
                SystemPopUpBox.GetInstance().ShowPromptInfoBg(message, "PlayerInfoUICanvas");
                isSuccess = false;
            }
        }

        if (gameEventCallBack != null)
        {
            gameEventCallBack(isSuccess);
        }
    }

    public void GetShopListByPHP(CommandDelegateGameCallBack gameEventCallBack)
    {
        HttpFormData formData = new HttpFormData();
        formData.AddField("playerID", PlayerInfo.instance.playerData.playerID);
        // The channel ID goes up as platform, so the server can return a channel-specific catalog.
        formData.AddField("platform", PlayerInfo.instance.playerData.channelID);

        HttpCommandByPhp httpCommand = new HttpCommandByPhp();
        httpCommand.HttpCommandByPHP(GetShopListByPHPCallBack, gameEventCallBack, "PlayerShopAction/getShopGoods/", formData);
    }

    /// <summary>
    /// Rebuilds Shoplist. Activity-type goods become ActivityShopData with pipe-separated images
    /// and prop lists, and other goods keep single values. Prices follow the hundredths rule. Every
    /// listed key is required: a missing or non-string field throws and ends the callback.
    /// </summary>
    public void GetShopListByPHPCallBack(bool isSuccess, string result, CommandDelegateGameCallBack gameEventCallBack)
    {
        if (isSuccess)
        {
            JsonData getJson = JsonMapper.ToObject(result);
            int status = (int)getJson["status"];
            if (status == 1)
            {
                JsonData data = getJson["data"];
                ShopDataList.GetInstance().Shoplist.Clear();

                for (int i = 0; i < data.Count; i++)
                {
                    ShopType type = (ShopType)int.Parse((string)data[i]["Type"]);
                    ShopData shopData;

                    if (type == ShopType.Type_Activity)
                    {
                        shopData = new ActivityShopData();
                    }
                    else
                    {
                        shopData = new ShopData();
                    }

                    shopData.Item_Id = int.Parse((string)data[i]["id"]);
                    shopData.Item_Type = type;
                    shopData.Item_Name = (string)data[i]["Name"];
                    shopData.Item_Description = (string)data[i]["Description"];

                    shopData.Item_SpendData = new SpendData();
                    // Money is in hundredths ("600" becomes 6). Diamond is preferred over gold,
                    // and gold over money, when more than one is positive.
                    float diamond = int.Parse((string)data[i]["Diamond"]);
                    float gold = int.Parse((string)data[i]["Gold"]);
                    float money = int.Parse((string)data[i]["Money"]);
                    money /= 100f;
                    if (diamond > 0)
                    {
                        shopData.Item_SpendData.Types = SpendType.Type_Diamond;
                        shopData.Item_SpendData.Value = diamond;
                    }
                    else if (gold > 0)
                    {
                        shopData.Item_SpendData.Types = SpendType.Type_Gold;
                        shopData.Item_SpendData.Value = gold;
                    }
                    else if (money > 0)
                    {
                        shopData.Item_SpendData.Types = SpendType.Type_Money;
                        shopData.Item_SpendData.Value = money;
                    }
                    shopData.Item_AppleID = (string)data[i]["AppleID"];

                    // Activity goods split IconFileName into image|line|icon and read PropID and
                    // PropCount as pipe lists. Other goods hold one icon name and one numeric prop
                    // ID and count.
                    if (shopData.Item_Type == ShopType.Type_Activity)
                    {
                        string jpgName = (string)data[i]["IconFileName"];
                        string[] temp = jpgName.Split(new char[] { '|' });
                        ActivityShopData actiShopData = (ActivityShopData)shopData;
                        actiShopData.Item_ImageFileName = temp[0];
                        actiShopData.Item_LineFileName = temp[1];
                        actiShopData.Item_IconFileName = temp[2];

                        jpgName = (string)data[i]["PropID"];
                        temp = jpgName.Split(new char[] { '|' });
                        actiShopData.Item_PropID = System.Array.ConvertAll<string, int>(temp, new System.Converter<string, int>(s => int.Parse(s)));

                        jpgName = (string)data[i]["PropCount"];
                        temp = jpgName.Split(new char[] { '|' });
                        actiShopData.Item_PropCount = System.Array.ConvertAll<string, int>(temp, new System.Converter<string, int>(s => int.Parse(s)));
                    }
                    else
                    {
                        shopData.Item_IconFileName = (string)data[i]["IconFileName"];
                        shopData.Item_PropID = int.Parse((string)data[i]["PropID"]);
                        shopData.Item_PropCount = int.Parse((string)data[i]["PropCount"]);
                    }
                    // Purchase is the remaining-buys value that GetBuyPropRecordByPHPCallBack
                    // compares with -1 and 0.
                    shopData.Item_Purchase = int.Parse((string)data[i]["Purchase"]);
                    shopData.Item_IsShow = int.Parse((string)data[i]["IsShow"]);
                    shopData.Item_Discount = int.Parse((string)data[i]["Discount"]);
                    shopData.Item_DiscountPrice = int.Parse((string)data[i]["DiscountPrice"]);
                    shopData.Item_NextShopID = int.Parse((string)data[i]["Item_NextShopID"]);
                    shopData.ItemSort = int.Parse((string)data[i]["Sort"]);
                    shopData.ItemGiveDiamond = int.Parse((string)data[i]["GiveDiamonds"]);
                    ShopDataList.GetInstance().Shoplist.Add(shopData);
                }
            }
            else
            {
                SystemPopUpBox.GetInstance().ShowPromptInfoBg("请求商品列表失败", "PlayerInfoUICanvas");
                isSuccess = false;
            }
        }
        if (gameEventCallBack != null)
        {
            gameEventCallBack(isSuccess);
        }
    }

    public void GetBuyPropRecordByPHP(CommandDelegateGameCallBack gameEventCallBack)
    {
        HttpFormData formData = new HttpFormData();
        formData.AddField("playerID", PlayerInfo.instance.playerData.playerID);

        HttpCommandByPhp httpCommand = new HttpCommandByPhp();
        // Fetches per-item purchase records. The callback matches them against Shoplist, so the
        // shop list must be loaded first.
        httpCommand.HttpCommandByPHP(GetBuyPropRecordByPHPCallBack, gameEventCallBack, "PlayerShopAction/getShopGoodRecord/", formData);
    }

    /// <summary>
    /// Applies remaining-buy counts to Shoplist and decides visibility: IsShow 1 shows an item and
    /// 2 hides it. A record for a shop ID missing from Shoplist makes GetShopdata's result null,
    /// and setting its fields then throws.
    /// </summary>
    public void GetBuyPropRecordByPHPCallBack(bool isSuccess, string result, CommandDelegateGameCallBack gameEventCallBack)
    {
        if (isSuccess)
        {
            JsonData getJson = JsonMapper.ToObject(result);
            int status = (int)getJson["status"];
            if (status == 1)
            {
                JsonData data = getJson["data"];
                // Runs only when there are records. Every limited item, where Purchase is not -1,
                // is hidden, and every unlimited item is shown before the records are applied.
                if (data.Count > 0)
                {
                    for (int i = 0; i < ShopDataList.GetInstance().Shoplist.Count; i++)
                    {
                        ShopData shopdata = (ShopData)ShopDataList.GetInstance().Shoplist[i];
                        if (shopdata.Item_Purchase != -1)
                        {
                            shopdata.Item_IsShow = 2;
                        }
                        else
                        {
                            shopdata.Item_IsShow = 1;
                        }
                    }
                }
                for (int i = 0; i < data.Count; i++)
                {
                    // Each record sets the item's remaining count and shows it unless the count is
                    // 0. Example: surplusNum "2" shows it, and "0" hides it.
                    int shopID = int.Parse((string)data[i]["shopID"]);
                    ShopData shop = ShopDataList.GetInstance().GetShopdata(shopID);
                    shop.Item_Purchase = Int32.Parse((string)data[i]["surplusNum"]);
                    shop.Item_IsShow = 1;
                    if (shop.Item_Purchase == 0)
                    {
                        shop.Item_IsShow = 2;
                    }
                    else
                    {
                        shop.Item_IsShow = 1;
                    }
                }

                // An unlimited item (-1) that shares its name with a visible limited item is
                // hidden. A limited "Gift" with 2 left hides the unlimited "Gift". Once the
                // limited one reaches 0 and is hidden, the unlimited one stays visible.
                for (int i = 0; i < ShopDataList.GetInstance().Shoplist.Count; i++)
                {
                    ShopData shopData = (ShopData)ShopDataList.GetInstance().Shoplist[i];
                    if (shopData.Item_Purchase != -1 && shopData.Item_IsShow == 1)
                    {
                        for (int j = 0; j < ShopDataList.GetInstance().Shoplist.Count; j++)
                        {
                            ShopData shopSData = (ShopData)ShopDataList.GetInstance().Shoplist[j];
                            if (shopSData.Item_Purchase == -1 && shopData.Item_Name == shopSData.Item_Name)
                            {
                                shopSData.Item_IsShow = 2;
                            }
                        }
                    }
                }
            }
            else
            {
                SystemPopUpBox.GetInstance().ShowPromptInfoBg("请求商品列表失败", "PlayerInfoUICanvas");
                isSuccess = false;
            }
        }
        if (gameEventCallBack != null)
        {
            gameEventCallBack(isSuccess);
        }
    }

    public void CheckServelMessage(CommandDelegateGameCallBack gameEventCallBack)
    {
        HttpFormData formData = new HttpFormData();
        // Fetches every red-dot and switch status in one request. Login fires it with a null
        // callback.
        formData.AddField("playerID", PlayerInfo.instance.playerData.playerID);

        HttpCommandByPhp httpCommand = new HttpCommandByPhp();
        httpCommand.HttpCommandByPHP(CheckServelMessageCallBack, gameEventCallBack, "PlayerShopAction/getAllCountStatus/", formData);
    }

    /// <summary>
    /// Turns one status response into shared flags and raised events, in a fixed order. Most fields
    /// are required and are not caught, so a missing key ends the callback early and skips the
    /// caller's delegate. Only fiveStar and exchangeCode sit in a try. A non-1 status shows
    /// info.message and fails.
    /// </summary>
    public void CheckServelMessageCallBack(bool isSuccess, string result, CommandDelegateGameCallBack gameEventCallBack)
    {
        if (isSuccess)
        {
            JsonData getJson = JsonMapper.ToObject(result);
            int status = (int)getJson["status"];
            if (status == 1)
            {


                JsonData data = getJson["data"];

                // JoinShopActivit's status is raised as the package check.
                int activitStatus = int.Parse((string)data["JoinShopActivit"]["status"]);

                PackageCheckEvent(activitStatus);

                int mailStatus = int.Parse((string)data["Mail"]["status"]);
                // The three mail sources are stored separately for MailPanel, then combined below.
                MailPanel.SystemMailRedTag = mailStatus;

                int FriendMailStatus = int.Parse((string)data["FriendMail"]["status"]);
                MailPanel.FriendMailRedTag = FriendMailStatus;

                int AddFriendRedTag = int.Parse((string)data["invitationMail"]["status"]);
                MailPanel.AddFriendRedTag = AddFriendRedTag;
              
                // The combined mail flag is 1 when any of the three sources is 1, and 0 otherwise.
                // Example: system 0, friend 1, add-friend 0 gives 1.
                int MailCheckStatus = 0;
                if (mailStatus == 1 || FriendMailStatus == 1 || AddFriendRedTag == 1)
                {
                    MailCheckStatus = 1;
                }
                else
                {
                    MailCheckStatus = 0;
                }
                MailCheckEvent(MailCheckStatus);


                int activityStatus = int.Parse((string)data["Activity"]["status"]);
                ActivityCheckEvent(activityStatus);

                int shopStatus = int.Parse((string)data["Shop"]["status"]);
                ShopCheckEvent(shopStatus);

                int signStatus = int.Parse((string)data["Sign"]["status"]);
                SignCheckEvent(signStatus);

                // luckyCat and exchangeGold are plain numeric strings, not objects with a status
                // field like the others.
                int catStatus = int.Parse((string)data["luckyCat"]);
                CatCheckEvent(catStatus);

                int turntableStatus = int.Parse((string)data["exchangeGold"]);
                TurntableCheckEvent(turntableStatus);

                // residual_time is a JSON number. The countdown event is raised right after it is
                // stored.
                OnlineRewardDataList.GetInstance().residualTimeValue_s = (int)data["onlineTime"]["residual_time"];
                OnlineRewardDataList.GetInstance().TimeDownUpdateEvent(OnlineRewardDataList.GetInstance().residualTimeValue_s);

                int canOpenInterstitialAd = int.Parse((string)data["advertisement"]["status"]);
                // Status 1 enables interstitial ads, and any other value disables them.
                WelrotroSNGRequest.canOpenInterstitialAd = canOpenInterstitialAd == 1 ? true : false;

                int isShowShareReward = int.Parse((string)data["isShare"]["status"]);
                // isShare.status drives the share reward on the level-win screen.
                MapLevelWin.isShowShareReward = isShowShareReward == 1 ? true : false;

                int weiXinShareReward = int.Parse((string)data["isShare"]["status"]);
                // isShowWeixinShare is reset to false on every check. isShowWX, when present, sets
                // isOpenWeixinShare.
                PlayerInfo.instance.playerData.isShowWeixinShare = false;


                if (data.Contains("isShowWX"))
                {
                    int isWeixinShare = int.Parse((string)data["isShowWX"]["status"]);
                    PlayerInfo.instance.playerData.isOpenWeixinShare = isWeixinShare == 1 ? true : false;
                }
                


                int monthlyStatus = int.Parse((string)data["card"]["status"]);
                // Card status 2 sets isReceive true, and any other value sets it false.
                VipDataList.GetInstance().isReceive = monthlyStatus == 2 ? true : false;

                // card1 and card2 are numeric strings, stored as the normal and senior
                // monthly-card reward values.
                VipDataList.GetInstance().NormalMonlythReceiveReward = Int32.Parse((string)data["cardRecord"]["card1"]);
                VipDataList.GetInstance().SeniorMonlythReceiveReward = Int32.Parse((string)data["cardRecord"]["card2"]);

                // These two keys are optional. A missing or malformed value is swallowed, so
                // order_first below is still read.
                try
                {
                    FiveStarRequestBoard.fiveStarShow = int.Parse((string)data["fiveStar"]["status"]);

                    int showReward = int.Parse((string)data["exchangeCode"]["status"]);
                    PlayerInfo.instance.playerData.isShowReward = showReward == 1 ? true : false;
                    
                }
                catch (Exception)
                {
                }

                int isFirstCharge = int.Parse((string)data["order_first"]["status"]);
                PlayerInfo.instance.playerData.isFirstCharge = isFirstCharge == 1 ? true : false;

            }
            else
            {
                string message = (string)getJson["info"]["message"];
                SystemPopUpBox.GetInstance().ShowPromptInfoBg(message, "PlayerInfoUICanvas");
                isSuccess = false;
            }
        }
        if (gameEventCallBack != null)
        {
            gameEventCallBack(isSuccess);
        }
    }

    //背包活动检查
    public void PackageCheckEvent(int activitStatus)
    {
        // Each raiser forwards its status unchanged and does nothing when no handler is attached.
        // CheckServelMessageCallBack raises the first seven in the order listed there.
        if (PackageCheckCallBack != null)
        {
            PackageCheckCallBack(activitStatus);
        }
    }

    //邮件检查
    public void MailCheckEvent(int mailStatus = 0)
    {
        // The default of 0 lets a caller raise the mail check with no status.
        if (MailCheckCallBack != null)
        {
            MailCheckCallBack(mailStatus);
        }
    }

    //活动检查
    public void ActivityCheckEvent(int activityStatus = 0)
    {
        // Also defaults to 0 when called with no status.
        if (ActivityCheckCallBack != null)
        {
            ActivityCheckCallBack(activityStatus);
        }
    }

    //商城检查
    public void ShopCheckEvent(int shopStatus)
    {
        if (ShopCheckCallBack != null)
        {
            ShopCheckCallBack(shopStatus);
        }
    }

    //签到检查
    public void SignCheckEvent(int signStatus)
    {
        if (SignCheckCallBack != null)
        {
            SignCheckCallBack(signStatus);
        }
    }

    //招财猫检查
    public void CatCheckEvent(int catStatus)
    {
        if (CatCheckCallBack != null)
        {
            CatCheckCallBack(catStatus);
        }
    }


    //摇钱树检查
    public void TurntableCheckEvent(int turntableStatus)
    {
        if (TurntableCheckCallBack != null)
        {
            TurntableCheckCallBack(turntableStatus);
        }
    }

    //好友检查
    public void FriendCheckEvent(int friendStatus)
    {
        if (FriendCheckCallBack != null)
        {
            FriendCheckCallBack(friendStatus);
        }
    }

    public void openAllRoleByPHP(CommandDelegateGameCallBack gameEventCallBack, int shopID, int shopNum)
    {
        HttpFormData formData = new HttpFormData();
        // Sends only the player ID. The shop ID and count parameters are not added to the form.
        // Shares the purchase callback.
        formData.AddField("playerID", PlayerInfo.instance.playerData.playerID);
        HttpCommandByPhp httpCommand = new HttpCommandByPhp();
        httpCommand.HttpCommandByPHP(BuyShopByPHPByPHPCallBack, gameEventCallBack, "PlayerRoleAction/openAllRole/", formData);
    }


    /// <summary>
    /// 金币作弊
    /// </summary>
    public void CheatShopByPHP(CommandDelegateGameCallBack gameEventCallBack, int shopID, int shopNum)
    {
        HttpFormData formData = new HttpFormData();
        // Field names here are shopGoodID and shopGoodNum, unlike the shopGoodsID and shopGoodsNum
        // used by BuyShopByPHP. Uses the same callback as normal purchases.
        formData.AddField("playerID", PlayerInfo.instance.playerData.playerID);
        formData.AddField("shopGoodID", shopID);
        formData.AddField("shopGoodNum", shopNum);
        HttpCommandByPhp httpCommand =
            new HttpCommandByPhp();

        httpCommand.HttpCommandByPHP(BuyShopByPHPByPHPCallBack, gameEventCallBack,
                                     "PlayerAction/bugShopMenoyGoods/", formData);
    }

    public void BuyShopByPHP(CommandDelegateGameCallBack gameEventCallBack, int shopID, int shopNum)
    {
        // A normal purchase tags buyScene 0. The battle variant below sends 1 with a fixed
        // quantity.
        HttpFormData formData = new HttpFormData();
        formData.AddField("playerID", PlayerInfo.instance.playerData.playerID);
        formData.AddField("shopGoodsID", shopID);
        formData.AddField("shopGoodsNum", shopNum);
        formData.AddField("buyScene", 0);

        HttpCommandByPhp httpCommand = new HttpCommandByPhp();
        httpCommand.HttpCommandByPHP(BuyShopByPHPByPHPCallBack, gameEventCallBack, "PlayerShopAction/playerBuyGoods/", formData);
    }

    public void BattleBuyShopByPHP(CommandDelegateGameCallBack gameEventCallBack, int shopID)
    {
        // An in-battle purchase always buys one unit and tags buyScene 1. It shares the path and
        // callback with BuyShopByPHP.
        HttpFormData formData = new HttpFormData();
        formData.AddField("playerID", PlayerInfo.instance.playerData.playerID);
        formData.AddField("shopGoodsID", shopID);
        formData.AddField("shopGoodsNum", 1);
        formData.AddField("buyScene", 1);
        HttpCommandByPhp httpCommand = new HttpCommandByPhp();
        httpCommand.HttpCommandByPHP(BuyShopByPHPByPHPCallBack, gameEventCallBack, "PlayerShopAction/playerBuyGoods/", formData);
    }

    public void BattlePreBuyItemByPHP(CommandDelegateGameCallBack gameEventCallBack, ArrayList items)
    {
        HttpFormData formData = new HttpFormData();
        formData.AddField("playerID", PlayerInfo.instance.playerData.playerID);
        // Serializes the whole list into propArr with no empty check, unlike GetBuyItemByPHP, so
        // an empty list still sends the field.
        formData.AddField("propArr", JsonMapper.ToJson(items));
        HttpCommandByPhp httpCommand = new HttpCommandByPhp();
        httpCommand.HttpCommandByPHP(BattlePreBuyItemByPHPCallBack, gameEventCallBack, "PlayerShopAction/buyBeforFightProp/", formData);

    }

    /// <summary>
    /// Success changes no local state. A rejection shows info.message and fails.
    /// </summary>
    public void BattlePreBuyItemByPHPCallBack(bool isSuccess, string result, CommandDelegateGameCallBack gameEventCallBack)
    {
        if (isSuccess)
        {
            JsonData getJson = JsonMapper.ToObject(result);
            int status = (int)getJson["status"];
            if (status == 1)
            {
            }
            else
            {

                string message = (string)getJson["info"]["message"];
                SystemPopUpBox.GetInstance().ShowPromptInfoBg(message, "PlayerInfoUICanvas");
                isSuccess = false;
            }
        }
        if (gameEventCallBack != null)
        {
            gameEventCallBack(isSuccess);
        }

    }

    /// <summary>
    /// Shared by every shop purchase path in this class. Success changes no local state, so
    /// balances reach PlayerInfo through a later sync. A rejection shows info.message and fails.
    /// </summary>
    public void BuyShopByPHPByPHPCallBack(bool isSuccess, string result, CommandDelegateGameCallBack gameEventCallBack)
    {

        if (isSuccess)
        {
            JsonData getJson = JsonMapper.ToObject(result);
            int status = (int)getJson["status"];
            if (status == 1)
            {
            }
            else
            {

                string message = (string)getJson["info"]["message"];
                SystemPopUpBox.GetInstance().ShowPromptInfoBg(message, "PlayerInfoUICanvas");
                isSuccess = false;
            }

        }
        if (gameEventCallBack != null)
        {
            gameEventCallBack(isSuccess);
        }
    }

    public void UseShopByPHP(CommandDelegateGameCallBack gameEventCallBack, ArrayList usePropArray)
    {
        HttpFormData formData = new HttpFormData();
        formData.AddField("playerID", PlayerInfo.instance.playerData.playerID);
        // The props used go up as one JSON array.
        string jsonStr = JsonMapper.ToJson(usePropArray);
        formData.AddField("propArr", jsonStr);
        HttpCommandByPhp httpCommand = new HttpCommandByPhp();
        httpCommand.HttpCommandByPHP(UseShopByPHPCallBack, gameEventCallBack, "PlayerAction/consumePlayerProps/", formData);
    }

    /// <summary>
    /// Logs the raw answer first. Success changes no local state. A rejection shows info.message
    /// and fails.
    /// </summary>
    public void UseShopByPHPCallBack(bool isSuccess, string result, CommandDelegateGameCallBack gameEventCallBack)
    {
        if (isSuccess)
        {
			Debuger.Log ("UseShopByPHPCallBack ==="+result);
            JsonData getJson = JsonMapper.ToObject(result);
            int status = (int)getJson["status"];
            if (status == 1)
            {
            }
            else
            {
                string message = (string)getJson["info"]["message"];
                SystemPopUpBox.GetInstance().ShowPromptInfoBg(message, "PlayerInfoUICanvas");
                isSuccess = false;
            }
        }
        if (gameEventCallBack != null)
        {
            gameEventCallBack(isSuccess);
        }
    }

    public void BindingByPHP(CommandDelegateGameCallBack gameEventCallBack)
    {
        // Sends the bind account fields stored from login or a bind flow. bindname uses the
        // AddField overload with a third argument of false, as updateBindTokenByPHP does.
        HttpFormData formData = new HttpFormData();
        formData.AddField("bindsuid", PlayerInfo.instance.playerData.bindSuid); //绑定微博账号id
        formData.AddField("bindname", PlayerInfo.instance.playerData.bindName, false);//绑定微博账号名称
        formData.AddField("bindtoken", PlayerInfo.instance.playerData.bindToken);//绑定微博账号token
        formData.AddField("bindchannelid", LinesDefine.WeiBoChannelId);//绑定微博账号ChannelId
        HttpCommandByPhp httpCommand = new HttpCommandByPhp();
        httpCommand.HttpCommandByPHP(BindingByPHPCallBack, gameEventCallBack, "LoginGame/bingWeiboAccount/", formData);
    }

    /// <summary>
    /// Success changes no local state. A rejection downgrades the flag and then shows info.message.
    /// </summary>
    public void BindingByPHPCallBack(bool isSuccess, string result, CommandDelegateGameCallBack gameEventCallBack)
    {
        if (isSuccess)
        {
            JsonData getJson = JsonMapper.ToObject(result);
            int status = (int)getJson["status"];
            if (status == 1)
            {
            }
            else
            {
				isSuccess = false;
                string message = (string)getJson["info"]["message"];
                SystemPopUpBox.GetInstance().ShowPromptInfoBg(message, "PlayerInfoUICanvas");
            }
        }
        if (gameEventCallBack != null)
        {
            gameEventCallBack(isSuccess);
        }
    }

    //token过期重新绑定
    public void updateBindTokenByPHP(CommandDelegateGameCallBack gameEventCallBack)
    {
        // Sends the same four bind fields as BindingByPHP, to a separate token-update path.
        HttpFormData formData = new HttpFormData();
        formData.AddField("bindsuid", PlayerInfo.instance.playerData.bindSuid);//绑定微博账号id
        formData.AddField("bindtoken", PlayerInfo.instance.playerData.bindToken);//绑定微博账号token
        formData.AddField("bindname", PlayerInfo.instance.playerData.bindName, false);//绑定微博账号名称
        formData.AddField("bindchannelid", LinesDefine.WeiBoChannelId);//绑定微博账号ChannelId

        HttpCommandByPhp httpCommand = new HttpCommandByPhp();
        httpCommand.HttpCommandByPHP(updateBindByPHPCallBack, gameEventCallBack, "LoginGame/updatebingWeiboToken/", formData);
    }

    /// <summary>
    /// Same handling as the bind callback: no local change on success, a popup and failure
    /// otherwise.
    /// </summary>
    public void updateBindByPHPCallBack(bool isSuccess, string result, CommandDelegateGameCallBack gameEventCallBack)
    {
        if (isSuccess)
        {
            JsonData getJson = JsonMapper.ToObject(result);
            int status = (int)getJson["status"];
            if (status == 1)
            {
            }
            else
            {
				isSuccess = false;

                string message = (string)getJson["info"]["message"];
                SystemPopUpBox.GetInstance().ShowPromptInfoBg(message, "PlayerInfoUICanvas");
            }
        }
        if (gameEventCallBack != null)
        {
            gameEventCallBack(isSuccess);
        }
    }

    //服务器签到
    public void SignByPHP(CommandDelegateGameCallBack gameEventCallBack)
    {
        // Goes through WelrotroHttp directly instead of HttpCommandByPhp. The address is read from
        // HttpAddressData with the path appended, no form is sent, and the answer goes to
        // ReturnCommand.
        WelrotroHttp.instance().send(HttpAddressData.GetInstance().GetServerAddress() + "PlayerSignAction/getSignRewardData/", null, ReturnCommand, null, false);
    }

    /// <summary>
    /// Only logs the outcome: the full answer first, then either the error or the returned text.
    /// </summary>
    private void ReturnCommand(bool success, string str, string error)
    {
        Debuger.Log(" success = " + success + "\nstr = " + str + "\nerror = " + error);
        if (!success)
        {
            Debuger.Log(error);
        }
        else
        {
            Debuger.Log("返回成功" + str);
        }
    }

    //获得已解锁角色信息
    public void GetRoleInfoByPHP(CommandDelegateGameCallBack gameEventCallBack, int type)
    {
        HttpFormData formData = new HttpFormData();
        formData.AddField("playerID", PlayerInfo.instance.playerData.playerID);
        // type is passed through unchanged. The callback reads nothing from data.
        formData.AddField("type", type);

        HttpCommandByPhp httpCommand = new HttpCommandByPhp();
        httpCommand.HttpCommandByPHP(GetRoleInfoByPHPCallBack, gameEventCallBack, "PlayerRoleAction/getAllPlayerRoles/", formData);
    }

    /// <summary>
    /// A non-1 status shows info.message, but isSuccess is left as the transport result, so the
    /// caller still sees true.
    /// </summary>
    public void GetRoleInfoByPHPCallBack(bool isSuccess, string result, CommandDelegateGameCallBack gameEventCallBack)
    {
        if (isSuccess)
        {
            JsonData getJson = JsonMapper.ToObject(result);
            int status = (int)getJson["status"];
            if (status == 1)
            {
            }
            else
            {
                string message = (string)getJson["info"]["message"];
                SystemPopUpBox.GetInstance().ShowPromptInfoBg(message, "PlayerInfoUICanvas");
            }
        }
        if (gameEventCallBack != null)
        {
            gameEventCallBack(isSuccess);
        }
    }

    //选择角色
    public void ChooseRoleByPHP(int roleID, CommandDelegateGameCallBack gameEventCallBack)
    {

        HttpFormData formData = new HttpFormData();
        formData.AddField("playerID", PlayerInfo.instance.playerData.playerID);
        // Changes which role fights. The local role list is updated through a later sync.
        formData.AddField("roleID", roleID);
        HttpCommandByPhp httpCommand = new HttpCommandByPhp();
        httpCommand.HttpCommandByPHP(ChooseRoleByPHPCallBack, gameEventCallBack, "PlayerRoleAction/changeFightRole/", formData);
    }

    /// <summary>
    /// Success changes nothing local. A rejection downgrades the flag before the popup.
    /// </summary>
    public void ChooseRoleByPHPCallBack(bool isSuccess, string result, CommandDelegateGameCallBack gameEventCallBack)
    {
        if (isSuccess)
        {
            JsonData getJson = JsonMapper.ToObject(result);
            int status = (int)getJson["status"];
            if (status == 1)
            {
            }
            else
            {
                isSuccess = false;
                string message = (string)getJson["info"]["message"];
                SystemPopUpBox.GetInstance().ShowPromptInfoBg(message, "PlayerInfoUICanvas");
            }
        }
        if (gameEventCallBack != null)
        {
            gameEventCallBack(isSuccess);
        }
    }

    //角色自身升星
    public void RoleStarUpByPHP(int roleID, CommandDelegateGameCallBack gameEventCallBack)
    {
        HttpFormData formData = new HttpFormData();
        formData.AddField("playerID", PlayerInfo.instance.playerData.playerID);
        // Same path and fields as GetStarUpByPHP, in a different parameter order.
        formData.AddField("roleID", roleID);

        HttpCommandByPhp httpCommand = new HttpCommandByPhp();
        httpCommand.HttpCommandByPHP(RoleStarUpByPHPCallBack, gameEventCallBack, "PlayerRoleAction/starUpLevel/", formData);
    }

    /// <summary>
    /// Downgrades the flag before the popup. The otherwise identical GetStarUpCallBack shows the
    /// popup first.
    /// </summary>
    public void RoleStarUpByPHPCallBack(bool isSuccess, string result, CommandDelegateGameCallBack gameEventCallBack)
    {
        if (isSuccess)
        {
            JsonData getJson = JsonMapper.ToObject(result);
            int status = (int)getJson["status"];
            if (status == 1)
            {
            }
            else
            {
                isSuccess = false;
                string message = (string)getJson["info"]["message"];
                SystemPopUpBox.GetInstance().ShowPromptInfoBg(message, "PlayerInfoUICanvas");
            }
        }
        if (gameEventCallBack != null)
        {
            gameEventCallBack(isSuccess);
        }
    }

    //发送新手赠送角色请求
    public void GetGuideRoleByPHP(CommandDelegateGameCallBack gameEventCallBack, int roleID)
    {
        HttpFormData formData = new HttpFormData();
        formData.AddField("playerID", PlayerInfo.instance.playerData.playerID);
        // Asks the server to unlock a role given by the guide.
        formData.AddField("roleID", roleID);

        HttpCommandByPhp httpCommand = new HttpCommandByPhp();
        httpCommand.HttpCommandByPHP(GetGuideRolePHPCallBack, gameEventCallBack, "PlayerRoleAction/openPlayerRole/", formData);
    }

    /// <summary>
    /// A rejection is only logged as a warning, with no popup, and the flag keeps the transport
    /// result.
    /// </summary>
    public void GetGuideRolePHPCallBack(bool isSuccess, string result, CommandDelegateGameCallBack gameEventCallBack)
    {
        if (isSuccess)
        {
            JsonData getJson = JsonMapper.ToObject(result);
            int status = (int)getJson["status"];
            if (status == 1)
            {
            }
            else
            {
                string message = (string)getJson["info"]["message"];
                Debuger.LogWarning(message);
            }
        }
        if (gameEventCallBack != null)
        {
            gameEventCallBack(isSuccess);
        }
    }

    //用户购买冰淇淋
    public void BuyCardByPHP(CommandDelegateGameCallBack gameEventCallBack, int cardID)
    {
        HttpFormData formData = new HttpFormData();
        formData.AddField("playerID", PlayerInfo.instance.playerData.playerID);
        // Buys a monthly card by its card ID. Card state comes back through the sync's monthCard
        // array.
        formData.AddField("cardID", cardID);

        HttpCommandByPhp httpCommand = new HttpCommandByPhp();
        httpCommand.HttpCommandByPHP(BuyCardByPHPCallBack, gameEventCallBack, "PlayerCardAction/buyMonthCard/", formData);
    }

    /// <summary>
    /// Success changes no local state. A rejection shows info.message and fails.
    /// </summary>
    public void BuyCardByPHPCallBack(bool isSuccess, string result, CommandDelegateGameCallBack gameEventCallBack)
    {
        if (isSuccess)
        {
            JsonData getJson = JsonMapper.ToObject(result);
            int status = (int)getJson["status"];
            if (status == 1)
            {
            }
            else
            {
                string message = (string)getJson["info"]["message"];
                SystemPopUpBox.GetInstance().ShowPromptInfoBg(message, "PlayerInfoUICanvas");
                isSuccess = false;
            }
        }
        if (gameEventCallBack != null)
        {
            gameEventCallBack(isSuccess);
        }
    }

    public void ReceiveCardRewardByPHP(CommandDelegateGameCallBack gameEventCallBack)
    {
        HttpFormData formData = new HttpFormData();
        formData.AddField("playerID", PlayerInfo.instance.playerData.playerID);

        HttpCommandByPhp httpCommand = new HttpCommandByPhp();
        // Claims today's monthly-card reward. The answer's data holds the amount as a numeric
        // string.
        httpCommand.HttpCommandByPHP(ReceiveCardRewardByPHPCallBack, gameEventCallBack, "PlayerCardAction/receiveRewardCard/", formData);
    }

    /// <summary>
    /// On status 1, parses data as a count, adds that many diamonds to the player and shows one
    /// award entry. The award popup is parented to PlayerInfoUICanvas, which must be active for
    /// GameObject.Find to return it.
    /// </summary>
    public void ReceiveCardRewardByPHPCallBack(bool isSuccess, string result, CommandDelegateGameCallBack gameEventCallBack)
    {
        if (isSuccess)
        {
            JsonData getJson = JsonMapper.ToObject(result);
            int status = (int)getJson["status"];
            if (status == 1)
            {
                int ice = int.Parse((string)getJson["data"]);

                PlayerInfo.instance.AddInfoDataByPropID((int)ItemUseType.Diamond, ice);

                List<AwardData> list = new System.Collections.Generic.List<AwardData>();
                AwardData adata = new AwardData((int)ItemUseType.Diamond, ice);
                list.Add(adata);
                AwardManager.GetInstance().ShowAward(list, GameObject.Find("PlayerInfoUICanvas").transform, 3);
            }
            else
            {
                string message = (string)getJson["info"]["message"];
                SystemPopUpBox.GetInstance().ShowPromptInfoBg(message, "PlayerInfoUICanvas");
                isSuccess = false;
            }
        }
        if (gameEventCallBack != null)
        {
            gameEventCallBack(isSuccess);
        }
    }

    //领取VIP奖励
    public void ReceiveVIPRewardByPHP(CommandDelegateGameCallBack gameEventCallBack, int level)
    {
        HttpFormData formData = new HttpFormData();
        formData.AddField("playerID", PlayerInfo.instance.playerData.playerID);
        // level selects which VIP tier's reward is claimed.
        formData.AddField("level", level);

        HttpCommandByPhp httpCommand = new HttpCommandByPhp();
        httpCommand.HttpCommandByPHP(ReceiveVIPRewardByPHPCallBack, gameEventCallBack, "PlayerVipAction/receiveVipReward/", formData);
    }

    /// <summary>
    /// Success changes no local state. A rejection shows info.message and fails.
    /// </summary>
    public void ReceiveVIPRewardByPHPCallBack(bool isSuccess, string result, CommandDelegateGameCallBack gameEventCallBack)
    {
        if (isSuccess)
        {
            JsonData getJson = JsonMapper.ToObject(result);
            int status = (int)getJson["status"];
            if (status == 1)
            {
            }
            else
            {
                string message = (string)getJson["info"]["message"];
                SystemPopUpBox.GetInstance().ShowPromptInfoBg(message, "PlayerInfoUICanvas");
                isSuccess = false;
            }
        }
        if (gameEventCallBack != null)
        {
            gameEventCallBack(isSuccess);
        }

    }

    //获取每日任务
    public void GetTaskListByPhp(CommandDelegateGameCallBack gameEventCallBack, int activityID = -1)
    {
        HttpFormData formData = new HttpFormData();
        formData.AddField("playerID", PlayerInfo.instance.playerData.playerID);
        // activityID defaults to -1 and is always sent, even when the caller passes nothing.
        formData.AddField("activityID", activityID);

        HttpCommandByPhp httpCommand = new HttpCommandByPhp();
        httpCommand.HttpCommandByPHP(GetTaskListByPHPCallBack, gameEventCallBack, "PlayerAction/getDailyTask/", formData);
    }

    /// <summary>
    /// On status 1, rebuilds MyTaskList with progress, finish and receive flags, a derived display
    /// state and the reward prop. A non-1 status shows info.message, but the flag keeps the
    /// transport result.
    /// </summary>
    public void GetTaskListByPHPCallBack(bool isSuccess, string result, CommandDelegateGameCallBack gameEventCallBack)
    {
        if (isSuccess)
        {
            JsonData getJson = JsonMapper.ToObject(result);
            int status = (int)getJson["status"];
            if (status == 1)
            {
                TaskDataList.GetInstance().MyTaskList.Clear();
                JsonData data = getJson["data"];
                for (int i = 0; i < data.Count; i++)
                {
                    MyTaskData taskdata = new MyTaskData();
                    taskdata.taskID = Int32.Parse((string)data[i]["taskID"]);
                    taskdata.CurProgressValue = Int32.Parse((string)data[i]["taskNum"]);
                    taskdata.IsFinish = Int32.Parse((string)data[i]["taskStatus"]);
                    taskdata.IsReceive = Int32.Parse((string)data[i]["rewardStatus"]);

                    // Display state: taskStatus 2 with rewardStatus 1 gives 2, taskStatus 2 with
                    // any other rewardStatus gives 3, and taskStatus 1 gives 1. Example: ("2","2")
                    // gives 3. Other values keep the default.
                    if (taskdata.IsFinish == 2)
                    {
                        if (taskdata.IsReceive == 1)
                        {
                            taskdata.CurStart = 2;
                        }
                        else
                        {
                            taskdata.CurStart = 3;
                        }
                    }
                    else if (taskdata.IsFinish == 1)
                    {
                        taskdata.CurStart = 1;
                    }

                    // rewardID is an object here holding propID and propNum as strings.
                    taskdata.rewardID = Int32.Parse((string)data[i]["rewardID"]["propID"]);
                    taskdata.rewardNum = Int32.Parse((string)data[i]["rewardID"]["propNum"]);
                    // taskIndex records the position in the server's array, starting at 0.
                    taskdata.taskIndex = i;
                    TaskDataList.GetInstance().MyTaskList.Add(taskdata);
                }
            }
            else
            {
                string message = (string)getJson["info"]["message"];
                SystemPopUpBox.GetInstance().ShowPromptInfoBg(message, "PlayerInfoUICanvas");
            }
        }
        if (gameEventCallBack != null)
        {
            gameEventCallBack(isSuccess);
        }
    }

    //领取每日任务
    public void ReceiveTaskByPhp(CommandDelegateGameCallBack gameEventCallBack, int taskID, int taskType, int activityID)
    {
        HttpFormData formData = new HttpFormData();
        formData.AddField("playerID", PlayerInfo.instance.playerData.playerID);
        // Sends the activity ID and task ID. The taskType parameter is not added to the form.
        formData.AddField("activityID", activityID);
        formData.AddField("taskID", taskID);

        HttpCommandByPhp httpCommand = new HttpCommandByPhp();
        httpCommand.HttpCommandByPHP(ReceiveTaskByPHPCallBack, gameEventCallBack, "PlayerAction/getDailyTaskReward/", formData);
    }

    /// <summary>
    /// Success changes no local state. A rejection shows info.message and fails.
    /// </summary>
    public void ReceiveTaskByPHPCallBack(bool isSuccess, string result, CommandDelegateGameCallBack gameEventCallBack)
    {
        if (isSuccess)
        {
            JsonData getJson = JsonMapper.ToObject(result);
            int status = (int)getJson["status"];

            if (status == 1)
            {
            }
            else
            {
                string message = (string)getJson["info"]["message"];
                SystemPopUpBox.GetInstance().ShowPromptInfoBg(message, "PlayerInfoUICanvas");
                isSuccess = false;
            }
        }
        if (gameEventCallBack != null)
        {
            gameEventCallBack(isSuccess);
        }
    }

    //获取累积消费活动数据
    public void GetActivityCumulativeConsumerListByPhp(CommandDelegateGameCallBack gameEventCallBack, int activityID)
    {
        HttpFormData formData = new HttpFormData();
        formData.AddField("playerID", PlayerInfo.instance.playerData.playerID);
        // Fetches the cumulative-consumption tiers for one activity. The callback writes them into
        // that activity's entry in ActivityList.
        formData.AddField("activityID", activityID);

        HttpCommandByPhp httpCommand = new HttpCommandByPhp();
        httpCommand.HttpCommandByPHP(GetActivityCumulativeConsumerListByPhpCallBack, gameEventCallBack, "PlayerRechargActivityAction/getConsumptionReward/", formData);
    }

    /// <summary>
    /// Writes the tiers into the first ActivityList entry of the cumulative-consumer type, so
    /// GetActivityListByPHP must have filled the list first. CumulativeAmount is a JSON number.
    /// Tier status, amount and title are strings, and reward props are numbers.
    /// </summary>
    public void GetActivityCumulativeConsumerListByPhpCallBack(bool isSuccess, string result, CommandDelegateGameCallBack gameEventCallBack)
    {
        if (isSuccess)
        {
            JsonData getJson = JsonMapper.ToObject(result);
            int status = (int)getJson["status"];
            if (status == 1)
            {
                ActivityData dataActivity = null;
                // Breaks on the first matching entry. dataActivity stays null only when
                // ActivityList is empty, and then the server message is shown instead.
                for (int i = 0; i < ActivityDataList.GetInstance().ActivityList.Count; i++)
                {
                    dataActivity = ActivityDataList.GetInstance().ActivityList[i];
                    if (dataActivity.Activity_Type == ActivityData.ActivityType.Type_CumulativeConsumer)
                    {
                        break;
                    }
                }

                if (dataActivity != null)
                {
                    ActivityCumulativeConsumerData actCumuConsumerData = (ActivityCumulativeConsumerData)dataActivity;
                    actCumuConsumerData.dataList.Clear();
                    JsonData data = getJson["data"];

                    actCumuConsumerData.nowValue = (int)data["CumulativeAmount"];
                    for (int i = 0; i < data["RewardList"].Count; i++)
                    {

                        CumulativeData dataItem = new CumulativeData();
                        dataItem.CurState = int.Parse((string)data["RewardList"][i]["status"]);
                        dataItem.MaxValue = int.Parse((string)data["RewardList"][i]["amount"]);
                        dataItem.Des = (string)data["RewardList"][i]["title"];
                        JsonData rewardlist = data["RewardList"][i]["reward"];
                        dataItem.rewardDatas = new System.Collections.Generic.List<RewardData>();
                        for (int j = 0; j < rewardlist.Count; j++)
                        {
                            RewardData rd = new RewardData();
                            rd.PropID = (int)rewardlist[j]["propID"];
                            rd.PropNum = (int)rewardlist[j]["propNum"];
                            dataItem.rewardDatas.Add(rd);
                        }
                        actCumuConsumerData.dataList.Add(dataItem);
                    }
                }
                else
                {
                    string message = (string)getJson["info"]["message"];
                    SystemPopUpBox.GetInstance().ShowPromptInfoBg(message, "PlayerInfoUICanvas");
                }
            }

        }
        if (gameEventCallBack != null)
        {
            gameEventCallBack(isSuccess);
        }
    }

    //累积消费奖励领取
    public void ReceiveConsumerByPhp(CommandDelegateGameCallBack gameEventCallBack, int activityID, int amount)
    {
        HttpFormData formData = new HttpFormData();
        formData.AddField("playerID", PlayerInfo.instance.playerData.playerID);
        formData.AddField("activityID", activityID);
        // amount identifies the tier being claimed, matching MaxValue in the list callback.
        formData.AddField("amount", amount);

        HttpCommandByPhp httpCommand = new HttpCommandByPhp();
        httpCommand.HttpCommandByPHP(ReceiveConsumerByPHPCallBack, gameEventCallBack, "PlayerRechargActivityAction/receiveConsumptionReward/", formData);
    }

    /// <summary>
    /// On status 1, adds every returned prop to the player and shows them in one popup under
    /// CanvasChoose. A rejection shows info.message and fails.
    /// </summary>
    public void ReceiveConsumerByPHPCallBack(bool isSuccess, string result, CommandDelegateGameCallBack gameEventCallBack)
    {
        if (isSuccess)
        {
            JsonData getJson = JsonMapper.ToObject(result);
            int status = (int)getJson["status"];
            if (status == 1)
            {
                List<AwardData> list = new System.Collections.Generic.List<AwardData>();
                for (int i = 0; i < getJson["data"].Count; i++)
                {
                    RewardData rd = new RewardData();
                    rd.PropID = (int)getJson["data"][i]["propID"];
                    rd.PropNum = (int)getJson["data"][i]["propNum"];
                    PlayerInfo.instance.AddInfoDataByPropID(rd.PropID, rd.PropNum);
                    AwardData adata = new AwardData(rd.PropID, rd.PropNum);
                    list.Add(adata);
                }

                AwardManager.GetInstance().ShowAward(list, GameObject.Find("CanvasChoose").transform, 0);

            }
            else
            {
                string message = (string)getJson["info"]["message"];
                SystemPopUpBox.GetInstance().ShowPromptInfoBg(message, "PlayerInfoUICanvas");
                isSuccess = false;
            }
        }
        if (gameEventCallBack != null)
        {
            gameEventCallBack(isSuccess);
        }
    }

    //获取累积充值活动数据
    public void GetActivityCumulativeRechargeListByPhp(CommandDelegateGameCallBack gameEventCallBack, int activityID)
    {
        HttpFormData formData = new HttpFormData();
        formData.AddField("playerID", PlayerInfo.instance.playerData.playerID);
        // Fetches the cumulative-recharge tiers for one activity, parsed like the consumption
        // tiers.
        formData.AddField("activityID", activityID);

        HttpCommandByPhp httpCommand = new HttpCommandByPhp();
        httpCommand.HttpCommandByPHP(GetActivityCumulativeRechargeListByPhpCallBack, gameEventCallBack, "PlayerRechargActivityAction/getRechargeReward/", formData);
    }

    /// <summary>
    /// Mirrors the consumption callback for the cumulative-recharge activity type, with the same
    /// field types and the same need for a loaded ActivityList.
    /// </summary>
    public void GetActivityCumulativeRechargeListByPhpCallBack(bool isSuccess, string result, CommandDelegateGameCallBack gameEventCallBack)
    {
        if (isSuccess)
        {
            JsonData getJson = JsonMapper.ToObject(result);
            int status = (int)getJson["status"];
            if (status == 1)
            {
                ActivityData dataActivity = null;
                // Takes the first activity of the recharge type. The result is null only for an
                // empty list.
                for (int i = 0; i < ActivityDataList.GetInstance().ActivityList.Count; i++)
                {
                    dataActivity = ActivityDataList.GetInstance().ActivityList[i];
                    if (dataActivity.Activity_Type == ActivityData.ActivityType.Type_CumulativeRecharge)
                    {
                        break;
                    }
                }

                if (dataActivity != null)
                {
                    ActivityCumulativeRechargeData actCumuRechargeData = (ActivityCumulativeRechargeData)dataActivity;
                    actCumuRechargeData.dataList.Clear();
                    JsonData data = getJson["data"];

                    actCumuRechargeData.nowValue = (int)data["CumulativeAmount"];
                    for (int i = 0; i < data["RewardList"].Count; i++)
                    {

                        CumulativeData dataItem = new CumulativeData();
                        dataItem.CurState = int.Parse((string)data["RewardList"][i]["status"]);
                        dataItem.MaxValue = int.Parse((string)data["RewardList"][i]["amount"]);
                        dataItem.Des = (string)data["RewardList"][i]["title"];
                        JsonData rewardlist = data["RewardList"][i]["reward"];
                        dataItem.rewardDatas = new System.Collections.Generic.List<RewardData>();
                        for (int j = 0; j < rewardlist.Count; j++)
                        {
                            RewardData rd = new RewardData();
                            rd.PropID = (int)rewardlist[j]["propID"];
                            rd.PropNum = (int)rewardlist[j]["propNum"];
                            dataItem.rewardDatas.Add(rd);
                        }
                        actCumuRechargeData.dataList.Add(dataItem);
                    }
                }
                else
                {
                    string message = (string)getJson["info"]["message"];
                    SystemPopUpBox.GetInstance().ShowPromptInfoBg(message, "PlayerInfoUICanvas");
                }
            }

        }
        if (gameEventCallBack != null)
        {
            gameEventCallBack(isSuccess);
        }
    }

    //累积充值奖励领取
    public void ReceiveRechargeByPhp(CommandDelegateGameCallBack gameEventCallBack, int activityID, int amount)
    {
        HttpFormData formData = new HttpFormData();
        formData.AddField("playerID", PlayerInfo.instance.playerData.playerID);
        formData.AddField("activityID", activityID);
        // amount identifies the recharge tier being claimed.
        formData.AddField("amount", amount);

        HttpCommandByPhp httpCommand = new HttpCommandByPhp();
        httpCommand.HttpCommandByPHP(ReceiveRechargeByPHPCallBack, gameEventCallBack, "PlayerRechargActivityAction/receiveRechargeReward/", formData);
    }

    /// <summary>
    /// Same as the consumption claim: props are added locally and shown together. A rejection shows
    /// info.message and fails.
    /// </summary>
    public void ReceiveRechargeByPHPCallBack(bool isSuccess, string result, CommandDelegateGameCallBack gameEventCallBack)
    {
        if (isSuccess)
        {
            JsonData getJson = JsonMapper.ToObject(result);
            int status = (int)getJson["status"];
            if (status == 1)
            {
                List<AwardData> list = new System.Collections.Generic.List<AwardData>();
                for (int i = 0; i < getJson["data"].Count; i++)
                {
                    RewardData rd = new RewardData();
                    rd.PropID = (int)getJson["data"][i]["propID"];
                    rd.PropNum = (int)getJson["data"][i]["propNum"];
                    PlayerInfo.instance.AddInfoDataByPropID(rd.PropID, rd.PropNum);
                    AwardData adata = new AwardData(rd.PropID, rd.PropNum);
                    list.Add(adata);
                }

                AwardManager.GetInstance().ShowAward(list, GameObject.Find("CanvasChoose").transform, 0);


            }
            else
            {
                string message = (string)getJson["info"]["message"];
                SystemPopUpBox.GetInstance().ShowPromptInfoBg(message, "PlayerInfoUICanvas");
                isSuccess = false;
            }
        }
        if (gameEventCallBack != null)
        {
            gameEventCallBack(isSuccess);
        }
    }

    //获取猜拳活动数据
    public void GetActivitycaiquangameListByPhp(CommandDelegateGameCallBack gameEventCallBack, int activityID)
    {
        HttpFormData formData = new HttpFormData();
        formData.AddField("playerID", PlayerInfo.instance.playerData.playerID);
        // Fetches the state of the hand-game activity from an H5 game API path on the same server.
        formData.AddField("activityID", activityID);

        HttpCommandByPhp httpCommand = new HttpCommandByPhp();
        httpCommand.HttpCommandByPHP(GetActivitycaiquangameListByPhpCallBack, gameEventCallBack, "H5GameAPIAction/getMoraReward/", formData);
    }

    /// <summary>
    /// Copies the first element of data (status, num, maxNum and url) into the first ActivityList
    /// entry of the hand-game type. The numbers must be JSON numbers and url a string. An empty
    /// data array throws.
    /// </summary>
    public void GetActivitycaiquangameListByPhpCallBack(bool isSuccess, string result, CommandDelegateGameCallBack gameEventCallBack)
    {
        if (isSuccess)
        {
            JsonData getJson = JsonMapper.ToObject(result);
            int status = (int)getJson["status"];
            if (status == 1)
            {
                ActivityData dataActivity = null;
                for (int i = 0; i < ActivityDataList.GetInstance().ActivityList.Count; i++)
                {
                    dataActivity = ActivityDataList.GetInstance().ActivityList[i];
                    if (dataActivity.Activity_Type == ActivityData.ActivityType.Type_CaiQuanGame)
                    {
                        break;
                    }
                }

                if (dataActivity != null)
                {

                    ActivitycaiquangameData actCumuRechargeData = (ActivitycaiquangameData)dataActivity;

                    JsonData data = getJson["data"];

                    actCumuRechargeData.CurState = (int)data[0]["status"];
                    actCumuRechargeData.nowValue = (int)data[0]["num"];
                    actCumuRechargeData.maxValue = (int)data[0]["maxNum"];
                    actCumuRechargeData.Url = (string)data[0]["url"];


                }
                else
                {
                    string message = (string)getJson["info"]["message"];
                    SystemPopUpBox.GetInstance().ShowPromptInfoBg(message, "PlayerInfoUICanvas");
                }
            }

        }
        if (gameEventCallBack != null)
        {
            gameEventCallBack(isSuccess);
        }
    }

    //猜拳奖励领取
    public void ReceiveCaiQuanGameByPhp(CommandDelegateGameCallBack gameEventCallBack, int activityID)
    {
        HttpFormData formData = new HttpFormData();
        formData.AddField("playerID", PlayerInfo.instance.playerData.playerID);
        // Claims the hand-game reward for the given activity.
        formData.AddField("activityID", activityID);

        HttpCommandByPhp httpCommand = new HttpCommandByPhp();
        httpCommand.HttpCommandByPHP(ReceiveCaiQuanGameByPhpCallBack, gameEventCallBack, "H5GameAPIAction/receiveMoraReward/", formData);
    }

    /// <summary>
    /// On status 1, adds props locally and shows them under CanvasChoose. A rejection shows
    /// info.message, but the flag keeps the transport result.
    /// </summary>
    public void ReceiveCaiQuanGameByPhpCallBack(bool isSuccess, string result, CommandDelegateGameCallBack gameEventCallBack)
    {
        if (isSuccess)
        {
            JsonData getJson = JsonMapper.ToObject(result);
            int status = (int)getJson["status"];
            if (status == 1)
            {
                List<AwardData> list = new System.Collections.Generic.List<AwardData>();
                for (int i = 0; i < getJson["data"].Count; i++)
                {
                    RewardData rd = new RewardData();
                    rd.PropID = (int)getJson["data"][i]["propID"];
                    rd.PropNum = (int)getJson["data"][i]["propNum"];
                    PlayerInfo.instance.AddInfoDataByPropID(rd.PropID, rd.PropNum);
                    AwardData adata = new AwardData(rd.PropID, rd.PropNum);
                    list.Add(adata);
                }

                AwardManager.GetInstance().ShowAward(list, GameObject.Find("CanvasChoose").transform, 0);


            }
            else
            {
                string message = (string)getJson["info"]["message"];
                SystemPopUpBox.GetInstance().ShowPromptInfoBg(message, "PlayerInfoUICanvas");
            }
        }
        if (gameEventCallBack != null)
        {
            gameEventCallBack(isSuccess);
        }
    }

    //获取签到活动数据
    public void GetActivitySignListByPhp(CommandDelegateGameCallBack gameEventCallBack, int activityID)
    {
        HttpFormData formData = new HttpFormData();
        formData.AddField("playerID", PlayerInfo.instance.playerData.playerID);
        // Fetches sign-in records for the given activity. The callback writes them into the first
        // activity of type Type_Hualun.
        formData.AddField("activityID", activityID);

        HttpCommandByPhp httpCommand = new HttpCommandByPhp();
        httpCommand.HttpCommandByPHP(GetActivitySignListByPhpCallBack, gameEventCallBack, "PlayerActivityAction/getSignReceiveRecrod/", formData);
    }

    /// <summary>
    /// Rebuilds SignRewardDatas on the first Type_Hualun activity. signDayNum and every per-day
    /// field are JSON numbers. A rejection shows info.message without changing the flag.
    /// </summary>
    public void GetActivitySignListByPhpCallBack(bool isSuccess, string result, CommandDelegateGameCallBack gameEventCallBack)
    {
        if (isSuccess)
        {

            JsonData getJson = JsonMapper.ToObject(result);
            int status = (int)getJson["status"];
            if (status == 1)
            {
                ActivityData hdata = null;
                for (int i = 0; i < ActivityDataList.GetInstance().ActivityList.Count; i++)
                {
                    hdata = ActivityDataList.GetInstance().ActivityList[i];
                    if (hdata.Activity_Type == ActivityData.ActivityType.Type_Hualun)
                    {
                        break;
                    }
                }


                if (hdata != null)
                {
                    ActivityHualunData actHualunData = (ActivityHualunData)hdata;
                    actHualunData.SignRewardDatas.Clear();

                    JsonData data = getJson["data"];

                    actHualunData.signDayNum = (int)data["signDayNum"];
                    for (int i = 0; i < data["data"].Count; i++)
                    {
                        SignData dataItem = new SignData();
                        dataItem.DayNum = (int)data["data"][i]["signNum"];
                        dataItem.PropID = (int)data["data"][i]["propID"];
                        dataItem.PropNum = (int)data["data"][i]["propNum"];

                        // State mapping: status 1 on a day at or before signDayNum gives 2, status
                        // 1 on a later day gives 1, and status 2 gives 3. Example: with signDayNum
                        // 3, day 2 gives 2 and day 5 gives 1. Other statuses keep the default.
                        int status1 = (int)data["data"][i]["status"];
                        if (status1 == 1)
                        {
                            if (dataItem.DayNum <= actHualunData.signDayNum)
                            {
                                dataItem.State = 2;
                            }
                            else
                            {
                                dataItem.State = 1;
                            }
                        }
                        else if (status1 == 2)
                        {
                            dataItem.State = 3;
                        }
                        actHualunData.SignRewardDatas.Add(dataItem);
                    }
                }
                else
                {
                    string message = (string)getJson["info"]["message"];
                    SystemPopUpBox.GetInstance().ShowPromptInfoBg(message, "PlayerInfoUICanvas");
                }
            }

        }
        if (gameEventCallBack != null)
        {
            gameEventCallBack(isSuccess);
        }
    }

    //花轮奖励领取
    public void ReceiveActivitySignRewardByPhp(CommandDelegateGameCallBack gameEventCallBack, int signNum, int activityID)
    {
        HttpFormData formData = new HttpFormData();
        formData.AddField("playerID", PlayerInfo.instance.playerData.playerID);
        // signNum selects which day's reward is claimed.
        formData.AddField("signNum", signNum);
        formData.AddField("activityID", activityID);

        HttpCommandByPhp httpCommand = new HttpCommandByPhp();
        httpCommand.HttpCommandByPHP(ReceiveActivitySignRewardByPhpCallBack, gameEventCallBack, "PlayerActivityAction/getSignReceiveReward/", formData);
    }

    /// <summary>
    /// data is one prop object here, not an array. It is added to the player and shown as a single
    /// award. A rejection shows info.message and fails.
    /// </summary>
    public void ReceiveActivitySignRewardByPhpCallBack(bool isSuccess, string result, CommandDelegateGameCallBack gameEventCallBack)
    {
        if (isSuccess)
        {
            JsonData getJson = JsonMapper.ToObject(result);
            int status = (int)getJson["status"];
            if (status == 1)
            {
                int ID = (int)getJson["data"]["propID"];
                int Num = (int)getJson["data"]["propNum"];

                PlayerInfo.instance.AddInfoDataByPropID(ID, Num);
                AwardData adate = new AwardData(ID, Num);
                List<AwardData> list = new System.Collections.Generic.List<AwardData>();
                list.Add(adate);
                AwardManager.GetInstance().ShowAward(list, GameObject.Find("CanvasChoose").transform, 0);
            }
            else
            {
                string message = (string)getJson["info"]["message"];
                SystemPopUpBox.GetInstance().ShowPromptInfoBg(message, "PlayerInfoUICanvas");
                isSuccess = false;
            }
        }
        if (gameEventCallBack != null)
        {
            gameEventCallBack(isSuccess);
        }
    }

    //领取五星评论奖励
    public void ReceiveFiveStarRewardByPHP(CommandDelegateGameCallBack gameEventCallBack)
    {
        HttpFormData formData = new HttpFormData();
        formData.AddField("playerID", PlayerInfo.instance.playerData.playerID);

        HttpCommandByPhp httpCommand = new HttpCommandByPhp();
        // Claims the review reward. The answer's data and info are both arrays.
        httpCommand.HttpCommandByPHP(ReceiveFiveStarRewardByPHPCallBack, gameEventCallBack, "PlayerAction/fiveStar/", formData);
    }

    /// <summary>
    /// Reads the first element of data for the prop and marks fiveStarRewardStatus as 1 before
    /// adding the prop. On failure, the message comes from info[0].message, not info.message.
    /// </summary>
    public void ReceiveFiveStarRewardByPHPCallBack(bool isSuccess, string result, CommandDelegateGameCallBack gameEventCallBack)
    {
        if (isSuccess)
        {
            JsonData getJson = JsonMapper.ToObject(result);
            int status = (int)getJson["status"];
            if (status == 1)
            {
                int ID = (int)getJson["data"][0]["propID"];
                int Num = (int)getJson["data"][0]["propNum"];

                PlayerInfo.instance.playerData.fiveStarRewardStatus = 1;
                PlayerInfo.instance.AddInfoDataByPropID(ID, Num);
            }
            else
            {
                isSuccess = false;
                string message = (string)getJson["info"][0]["message"];
                SystemPopUpBox.GetInstance().ShowPromptInfoBg(message, "PlayerInfoUICanvas");
            }
        }
        if (gameEventCallBack != null)
        {
            gameEventCallBack(isSuccess);
        }
    }

    //重置副本
    public void CopyBattleResetByPHP(CommandDelegateGameCallBack gameEventCallBack)
    {
        HttpFormData formData = new HttpFormData();
        formData.AddField("playerID", PlayerInfo.instance.playerData.playerID);


        HttpCommandByPhp httpCommand = new HttpCommandByPhp();
        // Resets copy-level progress on the server. The callback clears the local copy too, so the
        // two stay matched.
        httpCommand.HttpCommandByPHP(CopyBattleResetByPHPCallBack, gameEventCallBack, "PlayerLevelAction/resetCopyLevel/", formData);
    }

    /// <summary>
    /// On success, clears local copy-level pass data and marks it synchronized, the same steps the
    /// sync callback runs before adding levels. A rejection shows info.message and fails.
    /// </summary>
    public void CopyBattleResetByPHPCallBack(bool isSuccess, string result, CommandDelegateGameCallBack gameEventCallBack)
    {
        if (isSuccess)
        {
            JsonData getJson = JsonMapper.ToObject(result);
            int status = (int)getJson["status"];
            if (status == 1)
            {
                LevelRecordDataList.GetInstance().ClearCopyLevelPassData();
                LevelRecordDataList.GetInstance().CopyLevelSynchronousSuccess();
            }
            else
            {
                isSuccess = false;
                string message = (string)getJson["info"]["message"];
                SystemPopUpBox.GetInstance().ShowPromptInfoBg(message, "PlayerInfoUICanvas");
            }
        }
        if (gameEventCallBack != null)
        {
            gameEventCallBack(isSuccess);
        }
    }

    //副本奖励检查
    public void CopyBattleRewardByPHP(CommandDelegateGameCallBack gameEventCallBack)
    {
        HttpFormData formData = new HttpFormData();
        formData.AddField("playerID", PlayerInfo.instance.playerData.playerID);

        HttpCommandByPhp httpCommand = new HttpCommandByPhp();
        // Fetches the extra copy-battle rewards and the remaining seconds.
        httpCommand.HttpCommandByPHP(CopyBattleRewardByPHPCallBack, gameEventCallBack, "PlayerLevelAction/getCopyLevelReward/", formData);
    }

    /// <summary>
    /// data holds rewards under the keys "5" and "10", which are passed to AddExtraReward with
    /// those same string keys, plus secondNum, the remaining time in seconds. All fields are JSON
    /// numbers and required. A rejection shows info.message without changing the flag.
    /// </summary>
    public void CopyBattleRewardByPHPCallBack(bool isSuccess, string result, CommandDelegateGameCallBack gameEventCallBack)
    {
        if (isSuccess)
        {
            JsonData getJson = JsonMapper.ToObject(result);
            int status = (int)getJson["status"];
            if (status == 1)
            {
                JsonData data = getJson["data"];
                JsonData temp = data["5"];
                int ID = (int)temp["propID"];
                int Num = (int)temp["propNum"];
                RewardData r = new RewardData(ID, Num);

                CopyBattleManager.GetInstance().AddExtraReward("5", r);

                temp = data["10"];
                int ID2 = (int)temp["propID"];
                int Num2 = (int)temp["propNum"];
                RewardData r2 = new RewardData(ID2, Num2);

                CopyBattleManager.GetInstance().AddExtraReward("10", r2);

                CopyBattleManager.GetInstance().LeftSecond = (int)data["secondNum"];
            }
            else
            {
                string message = (string)getJson["info"]["message"];
                SystemPopUpBox.GetInstance().ShowPromptInfoBg(message, "PlayerInfoUICanvas");
            }
        }
        if (gameEventCallBack != null)
        {
            gameEventCallBack(isSuccess);
        }
    }

    //获得登陆天数奖励
    public void GetLoginRewardByPHP(CommandDelegateGameCallBack gameEventCallBack, int activityID)
    {
        HttpFormData formData = new HttpFormData();
        formData.AddField("playerID", PlayerInfo.instance.playerData.playerID);
        // Fetches the login-day reward table for the given activity.
        formData.AddField("activityID", activityID);
        HttpCommandByPhp httpCommand = new HttpCommandByPhp();
        httpCommand.HttpCommandByPHP(GetLoginAccumRewardCallBack, gameEventCallBack, "PlayerAction/getLoginAccumReward/", formData);
    }

    /// <summary>
    /// Rebuilds LoginRewardDatas on the first ActivityList entry of login type. Each day has a
    /// string ID and status and a reward list with numeric props. A rejection shows info.message
    /// without changing the flag.
    /// </summary>
    public void GetLoginAccumRewardCallBack(bool isSuccess, string result, CommandDelegateGameCallBack gameEventCallBack)
    {
        if (isSuccess)
        {
            JsonData getJson = JsonMapper.ToObject(result);
            int status = (int)getJson["status"];
            if (status == 1)
            {
                ActivityData lActivityData = null;
                for (int i = 0; i < ActivityDataList.GetInstance().ActivityList.Count; i++)
                {
                    lActivityData = ActivityDataList.GetInstance().ActivityList[i];
                    if (lActivityData.Activity_Type == ActivityData.ActivityType.Type_Login)
                    {
                        break;
                    }
                }

                if (lActivityData != null)
                {
                    ActivityLoginRewardData actLoginRewardData = (ActivityLoginRewardData)lActivityData;
                    actLoginRewardData.LoginRewardDatas.Clear();

                    JsonData data = getJson["data"];

                    for (int i = 0; i < data.Count; i++)
                    {
                        LoginRewardData dataItem = new LoginRewardData();
                        dataItem.DayID = int.Parse((string)data[i]["id"]);
                        for (int j = 0; j < data[i]["reward"].Count; j++)
                        {
                            RewardData reward = new RewardData();
                            reward.PropID = (int)data[i]["reward"][j]["propID"];
                            reward.PropNum = (int)data[i]["reward"][j]["propNum"];
                            dataItem.LoginRewardDatas.Add(reward);
                        }
                        dataItem.curState = int.Parse((string)data[i]["status"]);
                        actLoginRewardData.LoginRewardDatas.Add(dataItem);
                    }
                }
            }

            else
            {
                string message = (string)getJson["info"]["message"];
                SystemPopUpBox.GetInstance().ShowPromptInfoBg(message, "PlayerInfoUICanvas");
            }
        }
        if (gameEventCallBack != null)
        {
            gameEventCallBack(isSuccess);
        }
    }

    //领取登陆天数奖励
    public void ReceiveLoginRewardByPHP(CommandDelegateGameCallBack gameEventCallBack, int day, int activityID)
    {
        HttpFormData formData = new HttpFormData();
        formData.AddField("playerID", PlayerInfo.instance.playerData.playerID);
        // dayNum selects which login day's reward is claimed.
        formData.AddField("dayNum", day);
        formData.AddField("activityID", activityID);

        HttpCommandByPhp httpCommand = new HttpCommandByPhp();
        httpCommand.HttpCommandByPHP(ReceiveLoginRewardByPHPCallBack, gameEventCallBack, "PlayerAction/receiveLoginNumReward/", formData);
    }

    /// <summary>
    /// Success changes no local state. A rejection shows info.message, but the flag keeps the
    /// transport result.
    /// </summary>
    public void ReceiveLoginRewardByPHPCallBack(bool isSuccess, string result, CommandDelegateGameCallBack gameEventCallBack)
    {
        if (isSuccess)
        {
            JsonData getJson = JsonMapper.ToObject(result);
            int status = (int)getJson["status"];
            if (status == 1)
            {
            }
            else
            {
                string message = (string)getJson["info"]["message"];
                SystemPopUpBox.GetInstance().ShowPromptInfoBg(message, "PlayerInfoUICanvas");
            }
        }
        if (gameEventCallBack != null)
        {
            gameEventCallBack(isSuccess);
        }

    }

    //获取体力加成
    public void GetAddEnergyByPHP(CommandDelegateGameCallBack gameEventCallBack, int activityID)
    {
        HttpFormData formData = new HttpFormData();
        // Sends only the activity ID, with no player ID, so the answer is the same for every
        // player.
        formData.AddField("activityID", activityID);


        HttpCommandByPhp httpCommand = new HttpCommandByPhp();
        httpCommand.HttpCommandByPHP(GetAddEnergyCallBack, gameEventCallBack, "StrengthActivityAction/getStrengthActivityList/", formData);
    }

    /// <summary>
    /// Rebuilds ItemDtaList on the first add-energy activity and sets its title. id, strengthNum
    /// and the times stay strings, status is a JSON number, and color is an optional numeric
    /// string. A rejection shows info.message without changing the flag.
    /// </summary>
    public void GetAddEnergyCallBack(bool isSuccess, string result, CommandDelegateGameCallBack gameEventCallBack)
    {
        if (isSuccess)
        {
            JsonData getJson = JsonMapper.ToObject(result);
            int status = (int)getJson["status"];

            if (status == 1)
            {
                ActivityData uActivityData = null;
                for (int i = 0; i < ActivityDataList.GetInstance().ActivityList.Count; i++)
                {
                    uActivityData = ActivityDataList.GetInstance().ActivityList[i];
                    if (uActivityData.Activity_Type == ActivityData.ActivityType.Type_AddEnergy)
                    {
                        break;
                    }
                }
                if (uActivityData != null)
                {
                    ActivityAddEnergyData actAddData = (ActivityAddEnergyData)uActivityData;
                    actAddData.ItemDtaList.Clear();
                    JsonData data = getJson["data"]["list"];

                    for (int i = 0; i < data.Count; i++)
                    {
                        EnergyItemData ItemData = new EnergyItemData();
                        ItemData.id = (string)data[i]["id"];
                        ItemData.type = (int)data[i]["status"];
                        ItemData.energy = (string)data[i]["strengthNum"];//获得额外值
                        ItemData.starttime = (string)data[i]["stime"];
                        ItemData.endtime = (string)data[i]["etime"];
                        if (data[i].Contains("color"))
                        {
                            ItemData.color = Int32.Parse((string)data[i]["color"]);
                        }
                        string des = (string)data[i]["des"];
                        // des and tip are pipe-separated. "a|b" gives two lines, and a value
                        // without '|' gives a single line. Each part is copied into a new array of
                        // the same length.
                        string[] defines = des.Split(new char[] { '|' });
                        ItemData.describles = new string[defines.Length];
                        for (int j = 0; j < defines.Length; j++)
                        {
                            ItemData.describles[j] = defines[j];
                        }
                        string tip = (string)data[i]["tip"];
                        string[] tips = tip.Split(new char[] { '|' });
                        ItemData.tips = new string[tips.Length];
                        for (int j = 0; j < tips.Length; j++)
                        {
                            ItemData.tips[j] = tips[j];
                        }
                        actAddData.ItemDtaList.Add(ItemData);
                    }
                    actAddData.title = (string)getJson["data"]["title"];
                }
            }
            else
            {
                string message = (string)getJson["info"]["message"];
                SystemPopUpBox.GetInstance().ShowPromptInfoBg(message, "PlayerInfoUICanvas");
            }
        }
        if (gameEventCallBack != null)
        {
            gameEventCallBack(isSuccess);
        }
    }

    //领取体力加成
    public void ReceiveEnergyRewardByPHP(CommandDelegateGameCallBack gameEventCallBack, string id, int activityID)
    {
        HttpFormData formData = new HttpFormData();
        formData.AddField("activityID", activityID);
        // Sends the activity ID and the row's string id, again without a player ID.
        formData.AddField("id", id);

        HttpCommandByPhp httpCommand = new HttpCommandByPhp();
        httpCommand.HttpCommandByPHP(ReceiveEnergyRewardByPHPCallBack, gameEventCallBack, "StrengthActivityAction/addStrength/", formData);
    }

    /// <summary>
    /// Success changes no local state. A rejection shows info.message without changing the flag.
    /// </summary>
    public void ReceiveEnergyRewardByPHPCallBack(bool isSuccess, string result, CommandDelegateGameCallBack gameEventCallBack)
    {
        if (isSuccess)
        {
            JsonData getJson = JsonMapper.ToObject(result);
            int status = (int)getJson["status"];
            if (status == 1)
            {

            }
            else
            {
                string message = (string)getJson["info"]["message"];
                SystemPopUpBox.GetInstance().ShowPromptInfoBg(message, "PlayerInfoUICanvas");
            }
        }
        if (gameEventCallBack != null)
        {
            gameEventCallBack(isSuccess);
        }

    }

    public void ReceiveActivityMonthlyByPHP(CommandDelegateGameCallBack gameEventCallBack, int activityID)
    {
        HttpFormData formData = new HttpFormData();
        formData.AddField("playerID", PlayerInfo.instance.playerData.playerID);
        // Claims the first-card reward of the monthly activity.
        formData.AddField("activityID", activityID);
        HttpCommandByPhp httpCommand = new HttpCommandByPhp();
        httpCommand.HttpCommandByPHP(ReceiveActivityMonthlyByPHPCallBack, gameEventCallBack, "PlayerCardAction/receiveFirstCardReward/", formData);
    }

    /// <summary>
    /// Here propID and propNum are numeric strings, unlike the number-typed reward props elsewhere.
    /// Each prop is added to the player and all are shown together under CanvasChoose. A rejection
    /// shows info.message without changing the flag.
    /// </summary>
    public void ReceiveActivityMonthlyByPHPCallBack(bool isSuccess, string result, CommandDelegateGameCallBack gameEventCallBack)
    {

        if (isSuccess)
        {
            JsonData getJson = JsonMapper.ToObject(result);
            int status = (int)getJson["status"];
            if (status == 1)
            {
                List<AwardData> list = new System.Collections.Generic.List<AwardData>();
                JsonData data = getJson["data"];
                for (int i = 0; i < data.Count; i++)
                {
                    int propID = int.Parse((string)data[i]["propID"]);
                    int propNum = int.Parse((string)data[i]["propNum"]);
                    AwardData a = new AwardData(propID, propNum);
                    list.Add(a);
                    PlayerInfo.instance.AddInfoDataByPropID(propID, propNum);
                }
                AwardManager.GetInstance().ShowAward(list, GameObject.Find("CanvasChoose").transform, 0);
            }
            else
            {
                string message = (string)getJson["info"]["message"];
                SystemPopUpBox.GetInstance().ShowPromptInfoBg(message, "PlayerInfoUICanvas");
            }
        }

        if (gameEventCallBack != null)
        {
            gameEventCallBack(isSuccess);
        }

    }

    public void GetActivityMonthlyTigByPHP(CommandDelegateGameCallBack gameEventCallBack, int activityID)
    {
        HttpFormData formData = new HttpFormData();
        formData.AddField("playerID", PlayerInfo.instance.playerData.playerID);
        // Fetches the monthly-card state for the given activity.
        formData.AddField("activityID", activityID);

        HttpCommandByPhp httpCommand = new HttpCommandByPhp();
        httpCommand.HttpCommandByPHP(GetActivityMonthlyTigByPHPCallBack, gameEventCallBack, "PlayerCardAction/getCardStatus/", formData);

    }
    /// <summary>
    /// Copies data.status, a numeric string, into the first monthly-type activity's state. A
    /// rejection shows info.message without changing the flag.
    /// </summary>
    public void GetActivityMonthlyTigByPHPCallBack(bool isSuccess, string result, CommandDelegateGameCallBack gameEventCallBack)
    {

        if (isSuccess)
        {

            JsonData getJson = JsonMapper.ToObject(result);
            int status = (int)getJson["status"];
            if (status == 1)
            {


                ActivityData hdata = null;
                for (int i = 0; i < ActivityDataList.GetInstance().ActivityList.Count; i++)
                {
                    hdata = ActivityDataList.GetInstance().ActivityList[i];
                    if (hdata.Activity_Type == ActivityData.ActivityType.Type_Monthly)
                    {
                        break;
                    }
                }
                if (hdata != null)
                {
                    ActivityMonthlyData actmonthlyData = (ActivityMonthlyData)hdata;
                    actmonthlyData.state = int.Parse((string)getJson["data"]["status"]);
                }
            }
            else
            {
                string message = (string)getJson["info"]["message"];
                SystemPopUpBox.GetInstance().ShowPromptInfoBg(message, "PlayerInfoUICanvas");
            }
        }

        if (gameEventCallBack != null)
        {
            gameEventCallBack(isSuccess);
        }
    }

    //摇钱树信息
    public void GetShakeTreeInfoByPHP(CommandDelegateGameCallBack gameEventCallBack, int activityID)
    {
        HttpFormData formData = new HttpFormData();
        formData.AddField("playerID", PlayerInfo.instance.playerData.playerID);
        // Fetches the shake-tree starting parameters for the given activity.
        formData.AddField("activityID", activityID);
        HttpCommandByPhp httpCommand = new HttpCommandByPhp();
        httpCommand.HttpCommandByPHP(GetShakeTreeInfoByPHPCallBack, gameEventCallBack, "playerMoneyTreeAction/getInitParam", formData);
    }

    /// <summary>
    /// Success reads data but stores nothing. A rejection shows info.message without changing the
    /// flag.
    /// </summary>
    public void GetShakeTreeInfoByPHPCallBack(bool isSuccess, string result, CommandDelegateGameCallBack gameEventCallBack)
    {
        if (isSuccess)
        {
            JsonData getJson = JsonMapper.ToObject(result);
            int status = (int)getJson["status"];
            if (status == 1)
            {

                JsonData data = getJson["data"];
            }
            else
            {
                string message = (string)getJson["info"]["message"];
                SystemPopUpBox.GetInstance().ShowPromptInfoBg(message, "PlayerInfoUICanvas");
            }
        }
        if (gameEventCallBack != null)
        {
            gameEventCallBack(isSuccess);
        }
    }

    //获得请求好友奖励页面信息
    public void GetAskFriendInitData(CommandDelegateGameCallBack gameEventCallBack)
    {
        HttpFormData formData = new HttpFormData();
        // Fetches the invite-page counters for the current player.
        formData.AddField("playerID", PlayerInfo.instance.playerData.playerID);

        HttpCommandByPhp httpCommand = new HttpCommandByPhp();
        httpCommand.HttpCommandByPHP(GetAskFriendInitDataCallBack, gameEventCallBack, "PlayerInviteAction/getInviteInfo/", formData);
    }

    /// <summary>
    /// Copies four numeric-string counters into ShareAwardManager: invites received, rewards
    /// claimed in total, rewards claimed so far, and the limit. A rejection downgrades the flag and
    /// shows info.message.
    /// </summary>
    public void GetAskFriendInitDataCallBack(bool isSuccess, string result, CommandDelegateGameCallBack gameEventCallBack)
    {
        if (isSuccess)
        {
            JsonData getJson = JsonMapper.ToObject(result);
            int status = (int)getJson["status"];
            if (status == 1)
            {
                JsonData data = getJson["data"];
                int beInviteNum = Int32.Parse((string)data["beInviteNum"]);
                int receiveSum = Int32.Parse((string)data["receiveSum"]);
                int receiveNum = Int32.Parse((string)data["receiveNum"]);
                int receiveMax = Int32.Parse((string)data["receiveLimit"]);
                ShareAwardManager.Instance.beInviteNum = beInviteNum;
                ShareAwardManager.Instance.receiveSum = receiveSum;
                ShareAwardManager.Instance.receiveNum = receiveNum;
                ShareAwardManager.Instance.receiveMax = receiveMax;
            }
            else
            {
                isSuccess = false;
                string message = (string)getJson["info"]["message"];
                SystemPopUpBox.GetInstance().ShowPromptInfoBg(message, "PlayerInfoUICanvas");
            }
        }
        if (gameEventCallBack != null)
        {
            gameEventCallBack(isSuccess);
        }
    }

    public void GetAskFriendAwardByPHP(string askId, CommandDelegateGameCallBack gameEventCallBack)
    {
        HttpFormData formData = new HttpFormData();
        formData.AddField("playerID", PlayerInfo.instance.playerData.playerID);
        // inviteID links the current player to the inviter given by askId.
        formData.AddField("inviteID", askId);

        HttpCommandByPhp httpCommand = new HttpCommandByPhp();
        httpCommand.HttpCommandByPHP(GetAskFriendAwardByPHPCallBack, gameEventCallBack, "PlayerInviteAction/bulidInviteRelation/", formData);
    }

    /// <summary>
    /// On status 1, adds the single returned prop (numeric fields) to the player and shows it under
    /// CanvasChoose. A rejection downgrades the flag and shows info.message.
    /// </summary>
    public void GetAskFriendAwardByPHPCallBack(bool isSuccess, string result, CommandDelegateGameCallBack gameEventCallBack)
    {
        if (isSuccess)
        {
            JsonData getJson = JsonMapper.ToObject(result);
            int status = (int)getJson["status"];
            if (status == 1)
            {
                JsonData data = getJson["data"];
                int propID = (int)data["propID"];
                int num = (int)data["propNum"];


                PlayerInfo.instance.AddInfoDataByPropID(propID, num);

                AwardData adate = new AwardData(propID, num);
                List<AwardData> list = new System.Collections.Generic.List<AwardData>();
                list.Add(adate);
                AwardManager.GetInstance().ShowAward(list, GameObject.Find("CanvasChoose").transform, 0);
            }
            else
            {
                isSuccess = false;
                string message = (string)getJson["info"]["message"];
                SystemPopUpBox.GetInstance().ShowPromptInfoBg(message, "PlayerInfoUICanvas");
            }
        }
        if (gameEventCallBack != null)
        {
            gameEventCallBack(isSuccess);
        }
    }

    public void GetPassLevelAwardByPHP(CommandDelegateGameCallBack gameEventCallBack)
    {
        HttpFormData formData = new HttpFormData();
        formData.AddField("playerID", PlayerInfo.instance.playerData.playerID);

        HttpCommandByPhp httpCommand = new HttpCommandByPhp();
        // Claims the invite reward for friends who passed a level, with only the player ID sent.
        httpCommand.HttpCommandByPHP(GetPassLevelAwardByPHPCallBack, gameEventCallBack, "PlayerInviteAction/receiveInviteFriendReward", formData);
    }

    /// <summary>
    /// Same handling as the invite-link reward: one numeric prop is added locally and shown, and a
    /// rejection fails with a popup.
    /// </summary>
    public void GetPassLevelAwardByPHPCallBack(bool isSuccess, string result, CommandDelegateGameCallBack gameEventCallBack)
    {
        if (isSuccess)
        {
            JsonData getJson = JsonMapper.ToObject(result);
            int status = (int)getJson["status"];
            if (status == 1)
            {
                JsonData data = getJson["data"];
                int propID = (int)data["propID"];
                int num = (int)data["propNum"];

                PlayerInfo.instance.AddInfoDataByPropID(propID, num);
                AwardData adate = new AwardData(propID, num);
                List<AwardData> list = new System.Collections.Generic.List<AwardData>();
                list.Add(adate);
                AwardManager.GetInstance().ShowAward(list, GameObject.Find("CanvasChoose").transform, 0);
            }
            else
            {

                isSuccess = false;
                string message = (string)getJson["info"]["message"];
                SystemPopUpBox.GetInstance().ShowPromptInfoBg(message, "PlayerInfoUICanvas");
            }
        }
        if (gameEventCallBack != null)
        {
            gameEventCallBack(isSuccess);
        }
    }

    //获得弹版通告
    public void GetNotiveDataByPHP(CommandDelegateGameCallBack gameEventCallBack)
    {
        HttpFormData formData = new HttpFormData();
        // Sends only an app key to the external notice service at the full URL below, with an
        // empty path.
        formData.AddField("appkey", "YOUR_WEIBO_APPKEY");
        HttpCommandByPhp httpCommand = new HttpCommandByPhp();
        string url = "http://m2.game.weibo.cn/api/sdk/app/showgamenotification.json?";
        httpCommand.HttpCommandByPHP(GetNotiveDataByPHPCallBack, gameEventCallBack, string.Empty, formData, url);
    }

    /// <summary>
    /// Builds a fresh notice from the flat answer. Each field is copied only when its key exists,
    /// so a missing field keeps the CoverNoticeData default. The new object replaces the previous
    /// notice. There is no status check, and parse errors are logged, so the caller sees the
    /// transport result.
    /// </summary>
    public void GetNotiveDataByPHPCallBack(bool isSuccess, string result, CommandDelegateGameCallBack gameEventCallBack)
    {
        if (isSuccess)
        {
            JsonData getJson = JsonMapper.ToObject(result);
            try
            {
                CoverNoticeData noticeData = new CoverNoticeData();
                if (getJson.Contains("id"))
                {
                    noticeData.noticeId = (string)getJson["id"];
                }
                if (getJson.Contains("appkey"))
                {
                    noticeData.appkey = (string)getJson["appkey"];
                }
                if (getJson.Contains("title"))
                {
                    noticeData.noticeTitle = (string)getJson["title"];
                }
                if (getJson.Contains("content"))
                {
                    noticeData.noticeContent = (string)getJson["content"];
                }
                if (getJson.Contains("link"))
                {
                    noticeData.noticeLink = (string)getJson["link"];
                }
                GameNoticeDataManager.GetInstance().noticeData = noticeData;
            }
            catch (Exception e)
            {
                WelrotroLog.Debug(e.ToString());
            }
        }
        if (gameEventCallBack != null)
        {
            gameEventCallBack(isSuccess);
        }
    }
}
