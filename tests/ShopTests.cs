// From the map: energy (the top bar, its board, buying, asking friends), the shop and payment, VIP and the
// monthly card. The player's state comes from the server's sync answer at a new login.
using System;
using System.Linq;
using UnityEngine;
using WelroTro.Data.PlayerData;
using Xunit;

public class ShopTests : IClassFixture<GameFixture>
{
    const string Top = "PlayerInfoUI/PlayerInfoUICanvas/TopLeft/TopBar";
    const string Board = "PlayerInfoUI/PlayerInfoUICanvas/EnergyBoard(Clone)";
    const string Shop = "CanvasMainMap/VipShopPrefab(Clone)";
    const string Sync = "SynchroDataAction/index";
    readonly GameFixture game;
    readonly string sync, login;

    public ShopTests(GameFixture game)
    {
        this.game = game;
        sync = Read(Sync);
        login = Read("LoginGame/login");
    }

    string Read(string action)
    {
        return System.IO.File.ReadAllText(System.IO.Path.Combine(game.DataDir, "server", action + ".json"));
    }

    static PlayerData Data
    {
        get { return PlayerInfo.instance.playerData; }
    }

    bool Shown(string path)
    {
        return GameObject.Find(path) != null;
    }

    // Logs out (the settings' account tab) and in again, the sync and login answering with these changes (from, to, ...;
    // a change of the last point's time 2026-12-10 08:00:00 stands).
    void LogInAgain(params string[] changes)
    {
        game.Player.Do("click Canvas/MainMap/GoToSetting");
        game.Player.Do("click Canvas/MainMap/BagParent/settin(Clone)/TopBtns/UserBtn");
        game.Player.Do("click Canvas/MainMap/BagParent/settin(Clone)/ObjUser/BtnQuit");
        Assert.True(game.RunUntil(() => Application.loadedLevelName == "Loading" && Shown("StartButton")));
        Assert.True(game.Answered());
        string answer = sync, loginAnswer = login;
        for (int i = 0; i + 1 < changes.Length; i += 2)
        {
            answer = answer.Replace(changes[i], changes[i + 1]);
            loginAnswer = loginAnswer.Replace(changes[i], changes[i + 1]);
        }
        // else the last energy point came ten seconds ago
        answer = answer.Replace("2026-12-10 08:00:00", Ago(10));
        game.Answer(Sync, answer);
        game.Answer("LoginGame/login", loginAnswer);
        game.Player.Do("frames 5");
        game.Player.Do("click Canvas/StartButton/TouristLoginButton");
        Assert.True(game.RunUntil(() => Application.loadedLevelName == "MapScene" && Shown(Top), 900));
        game.Answer(Sync, sync);
        game.Answer("LoginGame/login", login);
        game.Player.Do("frames 30");
    }

    static string Ago(int seconds)
    {
        return DateTime.Now.AddSeconds(-seconds).ToString("yyyy-MM-dd HH:mm:ss");
    }

    void Click(string path)
    {
        Assert.True(game.RunUntil(() => Shown(path), 120), path);
        game.Player.Do("click " + path);
        game.Player.Do("frames 5");
    }

    string Text(string path)
    {
        return GameObject.Find(path).GetComponent<UnityEngine.UI.Text>().text;
    }

    int Bought()
    {
        return game.Sent("PlayerShopAction/playerBuyGoods").Count;
    }

