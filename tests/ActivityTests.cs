// Job 18: the activity centre and its activity panels.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using WelroTro.Data.PlayerData;
using Xunit;
using Object = UnityEngine.Object;

public class ActivityTests : IClassFixture<GameFixture>, IDisposable
{
    const string Tabs = "Canvas/ActivityCenter/ActivityGridScroll/ActivityGroup/Grid/";

    readonly GameFixture game;
    readonly GameObject canvasChoose;

    public ActivityTests(GameFixture game)
    {
        this.game = game;
        // The map scene's canvas that the reward tips open on.
        if (GameObject.Find("CanvasChoose") == null)
        {
            canvasChoose = Frames.Placeholder("CanvasChoose");
        }
    }

    public void Dispose()
    {
        foreach (ActivityCenter centre in Object.FindObjectsOfType<ActivityCenter>())
        {
            Object.Destroy(centre.gameObject);
        }
        if (canvasChoose != null)
        {
            Object.Destroy(canvasChoose);
        }
        game.Player.Do("frames 2");
    }

    ActivityGroup OpenCentre()
    {
        game.Player.Do("open ActivityCenter");
        ActivityGroup group = Object.FindObjectOfType<ActivityGroup>();
        Assert.True(game.RunUntil(() => group.groupItems != null && group.groupItems.Length > 0));
        // the first activity's panel opens by itself and asks for its state
        ActivityFirstChargeSmallPanel first = null;
        Assert.True(game.RunUntil(() => (first = Object.FindObjectOfType<ActivityFirstChargeSmallPanel>()) != null && first.data.state == 1));
        return group;
    }

    // Chooses an activity's tab, as the player does, and waits for its panel.
    T Choose<T>(string tab, Func<T, bool> ready) where T : Component
    {
        game.Player.Do("click " + Tabs + tab + "(Clone)/btn");
        T panel = null;
        Assert.True(game.RunUntil(() => (panel = Object.FindObjectOfType<T>()) != null && ready(panel)));
        return panel;
    }

    static PlayerData Player
    {
        get { return PlayerInfo.instance.playerData; }
    }

    [Fact]
    public void TheCentreListsTheOpenActivitiesAndOpensTheFirst()
    {
        ActivityGroup group = OpenCentre();
        Assert.Equal(100001.ToString(), game.Sent("PlayerShopAction/getActivitList").Last()["playerID"]);
        string screen = game.Screen();
        foreach (string name in new[] { "首充礼包", "登录有礼", "花轮签到", "摇钱树", "招财猫", "累计充值", "猜拳游戏", "新手礼包" })
        {
            Assert.Contains(name, screen);
        }
        Assert.Equal(15, group.groupItems.Length);
        Assert.IsType<ActivityGroupHualunItem>(group.groupItems[3]);
        Assert.Equal(ActivityData.ActivityType.Type_Hualun, ((ActivityGroupHualunItem)group.groupItems[3]).data.Activity_Type);
        // the first-charge reward waits: its tab has a red dot and its panel opens first
        Assert.True(group.groupItems[0].ReadTag.activeSelf);
        ActivityFirstChargeSmallPanel first = Object.FindObjectOfType<ActivityFirstChargeSmallPanel>();
        Assert.True(first.GetAwardBtn.gameObject.activeSelf);
        Assert.False(first.RechargeBtn.gameObject.activeSelf);
        // choosing another activity closes it and opens that one
        Choose<ActivityHualunSmallPanel>("ActivityGroupHualunItem", p => true);
        Assert.Null(Object.FindObjectOfType<ActivityFirstChargeSmallPanel>());
    }

