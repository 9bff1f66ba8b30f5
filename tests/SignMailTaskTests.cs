// Jobs 13, 14, 19, 20: daily sign-in, mail, daily tasks and online rewards, achievements and activeness.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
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

    T Open<T>() where T : Component
    {
        game.Player.Do("open " + typeof(T).Name);
        return Object.FindObjectsOfType<T>().Last();
    }

    void Close(Component panel)
    {
        Object.Destroy(panel.gameObject);
        game.Player.Do("frames 1");
    }

    // The map scene's canvas that award pop-ups open on (the scene table does not hold it yet).
    GameObject SceneCanvas(string name)
    {
        GameObject canvas = GameObject.Find(name);
        return canvas != null ? null : new GameObject(name, typeof(Canvas));
    }


    // Frames until the request has reached the server and its answer has come back (and what it shows is shown).
    void Answered(string action, int before, System.Func<bool> shown = null)
    {
        Assert.True(game.RunUntil(() => game.Sent(action).Count > before), action + " was not sent");
        game.RunUntil(shown ?? (() => false), shown == null ? 30 : 200);
    }

    // Job 13: the sign-in calendar of the month.
    [Fact]
    public void TheCalendarShowsTheSignedDaysAndSigningTodayGivesItsReward()
    {
        int asked = game.Sent("playerMarkAction/getInitParam").Count;
        SignInBoard board = Open<SignInBoard>();
        Answered("playerMarkAction/getInitParam", asked);
        SignInCell[] cells = board.cellParent.GetComponentsInChildren<SignInCell>();
        SignInCell today = cells.First(c => c.GetData().dataCell.Day == 10);
        Assert.Equal(31, cells.Length);
        Assert.True(cells.First(c => c.GetData().dataCell.Day == 9).signCompleteMark.activeSelf);
        Assert.False(cells.First(c => c.GetData().dataCell.Day == 11).signCompleteMark.activeSelf);

        Assert.Equal(SignPlayerDataCell.SignState.SignStateEnable, today.GetData().state);
        Assert.Equal("5", today.showIconCell.NumLabel.text);
        float diamonds = Player.playerDiamonds;
        int marked = game.Sent("playerMarkAction/mark").Count;
        GamePlayer.Click(today.gameObject);
        Answered("playerMarkAction/mark", marked, () => today.signCompleteMark.activeSelf);
        Assert.Equal("10", game.Sent("playerMarkAction/mark").Last()["day"]);
        Assert.Equal(diamonds + 5, Player.playerDiamonds);
        Assert.True(today.signCompleteMark.activeSelf);

        // a day signed already takes no second click
        int sent = game.Sent("playerMarkAction/mark").Count;
        GamePlayer.Click(today.gameObject);
        game.Player.Do("frames 10");
        Close(board);
        Assert.Equal(sent, game.Sent("playerMarkAction/mark").Count);
    }

    [Fact]
    public void ARefusedSignShowsTheServersMessage()
    {
        game.Answer("playerMarkAction/mark", "{\"status\":0,\"info\":{\"message\":\"今天已经签到过了\"},\"data\":{}}");
        int sent = game.Sent("playerMarkAction/mark").Count;
        SignDataManager.GetInstance().SignOneDay(10);
        Answered("playerMarkAction/mark", sent, () => game.Screen().Contains("今天已经签到过了"));
        game.Restore("playerMarkAction/mark");
        Assert.Contains("今天已经签到过了", game.Screen());
    }

    [Fact]
    public void TheCumulativeRewardIsTakenOnceTheDaysAreSigned()
    {
        // the player has signed three days of the month: the three-day reward can be taken
        string signed = System.IO.File.ReadAllText(System.IO.Path.Combine(Resources.SourceRoot, "stubs/GameServer/data/playerMarkAction/getInitParam.json"));
        game.Answer("playerMarkAction/getInitParam", signed.Replace("\"totalDay\":\"2\"", "\"totalDay\":\"3\""));
        int asked = game.Sent("playerMarkAction/getInitParam").Count;
        SignInBoard board = Open<SignInBoard>();
        Answered("playerMarkAction/getInitParam", asked);
        game.Restore("playerMarkAction/getInitParam");
        SignCumulativeSignData cumulative = SignDataManager.GetInstance().playerData.cumulativeData;
        Assert.Equal("20", board.cumulativeRewardCellParent.GetComponentInChildren<SignInCell>().showIconCell.NumLabel.text);
        Assert.True(board.cumulativeButton.interactable);
        float diamonds = Player.playerDiamonds;
        int sent = game.Sent("playerMarkAction/getTotalReward").Count;
        board.GetCumulativeReward();
        Answered("playerMarkAction/getTotalReward", sent, () => cumulative.NeedSignDay == 7);
        Close(board);
        Assert.Equal(diamonds + 20, Player.playerDiamonds);
        Assert.Equal(7, cumulative.NeedSignDay);
    }

    // Job 13: the seven-day sign board.
    [Fact]
    public void TheSevenDayBoardSignsOnceADay()
    {
        Sign sign = Open<Sign>();
        Assert.True(game.RunUntil(() => sign.time == "2026-12-10"));
        Assert.Equal(7, sign.signObjects.Count);
        Assert.Equal("5", ((GameObject)sign.signObjects[1]).GetComponent<SignPrefabs>().sum.text);
        int days = Player.sign;
        int sent = game.Sent("PlayerSignAction/playerSign").Count;
        sign.Signs();
        Answered("PlayerSignAction/playerSign", sent, () => sign.attack == 2);
        Assert.Equal(days + 1, Player.sign);
        Assert.Equal(2, sign.attack);

        sign.Signs();
        game.Player.Do("frames 5");
        Close(sign);
        Assert.Equal(sent + 1, game.Sent("PlayerSignAction/playerSign").Count);
        Assert.Contains("今天已签到，请明天再来!", game.Screen());
    }

    // Job 14: system mail and friend mail.
    [Fact]
    public void AMailOpensItsAttachmentsAreTakenAndTheMailsAreDeleted()
    {
        int asked = game.Sent("PlayerMailAction/getSystemMailList").Count;
        MailPanel panel = Open<MailPanel>();
        Answered("PlayerMailAction/getSystemMailList", asked, () => panel.SystemGridPanel.GetComponentsInChildren<MailItem>().Length > 0);
        MailItem[] mails = panel.SystemGridPanel.GetComponentsInChildren<MailItem>();
        Assert.Equal(new[] { "新年礼包", "维护公告" }, mails.Select(m => m.Title.text).ToArray());

        int opened = game.Sent("PlayerMailAction/getMailDetail").Count;
        GamePlayer.Click(mails[0].btn.gameObject);
        Answered("PlayerMailAction/getMailDetail", opened, () => Object.FindObjectOfType<MailAttachmentsOpenPanel>()?.GetComponentsInChildren<MailAttachItem>().Length > 0);
        MailAttachmentsOpenPanel attachments = Object.FindObjectOfType<MailAttachmentsOpenPanel>();
        Assert.Equal("感谢您的支持，请收下礼包。", attachments.MailContect.text);
        Assert.Equal(new[] { "x30", "x2" }, attachments.GetComponentsInChildren<MailAttachItem>().Select(a => a.Num.text).ToArray());

        float diamonds = Player.playerDiamonds;
        int taken = game.Sent("PlayerMailAction/receiveMailAttachment").Count;
        GamePlayer.Click(attachments.GetAttachBtn.gameObject);
        Answered("PlayerMailAction/receiveMailAttachment", taken, () => Player.playerDiamonds != diamonds);
        Assert.Equal(diamonds + 30, Player.playerDiamonds);
        Assert.Equal("501", game.Sent("PlayerMailAction/receiveMailAttachment").Last()["id"]);

        int deleted = game.Sent("PlayerMailAction/deleteSystemMail").Count;
        panel.OnyKeyDeleteAllMail();
        Answered("PlayerMailAction/deleteSystemMail", deleted, () => panel.NoMail.activeSelf);
        Assert.True(panel.NoMail.activeSelf);
        Assert.Contains("清理成功", game.Screen());
        Close(panel);
    }

    [Fact]
    public void FriendMailEnergyIsReceived()
    {
        MailPanel panel = Open<MailPanel>();
        int asked = game.Sent("PlayerFriendAction/getFriendMailList").Count;
        GamePlayer.Click(panel.transform.Find("TopButtons/FriendBtn").gameObject);
        Answered("PlayerFriendAction/getFriendMailList", asked, () => panel.FriderGridPanel.GetComponentsInChildren<FriendMailItem>().Length > 0);
        FriendMailItem[] mails = panel.FriderGridPanel.GetComponentsInChildren<FriendMailItem>();
        Assert.Equal(new[] { "花轮", "小玉" }, mails.Select(m => m.FriendName.text).ToArray());
        Assert.True(mails[0].GetBtn.gameObject.activeSelf);

        int batteries = PropCkDataList.GetInstance().GetBuyNumber(16);
        int sent = game.Sent("PlayerFriendAction/receiveMailEnergy").Count;
        GamePlayer.Click(mails[0].GetBtn.gameObject);
        Answered("PlayerFriendAction/receiveMailEnergy", sent, () => PropCkDataList.GetInstance().GetBuyNumber(16) != batteries);
        Close(panel);
        Assert.Equal("601", game.Sent("PlayerFriendAction/receiveMailEnergy").Last()["MailID"]);
        Assert.Equal(batteries + 1, PropCkDataList.GetInstance().GetBuyNumber(16));
        Assert.Contains("领取成功", game.Screen());
    }

    // Job 19: daily tasks and online rewards.
    [Fact]
    public void DailyTasksShowTheirProgressAndAFinishedOneGivesItsReward()
    {
        int asked = game.Sent("PlayerAction/getDailyTask").Count;
        TaskUIList list = Open<TaskUIList>();
        Answered("PlayerAction/getDailyTask", asked, () => list.GetComponentsInChildren<TaskItem>().Length > 0);
        TaskItem[] tasks = list.GetComponentsInChildren<TaskItem>();
        Assert.Equal(new[] { "3/3", "120/200", "1/1", "2/5" }, tasks.Select(t => t.Progress.text).ToArray());
        Assert.Equal(new[] { "领取", "未完成", "已领取", "未完成" }, tasks.Select(t => t.btnText.text).ToArray());

        int sent = game.Sent("PlayerAction/getDailyTaskReward").Count;
        GamePlayer.Click(tasks[1].btn.gameObject);
        game.Player.Do("frames 5");
        Assert.Equal(sent, game.Sent("PlayerAction/getDailyTaskReward").Count);

        float golds = Player.playerGolds;
        GamePlayer.Click(tasks[0].btn.gameObject);
        Answered("PlayerAction/getDailyTaskReward", sent, () => Player.playerGolds != golds);
        Close(list);
        Assert.Equal("1", game.Sent("PlayerAction/getDailyTaskReward").Last()["taskID"]);
        Assert.Equal(golds + 200, Player.playerGolds);
        Assert.Equal("已领取", tasks[0].btnText.text);
    }

    [Fact]
    public void ARefusedTaskRewardShowsTheServersMessage()
    {
        game.Answer("PlayerAction/getDailyTaskReward", "{\"status\":0,\"info\":{\"message\":\"任务未完成\"},\"data\":{}}");
        int asked = game.Sent("PlayerAction/getDailyTask").Count;
        TaskUIList list = Open<TaskUIList>();
        Answered("PlayerAction/getDailyTask", asked, () => list.GetComponentsInChildren<TaskItem>().Length > 0);
        TaskItem task = list.GetComponentsInChildren<TaskItem>()[0];
        float golds = Player.playerGolds;
        int sent = game.Sent("PlayerAction/getDailyTaskReward").Count;
        GamePlayer.Click(task.btn.gameObject);
        Answered("PlayerAction/getDailyTaskReward", sent, () => game.Screen().Contains("任务未完成"));
        game.Restore("PlayerAction/getDailyTaskReward");
        Close(list);
        Assert.Equal(golds, Player.playerGolds);
        Assert.Contains("任务未完成", game.Screen());
    }

    [Fact]
    public void TheTaskActivityGivesTheRewardOfAFinishedTask()
    {
        GameObject canvas = SceneCanvas("CanvasMainMap");
        game.Player.Do("open ActivityCenter");
        ActivityGroup group = Object.FindObjectOfType<ActivityGroup>();
        Assert.True(game.RunUntil(() => group.groupItems != null && group.groupItems.Length > 0));
        int asked = game.Sent("PlayerAction/getDailyTask").Count;
        game.Player.Do("click Canvas/ActivityCenter/ActivityGridScroll/ActivityGroup/Grid/ActivityGroupTaskItem(Clone)/btn");
        ActivityTaskSmallPanel panel = Object.FindObjectOfType<ActivityTaskSmallPanel>();
        Answered("PlayerAction/getDailyTask", asked, () => panel.GetComponentsInChildren<TaskItem>().Length > 1);
        Assert.Equal("4", game.Sent("PlayerAction/getDailyTask").Last()["activityID"]);
        TaskItem[] tasks = panel.GetComponentsInChildren<TaskItem>();
        TaskFristItem first = panel.GetComponentInChildren<TaskFristItem>();
        Assert.Equal("完成全部每日任务", first.Describe.text);
        Assert.Equal("2/5", first.Progress.text);

        TaskItem finished = tasks.First(t => t.data != null && t.data.taskID == 1);
        float golds = Player.playerGolds;
        int sent = game.Sent("PlayerAction/getDailyTaskReward").Count;
        GamePlayer.Click(finished.btn.gameObject);
        Answered("PlayerAction/getDailyTaskReward", sent, () => Player.playerGolds != golds);
        Close(group.GetComponentInParent<ActivityCenter>());
        Close(panel);
        if (canvas != null) Object.Destroy(canvas);
        Assert.Equal(golds + 200, Player.playerGolds);
        Assert.Equal("已领取", finished.btnText.text);
    }

    [Fact]
    public void OnlineRewardsCountDownAndAreTaken()
    {
        GameObject canvas = SceneCanvas("CanvasChoose");
        int asked = game.Sent("PlayerOnLineActivityAction/getOnLineReward").Count;
        OnlinePanel panel = Open<OnlinePanel>();
        Answered("PlayerOnLineActivityAction/getOnLineReward", asked, () => panel.GetComponentsInChildren<OnlineItem>().Length > 0);
        OnlineItem[] rewards = panel.GetComponentsInChildren<OnlineItem>();
        Assert.Equal(new[] { "在线5分钟", "在线10分钟", "在线30分钟" }, rewards.Select(r => r.DesLabel.text).ToArray());
        Assert.True(rewards[0].FinishIcon.gameObject.activeSelf);
        Assert.True(rewards[1].btn.gameObject.activeSelf);
        Assert.True(rewards[2].UnFinishGO.gameObject.activeSelf);

        float diamonds = Player.playerDiamonds;
        int sent = game.Sent("PlayerOnLineActivityAction/receiveOnLineReward").Count;
        GamePlayer.Click(rewards[1].btn.gameObject);
        Answered("PlayerOnLineActivityAction/receiveOnLineReward", sent, () => Player.playerDiamonds != diamonds);
        Assert.Equal("10", game.Sent("PlayerOnLineActivityAction/receiveOnLineReward").Last()["onlinetime"]);
        Assert.Equal(diamonds + 5, Player.playerDiamonds);
        Assert.True(rewards[1].FinishIcon.gameObject.activeSelf);
        Assert.Equal(1080, OnlineRewardDataList.GetInstance().residualTimeValue_s);
        Close(panel);
        if (canvas != null) Object.Destroy(canvas);

        // the map's online icon counts the time left down (on the game's clock, which the map scene's table does not hold yet)
        GameObject clock = GlobleTime.instance == null ? new GameObject("GlobleTime", typeof(GlobleTime)) : null;
        OnlineIcon icon = Open<OnlineIcon>();
        game.Player.Do("frames 2");
        TimeDown timeDown = icon.GetComponentInChildren<TimeDown>();
        string first = timeDown.CountdownNumTxt.text;
        Assert.Matches(@"^00:\d\d:\d\d$", first);
        game.RunUntil(() => timeDown.CountdownNumTxt.text != first, 400);
        Close(icon);
        if (clock != null) Object.Destroy(clock);
        Assert.True(string.CompareOrdinal(timeDown.CountdownNumTxt.text, first) < 0);
    }

    // Job 20: achievements and activeness.
    [Fact]
    public void AchievementsShowTheirProgressAndAReachedOneGivesItsReward()
    {
        AxhievementBiaoDan table = AxhievementBiaoDan.GetInstance();
        AchievementBiao red = table.GetSilpDay(3);
        while (red.achievementparametersum < red.achievementparameter) table.AddCompontRed();
        red.lingqu = false;
        Achievement board = Open<Achievement>();
        game.Player.Do("frames 2");
        AchievementPrefabs[] rows = board.achievementBg.GetComponentsInChildren<AchievementPrefabs>();
        Assert.Equal("0 /30", rows.First(r => r.AchievementName.text == "通关高手").renwujindu.text);
        AchievementPrefabs reached = rows.First(r => r.achievementbiao == red);
        Assert.Equal("x500", reached.jianglishumu.text);
        Assert.Equal("收集 ：2/4", board.trophynumbertext.text);

        reached.AchievementLingqu();
        game.Player.Do("frames 2");
        Settingtips tips = Object.FindObjectsOfType<Settingtips>().Last();
        Assert.Equal("x500", tips.Shumu1.text);
        Assert.True(red.lingqu);
        Close(tips);
        Close(board);
    }

    [Fact]
    public void ActivenessShowsItsRewardsAndGivesTheOnesReached()
    {
        foreach (ActiveData data in ActiveDataList.GetInstance().ActiveList) data.Activegetreward = false;
        ActiveUI active = Open<ActiveUI>();
        ActiveReward[] rewards = active.rewardposition.GetComponentsInChildren<ActiveReward>();
        Assert.Equal(new[] { "活跃 20", "活跃 40", "活跃 60", "活跃 80", "活跃 100" }, rewards.Select(r => r.activenumber.text).ToArray());
        Assert.True(active.ActiveButon.interactable);

        active.AcceptPrizeget();
        game.Player.Do("frames 2");
        Settingtips tips = Object.FindObjectsOfType<Settingtips>().Last();
        Assert.Equal("x100", tips.Shumu1.text);
        Assert.True(ActiveDataList.GetInstance().GetActiveData(1).Activegetreward);
        Close(tips);
        Close(active);
    }
}
