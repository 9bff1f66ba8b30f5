/*
 * Holds one player's saved profile: identity and login channel, energy, currencies, settings and
 * progress counters. init reads the saved text, or an initial CSV when nothing has been saved yet,
 * and turns it into key/value pairs with PlayerDataSaveTools. readData then copies those pairs
 * into fields. Most setters compare the old and new value and raise the shared isChange flag, and
 * saveData rewrites the record only while that flag is set or when a save is forced. Timers live
 * in GlobleTime keys, and volume, notify and light-protect settings live under separate
 * WelrotroSave keys, so none of them are in that record. PlayerDataDefine gathers the key names
 * and other constants.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

namespace WelroTro.Data.PlayerData
{
/// <summary>
/// Until init runs, every field holds the initializer shown here, for example 30 remaining and 30
/// max energy. Calling saveData(true) before init would therefore write those defaults over the
/// stored record.
/// </summary>
public class PlayerData
{

    /// <summary>
    /// -1 means no account yet. The playerID setter registers analytics and SDK users only for an
    /// id other than -1.
    /// </summary>
    private long _playerID = -1;
    private string _playershowID = string.Empty;



    //Channel
    private string _channel = string.Empty;
    /// <summary>
    /// -1 stays the value until readData or a caller assigns one.
    /// </summary>
    private int _channelID = -1;
    private string _channelName = string.Empty;
    private string _channelSUID = string.Empty;
    private string _channelHead = string.Empty;
    // 登录方式，游客0，微博1，微信2
    private int _loginType = 1 ;

    /// <summary>
    /// The DeviceID getter overwrites this on every read, so a value passed to the setter is never
    /// returned.
    /// </summary>
    private string _deviceID = string.Empty;

    //Energy

    private int _playerRemainEnergy = 30;
    /// <summary>
    /// This is the cap for timed refills in addPlayerRemainEnergy. Other additions may go past it,
    /// up to _playerLimitEnergy.
    /// </summary>
    private int _playerMaxEnergy = 30;
    /// <summary>
    /// This only grows. addPlayerRemainEnergy adds the size of each negative change to it.
    /// </summary>
    private int _playerUsedEnergy;
    private int _playerLimitEnergy = 999;
    /// <summary>
    /// addPlayerRemainEnergy and addPlayerMaxEnergy reset this to now when the player stops being
    /// full. readData falls back to DateTime.Now when the stored value cannot be read.
    /// </summary>
    private DateTime _energyLastGiveTime = DateTime.Now;
    /// <summary>
    /// This and _LuckyFreeGiveTime are caches only. Their getters refresh them from GlobleTime on
    /// every read.
    /// </summary>
    private int _sweepstakeGiveTime;
    private int _LuckyFreeGiveTime;

    /// <summary>
    /// This and _infiniteEneryTime are kept as strings and round-trip unchanged through the saved
    /// record.
    /// </summary>
    private string _doubleEneryTime = String.Empty;
    private string _infiniteEneryTime = String.Empty;

	//money    
    private float _playerDiamonds;
    /// <summary>
    /// Golds are saved with the default float text form and read back with float.TryParse. A failed
    /// parse leaves 0 in this field.
    /// </summary>
    private float _playerGolds;
    /// <summary>
    /// The million start value only lasts until readData, which replaces it with the stored number.
    /// </summary>
    private int _playerGerms = 1000000;
    private int _playerVirus = 1000000;

    private bool _playerMusic = true;

    private bool _playerSound = true;

    private bool _notification = true;

    /// <summary>
    /// This is not part of the saved record, so it goes back to 2 on every start.
    /// </summary>
    private int _playerFriendTurn = 2;

    private int _playerKeyNum = 0;
    private int _maxLevel = 0;
	
    /// <summary>
    /// These three friend counters use -1 before load, and their setters mark a change only when
    /// the value differs.
    /// </summary>
    private int _requestFriendNum = -1;
    private int _seekHelpFriendNum = -1;
    private int _helpFriendNum = -1;

    /// <summary>
    /// These three back ShakeTreeNumber, ShakeTreeFreeNumber and ShakeTreeFreeNumberMax.
    /// </summary>
    private int _sweepstake = 3;
    private int _sweepstakeGive = 5;
    private int _sweepstakeGiveMax = 5;

    private int _fiveStarReward = 0;

    private int _fiveStepNum = 1;

    /// <summary>
    /// The default is 5 * 60 = 300. readData replaces it with the stored flashRefillTimer value.
    /// </summary>
    public int flashRefillTimer = 5 * 60; 

    private int _allLevelNum;
    private int _sign;
    private int _signDay;

    /// <summary>
    /// This is the dirty flag. Setters raise it when a value changes, and saveData clears it before
    /// writing.
    /// </summary>
    private bool isChange = false;

    /// <summary>
    /// This field is public, but assigning through the TDccount property also sets the game server
    /// label. A direct write skips that.
    /// </summary>
    public TDGAAccount _TDccount;

    private GameUser _sdkGameUser;

    /// <summary>
    /// These are caches. The getters re-read the first two from GlobleTime, and allEneryLeftCount
    /// clamps the third to at least 0.
    /// </summary>
    private int _doubleEneryLeftTime = 0;
    private int _infiniteEneryLeftTime = 0;
    private int _allEneryLeftCount = 0;

    /// <summary>
    /// readData forces this back to 0 on every load.
    /// </summary>
    private int _firstTime = 0;

    private bool _isShowRewards;
    private bool _isShowWeixinShare;
    private bool _isOpenWeixinShare;

    private bool _isFirstCharge;

    //是否绑定
    private bool _ishaveBind;
    private string _bindSuid = string.Empty;
    private string _bindToken = string.Empty;
    private string _bindLeftTime = string.Empty;
    private string _bindName = string.Empty;


    //注册时间
    private DateTime registerTime_;
    //玩家排名数据
    private List<JSONObject> _levelRankList;
    //我的排名数据
    private JSONObject _myLevelRankeObject;


    /// <summary>
    /// These are LitJson JsonData holders that callers fill. Nothing in this class reads or writes
    /// them.
    /// </summary>
    public JsonData getShareWeiBoMessageReward0;
	public JsonData getShareWeiBoMessageReward1;

    /// <summary>
    /// This must run before the energy, currency or save methods are used, because it is what fills
    /// the fields from storage.
    /// </summary>
    public void init()
    {
        // An empty result means nothing has been saved yet, which is the first start.
        string text = WelrotroSave.GetString(PlayerDataDefine.PLAYER_DATA_SAVED);
        if (text.Equals(string.Empty))
        {
            // The initial CSV must use the same record layout that saveData writes, because both
            // go through analyzeData.
            text = WelrotroCSVFile.GetInstance().LoadFile("Player_Data_Init.csv");
        }

        Dictionary<string, string> analyzedData = PlayerDataSaveTools.analyzeData(text);
        readData(analyzedData);
    }


    /// <summary>
    /// playerID and the four channel values are assigned through their properties. Of these, only
    /// the playerID setter can raise isChange, and it can also register the account. Every other
    /// value is written straight to its field, so loading does not raise isChange and does not run
    /// side effects such as SetIsCanLevelUp.
    /// </summary>
    void readData(Dictionary<string, string> playerParamList)
    {   
        playerID = PlayerDataSaveTools.getInt64FromAnalyzedData(playerParamList, "playerID");

        channel = PlayerDataSaveTools.getStringFromAnalyzedData(playerParamList, "channel");
        channelID = PlayerDataSaveTools.getIntFromAnalyzedData(playerParamList, "channelID");
        channeName = PlayerDataSaveTools.getStringFromAnalyzedData(playerParamList, "channelName");
        channelSUID = PlayerDataSaveTools.getStringFromAnalyzedData(playerParamList, "channelSUID");

        _playerRemainEnergy = PlayerDataSaveTools.getIntFromAnalyzedData(playerParamList, "playerRemainEnergy");
        _playerMaxEnergy = PlayerDataSaveTools.getIntFromAnalyzedData(playerParamList, "playerMaxEnergy");
        _playerLimitEnergy = PlayerDataSaveTools.getIntFromAnalyzedData(playerParamList, "playerLimitEnergy");
        _playerUsedEnergy = PlayerDataSaveTools.getIntFromAnalyzedData(playerParamList, "playerUsedEnergy");
        // DateTime.Now is the fallback when the stored time is missing or cannot be read, so the
        // refill clock then starts from the load moment.
        _energyLastGiveTime = PlayerDataSaveTools.getDateTimeFromAnalyzedData(playerParamList, "energyLastGiveTime", DateTime.Now);
        _sweepstakeGiveTime = PlayerDataSaveTools.getIntFromAnalyzedData(playerParamList, "sweepstakeGiveTime");
        // The lucky-wheel free time is read from the stored key loginGiveTime.
        _LuckyFreeGiveTime = PlayerDataSaveTools.getIntFromAnalyzedData(playerParamList, "loginGiveTime");

        _doubleEneryTime = PlayerDataSaveTools.getStringFromAnalyzedData(playerParamList, "doubleEneryTime");
        _infiniteEneryTime = PlayerDataSaveTools.getStringFromAnalyzedData(playerParamList, "infiniteEneryTime");

        // Diamonds are read as an int and widened to float. This matches saveData, which writes
        // them truncated to an int.
        _playerDiamonds = PlayerDataSaveTools.getIntFromAnalyzedData(playerParamList, "playerDiamonds");
        // TryParse writes straight into the field, so an unreadable value gives 0 golds and no
        // exception.
        float.TryParse(PlayerDataSaveTools.getStringFromAnalyzedData(playerParamList, "playerGolds"), out _playerGolds);
        _playerGerms = PlayerDataSaveTools.getIntFromAnalyzedData(playerParamList, "playerGerms");
        _playerVirus = PlayerDataSaveTools.getIntFromAnalyzedData(playerParamList, "playerVirus");
        _playerKeyNum = PlayerDataSaveTools.getIntFromAnalyzedData(playerParamList, "playerKeyNum");

        _playerMusic = PlayerDataSaveTools.getBoolFromAnalyzedData(playerParamList, "playerMusic");
        _playerSound = PlayerDataSaveTools.getBoolFromAnalyzedData(playerParamList, "playerSound");
        _notification = PlayerDataSaveTools.getBoolFromAnalyzedData(playerParamList, "notification");

        _maxLevel = PlayerDataSaveTools.getIntFromAnalyzedData(playerParamList, "maxLevel");


        _requestFriendNum = PlayerDataSaveTools.getIntFromAnalyzedData(playerParamList, "requestFriendNum");
        _seekHelpFriendNum = PlayerDataSaveTools.getIntFromAnalyzedData(playerParamList, "seekHelpFriendNum");
        _helpFriendNum = PlayerDataSaveTools.getIntFromAnalyzedData(playerParamList, "helpFriendNum");

        _sweepstake = PlayerDataSaveTools.getIntFromAnalyzedData(playerParamList, "sweepstake");
        _sweepstakeGive = PlayerDataSaveTools.getIntFromAnalyzedData(playerParamList, "sweepstakeGive");
        _sweepstakeGiveMax = PlayerDataSaveTools.getIntFromAnalyzedData(playerParamList, "sweepstakeGiveMax");
        _fiveStepNum = PlayerDataSaveTools.getIntFromAnalyzedData(playerParamList, "fiveStepNum");

        _allLevelNum = PlayerDataSaveTools.getIntFromAnalyzedData(playerParamList, "allLevelNum");
        _sign = PlayerDataSaveTools.getIntFromAnalyzedData(playerParamList, "sign");
        // FirstTime is not restored from storage. It always starts at 0 after a load.
        _firstTime = 0;

        // This overwrites the 300-second initializer with whatever the stored record holds.
        flashRefillTimer = PlayerDataSaveTools.getIntFromAnalyzedData(playerParamList, "flashRefillTimer");

        WelrotroLog.Debug("Read PlayerData Sucess");
    }

    /// <summary>
    /// This returns at once when nothing is dirty, unless isforce is true. Forcing is how a caller
    /// writes data that no setter flagged, such as values changed through fields or setters that do
    /// not raise isChange.
    /// </summary>
    public void saveData(bool isforce = false)
    {
        if (!isChange && !isforce)
        {
            return;
        }
        // The flag is cleared before the text is built, so a setter that fires afterwards marks
        // the data dirty again for the next call.
        isChange = false;

        // The record is a first line "none;none;none" followed by lines separated by \r, each in
        // the form "none;key;value". For example, playerID 42 becomes "none;playerID;42". The key
        // names must match the names readData looks up.
        string text = "none" + ";" + "none" + ";" + "none";
        text = text + "\r" + "none" + ";" + "playerID;" + playerID;

        // This goes through the channel getter, so while Weibo binding is active the bind token is
        // written under the channel key.
        text = text + "\r" + "none" + ";" + "channel;" + channel;
        text = text + "\r" + "none" + ";" + "channelID;" + channelID;
        // The channeName getter turns an empty name into its fixed guest name, so that name is
        // what gets saved.
        text = text + "\r" + "none" + ";" + "channelName;" + channeName;
        text = text + "\r" + "none" + ";" + "channelSUID;" + channelSUID;

        text = text + "\r" + "none" + ";" + "playerRemainEnergy;" + playerRemainEnergy;
        text = text + "\r" + "none" + ";" + "playerMaxEnergy;" + playerMaxEnergy;
        text = text + "\r" + "none" + ";" + "playerUsedEnergy;" + playerUsedEnergy;
        // DateTime.ToString uses the current culture's format, so reading it back depends on
        // getDateTimeFromAnalyzedData parsing that same form.
        text = text + "\r" + "none" + ";" + "energyLastGiveTime;" + energyLastGiveTime.ToString();

        text = text + "\r" + "none" + ";" + "doubleEneryTime;" + doubleEneryTime;
        text = text + "\r" + "none" + ";" + "infiniteEneryTime;" + infiniteEneryTime;

        // The cast drops the fraction: 12.7 diamonds is saved as 12.
        text = text + "\r" + "none" + ";" + "playerDiamonds;" + (int)playerDiamonds;
        text = text + "\r" + "none" + ";" + "playerGolds;" + playerGolds;
        text = text + "\r" + "none" + ";" + "playerGerms;" + playerGerms;
        text = text + "\r" + "none" + ";" + "playerVirus;" + playerVirus;
        text = text + "\r" + "none" + ";" + "playerKeyNum;" + playerKeyNum;

        // Booleans are written as the literal words true and false for getBoolFromAnalyzedData.
        text = text + "\r" + "none" + ";" + "playerMusic;" + (this.playerMusic ? "true" : "false");
        text = text + "\r" + "none" + ";" + "playerSound;" + (this.playerSound ? "true" : "false");
        text = text + "\r" + "none" + ";" + "notification;" + (this.notification ? "true" : "false");

        text = text + "\r" + "none" + ";" + "maxLevel;" + maxLevel;


        text = text + "\r" + "none" + ";" + "requestFriendNum;" + requestFriendNum;
        text = text + "\r" + "none" + ";" + "seekHelpFriendNum;" + seekHelpFriendNum;
        text = text + "\r" + "none" + ";" + "helpFriendNum;" + helpFriendNum;


        text = text + "\r" + "none" + ";" + "allLevelNum;" + allLevelNum;
        text = text + "\r" + "none" + ";" + "sign;" + sign;
        text = text + "\r" + "none" + ";" + "flashRefillTimer;" + flashRefillTimer;
        text = text + "\r" + "none" + ";" + "playerLimitEnergy;" + playerLimitEnergy;

        WelrotroSave.SetString(PlayerDataDefine.PLAYER_DATA_SAVED, text, true);
    }

    /// <summary>
    /// Returns true when energy changed, or when spending is skipped because infinite energy is
    /// active. Returns false when clamping leaves the value the same. type 2 plays the in-match
    /// sound, type 1 the out-of-match sound, and any other value plays nothing.
    /// </summary>
    public bool addPlayerRemainEnergy(int addNum, bool isTimeOutAdd = false, int type = 1)
    {
        // While the infinite-energy timer is running, a cost is not taken but is reported as done,
        // so callers go ahead as if it were paid.
        if (infiniteEneryLeftTime > 0 && addNum < 0)
        {
            return true;
        }
        // The order is: clamp to 0, then to the hard limit, then, for timed refills only, to the
        // regen cap.
        int new_playerRemainEnergy = playerRemainEnergy + addNum;
        if (new_playerRemainEnergy < 0)
            new_playerRemainEnergy = 0;
        if (new_playerRemainEnergy > playerLimitEnergy)
            new_playerRemainEnergy = playerLimitEnergy;
        // Timed refills stop at max but never lower energy. With remain 28, max 30 and +5, the
        // result is 30. With remain 35 (from a purchase) and +1, the result is Max(35, 30) = 35,
        // which is unchanged, so the method returns false.
        if (isTimeOutAdd && new_playerRemainEnergy > playerMaxEnergy)
            new_playerRemainEnergy = Math.Max(playerRemainEnergy, playerMaxEnergy);
        if (new_playerRemainEnergy == playerRemainEnergy)
        {
            return false;
        }
        // Spending from exactly full starts the refill clock now. With 30/30 and -5,
        // energyLastGiveTime is reset and energy becomes 25.
        if (new_playerRemainEnergy < playerRemainEnergy && playerRemainEnergy == playerMaxEnergy)
        {
            energyLastGiveTime = DateTime.Now;
        }
        if (type == 2)
        {
            WelrotroAudioSource.GetInstance().PlaySoundOnName("UI_InMatch_Add");
        }
        else if (type == 1)
        {
            WelrotroAudioSource.GetInstance().PlaySoundOnName("UI_OutMatch_Manual");
        }
        // Assigning through the property clamps at 0 again and raises isChange.
        playerRemainEnergy = new_playerRemainEnergy;
        if (addNum < 0)
        {
            // Only negative changes count as used energy, for example -5 adds 5.
            playerUsedEnergy += -addNum;
        }
        return true;
    }

    /// <summary>
    /// There is no clamp here apart from the setter's floor at 0. Returns false only when addNum is
    /// 0.
    /// </summary>
    public bool addPlayerMaxEnergy(int addNum)
    {
        int new_playerMaxEnergy = playerMaxEnergy + addNum;
        if (new_playerMaxEnergy == playerMaxEnergy)
        {
            return false;
        }
        // A full player whose max rises is no longer full, so the refill clock starts now instead
        // of counting time spent while full.
        if (playerRemainEnergy == playerMaxEnergy && playerMaxEnergy < new_playerMaxEnergy)
        {
            energyLastGiveTime = DateTime.Now;
        }
        playerMaxEnergy = new_playerMaxEnergy;
        return true;
    }

    /// <summary>
    /// This is the same add pattern as the other counters: returns false only for addNum 0. The
    /// setter then clamps at 0, so germs 10 plus -15 stores 0 and returns true.
    /// </summary>
    public bool addPlayerGerms(int addNum)
    {
        int new_playerGerms = playerGerms + addNum;
        if (new_playerGerms == playerGerms)
        {
            return false;
        }
        playerGerms = new_playerGerms;
        return true;
    }

    /// <summary>
    /// The setter floors the value at 0 and calls SetIsCanLevelUp after every assignment.
    /// </summary>
    public bool addPlayerVirus(int addNum)
    {
        int new_playerVirus = playerVirus + addNum;
        if (new_playerVirus == playerVirus)
        {
            return false;
        }
        playerVirus = new_playerVirus;
        return true;
    }

    /// <summary>
    /// The setter clamps at 0 and raises isChange.
    /// </summary>
    public bool addPlayerKeyNum(int addNum)
    {
        int new_playerKeyNum = playerKeyNum + addNum;
        if (new_playerKeyNum == playerKeyNum)
        {
            return false;
        }
        playerKeyNum = new_playerKeyNum;
        return true;
    }

    /// <summary>
    /// Unlike addPlayerGerms, the clamp happens before the comparison. So 0 diamonds plus -5 gives
    /// 0, which equals the current value, and the method returns false.
    /// </summary>
    public bool addPlayerDiamonds(float addNum)
    {
        float new_playerDiamonds = playerDiamonds + addNum;
        if (new_playerDiamonds < 0)
            new_playerDiamonds = 0;
        if (new_playerDiamonds == playerDiamonds)
        {
            return false;
        }
        playerDiamonds = new_playerDiamonds;
        return true;
    }

    /// <summary>
    /// This only compares. Callers deduct afterwards with addPlayerDiamonds(-num).
    /// </summary>
    public bool CheckPlayerDiamonds(float num)
    {
        return playerDiamonds >= num;
    }

    /// <summary>
    /// Same clamping order as addPlayerDiamonds. The property setter also refreshes the character
    /// level-up state.
    /// </summary>
    public bool addPlayerGolds(float addNum)
    {
        float new_playerGolds = playerGolds + addNum;
        if (new_playerGolds < 0)
            new_playerGolds = 0;
        if (new_playerGolds == playerGolds)
        {
            return false;
        }
        playerGolds = new_playerGolds;
        return true;
    }

    /// <summary>
    /// This does not deduct. Pair it with addPlayerGolds(-num).
    /// </summary>
    public bool CheckPlayerGolds(float num)
    {
        return playerGolds >= num;
    }

    /// <summary>
    /// Returns false only when addNum is 0. The setter raises isChange on any change.
    /// </summary>
    public bool addAllLevelNum(int addNum)
    {
        int new_allLevelNum = allLevelNum + addNum;
        if (new_allLevelNum == allLevelNum)
        {
            return false;
        }
        allLevelNum = new_allLevelNum;
        return true;
    }

    /// <summary>
    /// The default step is 1. A change raises isChange through the sign setter.
    /// </summary>
    public bool addSign(int addNum = 1)
    {
        int new_sign = sign + addNum;
        if (new_sign == sign)
        {
            return false;
        }
        sign = new_sign;
        return true;
    }

    public long playerID
    {
        // Registration runs whenever the id is not -1 and isChange is set. isChange may already be
        // true from an earlier unsaved change, so assigning the same id can register again.
        set
        {
            long old_playerID = _playerID;
            _playerID = value;
            if (old_playerID != _playerID)
            {
                isChange = true;
            }
            if (_playerID != -1 && isChange)
            {
                // This creates the TDGAAccount, which makes the TDccount setter apply the server
                // label, and builds a GameUser that is reported through NativeManager.
                TDccount = TDGAAccount.SetAccount(_playerID.ToString());
                SDKGameUser = new GameUser(_playerID.ToString());
                NativeManager.Instance.ReportUser(SDKGameUser);
            }

        }
        get { return _playerID; }
    }

    public string playerShowID
    {
        set
        {
            _playershowID = value;
        }
        get
        {
            return _playershowID;
        }
    }

    public int doubleEneryLeftTime
    {
        // GlobleTime owns this countdown under the key DoubleEnery. The field is only a copy of
        // the last value set or read.
        set
        {
            _doubleEneryLeftTime = value;
            GlobleTime.instance.AddTimeKey("DoubleEnery", value);
        }
        get
        {
            _doubleEneryLeftTime = GlobleTime.instance.GetTimeValue("DoubleEnery");
            return _doubleEneryLeftTime;
        }
    }
    /// <summary>
    /// addPlayerRemainEnergy treats a positive value here as free spending.
    /// </summary>
    public int infiniteEneryLeftTime
    {
        set
        {
            _infiniteEneryLeftTime = value;
            GlobleTime.instance.AddTimeKey("InfiniteEnery", value);
        }
        get
        {
            _infiniteEneryLeftTime = GlobleTime.instance.GetTimeValue("InfiniteEnery");
            return _infiniteEneryLeftTime;
        }
    }
    public int allEneryLeftCount
    {
        set
        {
            _allEneryLeftCount = value;
        }
        get
        {
            // A negative stored value is clamped to 0 on read, and the field keeps that 0.
            if (_allEneryLeftCount < 0) _allEneryLeftCount = 0;
            return _allEneryLeftCount;
        }
    }
    /// <summary>
    /// This and infiniteEneryTime are saved and loaded as plain text. Their setters do not raise
    /// isChange.
    /// </summary>
    public string doubleEneryTime
    {
        set
        {
            _doubleEneryTime = value;
        }
        get
        {
            return _doubleEneryTime;
        }
    }
    public string infiniteEneryTime
    {
        set
        {
            _infiniteEneryTime = value;
        }
        get
        {
            return _infiniteEneryTime;
        }
    }

    /// <summary>
    /// These session flags and the bind fields below are not part of the saved record and reset on
    /// each start.
    /// </summary>
    public bool isShowReward
    {
        set
        {
            _isShowRewards = value;
        }
        get
        {
            return _isShowRewards;
        }
    }

    public bool isShowWeixinShare
    {
        set
        {
            _isShowWeixinShare = value;
        }
        get
        {
            return _isShowWeixinShare;
        }
    }
    public bool isOpenWeixinShare
    {
        set
        {
            _isOpenWeixinShare = value;
        }
        get
        {
            return _isOpenWeixinShare;
        }
    }

    public bool isFirstCharge
    {
        set
        {
            _isFirstCharge = value;
        }
        get
        {
            return _isFirstCharge;
        }
    }

    //Weibo Bind
    public bool isHaveBind
    {
        set
        {
            _ishaveBind = value;
        }
        get
        {
            return _ishaveBind;
        }
    }

    public string bindSuid
    {
         set
        {
            _bindSuid  =value;
        }
         get
        {
            return _bindSuid;
        }
    }

    public string bindName
    {
        set
        {
            _bindName = value;
        }
        get
        {
            return _bindName;
        }
    }
    public string bindLeftTime
    {
        // The value is written to PlayerPrefs under tokentime whether or not the key already
        // exists.
        set
        {
                _bindLeftTime = value;
                if (PlayerPrefs.HasKey("tokentime")) 
                {
                   PlayerPrefs.SetString("tokentime", _bindLeftTime);
                }
                else
                {
                       PlayerPrefs.SetString("tokentime", _bindLeftTime);
                }
        }
        get
        {
                // The getter ignores the field and reads PlayerPrefs, returning an empty string
                // when the key is missing.
                if (PlayerPrefs.HasKey("tokentime")) return PlayerPrefs.GetString("tokentime");
                else return string.Empty;
        }
    }
    /// <summary>
    /// The channel getter returns this while NativeManager reports Weibo binding.
    /// </summary>
    public string bindToken
    {
        set
        {
            _bindToken = value;
        }
        get
        {
            return _bindToken;
        }
    }

    public TDGAAccount TDccount
    {
        set
        {
            // Every assignment also calls SetGameServer with a fixed server label.
            _TDccount = value;
            _TDccount.SetGameServer("1区");
        }
        get
        {
            return _TDccount;
        }
    }

    public GameUser SDKGameUser
    {
        set
        {
            _sdkGameUser = value;
        }
        get
        {
            return _sdkGameUser;
        }
    }

    /// <summary>
    /// 渠道账号
    /// </summary>
    public string LoginChannel
    {
        set { _channel = value; }
        // This shares _channel with the channel property but returns a fixed fallback string when
        // _channel is empty or "-1". It does not apply the bind-token swap.
        get
        {
            if (_channel == string.Empty || _channel == "-1")
            {
                return "YOUR_ACCESS_TOKEN";
            }
            return _channel;
        }
    }
    /// <summary>
    /// 渠道账号
    /// </summary>
    public string channel
    {
        set { _channel = value; }
        get
        {
            // While bound, the bind token takes the place of the stored channel for every reader,
            // including saveData.
            if (NativeManager.Instance.isWeiboBind) return _bindToken;
            else return _channel;
        }
    }
    /// <summary>
    /// 渠道id
    /// </summary>
    public int channelID
    {
        set { _channelID = value; }
        get { return _channelID; }
    }

    //登录方式
    public int loginType
    {
        // This is not saved. It starts at 1 on each run unless a caller sets it.
        set { _loginType = value; }
        get { return _loginType; }
    }


    /// <summary>
    /// 渠道昵称
    /// </summary>
    public string channeName
    {
        set { _channelName = value; }
        get
        {
            // The fallback guest name is stored back into the field, so later reads and saves see
            // it.
            if (_channelName == null || _channelName == string.Empty)
            {
                _channelName = "游客~";
            }
            return _channelName;
        }
    }
    

    /// <summary>
    /// 设备ID
    /// </summary>
    public string DeviceID
    {
        set { _deviceID = value; }
        get
        {
            // The device identifier is read again on every access. An empty or null result becomes
            // Editor.
            _deviceID = SystemInfo.deviceUniqueIdentifier;
            if (_deviceID == null || _deviceID == string.Empty)
            {
                _deviceID = "Editor";
            }
            return _deviceID;
        }
    }

    /// <summary>
    /// 渠道ID
    /// </summary>
    public string channelSUID
    {
        set { _channelSUID = value; }
        get
        {
            // The result depends on _channelName, not on _channelSUID. So an empty name makes this
            // return "-1" unless channeName was read first, which fills in the guest name.
            if (_channelName == null || _channelName == string.Empty)
            {
                _channelSUID = "-1";
            }
            return _channelSUID;
        }
    }
    

    /// <summary>
    /// 渠道头像
    /// </summary>
    public string channelHead
    {
        set { _channelHead = value; }
        // The set value is never used. The icon is looked up in this order: MyFriend's icon when
        // present, then the friend matching playerID, then the friend matching channeName. An
        // empty string is returned when playerID is -1 or no match is found.
        get
        {
            string filename = string.Empty;
            if (playerID != -1)
            {
                if (FriendDataList.GetInstance().MyFriend != null) return FriendDataList.GetInstance().MyFriend.Item_IconFileName;
                FriendData fd = FriendDataList.GetInstance().GetFriendDataByID(playerID);
                if (fd != null) filename = fd.Item_IconFileName;
                else
                {
                    fd = FriendDataList.GetInstance().GetFriendDataByName(channeName);
                    if (fd != null) filename = fd.Item_IconFileName;
                }
            }
            return filename;
        }
    }

    public int playerRemainEnergy
    {
        // This only floors the value at 0. The hard limit and the regen cap are applied in
        // addPlayerRemainEnergy.
        set
        {
            int old_playerRemainEnergy = _playerRemainEnergy;
            _playerRemainEnergy = value;
            if (_playerRemainEnergy < 0)
                _playerRemainEnergy = 0;
            if (old_playerRemainEnergy != _playerRemainEnergy)
            {
                isChange = true;
            }
        }
        get { return _playerRemainEnergy; }
    }

    public int playerUsedEnergy
    {
        // This does not raise isChange, so a change here alone does not make saveData(false)
        // write.
        set { _playerUsedEnergy = value; }
        get { return _playerUsedEnergy; }
    }

    public int playerMaxEnergy
    {
        // Floors the value at 0 and marks the data dirty on change.
        set
        {
            int old_playerMaxEnergy = _playerMaxEnergy;
            _playerMaxEnergy = value;
            if (_playerMaxEnergy < 0)
                _playerMaxEnergy = 0;
            if (old_playerMaxEnergy != _playerMaxEnergy)
            {
                isChange = true;
            }
        }
        get { return _playerMaxEnergy; }
    }


    public int playerLimitEnergy
    {
        // This does not raise isChange, although saveData writes it.
        set
        {
            _playerLimitEnergy = value;
        }
        get
        {
            return _playerLimitEnergy;
        }
    }

    public DateTime energyLastGiveTime
    {
        set
        {
            DateTime old_energyLastGiveTime = _energyLastGiveTime;
            _energyLastGiveTime = value;
            // The cast to int truncates the difference in seconds, so a move of 0.9 seconds does
            // not mark the data dirty.
            TimeSpan ts = (_energyLastGiveTime - old_energyLastGiveTime);
            int nTimeMin = (int)ts.TotalSeconds;
            if (nTimeMin != 0)
            {
                isChange = true;
            }
        }
        get { return _energyLastGiveTime; }
    }

    /// <summary>
    /// 摇钱树免费时间
    /// </summary>
    public int sweepstakeGiveTime
    {
        // GlobleTime keeps this countdown under the sweepstakeGiveTime key, and the getter
        // refreshes from it.
        set
        {
            _sweepstakeGiveTime = value;
            GlobleTime.instance.AddTimeKey("sweepstakeGiveTime", value);
        }
        get
        {
            _sweepstakeGiveTime = GlobleTime.instance.GetTimeValue("sweepstakeGiveTime");
            return _sweepstakeGiveTime;
        }
    }

    // 幸运转盘的免费时间
    public int LuckyFreeGiveTime
    {
        // This is stored in GlobleTime under LuckyFreeGiveTime. readData loads it from the
        // loginGiveTime key.
        set
        {
            _LuckyFreeGiveTime = value;
            GlobleTime.instance.AddTimeKey("LuckyFreeGiveTime", value);
        }
        get
        {
            _LuckyFreeGiveTime = GlobleTime.instance.GetTimeValue("LuckyFreeGiveTime");
            return _LuckyFreeGiveTime;
        }
    }

    /// <summary>
    /// This is not part of the saved record.
    /// </summary>
    public int loginDayNum { get; set; }

    public float playerDiamonds
    {
        // Floors the value at 0 before the change check, so assigning -3 while at 0 is not a
        // change.
        set
        {
            float old_playerDiamonds = _playerDiamonds;
            _playerDiamonds = value;
            if (_playerDiamonds < 0)
                _playerDiamonds = 0;
            if (_playerDiamonds != old_playerDiamonds)
            {
                isChange = true;
            }
        }
        get { return _playerDiamonds; }
    }

    public float playerGolds
    {
        // SetIsCanLevelUp runs on every assignment, even an unchanged one. readData writes the
        // field directly, so loading does not trigger it.
        set
        {
            float old_playerGolds = _playerGolds;
            _playerGolds = value;
            if (_playerGolds < 0)
                _playerGolds = 0;
            if (_playerGolds != old_playerGolds)
            {
                isChange = true;
            }
            PlayerInfo.instance.characterList.SetIsCanLevelUp();
        }
        get { return _playerGolds; }
    }

    public int playerGerms
    {
        // Floors at 0, marks the data dirty on change and refreshes level-up availability, like
        // golds.
        set
        {
            int old_playerGerms = _playerGerms;
            _playerGerms = value;
            if (_playerGerms < 0)
                _playerGerms = 0;
            if (_playerGerms != old_playerGerms)
            {
                isChange = true;
            }
            PlayerInfo.instance.characterList.SetIsCanLevelUp();
        }
        get { return _playerGerms; }
    }

    public int playerVirus
    {
        // Same pattern as playerGerms.
        set
        {
            int old_playerVirus = _playerVirus;
            _playerVirus = value;
            if (_playerVirus < 0)
                _playerVirus = 0;
            if (_playerVirus != old_playerVirus)
            {
                isChange = true;
            }
            PlayerInfo.instance.characterList.SetIsCanLevelUp();
        }
        get { return _playerVirus; }
    }

    public int playerKeyNum
    {
        // Floors at 0 and marks the data dirty on change.
        set
        {
            int old_playerKeyNum = _playerKeyNum;
            _playerKeyNum = value;
            if (_playerKeyNum < 0)
                _playerKeyNum = 0;
            if (_playerKeyNum != old_playerKeyNum)
            {
                isChange = true;
            }
        }
        get { return _playerKeyNum; }
    }

    public bool playerMusic
    {
        // This is the on/off flag saved in the record. The volume is kept separately in
        // playerMusicValue.
        set
        {
            bool old_playerMusic = _playerMusic;
            _playerMusic = value;
            if (_playerMusic != old_playerMusic)
            {
                isChange = true;
            }
        }
        get { return _playerMusic; }
    }

    public float playerMusicValue
    {
        // The value is stored as text under MUSICVALUE and applied at once to the music
        // AudioSource volume.
        set
        {
            WelrotroSave.SetString(PlayerDataDefine.MUSICVALUE, value.ToString(), true);
            WelrotroAudioSource.GetInstance().musicAudio.volume = value;
        }
        get
        {
            // On first read this saves "1" as the default. float.Parse uses the current culture,
            // which matches the value.ToString used by the setter.
            if (WelrotroSave.GetString(PlayerDataDefine.MUSICVALUE).Equals(string.Empty))
            {
                WelrotroSave.SetString(PlayerDataDefine.MUSICVALUE, "1", true);
            }
            return float.Parse(WelrotroSave.GetString(PlayerDataDefine.MUSICVALUE));
        }
    }

    public bool playerSound
    {
        // Marks the data dirty only when the value flips.
        set
        {
            bool old_playerSound = _playerSound;
            _playerSound = value;
            if (_playerSound != old_playerSound)
            {
                isChange = true;
            }
        }
        get { return _playerSound; }
    }
    public float playerSoundValue
    {
        // This only saves the value. No audio volume is changed here.
        set
        {
            WelrotroSave.SetString(PlayerDataDefine.EFFECTVALUE, value.ToString(), true);

        }
        get
        {
            if (WelrotroSave.GetString(PlayerDataDefine.EFFECTVALUE).Equals(string.Empty))
            {
                WelrotroSave.SetString(PlayerDataDefine.EFFECTVALUE, "1", true);
            }
            return float.Parse(WelrotroSave.GetString(PlayerDataDefine.EFFECTVALUE));
        }
    }

    public int playerNotifiy
    {
        // A value of 1 closes local notifications and any other value opens them. The value is
        // then saved under Notify.
        set
        {
            if (value == 1) NativeManager.Instance.ClolseLocalNotify();
            else
            {
                NativeManager.Instance.OpenLocalNotify();
            }
            WelrotroSave.SetInt(PlayerDataDefine.Notify, value, true);
        }
        get
        {
            // On first read this stores 1 and opens local notifications.
            if (!WelrotroSave.HasKey(PlayerDataDefine.Notify))
            {
                WelrotroSave.SetInt(PlayerDataDefine.Notify, 1, true);
                NativeManager.Instance.OpenLocalNotify();
            }
            return WelrotroSave.GetInt(PlayerDataDefine.Notify);
        }
    }

    public int playerLightProtect
    {
        set
        {
            WelrotroSave.SetInt(PlayerDataDefine.LightProtect, value, true);
        }
        get
        {
            // On first read this stores the default 1.
            if (!WelrotroSave.HasKey(PlayerDataDefine.LightProtect))
            {
                WelrotroSave.SetInt(PlayerDataDefine.LightProtect, 1, true);
            }
            return WelrotroSave.GetInt(PlayerDataDefine.LightProtect);
        }
    }

    public int playerFriendTurn
    {
        // Not saved and not marked dirty.
        set
        {
            _playerFriendTurn = value;
        }
        get { return _playerFriendTurn; }
    }

    public bool notification
    {
        // Marks the data dirty only when the value flips.
        set
        {
            bool old_notification = _notification;
            _notification = value;
            if (_notification != old_notification)
            {
                isChange = true;
            }
        }
        get { return _notification; }
    }

    // The guide's completed step and the level reached, as the guide reads them.
    public int completeGuideStep;

    /// <summary>
    /// This is a read-only alias, so the current level is always the highest level reached.
    /// </summary>
    public int curLevel
    {
        get { return maxLevel; }
    }

    public int maxLevel
    {
        // Marks the data dirty on change. The value is saved under maxLevel.
        set
        {
            int old_maxLevel = _maxLevel;
            _maxLevel = value;
            if (old_maxLevel != _maxLevel)
            {
                isChange = true;
            }
        }
        get { return _maxLevel; }
    }


    public int requestFriendNum
    {
        // Same change check as the other friend counters.
        set
        {
            int old_requestFriendNum = _requestFriendNum;
            _requestFriendNum = value;
            if (old_requestFriendNum != _requestFriendNum)
            {
                isChange = true;
            }
        }
        get { return _requestFriendNum; }
    }

    public int seekHelpFriendNum
    {
        // Marks the data dirty on change.
        set
        {
            int old_seekHelpFriendNum = _seekHelpFriendNum;
            _seekHelpFriendNum = value;
            if (old_seekHelpFriendNum != _seekHelpFriendNum)
            {
                isChange = true;
            }
        }
        get { return _seekHelpFriendNum; }
    }

    public int helpFriendNum
    {
        // Marks the data dirty on change.
        set
        {
            int old_helpFriendNum = _helpFriendNum;
            _helpFriendNum = value;
            if (old_helpFriendNum != _helpFriendNum)
            {
                isChange = true;
            }
        }
        get { return _helpFriendNum; }
    }


 

    public int allLevelNum
    {
        // addAllLevelNum changes this through the setter.
        set
        {
            int old_allLevelNum = _allLevelNum;
            _allLevelNum = value;
            if (old_allLevelNum != _allLevelNum)
            {
                isChange = true;
            }
        }
        get { return _allLevelNum; }
    }

    public int sign
    {
        // addSign changes this through the setter.
        set
        {
            int old_sign = _sign;
            _sign = value;
            if (old_sign != _sign)
            {
                isChange = true;
            }
        }
        get { return _sign; }
    }

    public int signDay
    {
        // Marks the data dirty on change.
        set
        {
            int old_signDay = _signDay;
            _signDay = value;
            if (old_signDay != _signDay)
            {
                isChange = true;
            }
        }
        get { return _signDay; }
    }

    public int FirstTime
    {
        // Marks the data dirty on change. readData resets the field to 0 on every load.
        set
        {
            int old_FirstTime = _firstTime;
            _firstTime = value;
            if (old_FirstTime != _firstTime)
            {
                isChange = true;
            }
        }
        get { return _firstTime; }
    }

    /// <summary>
    /// These two auto-properties are not saved.
    /// </summary>
    public int ShakeTreeFreeCoolingTime { get; set; }
    public int ShakeTreeNeedDimond { get; set; }
    public int ShakeTreeNumber
    {
        // Backed by _sweepstake. Marks the data dirty on change.
        set
        {
            int old_sweepstake = _sweepstake;
            _sweepstake = value;
            if (old_sweepstake != _sweepstake)
            {
                isChange = true;
            }
        }
        get { return _sweepstake; }
    }

    public int ShakeTreeFreeNumber
    {
        // Backed by _sweepstakeGive. Marks the data dirty on change.
        set
        {
            int old_sweepstakeGive = _sweepstakeGive;
            _sweepstakeGive = value;
            if (old_sweepstakeGive != _sweepstakeGive)
            {
                isChange = true;
            }
        }
        get { return _sweepstakeGive; }
    }
    public int ShakeTreeFreeNumberMax
    {
        // Backed by _sweepstakeGiveMax. Marks the data dirty on change.
        set
        {
            int old_sweepstakeGiveMax = _sweepstakeGiveMax;
            _sweepstakeGiveMax = value;
            if (old_sweepstakeGiveMax != _sweepstakeGiveMax)
            {
                isChange = true;
            }
        }
        get { return _sweepstakeGiveMax; }
    }

    public int fiveStepNum
    {
        // Starts at 1 and is loaded from the fiveStepNum key.
        set
        {
            int old_fiveStepNum = _fiveStepNum;
            _fiveStepNum = value;
            if (old_fiveStepNum != _fiveStepNum)
            {
                isChange = true;
            }
        }
        get { return _fiveStepNum; }
    }

    //五星奖励状态
    public int fiveStarRewardStatus
    {
        // Marks the data dirty on change.
        set
        {
            int old_fiveStarReward = _fiveStarReward;
            _fiveStarReward = value;
            if (old_fiveStarReward != _fiveStarReward)
            {
                isChange = true;
            }
        }
        get { return _fiveStarReward; }
    }

    //记录我的排名数据
    public JSONObject myLevelRankeObject
    {
        // The reference is kept as given. Rank data lives only for the session.
        set
        {
            _myLevelRankeObject = value;
        }
        get
        {
            return _myLevelRankeObject;
        }
    }
    //记录更多玩家排名信息列表
    public List<JSONObject> levelRankList
    {
        // The list is held by reference, so a caller that changes it changes what other readers
        // see.
        set
        {
            _levelRankList = value;
        }
        get
        {
            return _levelRankList;
        }

    }

    //记录玩家注册时间
    public DateTime registerTime
    {
        // Not saved. Default(DateTime) until assigned.
        set
        {
            registerTime_ = value;
        }
        get
        {
            return registerTime_;
        }
    }
}



    /// <summary>
    /// Holds the WelrotroSave key names shared across the game, plus server constants.
    /// </summary>
    public class PlayerDataDefine
    {
        /// <summary>
        /// Null until some caller assigns it at run time.
        /// </summary>
        public static string ServerAddress = null;             // 第一服务器地址

        /// <summary>
        /// The key under which init reads, and saveData writes, the whole PlayerData record.
        /// </summary>
        public const string PLAYER_DATA_SAVED = "PLAYER_DATA_SAVED";

        public const string PLAYER_CHARATER_DATA_SAVED = "PLAYER_CHARATER_DATA_SAVED";
        public const string PLAYER_LUCK_DATA_SAVED = "PLAYER_LUCK_DATA_SAVED";
        public const string SETING_LANGUGE = "SETING_LANGUGE";
        public const string LOGIN_LAST_SIGN_TYPE = "LOGIN_LAST_SIGN_TYPE";
        public const string PLAYER_LAST_SIGN_TIME = "PLAYER_LAST_SIGN_TIME";


        public const string PLAYER_SETTTING = "PLAYER_SETTTING";
        public const string PLAYER_CLICK_FIVESTAR = "PLAYER_CLICK_FIVESTAR";
        public const string PLAYER_CLICK_SHARE = "PLAYER_CLICK_SHARE";
        public const string PLAYER_CLICK_PREFERENTIAL = "PLAYER_CLICK_PREFERENTIAL";

        public const string NOW_DAY = "NOW_DAY";
        public const string NOW_YEAR = "NOW_YEAR";

        public const string SIGNIN_DAY = "SIGNIN_DAY";

        //道具栏数据保存Define
        public const string PROPS_SECOND = "PROPS_SECOND";
        public const string PROPS_THIRD = "PROPS_THIRD";

        //买道具数据保存Define
        public const string PROPS_DATA_SAVED = "PROPS_DATA_SAVED";

        public const string LEVELBASTRECORD_DATA_SAVED = "LEVELBASTRECORD_DATA_SAVED";
        public const string LEVELRECORD_DATA_SAVED = "LEVELRECORD_DATA_SAVED";
        public const string COPY_LEVELRECORD_DATA_SAVED = "COPY_LEVELRECORD_DATA_SAVED";
        public const string TIME_LEVELRECORD_DATA_SAVED = "TIME_LEVELRECORD_DATA_SAVED";

        //道具底层保存Define
        public const string PROPS_DATA_BACK = "PROPS_DATA_BACK";
        public const string PROPS_ONCLICK = "PROPS_ONCLICK";
        public const string PROPS_DATA = "PROPS_DATA";
        public const string PROPS_ONE = "PROPS_ONE";
        public const string PROPS_TWO = "PROPS_TWO";
        public const string PROPS_THREE = "PROPS_THREE";
        public const string PROPS_CHANGE = "PROPS_CHANGE";

        public const string GUIDE_DATA_SAVED = "GUIDE_DATA_SAVED";


        public const string PLAYER_ACTION_INFO = "PLAYER_ACTION_INFO";
        public const string PLAYER_PLANT_INFO = "PLAYER_PLANT_INFO";

        public const string CHANNEL = "CHANNEL";
        public const string SOCIAL_HEAD_SAVE = "SOCIAL_HEAD_SAVE";

       
        public const string ADDRESS_SERVER = "ADDRESS_SERVER";

        /// <summary>
        /// This and EFFECTVALUE hold music and effect volume as text, outside the main record.
        /// </summary>
        public const string MUSICVALUE = "MUSICVALUE";
        public const string EFFECTVALUE = "EFFECTVALUE";

        /// <summary>
        /// The keys behind playerNotifiy and playerLightProtect, each seeded with 1 on first read.
        /// </summary>
        public const string Notify = "Notify";
        public const string LightProtect = "LightProtect";


        public const string FIRST_MOVIE_SAVED = "FIRST_MOVIE_SAVED";

        public const string SYNCHRONOUS_DATA_SAVED = "SYNCHRONOUS_DATA_SAVED";

        public const string SMSPAY_DATA_SAVED = "SMSPAY_DATA_SAVED";

        public const string LoginAddress =
        "http://game.example/api/server_ios/index.php/LoginGame/getRequestAdress/";

        // 动态客户端地址
        public const string server_address =
        "http://203.0.113.10:10101/";

        public const string LIMEDTIMEREWARD = "LIMEDTIMEREWARD";

        //AssetBundle版本记录
        public const string WELROTRO_ASSETBOUNDLE_VERSION = "WELROTRO_ASSETBOUNDLE_VERSION";
     
    }
}