    [Fact]
    public void ARefusedActivityListShowsTheGamesMessage()
    {
        game.Answer("PlayerShopAction/getActivitList", "{\"status\":0,\"info\":{\"message\":\"\"},\"data\":{}}");
        try
        {
            int lists = game.Sent("PlayerShopAction/getActivitList").Count;
            game.Player.Do("open ActivityCenter");
            Assert.True(game.RunUntil(() => game.Sent("PlayerShopAction/getActivitList").Count > lists && game.Screen().Contains("请检查您的网络哦")));
            game.Player.Do("frames 10");
            Assert.Empty(Object.FindObjectsOfType<ActivityGruopItem>());
        }
        finally
        {
            game.Restore("PlayerShopAction/getActivitList");
        }
    }

    [Fact]
    public void TheFirstChargeRewardIsTaken()
    {
        OpenCentre();
        ActivityFirstChargeSmallPanel panel = null;
        Assert.True(game.RunUntil(() => (panel = Object.FindObjectOfType<ActivityFirstChargeSmallPanel>()) != null && panel.data.state == 1));
        float diamonds = Player.playerDiamonds;
        panel.OnGetAwardBtnClick();
        Assert.True(game.RunUntil(() => panel.data.state == 2));
        Assert.Equal("15", game.Sent("PlayerRechargActivityAction/receiveFirstReward").Last()["activityID"]);
        Assert.True(panel.HaveReceiveBtn.gameObject.activeSelf);
        Assert.False(panel.GetAwardBtn.gameObject.activeSelf);
        Assert.True(Player.playerDiamonds >= diamonds + 100);
    }

    [Fact]
    public void ALoginDayRewardIsTaken()
    {
        OpenCentre();
        ActivityLoginRewardSmallPanel panel = Choose<ActivityLoginRewardSmallPanel>("ActivityGroupDailyLoginItem", p => p.data != null && p.data.LoginRewardDatas.Count == 7);
        LoginItem day2 = null;
        Assert.True(game.RunUntil(() => (day2 = panel.GetComponentsInChildren<LoginItem>().First(i => i.LoginDay == 2)).data != null));
        Assert.True(day2.btn.gameObject.activeSelf);
        float diamonds = Player.playerDiamonds;
        Click(day2.btn);
        Assert.True(game.RunUntil(() => day2.data.curState == 2));
        Assert.Equal("2", game.Sent("PlayerAction/receiveLoginNumReward").Last()["dayNum"]);
        Assert.True(day2.FinishIcon.activeSelf);
        Assert.Equal(diamonds + 10, Player.playerDiamonds);
    }

    [Fact]
    public void AHualunSignRewardIsTakenAndAWaitingDayIsRefused()
    {
        OpenCentre();
        ActivityHualunSmallPanel panel = Choose<ActivityHualunSmallPanel>("ActivityGroupHualunItem", p => p.GetComponentsInChildren<SignItem>().Length == 3);
        Assert.Equal("2/3", panel.SignNum.text);
        SignItem[] days = panel.GetComponentsInChildren<SignItem>();
        int sent = game.Sent("PlayerActivityAction/getSignReceiveReward").Count;
        // day 3 is not reached: its button asks nothing
        Click(days[2].btn);
        game.Player.Do("frames 10");
        Assert.Equal(sent, game.Sent("PlayerActivityAction/getSignReceiveReward").Count);
        float diamonds = Player.playerDiamonds;
        Click(days[1].btn);
        Assert.True(game.RunUntil(() => days[1].data.State == 3));
        Assert.Equal("2", game.Sent("PlayerActivityAction/getSignReceiveReward").Last()["signNum"]);
        Assert.True(days[1].ReceiveTag.activeSelf);
        Assert.Equal(diamonds + 10, Player.playerDiamonds);
    }

