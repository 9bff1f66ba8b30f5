// The activity centre and its activity panels, by the player's commands.
using System;
using System.Linq;
using WelroTro.Data.PlayerData;
using Xunit;

public class ActivityTests : IClassFixture<GameFixture>, IDisposable
{
    readonly GameFixture game;
    readonly string centre;

    public ActivityTests(GameFixture game)
    {
        this.game = game;
        centre = OpenCentre();
    }

    public void Dispose()
    {
        game.Player.Do("click " + centre + "/CloseCallBack");
        game.Player.Do("frames 2");
    }

    // The centre's opening by the map's button: the first activity's panel opens by itself.
    string OpenCentre()
    {
        game.Player.Do("click Canvas/MainMap/Activity/ActivityPanelPrefabButtonOnClickCoroutine");
        Assert.True(game.RunUntil(() => game.Screen().Contains("RechargeBtn (inactive)")));
        return "Canvas/MainMap/Activity/Parent/ActivityCenterPanel(Clone)";
    }

    // Chooses an activity's tab and waits until its panel, shown, shows the text (a tab may bear it too).
    string Choose(string tab, string panel, string shows)
    {
        game.Player.Do("click " + centre + "/ActivityGridScroll/ActivityGroup/Grid/ActivityGroup" + tab + "Item(Clone)/btn");
        panel = centre + "/" + panel + "(Clone)";
        Assert.True(game.RunUntil(() => game.Screen(panel).Contains(shows)));
        return panel;
    }

    void Click(string path)
    {
        game.Player.Do("click " + path);
    }

    static PlayerData Player
    {
        get { return PlayerInfo.instance.playerData; }
    }

    [Fact]
    public void TheFirstChargeRewardIsTaken()
    {
        Assert.Contains("首充礼包", game.Screen());
        float diamonds = Player.playerDiamonds;
        Click(centre + "/ActivityFirstChargeSmallPanel(Clone)/GetAwardBtn");
        Assert.True(game.RunUntil(() => game.Screen().Contains("GetAwardBtn (inactive)")));
        Assert.Equal("15", game.Sent("PlayerRechargActivityAction/receiveFirstReward").Last()["activityID"]);
        // the award shows, credited once (by the answer's parser); its confirm closes it
        Assert.Contains("\"1000\"", game.Screen());
        Assert.Equal(diamonds + 100, Player.playerDiamonds);
        Click("PlayerInfoUI/PlayerInfoUICanvas/AwardPop(Clone)/ConfirmButton");
        Assert.DoesNotContain("AwardPop", game.Screen());
    }

    // Not charged yet: the recharge button opens the shop, and again once the shop's pack is loaded; the loading mask goes each time.
    [Fact]
    public void TheFirstChargeRechargeButtonOpensTheShopAndTheLoadingMaskGoes()
    {
        game.Answer("PlayerRechargActivityAction/getFirstReward", "{\"status\":1,\"info\":{\"message\":\"\"},\"data\":[{\"id\":\"1\",\"status\":\"0\"}]}");
        try
        {
            // the tab shown takes no tap: another first
            Choose("AddEnergy", "ActivityAddEnergy", "12:00-14:00");
            string panel = Choose("FirstCharge", "ActivityFirstChargeSmallPanel", "GetAwardBtn (inactive)");
            const string shop = "Canvas/MainMap/Activity/Parent/VipShopPrefab(Clone)";
            for (int i = 0; i < 2; i++)
            {
                Click(panel + "/RechargeBtn");
                Assert.True(game.RunUntil(() => game.Screen(shop + "/effect") != ""));
                Assert.Equal("", game.Screen("NetLoading"));
                Click(shop + "/Close");
            }
        }
        finally
        {
            game.Restore("PlayerRechargActivityAction/getFirstReward");
        }
    }