    // The top bar shows the energy and its regain timer; its board fills the energy for diamonds and asks friends.
    [Fact]
    public void EnergyShowsOnTheMapAndItsBoardBuysAndAsksFriends()
    {
        LogInAgain("\"energyNum\":\"30\"", "\"energyNum\":\"12\"", "\"diamondsNum\":\"50\"", "\"diamondsNum\":\"100\"", "\"energyMark\":{\"energyNum\":\"0\"", "\"energyMark\":{\"energyNum\":\"3\"");
        Assert.Equal("12/30", Text(Top + "/Energy/text"));
        Assert.Equal("100", Text(Top + "/Diamonds/text"));
        Assert.Matches(@"^\d\d:\d\d$", Text(Top + "/EnergyTime/typeNoraml/text"));

        // the fill-up: its price and how many are left today
        Click(Top + "/OnClickEnergy");
        Assert.Equal("20", Text(Board + "/Special/AllEnery/SpendNum"));
        Assert.Equal("3", Text(Board + "/Special/AllEnery/Info"));
        Assert.Contains("后恢复到", Text(Board + "/Info"));
        int sent = Bought();
        Click(Board + "/Special/AllEnery/ClickBuy");
        Assert.True(game.RunUntil(() => Data.playerRemainEnergy == 30));
        Assert.Equal("7", game.Sent("PlayerShopAction/playerBuyGoods").Skip(sent).First()["shopGoodsID"]);
        game.Player.Do("frames 5");
        Assert.Equal("30/30", Text(Top + "/Energy/text"));
        Assert.False(Shown(Top + "/EnergyTime/typeNoraml/text"));
        Assert.Equal("2", Text(Board + "/Special/AllEnery/Info"));
        Assert.True(game.RunUntil(() => Text(Top + "/Diamonds/text") == "80", 120));

        // a battery bought for diamonds (shop item 23), then used: three points more
        Click(Board + "/Items/SuperBattery/btnHui");
        Click(Board + "/BuyPrefab(Clone)/BuyButton");
        Assert.True(game.RunUntil(() => (int)Data.playerDiamonds == 70));
        Assert.Equal("23", game.Sent("PlayerShopAction/playerBuyGoods").Last()["shopGoodsID"]);
        Click(Board + "/Items/SuperBattery/btnUse");
        Assert.Equal(33, Data.playerRemainEnergy);

        // the battery friends give (shop item 22): the ask board lists the friends, all are chosen and asked
        Click(Board + "/Items/Battery/btnBuy");
        Click("PlayerInfoUI/PlayerInfoUICanvas/AskEnergy(Clone)/Sliding/ItemPage(Clone)/askItemPrefab(Clone)/ClickIcon");
        Assert.Equal("(已选1)", Text("PlayerInfoUI/PlayerInfoUICanvas/AskEnergy(Clone)/chooseNum"));
        Click("PlayerInfoUI/PlayerInfoUICanvas/AskEnergy(Clone)/ClickChooseAll");
        Assert.Equal("(已选3)", Text("PlayerInfoUI/PlayerInfoUICanvas/AskEnergy(Clone)/chooseNum"));
        int asked = game.Sent("PlayerFriendAction/sendFriendMail").Count;
        Click("PlayerInfoUI/PlayerInfoUICanvas/AskEnergy(Clone)/ClickButtonSend");
        Assert.True(game.Answered("PlayerFriendAction/sendFriendMail", asked + 1));
        var request = game.Sent("PlayerFriendAction/sendFriendMail").Skip(asked).First();
        Assert.Equal("2", request["type"]);
        Assert.False(string.IsNullOrEmpty(request["accepterID"]));
        Assert.Contains("发送成功", game.Screen());
        Click(Board + "/Cancle");
    }

    // Energy regained while away (29/30, an hour) stops at the maximum. Too few diamonds for a battery or the double
    // energy: the diamond shop opens instead, nothing is sent or spent, and it closes back to the board.
    [Fact]
    public void BuyingEnergyWithTooFewDiamondsOpensTheDiamondShop()
    {
        LogInAgain("\"diamondsNum\":\"50\"", "\"diamondsNum\":\"3\"", "\"energyNum\":\"30\"", "\"energyNum\":\"29\"", "2026-12-10 08:00:00", Ago(3600));
        Assert.Equal("30/30", Text(Top + "/Energy/text"));
        Assert.False(Shown(Top + "/EnergyTime/typeNoraml/text"));
        Frames.Errors.Clear();
        Click(Top + "/OnClickEnergy");
        Click(Board + "/Items/SuperBattery/btnHui");
        Assert.Equal("10", Text(Board + "/BuyPrefab(Clone)/price"));
        int sent = Bought();
        Click(Board + "/BuyPrefab(Clone)/BuyButton");
        Assert.True(game.RunUntil(() => Shown("PlayerInfoUI/PlayerInfoUICanvas/VipShopPrefab(Clone)/ShopGridPanel")));
        Assert.False(Shown(Board + "/BuyPrefab(Clone)"));
        Assert.Equal(sent, Bought());
        Assert.Equal(3, (int)Data.playerDiamonds);
        Click("PlayerInfoUI/PlayerInfoUICanvas/VipShopPrefab(Clone)/Close");
        Click(Board + "/Special/DoubleEnery/ClickBuy");
        Click("PlayerInfoUI/PlayerInfoUICanvas/VipShopPrefab(Clone)/Close");
        Assert.True(Shown(Board) && !Shown("PlayerInfoUI/PlayerInfoUICanvas/VipShopPrefab(Clone)"));
        Assert.Equal(sent, Bought());
        Assert.Empty(Frames.Errors.Select(e => e.Message));
        Click(Board + "/Cancle");
    }