    [Fact]
    public void ACumulativeRechargeRewardIsTaken()
    {
        OpenCentre();
        ActivityCumulativeRechargeSmallPanel panel = Choose<ActivityCumulativeRechargeSmallPanel>("ActivityGroupCumulativeRechargeItem", p => p.GetComponentsInChildren<ActivityCumulativeItem>().Length == 3);
        ActivityCumulativeItem item = panel.GetComponentsInChildren<ActivityCumulativeItem>()[1];
        Assert.Equal("累计充值30元", item.DesLabel.text);
        float diamonds = Player.playerDiamonds;
        Click(item.btn);
        Assert.True(game.RunUntil(() => item.data.CurState == 2));
        Assert.Equal("30", game.Sent("PlayerRechargActivityAction/receiveRechargeReward").Last()["amount"]);
        Assert.Equal(diamonds + 20, Player.playerDiamonds);
        Assert.Contains("领取成功", game.Screen());
    }

    [Fact]
    public void ARewardTheServerRefusesShowsItsMessage()
    {
        game.Answer("PlayerRechargActivityAction/receiveConsumptionReward", "{\"status\":0,\"info\":{\"message\":\"奖励已领取\"},\"data\":[]}");
        try
        {
            OpenCentre();
            ActivityCumulativeConsumerSmallPanel panel = Choose<ActivityCumulativeConsumerSmallPanel>("ActivityGroupCumulativeConsumerItem", p => p.GetComponentsInChildren<ActivityCumulativeItem>().Length == 2);
            ActivityCumulativeItem item = panel.GetComponentsInChildren<ActivityCumulativeItem>()[0];
            float golds = Player.playerGolds;
            int sent = game.Sent("PlayerRechargActivityAction/receiveConsumptionReward").Count;
            Click(item.btn);
            Assert.True(game.RunUntil(() => game.Screen().Contains("奖励已领取")));
            Assert.Equal(sent + 1, game.Sent("PlayerRechargActivityAction/receiveConsumptionReward").Count);
            Assert.Equal(golds, Player.playerGolds);
        }
        finally
        {
            game.Restore("PlayerRechargActivityAction/receiveConsumptionReward");
        }
    }

    [Fact]
    public void TheFirstMonthlyCardRewardIsTaken()
    {
        game.Answer("PlayerCardAction/getCardStatus", "{\"status\":1,\"info\":{\"message\":\"\"},\"data\":{\"status\":\"1\"}}");
        try
        {
            OpenCentre();
            ActivityMonthlySmallPanel panel = Choose<ActivityMonthlySmallPanel>("ActivityGroupMonthlyItem", p => p.btnText.text == "领取奖励");
            float diamonds = Player.playerDiamonds;
            Click(panel.btn);
            Assert.True(game.RunUntil(() => panel.data.state == ActivityData.ActivityState.KeepFinish));
            Assert.Equal("8", game.Sent("PlayerCardAction/receiveFirstCardReward").Last()["activityID"]);
            Assert.True(panel.DisEnablebtn.gameObject.activeSelf);
            Assert.Equal(diamonds + 20, Player.playerDiamonds);
        }
        finally
        {
            game.Restore("PlayerCardAction/getCardStatus");
        }
    }

    [Fact]
    public void TheRechargeActivitySignsUpWithAPhoneNumber()
    {
        OpenCentre();
        ActivityRechargeSmallPanel panel = Choose<ActivityRechargeSmallPanel>("ActivityGroupRechargeItem", p => p.typle == 1);
        Assert.EndsWith("/168", panel.Money.text);
        panel.MeetRequirements();
        ActivityRechargeSmallPanelPrefabs form = null;
        Assert.True(game.RunUntil(() => (form = Object.FindObjectOfType<ActivityRechargeSmallPanelPrefabs>()) != null));
        form.Photo1.text = "1380013800";
        form.Photo2.text = "1380013800";
        form.Submit();
        Assert.Contains("请输入11位数字", form.Tips.text);
        form.Photo1.text = "13800138000";
        form.Photo2.text = "13800138000";
        form.Submit();
        Assert.True(game.RunUntil(() => panel.typle == 2));
        Assert.Equal("13800138000", game.Sent("PlayerActivityUserAction/addActivityUser").Last()["mobile"]);
        Assert.Contains("您已经成功提交,请静候佳音", game.Screen());
    }