    [Fact]
    public void AFreeShakeOfTheMoneyTreeIsMadeAndCounted()
    {
        string tree = Choose("ShakeTree", "ActivityShakeTreeSmallPanel", "\"3/3\"");
        // the server counts the shake: its next answer says one free shake is used
        game.Answer("playerMoneyTreeAction/getInitParam", "{\"status\":1,\"info\":{\"message\":\"\"},\"data\":{\"sysAllNum\":10,\"sysFreeNum\":3,\"alreadyPayNum\":0,\"alreadyFreeNum\":1,\"countdown\":3600,\"freeCountdown\":300,\"payDiamondsNum\":\"10\"}}");
        try
        {
            float golds = Player.playerGolds;
            int shakes = game.Sent("playerMoneyTreeAction/freePlay").Count;
            Click(tree + "/FreeButton");
            Assert.True(game.RunUntil(() => game.Screen().Contains("\"2/3\"")));
            Assert.Equal(shakes + 1, game.Sent("playerMoneyTreeAction/freePlay").Count);
            Assert.Equal(golds + 200, Player.playerGolds);
        }
        finally
        {
            game.Restore("playerMoneyTreeAction/getInitParam");
        }
    }

    // A ticket draw of the fortune cat during its free draw's countdown reloads its info but starts no second countdown:
    // when the countdown runs out the info is asked once more, not once per countdown.
    [Fact]
    public void AFortuneCatDrawDuringTheCountdownKeepsOneCountdown()
    {
        const string info = "playerMoneyCatAction/getInitParam";
        game.Answer(info, "{\"status\":1,\"info\":{\"message\":\"\"},\"data\":{\"sysFreeNum\":1,\"alreadyFreeNum\":1,\"playerFreePropNum\":1,\"countdown\":5,\"singlePayDiamondsNum\":20,\"manyPayDiamondsNum\":180,\"reward\":[{\"propID\":\"1\"},{\"propID\":\"2\"},{\"propID\":\"3\"},{\"propID\":\"5\"}]}}");
        try
        {
            string cat = Choose("FortuneCat", "ActivityFortuneCatSmallPanel", "00:00:05");
            int asked = game.Sent(info).Count;
            Click(cat + "/LotteryOnceButton");
            Assert.True(game.Answered(info, asked + 1));
            Assert.Single(game.Sent("playerMoneyCatAction/propPlay"));
            // the countdown's end reloads the info, now with the free draw due
            game.Restore(info);
            Assert.True(game.RunUntil(() => game.Screen(cat).Contains("本次免费")));
            // and no other countdown ends within a countdown's length (5 s) to ask it again
            game.RunUntil(() => game.Sent(info).Count > asked + 2, 150);
            Assert.Equal(asked + 2, game.Sent(info).Count);
        }
        finally
        {
            game.Restore(info);
        }
    }

    [Fact]
    public void AnEnergyBonusIsTaken()
    {
        string panel = Choose("AddEnergy", "ActivityAddEnergy", "12:00-14:00");
        Click(panel + "/Scroll2/Mask/Items/energyItem0(Clone)/type3");
        Assert.True(game.RunUntil(() => game.Screen().Contains("体力+5")));
        Assert.Equal("1", game.Sent("StrengthActivityAction/addStrength").Last()["id"]);
    }

    [Fact]
    public void TheSignMonthlyAndTaskPanelsGiveTheirRewards()
    {
        string hualun = Choose("Hualun", "ActivityHualunSmallPanel", "累签3天");
        Click(hualun + "/Grid/SignItem(Clone)#2/btn");
        Assert.True(game.RunUntil(() => game.Sent("PlayerActivityAction/getSignReceiveReward").Count == 1));
        Assert.Equal("2", game.Sent("PlayerActivityAction/getSignReceiveReward").Single()["signNum"]);
        game.Answer("PlayerCardAction/getCardStatus", "{\"status\":1,\"info\":{\"message\":\"\"},\"data\":{\"status\":\"1\"}}");
        try
        {
            string monthly = Choose("Monthly", "ActivityMonthlySmallPanel", "领取奖励");
            Click(monthly + "/btn");
            Assert.True(game.RunUntil(() => game.Screen().Contains("DisEnablebtn [button]")));
            Assert.Equal("8", game.Sent("PlayerCardAction/receiveFirstCardReward").Last()["activityID"]);
        }
        finally
        {
            game.Restore("PlayerCardAction/getCardStatus");
        }
        string task = Choose("Task", "ActivityTaskSmallPanel", "通过任意关卡3次");
        Click(task + "/Grid/TaskRow(Clone)/btn");
        Assert.True(game.RunUntil(() => game.Screen().Contains("领取成功")));
        Assert.Single(game.Sent("PlayerAction/getDailyTaskReward"));
    }