    // The map's shop shows only the page asked for; a prop is bought through the buy panel (more, less, buy); a
    // diamond pack paid with money goes through the choice of payment and ends unpaid.
    [Fact]
    public void TheShopBuysAPropAndMoneyGoodsEndUnpaid()
    {
        LogInAgain("\"diamondsNum\":\"50\"", "\"diamondsNum\":\"100\"", "\"payType\":0", "\"payType\":2");
        const string shop = "Canvas/MainMap/Activity/Parent/VipShopPrefab(Clone)";
        Click("Canvas/MainMap/Activity/ShopPanelPrefabButtonOnClickCoroutine");
        Assert.True(game.RunUntil(() => Shown(shop + "/effect")));
        Assert.False(Shown(shop + "/PropGridPanel") || Shown(shop + "/ShopGridPanel") || Shown(shop + "/VipDetailPanel") || Shown(shop + "/MonthlyDetailPanel"));
        Click(shop + "/effect/OpenPropGridPanel");
        Assert.True(game.RunUntil(() => game.Screen().Contains("加步数")));
        Assert.False(Shown(shop + "/ShopGridPanel") || Shown(shop + "/effect"));
        string grid = shop + "/PropGridPanel/Grid/Item(Clone)";
        Assert.Equal("加步数", Text(grid + "/PropName"));
        int sent = Bought();
        Click(grid + "/btn");
        string buy = shop + "/PropGridPanel/BuyPanelPrefab(Clone)";
        Click(buy + "/MoreButtonClick");
        Assert.Equal("20", Text(buy + "/price"));
        Click(buy + "/LessButtonClick");
        Assert.Equal("1", Text(buy + "/count"));
        Click(buy + "/BuyButtonClick");
        Assert.True(game.RunUntil(() => Bought() > sent));
        Assert.Equal("1", game.Sent("PlayerShopAction/playerBuyGoods").Last()["shopGoodsID"]);
        Assert.True(game.RunUntil(() => (int)Data.playerDiamonds == 90));

        // the diamond page: a pack paid with money asks how to pay; either way the platform answers unpaid
        Click(shop + "/PropGridPanel/Close");
        Click(shop + "/effect/OpenShopGridPanel");
        Assert.True(game.RunUntil(() => game.Screen().Contains("60钻石")));
        sent = Bought();
        const string pay = "PlayerInfoUI/PlayerInfoUICanvas/PayChoose(Clone)";
        foreach (string way in new[] { "PlatformPay", "SMSPay" })
        {
            Click(shop + "/ShopGridPanel/Grid/Item(Clone)/btn");
            Click(pay + "/" + way);
            game.Player.Do("frames 30");
            Assert.False(Shown(pay));
        }
        Assert.Equal(90, (int)Data.playerDiamonds);
        Assert.Equal(sent, Bought());
        Click(shop + "/ShopGridPanel/Close");
        Click(shop + "/Close");
    }

    // Too few diamonds for a prop: its count goes no higher (plenty of gold doesn't count), and buying shows the game's
    // message, nothing sent or spent.
    [Fact]
    public void BuyingAPropWithTooFewDiamondsShowsTheMessage()
    {
        LogInAgain("\"diamondsNum\":\"50\"", "\"diamondsNum\":\"5\"");
        const string shop = "Canvas/MainMap/Activity/Parent/VipShopPrefab(Clone)";
        Click("Canvas/MainMap/Activity/ShopPanelPrefabButtonOnClickCoroutine");
        Click(shop + "/effect/OpenPropGridPanel");
        Click(shop + "/PropGridPanel/Grid/Item(Clone)/btn");
        string buy = shop + "/PropGridPanel/BuyPanelPrefab(Clone)";
        Click(buy + "/MoreButtonClick");
        Assert.Equal("1", Text(buy + "/count"));
        int sent = Bought();
        Click(buy + "/BuyButtonClick");
        Assert.Contains("钻石不足", game.Screen());
        Assert.Equal(sent, Bought());
        Assert.Equal(5, (int)Data.playerDiamonds);
        Click(shop + "/Close");
    }