    [Fact]
    public void AFreeShakeOfTheMoneyTreeIsMadeAndCounted()
    {
        OpenCentre();
        ActivityShakeTreeSmallPanel panel = Choose<ActivityShakeTreeSmallPanel>("ActivityGroupShakeTreeItem", p => p.PayBtnPriceTxt.text == "10");
        Assert.Equal("3/3", panel.FreeNumberText.text);
        Assert.True(panel.FreeButton.gameObject.activeSelf);
        // the server counts the shake: its next answer says one free shake is used
        game.Answer("playerMoneyTreeAction/getInitParam", "{\"status\":1,\"info\":{\"message\":\"\"},\"data\":{\"sysAllNum\":10,\"sysFreeNum\":3,\"alreadyPayNum\":0,\"alreadyFreeNum\":1,\"countdown\":3600,\"freeCountdown\":300,\"payDiamondsNum\":\"10\"}}");
        try
        {
            float golds = Player.playerGolds;
            int inits = game.Sent("playerMoneyTreeAction/getInitParam").Count;
            panel.SendShakeTreeFreeComm();
            Assert.True(game.RunUntil(() => game.Sent("playerMoneyTreeAction/getInitParam").Count > inits && panel.FreeNumberText.text == "2/3"));
            Assert.Equal(golds + 200, Player.playerGolds);
            Assert.True(panel.PayButton.gameObject.activeSelf);
        }
        finally
        {
            game.Restore("playerMoneyTreeAction/getInitParam");
        }
    }

    [Fact]
    public void AFreeDrawOfTheFortuneCatIsMade()
    {
        OpenCentre();
        ActivityFortuneCatSmallPanel panel = Choose<ActivityFortuneCatSmallPanel>("ActivityGroupFortuneCatItem", p => p.GrayOnceBtnTxt.text == "20");
        Assert.Equal("180", panel.GrayTenBtnTxt.text);
        int draws = game.Sent("playerMoneyCatAction/freePlay").Count;
        int inits = game.Sent("playerMoneyCatAction/getInitParam").Count;
        Click(panel.LotteryOnceButton);
        // the draw is answered, then the cat's state is asked again
        Assert.True(game.RunUntil(() => game.Sent("playerMoneyCatAction/getInitParam").Count == inits + 1));
        game.Player.Do("frames 20");
        Assert.Equal(draws + 1, game.Sent("playerMoneyCatAction/freePlay").Count);
        Assert.Equal("1", game.Sent("playerMoneyCatAction/freePlay").Last()["num"]);
        Assert.Empty(game.Sent("playerMoneyCatAction/payPlay"));
    }

    [Fact]
    public void TheCaiquanGameRewardIsTakenOnce()
    {
        OpenCentre();
        ActivitycaiquangameSmallPanel panel = Choose<ActivitycaiquangameSmallPanel>("ActivityGroupCaiquanGameItem", p => p.data != null && p.data.maxValue == 3);
        float golds = Player.playerGolds;
        Click(panel.UnReceive);
        Assert.True(game.RunUntil(() => game.Sent("H5GameAPIAction/receiveMoraReward").Count == 1 && Player.playerGolds == golds + 300));
        Assert.True(panel.FinishIcon.gameObject.activeSelf);
    }

    [Fact]
    public void AnActivityPackPaidWithMoneyIsAnsweredUnpaid()
    {
        OpenCentre();
        // the second pack is the one paid with money
        ActivityGroupShopItem paid = Object.FindObjectsOfType<ActivityGroupShopItem>().First(t => t.data.activityShopData.Item_Id == 21);
        Assert.Equal("成长礼包", paid.Name.text);
        Click(paid.btn);
        ActivityShopSmallPanel panel = null;
        Assert.True(game.RunUntil(() => (panel = Object.FindObjectsOfType<ActivityShopSmallPanel>().FirstOrDefault(p => p.data != null && p.data.activityShopData.Item_Id == 21)) != null));
        float diamonds = Player.playerDiamonds;
        int bought = game.Sent("PlayerShopAction/playerBuyGoods").Count;
        Click(panel.btn);
        game.Player.Do("frames 20");
        Assert.Equal(bought, game.Sent("PlayerShopAction/playerBuyGoods").Count);
        Assert.Equal(diamonds, Player.playerDiamonds);
    }