    [Fact]
    public void TheChengqiPanelLeadsToTheLoginRewardsAndTheRechargeFormSendsThePhoneNumber()
    {
        string chengqi = Choose("Chengqi", "ActivityChengqiSmallPanel", "<chengqi_bg>");
        Click(chengqi);
        Assert.True(game.RunUntil(() => game.Screen().Contains("ActivityLoginRewardSmallPanel(Clone)")));
        string recharge = Choose("Recharge", "ActivityRechargeSmallPanel", "0/168");
        // the panel asks the server for its activity (id 7) only, never for the prefab's empty data
        Assert.All(game.Sent("PlayerActivityUserAction/getActivityUserStatus"), r => Assert.Equal("7", r["activityID"]));
        Click(recharge + "/BtnImage");
        Assert.True(game.RunUntil(() => game.Screen().Contains("ActivityRechargeSmallPanelPrefabs(Clone)")));
        // the number typed into the form's two fields shows in the texts it reads
        string form = "PlayerInfoUI/PlayerInfoUICanvas/ActivityRechargeSmallPanelPrefabs(Clone)";
        game.Player.Do("type " + form + "/Input1 13800138000");
        game.Player.Do("type " + form + "/Input2 13800138000");
        Click(form + "/Submit");
        Assert.True(game.RunUntil(() => game.Screen().Contains("您已经成功提交")));
        Assert.Equal("13800138000", game.Sent("PlayerActivityUserAction/addActivityUser").Last()["mobile"]);
        Assert.DoesNotContain("ActivityRechargeSmallPanelPrefabs(Clone)", game.Screen());
        // chosen again, its pack already loaded, the panel leaves no loading mask
        Choose("Chengqi", "ActivityChengqiSmallPanel", "<chengqi_bg>");
        Assert.True(game.RunUntil(() => game.Screen("NetLoading") == ""));
    }

    [Fact]
    public void TheRechargeFormWithoutAPhoneNumberIsRefused()
    {
        string recharge = Choose("Recharge", "ActivityRechargeSmallPanel", "0/168");
        Click(recharge + "/BtnImage");
        Assert.True(game.RunUntil(() => game.Screen().Contains("ActivityRechargeSmallPanelPrefabs(Clone)")));
        string form = "PlayerInfoUI/PlayerInfoUICanvas/ActivityRechargeSmallPanelPrefabs(Clone)";
        int sent = game.Sent("PlayerActivityUserAction/addActivityUser").Count;
        Click(form + "/Submit");
        Assert.Contains("请输入11位数字", game.Screen());
        Assert.Equal(sent, game.Sent("PlayerActivityUserAction/addActivityUser").Count);
        Click(form + "/DestiryThis");
    }

    [Fact]
    public void RefusedConsumptionAndRechargeRewardsShowTheMessageAndMarkNothing()
    {
        Refused("CumulativeConsumer", "ActivityCumulativeConsumerSmallPanel", "累计消费100钻石", "receiveConsumptionReward", "");
        Refused("CumulativeRecharge", "ActivityCumulativeRechargeSmallPanel", "累计充值30元", "receiveRechargeReward", "#2");
    }

    // A cumulative panel's row ready to be taken, refused by the server: its message shows, no 领取成功, the row stays to be taken.
    void Refused(string tab, string panel, string row, string action, string index)
    {
        action = "PlayerRechargActivityAction/" + action;
        game.Answer(action, "{\"status\":0,\"info\":{\"message\":\"" + row + "未达成\"}}");
        try
        {
            string item = Choose(tab, panel, row) + "/Grid/ActivityCumulativeItem(Clone)" + index;
            int taken = game.Screen().Split("领取成功").Length;
            Click(item + "/btn");
            Assert.True(game.RunUntil(() => game.Screen().Contains(row + "未达成")));
            // no new 领取成功 (an earlier one may fade meanwhile)
            Assert.True(game.Screen().Split("领取成功").Length <= taken);
            Assert.Equal(1, GamePlayer.Find(item).GetComponent<ActivityCumulativeItem>().data.CurState);
        }
        finally
        {
            game.Restore(action);
        }
    }
}
