// Daily sign-in, mail, daily tasks and online rewards, achievements and activeness, through the
// player's commands only.
using System.Linq;
using UnityEngine;
using WelroTro.Data.PlayerData;
using Xunit;

public class SignMailTaskTests : IClassFixture<GameFixture>
{
    readonly GameFixture game;

    public SignMailTaskTests(GameFixture game)
    {
        this.game = game;
    }

    PlayerData Player
    {
        get { return PlayerInfo.instance.playerData; }
    }

    // The openings of the screens by the map's own buttons, one each; each gives the path of the opened screen.
    string OpenCalendar()
    {
        game.Player.Do("click Canvas/MainMap/GoToSign");
        return "Canvas/MainMap/BagParent/SignInPrefab(Clone)";
    }

    // no game code opens the seven-day board
    string OpenSevenDays()
    {
        game.Player.Do("open Sign");
        return "Canvas/Sign";
    }

    // the bar's mail button: the panel opens on the system mail, which it asks for
    string OpenMail()
    {
        int asked = game.Sent("PlayerMailAction/getSystemMailList").Count;
        game.Player.Do("click Canvas/MainMap/Activity/MailPanelPrefabButtonOnClickCoroutine");
        Assert.True(game.RunUntil(() => game.Sent("PlayerMailAction/getSystemMailList").Count > asked && Shows("维护公告")));
        return "Canvas/MainMap/Activity/Parent/MailPanel(Clone)";
    }

    string OpenTasks()
    {
        game.Player.Do("click Canvas/MainMap/GotoTask");
        return "Canvas/MainMap/TaskRectTransParent/taskUIListPrefab(Clone)";
    }

    string OpenAchievements()
    {
        game.Player.Do("click Canvas/MainMap/GoToArray");
        return "Canvas/MainMap/BagParent/achment(Clone)";
    }

    string OpenActiveness()
    {
        game.Player.Do("click Canvas/MainMap/GoToActive");
        return "Canvas/MainMap/BagParent/activeObj(Clone)";
    }

    // the map's online reward icon
    string OpenOnlineRewards()
    {
        game.Player.Do("click PlayerInfoUI/PlayerInfoUICanvas/OnlineIcon");
        return "Canvas/MainMap/Activity/Parent/OnlinePanel(Clone)";
    }

    // Clicks, then frames until the request has come back (and what it shows is shown).
    void Click(string path, string action, System.Func<bool> shown = null)
    {
        int before = game.Sent(action).Count;
        game.Player.Do("click " + path);
        Assert.True(game.RunUntil(() => game.Sent(action).Count > before), action + " was not sent");
        game.RunUntil(shown ?? (() => false), shown == null ? 30 : 200);
    }

    bool Shows(string text)
    {
        return game.Screen().Contains(text);
    }

    SignPlayerDataCell Day(int day)
    {
        return SignDataManager.GetInstance().playerData.GetData(day);
    }