    [Fact]
    public void AnEnergyBonusIsTaken()
    {
        OpenCentre();
        ActivityAddEnergy panel = Choose<ActivityAddEnergy>("ActivityGroupAddEnergyItem", p => p.title.text == "体力加成");
        EnergyItem[] items = panel.itemParent2.GetComponentsInChildren<EnergyItem>();
        Assert.Equal(2, items.Length);
        Assert.Equal("12:00-14:00", items[0].time.text);
        Assert.True(items[0].type3.activeSelf);
        Assert.True(items[1].type2.activeSelf);
        // the first range can be taken: its button (type 3) asks the server
        items[0].ClickType3();
        Assert.True(game.RunUntil(() => items[0].type1.activeSelf));
        Assert.Equal("1", game.Sent("StrengthActivityAction/addStrength").Last()["id"]);
        Assert.Contains("体力+5", game.Screen());
    }

    [Fact]
    public void AnActivityPackIsBoughtWithDiamonds()
    {
        OpenCentre();
        ActivityGroupShopItem pack = Object.FindObjectsOfType<ActivityGroupShopItem>().First(t => t.data.activityShopData.Item_Id == 20);
        Click(pack.btn);
        ActivityShopSmallPanel panel = null;
        Assert.True(game.RunUntil(() => (panel = Object.FindObjectsOfType<ActivityShopSmallPanel>().FirstOrDefault(p => p.data != null && p.data.activityShopData.Item_Id == 20)) != null));
        Player.playerDiamonds = 100;
        int lists = game.Sent("PlayerShopAction/getActivitList").Count;
        int firsts = game.Sent("PlayerRechargActivityAction/getFirstReward").Count;
        Click(panel.btn);
        // bought: the diamonds are paid and the centre lays out its list again (its first panel opens anew)
        Assert.True(game.RunUntil(() => game.Sent("PlayerShopAction/getActivitList").Count > lists
            && game.Sent("PlayerRechargActivityAction/getFirstReward").Count > firsts));
        Assert.Equal("20", game.Sent("PlayerShopAction/playerBuyGoods").Last()["shopGoodsID"]);
        Assert.Equal(70, Player.playerDiamonds);
    }

    [Fact]
    public void TooFewDiamondsForAnActivityPackBuyNothing()
    {
        OpenCentre();
        ActivityGroupShopItem pack = Object.FindObjectsOfType<ActivityGroupShopItem>().First(t => t.data.activityShopData.Item_Id == 20);
        Click(pack.btn);
        ActivityShopSmallPanel panel = null;
        Assert.True(game.RunUntil(() => (panel = Object.FindObjectsOfType<ActivityShopSmallPanel>().FirstOrDefault(p => p.data != null && p.data.activityShopData.Item_Id == 20)) != null));
        Player.playerDiamonds = 10;
        int bought = game.Sent("PlayerShopAction/playerBuyGoods").Count;
        Click(panel.btn);
        game.Player.Do("frames 20");
        Assert.Equal(bought, game.Sent("PlayerShopAction/playerBuyGoods").Count);
        Assert.Equal(10, Player.playerDiamonds);
        Assert.Contains("钻石不足", game.Screen());
    }

    // A click on a button of a list (its rows share their names, so not by path), as the player's click does it.
    void Click(Component button)
    {
        GamePlayer.Click(button.gameObject);
        game.Player.Do("frames 1");
    }
}
