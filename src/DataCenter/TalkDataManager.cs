/*
 * Reports gameplay and UI events to TalkingDataGA through one shared, lazily created instance.
 * Each reporting method builds a fresh Dictionary<string, object> of parameters and passes it with
 * an event name to TalkingDataGA.OnEvent. Where needed, it first adds values read at call time
 * from LevelRecordDataList and PlayerInfo. The public static strings are event and parameter names
 * meant for these methods; no method in this class reads them itself. Nothing is cached between
 * calls, so each report reflects the player's state at the moment it is sent.
 */
using UnityEngine;
using System.Collections.Generic;
using WelroTro.Data.PlayerData;

public class TalkDataManager
{
    /// <summary>
    /// Public and writable, so any code can replace or clear the shared instance; getInstance only
    /// creates a new one when this is null.
    /// </summary>
    public static TalkDataManager _instance;

    /// <summary>
    /// These names are public static but not readonly, so their values can be changed at run time.
    /// Each value equals its field name except ClickExchange, whose value is "ClickExchanges", and
    /// that text is what would be reported.
    /// </summary>
    public static string ShowOffShare = "ShowOffShare";
    public static string ShowOffShareEvent = "ShowOffShareEvent";

    public static string colorEggShare = "colorEggShare";
    public static string colorEggShareEvent = "colorEggShareEvent";

    public static string ShowOff = "ShowOff";
    public static string ShowOffEvent = "ShowOffEvent";
    public static string colorEgg = "colorEgg";
    public static string colorEggEvent = "colorEggEvent";

    public static string ShowOffFirst = "ShowOffFirst";
    public static string ShowOffFirstEvent = "ShowOffFirstEvent";
    public static string ShowTranscend = "ShowTranscend";
    public static string ShowTranscendEvent = "ShowTranscendEvent";
    public static string ShowOffFirstShare = "ShowOffFirstShare";
    public static string ShowOffFirstShareEvent = "ShowOffFirstShareEvent";
    public static string ShowTranscendShare = "ShowTranscendShare";
    public static string ShowTranscendShareEvent = "ShowTranscendShareEvent";

    //按钮点击***********
    //主界面就不做特殊的点击了，通过showui的形式
    public static string ClickEnergy = "ClickEnergy";  //体力购买提示
    public static string ClickDiamonds = "ClickDiamonds";  //钻石购买提示
    public static string ClickGold = "ClickGold";    //金币购买提示
    public static string ClickShop = "ClickShop";    //商城点击
    public static string ClickRole = "ClickRole";    //主角系统点击
    public static string ClickCat = "ClickCat";    //招财猫系统点击
    public static string ClickVip = "ClickVip";    //VIP特权点击
    public static string ClickMonth = "ClickMonth";    //月卡点击
    public static string ClickActivity = "ClickActivity";  //活动点击
    public static string ClickFriend = "ClickFriend";    //好友点击
    public static string ClickMail = "ClickMail";    //邮箱点击
    public static string ClickMainMapShareAward = "ClickMainMapShareAward"; // 主界面右侧分享
    public static string ClickShopGold = "ClickShopGold";    //商城金币点击
    public static string ClickShopDiamonds = "ClickShopDiamonds";  //商城钻石点击
    public static string ClickShopProp = "ClickShopProp";    //商城道具点击
    public static string ClickShopMonth = "ClickShopMonth";    //商城月卡
    public static string ShowShopGold = "ShowShopGold";  //钻石换金币显示
    public static string ShowShopDiamonds = "ShowShopDiamonds";  //购买钻石显示
    public static string ShowMail = "ShowMail";      //邮件显示
    public static string ShowSign = "ShowSign";      //签到显示
    public static string ShowActivity = "ShowActivity";    //今日活动显示
    public static string ShowGift = "ShowGift";      //礼品显示
    public static string ShowSetting = "ShowSetting";    //系统设置显示
    public static string ClickForum = "ClickForum";    //论坛点击
    public static string ClickWeibo = "ClickWeibo";    //微博点击
    public static string ClickExchange = "ClickExchanges";  //礼包兑换码
    public static string ClickExit = "ClickExit";    //注销
    public static string ClickCustomer = "ClickCustomer";  //联系客服
    public static string ShowFriend = "ShowFriend";    //好友显示
    public static string AskEnergy = "AskEnergy";    //到关卡地图点击赠送 AskEnergy_序号
    public static string SendEnergy = "SendEnergy";    //好友界面点击赠送 SendEnergy_好友序号
    public static string AddFriend = "AddFriend";    //添加好友
    public static string CharactarDetail = "CharactarDetail";  //点击查看角色刷新
    public static string CharactarColorPage = "CharactarColorPage"; //角色与图鉴选择刷新
    public static string ShowActivityPage = "ShowActivityPage"; //活动页面显示

    //副本分享
    public static string ShowCopyBattle = "ShowCopyBattle";  //副本结算按钮
    public static string ShowCopyBattleUI = "ShowCopyBattleUI";  //副本结算显示

    //每日签到分享
    public static string ShowSignOpen = "ShowSignOpen";     //开启签到
    public static string ShowSignClose = "ShowSignClose";    //不再开启签到
    public static string ShowSignOK = "ShowSignOK";      //签到确定按钮

    public static string ShowTurntableFree = "ShowTurntableFree";    //免费活动
    public static string ShowTurntable = "ShowTurntable";    //活动显示

    public static string ShowTurntableClose = "ShowTurntableClose";  //离开活动