    // The calendar marks the signed days without paying them again; today is signed, a missed day repaired, the
    // cumulative reward taken; the seven-day board signs once a day.
    [Fact]
    public void TheCalendarSignsTodayRepairsADayAndGivesTheCumulativeReward()
    {
        float golds = Player.playerGolds, diamonds = Player.playerDiamonds;
        int asked = game.Sent("playerMarkAction/getInitParam").Count;
        string board = OpenCalendar();
        Assert.True(game.RunUntil(() => game.Sent("playerMarkAction/getInitParam").Count > asked && Day(9).state == SignPlayerDataCell.SignState.SignStateComplete));
        game.Player.Do("frames 5");
        Assert.Equal(SignPlayerDataCell.SignState.SignStateComplete, Day(8).state);
        Assert.Equal(golds, Player.playerGolds);
        Assert.Equal(diamonds, Player.playerDiamonds);
        Assert.Contains("cumulativeLabel \"累计签到2/3天\"", game.Screen());
        Assert.Contains("cardRepairTimesLabel \"0/2\"", game.Screen());

        string cells = board + "/cellParent/signCellPrefab(Clone)#";
        Click(cells + "10", "playerMarkAction/mark", () => Player.playerDiamonds != diamonds);
        Assert.Equal("10", game.Sent("playerMarkAction/mark").Last()["day"]);
        Assert.Equal(diamonds + 5, Player.playerDiamonds);
        Assert.Equal(SignPlayerDataCell.SignState.SignStateComplete, Day(10).state);

        // three days signed: the cumulative reward is taken
        Click(board + "/cumulativeButton", "playerMarkAction/getTotalReward", () => Player.playerDiamonds != diamonds + 5);
        Assert.Equal("3", game.Sent("playerMarkAction/getTotalReward").Last()["totalDay"]);
        Assert.Equal(diamonds + 25, Player.playerDiamonds);

        // a missed day opens the repair board, which closes, and whose confirm repairs it
        game.Player.Do("click " + cells + "1");
        game.Player.Do("click " + board + "/repairBoard/ClickClose");
        Assert.False(GamePlayer.Find(board + "/repairBoard").activeSelf);
        game.Player.Do("click " + cells + "1");
        Assert.True(GamePlayer.Find(board + "/repairBoard").activeSelf);
        // its times and cost show before it is paid
        Assert.Contains("repairTimesLabel \"本月已补签0/2次\"", game.Screen());
        Assert.Contains("repairDiamondsLabel \"补签需要10钻石\"", game.Screen());
        diamonds = Player.playerDiamonds;
        Click(board + "/repairBoard/CheckRepair", "playerMarkAction/repair", () => Day(1).state == SignPlayerDataCell.SignState.SignStateComplete);
        Assert.Equal("1", game.Sent("playerMarkAction/repair").Last()["day"]);
        Assert.Equal(SignPlayerDataCell.SignState.SignStateComplete, Day(1).state);
        // the repair costs its diamonds
        Assert.Equal(diamonds - SignDataManager.GetInstance().configData.GetCardRepairDiamond(0, 1), Player.playerDiamonds);
        game.Player.Do("click " + board + "/Over");

        // the seven-day board: signed today, a second press gives the game's tip and sends nothing
        string days = OpenSevenDays();
        Assert.True(game.RunUntil(() => game.Sent("PlayerSignAction/getPlayerSignNum").Count > 0 && Shows("sum \"5\"")));
        int signed = Player.sign;
        Click(days + "/SignButton", "PlayerSignAction/playerSign", () => Player.sign != signed);
        Assert.Equal(signed + 1, Player.sign);
        int sent = game.Sent("PlayerSignAction/playerSign").Count;
        game.Player.Do("click " + days + "/SignButton");
        Assert.Contains("今天已签到，请明天再来!", game.Screen());
        game.Player.Do("click " + days + "/Over");
        Assert.Equal(sent, game.Sent("PlayerSignAction/playerSign").Count);
    }

    [Fact]
    public void ARefusedSignShowsTheServersMessageAndGivesNothing()
    {
        // a calendar with no day signed yet (so that today can be pressed), and the server refusing the sign
        string init = System.IO.File.ReadAllText(System.IO.Path.Combine(Resources.SourceRoot, "stubs/GameServer/data/playerMarkAction/getInitParam.json"));
        game.Answer("playerMarkAction/getInitParam", System.Text.RegularExpressions.Regex.Replace(init, "\"dailyRecord\":\\[.*?\\]", "\"dailyRecord\":[]"));
        game.Answer("playerMarkAction/mark", "{\"status\":0,\"info\":{\"message\":\"今天已经签到过了\"},\"data\":{}}");
        int asked = game.Sent("playerMarkAction/getInitParam").Count;
        string board = OpenCalendar();
        Assert.True(game.RunUntil(() => game.Sent("playerMarkAction/getInitParam").Count > asked && Day(10).state == SignPlayerDataCell.SignState.SignStateEnable));
        float diamonds = Player.playerDiamonds;
        Click(board + "/cellParent/signCellPrefab(Clone)#10", "playerMarkAction/mark", () => Shows("今天已经签到过了"));
        game.Restore("playerMarkAction/mark");
        game.Restore("playerMarkAction/getInitParam");
        Assert.Contains("今天已经签到过了", game.Screen());
        Assert.Equal(diamonds, Player.playerDiamonds);
        Assert.Equal(SignPlayerDataCell.SignState.SignStateEnable, Day(10).state);
        game.Player.Do("click " + board + "/Over");
    }