    // The top bar's VIP button shows the VIP page, whose reward is taken; its monthly card button shows the cards,
    // the held card's daily reward is taken, and buying the other ends unpaid.
    [Fact]
    public void TheVipRewardAndTheMonthlyCardAreTakenAndACardPurchaseEndsUnpaid()
    {
        LogInAgain("\"amount\":\"0\",\"vipStatus\":[\"0\"", "\"amount\":\"10\",\"vipStatus\":[\"1\"", "\"monthCard\":[\"\",\"\"]", "\"monthCard\":[\"12\",\"\"]");
        int golds = (int)Data.playerGolds, diamonds = (int)Data.playerDiamonds;
        Click(Top + "/OnClickVIP");
        Assert.True(game.RunUntil(() => Shown(Shop + "/VipDetailPanel")));
        Assert.False(Shown(Shop + "/PropGridPanel") || Shown(Shop + "/ShopGridPanel") || Shown(Shop + "/MonthlyDetailPanel"));
        Assert.Contains("每日登录多送100金币", game.Screen());
        Assert.Equal("领取", Text(Shop + "/VipDetailPanel/ReceiveText"));
        Click(Shop + "/VipDetailPanel/ReceiveButton");
        Assert.True(game.RunUntil(() => game.Sent("PlayerVipAction/receiveVipReward").Count > 0));
        Assert.Equal("1", game.Sent("PlayerVipAction/receiveVipReward").Last()["level"]);
        Assert.True(game.RunUntil(() => (int)Data.playerGolds == golds + 500));
        Assert.Equal("已领", Text(Shop + "/VipDetailPanel/ReceiveText"));
        Click(Shop + "/Close");

        Click(Top + "/OnChilkMonthly");
        const string monthly = Shop + "/MonthlyDetailPanel";
        Assert.True(game.RunUntil(() => Shown(monthly + "/ReciveBtn")));
        Assert.False(Shown(Shop + "/VipDetailPanel"));
        Assert.Equal("12", Text(monthly + "/NormalMonthlyElement/RemainTime"));
        Assert.Equal("￥68.00", Text(monthly + "/SeniorMonthlyElement/PriceValue"));
        Click(monthly + "/ReciveBtn");
        Assert.True(game.RunUntil(() => (int)Data.playerDiamonds == diamonds + 10));
        Assert.Equal("今日已领", Text(monthly + "/ReciveTextDark"));
        Click(monthly + "/SeniorMonthlyElement/BuyButton");
        game.Player.Do("frames 30");
        Assert.Null(VipDataList.GetInstance().GetMyMonthlyDataByID(1002));
        Assert.True(Shown(monthly + "/SeniorMonthlyElement/BuyButton"));
        Assert.Equal(diamonds + 10, (int)Data.playerDiamonds);
        Click(Shop + "/Close");
    }

    // An amount past several VIP levels at once (100: VIP3) reaches the last of them: the VIP page's VIP3 reward is taken.
    [Fact]
    public void AnAmountPastSeveralVipLevelsReachesTheLastOfThem()
    {
        LogInAgain("\"amount\":\"0\",\"vipStatus\":[\"0\",\"0\",\"0\"", "\"amount\":\"100\",\"vipStatus\":[\"2\",\"2\",\"1\"");
        Click(Top + "/OnClickVIP");
        Click(Shop + "/VipDetailPanel/RightMove");
        Click(Shop + "/VipDetailPanel/RightMove");
        int sent = game.Sent("PlayerVipAction/receiveVipReward").Count;
        Click(Shop + "/VipDetailPanel/ReceiveButton");
        Assert.True(game.RunUntil(() => game.Sent("PlayerVipAction/receiveVipReward").Count > sent));
        Assert.Equal("3", game.Sent("PlayerVipAction/receiveVipReward").Last()["level"]);
        Assert.True(game.RunUntil(() => Text(Shop + "/VipDetailPanel/ReceiveText") == "已领"));
        Click(Shop + "/Close");
    }

    // A VIP level not reached yet (the VIP page reached from the VIP gift board): its reward cannot be taken, nothing is sent.
    [Fact]
    public void AVipRewardOfALevelNotReachedIsNotTaken()
    {
        LogInAgain("\"amount\":\"0\",\"vipStatus\":[\"0\"", "\"amount\":\"10\",\"vipStatus\":[\"1\"");
        // the VIP gift board (no code of the game opens it) leads to the VIP page too
        game.Player.Do("open GiftVIPBoard");
        Click("Canvas/GiftVIPBoard/ClickShowVIP");
        const string vip = "PlayerInfoUI/PlayerInfoUICanvas/VipShopPrefab(Clone)";
        Click(vip + "/VipDetailPanel/RightMove");
        int sent = game.Sent("PlayerVipAction/receiveVipReward").Count;
        Click(vip + "/VipDetailPanel/ReceiveButton");
        game.Player.Do("frames 10");
        Assert.Equal(sent, game.Sent("PlayerVipAction/receiveVipReward").Count);
        Assert.NotEqual("已领", Text(vip + "/VipDetailPanel/ReceiveText"));
        Click(vip + "/Close");
    }
}