    public static string ShowFortuneCatFree = "ShowFortuneCatFree";    //免费活动
    public static string ShowortuneCat = "ShowortuneCat";    //活动显示

    public static string ShowortuneCatClose = "ShowortuneCatClose";  //离开活动

    //地图新手引导
    public static string CloseMapButtonTable = "CloseMapButtonTable";  //关闭按钮表

    //单例模式
    public static TalkDataManager getInstance()
    {
        // Created on the first call; every later call returns that same object until _instance is
        // reassigned.
        if (_instance == null)
            _instance = new TalkDataManager();
        return _instance;
    }

    /// <summary>
    /// 统计事件
    /// </summary>
    /// <param name="_key1">参数键.</param>
    /// <param name="_key2">事件名.</param>
    /// <param name="value">参数值.</param>
    public void TalkData(string _key1, string _key2, int value)
    {

        // Builds a one-entry parameter map: the first argument is the parameter key and the second
        // is the event name. So TalkData("count", "ClickShop", 1) reports event ClickShop with
        // {count: 1}. A null _key1 makes Dictionary.Add throw before anything is sent.
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add(_key1, value);
        TalkingDataGA.OnEvent(_key2, dic);
    }


    /// <summary>
    /// 记录包含自身等级信息的普通事件
    /// </summary>
    /// <param name="eventKey">Event key.</param>
    public void EventWithLevel(string eventKey)
    {
        Dictionary<string, object> dic = new Dictionary<string, object>();
        // Reads the highest open level at call time and stores it as a string, while num stays the
        // integer 1, so the two parameters reach the analytics call with different types.
        int temp = LevelRecordDataList.GetInstance().GetMaxOpenLevel();
        dic.Add("num", 1);
        dic.Add("level", temp.ToString());
        TalkingDataGA.OnEvent(eventKey, dic);
    }


    /// <summary>
    /// 记录包含自身等级信息的普通事件
    /// </summary>
    /// <param name="eventKey">Event key.</param>
    public void EventWithLevelAndRole(string eventKey, int level = 0)
    {
        Dictionary<string, object> dic = new Dictionary<string, object>();
        int temp = LevelRecordDataList.GetInstance().GetMaxOpenLevel();
        // Character ID 0 is looked up on each call and may come back null; it is only dereferenced
        // below after a null check.
        PlayerCharacterData role_temp = PlayerInfo.instance.characterList.getOneByID(0);
        dic.Add("num", 1);
        dic.Add("level", temp.ToString());
        // A positive level argument overrides the character's own level, so level 5 reports role
        // "5". Level 0 (the default) or a negative value falls back to the character with ID 0,
        // and if that is null no role key is added at all.
        if (level > 0)
        {
            dic.Add("role", level.ToString());
        }
        else
        {
            if (role_temp != null)
                dic.Add("role", role_temp.level.ToString());
        }
        TalkingDataGA.OnEvent(eventKey, dic);
    }

    /// <summary>
    /// 记录玩家购买道具的信息
    /// </summary>
    /// <param name="id">标识.</param>
    /// <param name="num">数量.</param>
    /// <param name="source">花费途径.</param>
    /// <param name="time">花费所需时间.</param>
    public void BuyItem(int id, int num, string source, string time)
    {
        Dictionary<string, object> dic = new Dictionary<string, object>();
        int temp = LevelRecordDataList.GetInstance().GetMaxOpenLevel();
        PlayerCharacterData role_temp = PlayerInfo.instance.characterList.getOneByID(0);
        dic.Add("num", num);
        dic.Add("source", source);
        dic.Add("time", time);
        dic.Add("level", temp.ToString());
        if (role_temp != null)
            dic.Add("role", role_temp.level.ToString());
        // The item ID is concatenated into the event name, so id 3 reports event "BuyItem3"; each
        // item becomes its own event rather than a parameter.
        TalkingDataGA.OnEvent("BuyItem" + id, dic);
    }
    /// <summary>
    /// 记玩家使用道具信息
    /// </summary>
    /// <param name="id">标识.</param>
    /// <param name="num">数量.</param>
    /// <param name="source">花费途径.</param>
    /// <param name="time">花费所需时间.</param>
    public void UseItem(int id, int num, string source, string time)
    {
        Dictionary<string, object> dic = new Dictionary<string, object>();
        int temp = LevelRecordDataList.GetInstance().GetMaxOpenLevel();
        PlayerCharacterData role_temp = PlayerInfo.instance.characterList.getOneByID(0);
        dic.Add("num", num);
        dic.Add("source", source);
        dic.Add("time", time);
        dic.Add("level", temp.ToString());
        if (role_temp != null)
            dic.Add("role", role_temp.level.ToString());
        // As with BuyItem, id 7 reports event "UseItem7". Source and time are passed through
        // unchanged, so null values go into the map as null.
        TalkingDataGA.OnEvent("UseItem" + id, dic);
    }


    /// <summary>
    /// 记录玩家完成一次副本所花费的时间
    /// </summary>
    /// <param name="time"></param>
    public void PassCopyLevel(string time, string levelID)
    {
        Dictionary<string, object> dic = new Dictionary<string, object>();
        // The parameter key is the player ID turned into text by concatenation with an empty
        // string, and the value is the elapsed time. Each player therefore appears as a separate
        // key, and levelID 4 gives event "PassCopyBattle4".
        dic.Add("" + PlayerInfo.instance.playerData.playerID, time);
        TalkingDataGA.OnEvent("PassCopyBattle" + levelID, dic);
    }
}