    // A plain mail is read and closed; a mail's attachment is taken; take all and delete all of the system mail;
    // take all and ignore all of the friend mail.
    [Fact]
    public void MailAttachmentsAreTakenAndTheMailsDeletedOrIgnored()
    {
        string panel = OpenMail();
        Assert.Contains("新年礼包", game.Screen());
        game.Answer("PlayerMailAction/getMailDetail", "{\"status\":1,\"info\":{\"message\":\"\"},\"data\":{\"id\":\"502\",\"mailContent\":\"今晚维护两小时\"}}");
        Click(panel + "/SystemGridPanel/Grid/MailRow(Clone)#2/btn", "PlayerMailAction/getMailDetail", () => Shows("今晚维护两小时"));
        game.Restore("PlayerMailAction/getMailDetail");
        game.Player.Do("click PlayerInfoUI/PlayerInfoUICanvas/MailNormalOpenPanel(Clone)/Close");
        game.Player.Do("frames 1");
        Assert.DoesNotContain("今晚维护两小时", game.Screen());
        float diamonds = Player.playerDiamonds;
        Click(panel + "/SystemGridPanel/Grid/MailRow(Clone)/btn", "PlayerMailAction/getMailDetail", () => Shows("感谢您的支持，请收下礼包。"));
        Click("PlayerInfoUI/PlayerInfoUICanvas/MailAttachmentOpenPanel(Clone)/GetAttachBtn", "PlayerMailAction/receiveMailAttachment", () => Player.playerDiamonds != diamonds);
        Assert.Equal("501", game.Sent("PlayerMailAction/receiveMailAttachment").Last()["id"]);
        Assert.Equal(diamonds + 30, Player.playerDiamonds);

        int taken = game.Sent("PlayerMailAction/receiveMailAttachment").Count;
        Click(panel + "/SystemGridPanel/OnyKeyAllMail", "PlayerMailAction/receiveMailAttachment", () => Shows("领取成功"));
        Assert.Equal(taken + 1, game.Sent("PlayerMailAction/receiveMailAttachment").Count);
        Click(panel + "/SystemGridPanel/OnyKeyDeleteAllMail", "PlayerMailAction/deleteSystemMail", () => Shows("清理成功"));
        Assert.Contains("清理成功", game.Screen());

        Click(panel + "/TopButtons/FriendBtn", "PlayerFriendAction/getFriendMailList", () => Shows("送你1点体力"));
        Click(panel + "/FriderGridPanel/AllIgnoreCallBack", "PlayerFriendAction/deleteFriendMail", () => Shows("全部忽略成功"));
        Assert.False(game.Sent("PlayerFriendAction/deleteFriendMail").Last().ContainsKey("MailID"));
        Click(panel + "/TopButtons/FriendBtn", "PlayerFriendAction/getFriendMailList", () => MailDataList.GetInstance().FriendMaillist.Count > 0);
        Click(panel + "/FriderGridPanel/AllGetCallBack", "PlayerFriendAction/receiveAndReturn", () => Shows("全部接受成功"));
        game.Player.Do("click " + panel + "/BackMapsences");
    }

    [Fact]
    public void ARefusedAttachmentShowsTheServersMessageAndGivesNothing()
    {
        game.Answer("PlayerMailAction/receiveMailAttachment", "{\"status\":0,\"info\":{\"message\":\"附件已领取\"},\"data\":{}}");
        string panel = OpenMail();
        Click(panel + "/SystemGridPanel/Grid/MailRow(Clone)/btn", "PlayerMailAction/getMailDetail", () => Shows("感谢您的支持，请收下礼包。"));
        float diamonds = Player.playerDiamonds;
        Click("PlayerInfoUI/PlayerInfoUICanvas/MailAttachmentOpenPanel(Clone)/GetAttachBtn", "PlayerMailAction/receiveMailAttachment", () => Shows("附件已领取"));
        Assert.Contains("附件已领取", game.Screen());
        Assert.Equal(diamonds, Player.playerDiamonds);
        game.Player.Do("click PlayerInfoUI/PlayerInfoUICanvas/MailAttachmentOpenPanel(Clone)/Close");
        // the take-all refused too: its message, not a success, and the mails stay
        game.Answer("PlayerMailAction/receiveMailAttachment", "{\"status\":0,\"info\":{\"message\":\"没有可领取的附件\"},\"data\":{}}");
        int taken = System.Text.RegularExpressions.Regex.Matches(game.Screen(), "领取成功").Count;
        Click(panel + "/SystemGridPanel/OnyKeyAllMail", "PlayerMailAction/receiveMailAttachment", () => Shows("没有可领取的附件"));
        game.Restore("PlayerMailAction/receiveMailAttachment");
        Assert.Contains("没有可领取的附件", game.Screen());
        Assert.Equal(taken, System.Text.RegularExpressions.Regex.Matches(game.Screen(), "领取成功").Count);
        Assert.Equal(diamonds, Player.playerDiamonds);
        Assert.Equal(2, MailDataList.GetInstance().Maillist.Count);
        game.Player.Do("click " + panel + "/BackMapsences");
    }

    // A finished daily task gives its reward (an unfinished one takes no press); the map's online icon counts down
    // and opens the online rewards, whose reached one is taken.
    [Fact]
    public void TasksAndOnlineRewardsAreTakenAndTheOnlineTimeCountsDown()
    {
        string list = OpenTasks();
        Assert.True(game.RunUntil(() => Shows("120/200")));
        int sent = game.Sent("PlayerAction/getDailyTaskReward").Count;
        game.Player.Do("click " + list + "/Grid/TaskRow(Clone)#2/btn");
        game.Player.Do("frames 5");
        Assert.Equal(sent, game.Sent("PlayerAction/getDailyTaskReward").Count);
        float golds = Player.playerGolds;
        Click(list + "/Grid/TaskRow(Clone)/btn", "PlayerAction/getDailyTaskReward", () => Player.playerGolds != golds);
        Assert.Equal("1", game.Sent("PlayerAction/getDailyTaskReward").Last()["taskID"]);
        Assert.Equal(golds + 200, Player.playerGolds);
        Assert.Contains("btnText \"已领取\"", game.Screen());
        game.Player.Do("click " + list + "/Close");

        string clock = GamePlayer.Find("PlayerInfoUI/PlayerInfoUICanvas/OnlineIcon/TimeDown/CountdownNumTxt").GetComponent<UnityEngine.UI.Text>().text;
        Assert.Matches(@"^00:\d\d:\d\d$", clock);
        Assert.True(game.RunUntil(() => string.CompareOrdinal(GamePlayer.Find("PlayerInfoUI/PlayerInfoUICanvas/OnlineIcon/TimeDown/CountdownNumTxt").GetComponent<UnityEngine.UI.Text>().text, clock) < 0, 400));

        float diamonds = Player.playerDiamonds;
        int asked = game.Sent("PlayerOnLineActivityAction/getOnLineReward").Count;
        string panel = OpenOnlineRewards();
        Assert.True(game.RunUntil(() => game.Sent("PlayerOnLineActivityAction/getOnLineReward").Count > asked && Shows("在线10分钟")));
        Click(panel + "/OnlineGridPanel/Grid/OnlineRow(Clone)#2/btn", "PlayerOnLineActivityAction/receiveOnLineReward", () => Player.playerDiamonds != diamonds);
        Assert.Equal("10", game.Sent("PlayerOnLineActivityAction/receiveOnLineReward").Last()["onlinetime"]);
        Assert.Equal(diamonds + 5, Player.playerDiamonds);
        Assert.Contains("领取成功", game.Screen());
        // the reward board shows the two rewards and closes
        string tip = "CanvasChoose/AwardTip2(Clone)";
        Assert.Equal(new[] { "5", "1" }, GamePlayer.Find(tip).GetComponentsInChildren<AwardItem>().Select(i => i.num.text));
        game.Player.Do("click " + tip + "/OnClickAward");
        game.Player.Do("frames 1");
        Assert.DoesNotContain("AwardTip2(Clone)", game.Screen());
        game.Player.Do("click " + panel + "/BackMapsences");
    }

    [Fact]
    public void ARefusedOnlineRewardShowsTheServersMessageAndGivesNothing()
    {
        game.Answer("PlayerOnLineActivityAction/receiveOnLineReward", "{\"status\":0,\"info\":{\"message\":\"在线时间不足\"},\"data\":{}}");
        int asked = game.Sent("PlayerOnLineActivityAction/getOnLineReward").Count;
        string panel = OpenOnlineRewards();
        Assert.True(game.RunUntil(() => game.Sent("PlayerOnLineActivityAction/getOnLineReward").Count > asked && Shows("在线10分钟")));
        float diamonds = Player.playerDiamonds;
        string reward = panel + "/OnlineGridPanel/Grid/OnlineRow(Clone)#2";
        Click(reward + "/btn", "PlayerOnLineActivityAction/receiveOnLineReward", () => Shows("在线时间不足"));
        game.Restore("PlayerOnLineActivityAction/receiveOnLineReward");
        Assert.Contains("在线时间不足", game.Screen());
        Assert.Equal(diamonds, Player.playerDiamonds);
        Assert.True(GamePlayer.Find(reward + "/btn").activeSelf);
        Assert.False(GamePlayer.Find(reward + "/FinishIcon").activeSelf);
        game.Player.Do("click " + panel + "/BackMapsences");
    }

    // The achievement board shows each one's progress; the reached one's take button gives its reward tip and
    // moves it among the taken ones.
    [Fact]
    public void AchievementsShowTheirProgressAndTheReachedOneIsTaken()
    {
        string board = OpenAchievements();
        game.Player.Do("frames 2");
        Transform rows = GamePlayer.Find(board + "/achievementBg").transform;
        Assert.Contains("0 /30", rows.GetComponentsInChildren<UnityEngine.UI.Text>().Select(t => t.text));
        Assert.Equal("收集 ：2/5", GamePlayer.Find(board + "/trophynumbertext").GetComponent<UnityEngine.UI.Text>().text);
        game.Player.Do("click " + board + "/achievementBg/Prefabstwo(Clone)/AchievementLingqu");
        game.Player.Do("frames 2");
        Assert.Contains("Shumu1 \"x20\"", game.Screen());
        Assert.DoesNotContain("Prefabstwo(Clone)", rows.Cast<Transform>().Select(t => t.name));
        Assert.True(AxhievementBiaoDan.GetInstance().GetSilpDay(5).lingqu);
        // its reward tip closes
        int tips = Object.FindObjectsOfType<Settingtips>().Length;
        game.Player.Do("click Canvas/兑换码奖励弹出框(Clone)#" + tips + "/anniu");
        game.Player.Do("frames 1");
        Assert.Equal(tips - 1, Object.FindObjectsOfType<Settingtips>().Length);
        game.Player.Do("click " + board + "/Over");
    }

    // The activeness board gives the rewards reached (20 and 40 of 40), one a press; then its button goes off; it closes.
    [Fact]
    public void ActivenessGivesTheReachedRewardsThenItsButtonGoesOff()
    {
        string board = OpenActiveness();
        game.Player.Do("frames 2");
        Assert.Contains("活跃 100", GamePlayer.Find(board + "/rewardposition").GetComponentsInChildren<UnityEngine.UI.Text>().Select(t => t.text));
        game.Player.Do("click " + board + "/ActiveButon");
        Assert.Contains("Shumu1 \"x100\"", game.Screen());
        game.Player.Do("click " + board + "/ActiveButon");
        Assert.Contains("Shumu1 \"x5\"", game.Screen());
        Assert.True(ActiveDataList.GetInstance().GetActiveData(2).Activegetreward);
        int tips = Object.FindObjectsOfType<Settingtips>().Length;
        game.Player.Do("click " + board + "/ActiveButon");
        game.Player.Do("click " + board + "/ActiveButon");
        Assert.Equal(tips, Object.FindObjectsOfType<Settingtips>().Length);
        Assert.False(ActiveDataList.GetInstance().GetActiveData(3).Activegetreward);
        game.Player.Do("click " + board + "/CloseSelf");
        Assert.DoesNotContain("activeObj(Clone)", game.Screen());
    }
}
