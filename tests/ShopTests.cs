// Jobs 10-12 from the map: energy (the top bar, its board, buying, asking friends), the shop and payment, VIP and the
// monthly card. The player's state comes from the server's sync answer at a new login.
using System;
using System.Linq;
using UnityEngine;
using WelroTro.Data.PlayerData;
using Xunit;

public class ShopTests : IClassFixture<GameFixture>
{
    const string Top = "PlayerInfoUI/PlayerInfoUICanvas/TopBar";
    const string Board = "PlayerInfoUI/EnergyBoard(Clone)";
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

    // Logs out (the settings' account tab) and in again, the sync answering the player's state with these changes (from, to, ...).
    void LogInAgain(params string[] changes)
    {
        game.Player.Do("click Canvas/MainMap/GoToSetting");
        game.Player.Do("click Canvas/MainMap/BagParent/settin(Clone)/TopBtns/UserBtn");
        game.Player.Do("click Canvas/MainMap/BagParent/settin(Clone)/ObjUser/BtnQuit");
        Assert.True(game.RunUntil(() => Application.loadedLevelName == "Loading" && Shown("StartButton")));
        // the last energy point came ten seconds ago
        string now = DateTime.Now.AddSeconds(-10).ToString("yyyy-MM-dd HH:mm:ss");
        string answer = sync.Replace("2026-12-10 08:00:00", now);
        for (int i = 0; i + 1 < changes.Length; i += 2) answer = answer.Replace(changes[i], changes[i + 1]);
        game.Answer(Sync, answer);
        game.Player.Do("frames 5");
        game.Player.Do("click Canvas/StartButton/TouristLoginButton");
        Assert.True(game.RunUntil(() => Application.loadedLevelName == "MapScene" && Shown(Top), 900));
        game.Answer(Sync, sync);
        game.Answer("LoginGame/login", login);
        game.Player.Do("frames 30");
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

    // Job 10: the top bar shows the energy and its regain timer; its board fills the energy for diamonds and asks friends.
    [Fact]
    public void EnergyShowsOnTheMapAndItsBoardBuysAndAsksFriends()
    {
        LogInAgain("\"energyNum\":\"30\"", "\"energyNum\":\"12\"", "\"diamondsNum\":\"50\"", "\"diamondsNum\":\"100\"", "\"energyMark\":{\"energyNum\":\"0\"", "\"energyMark\":{\"energyNum\":\"3\"");
        Assert.Equal("12/30", Text(Top + "/Energy/text"));
        Assert.Equal("100", Text(Top + "/Diamonds/text"));
        Assert.Matches(@"^\d\d:\d\d$", Text(Top + "/EnergyTime/text"));

        Click(Top + "/OnClickEnergy");
        Assert.Equal("20", Text(Board + "/Special/AllEnery/SpendNum"));
        int sent = Bought();
        Click(Board + "/Special/AllEnery/ClickBuy");
        Assert.True(game.RunUntil(() => Data.playerRemainEnergy == 30));
        Assert.Equal("7", game.Sent("PlayerShopAction/playerBuyGoods").Skip(sent).First()["shopGoodsID"]);
        game.Player.Do("frames 5");
        Assert.Equal("30/30", Text(Top + "/Energy/text"));
        Assert.True(game.RunUntil(() => Text(Top + "/Diamonds/text") == "80", 120));

        // the battery friends give (shop item 22): the ask board lists the friends, all are chosen and asked
        Click(Board + "/Items/Battery/btnBuy");
        Click("PlayerInfoUI/AskEnergy(Clone)/Sliding/ItemPage(Clone)/askItemPrefab(Clone)/ClickIcon");
        Assert.Equal("(已选1)", Text("PlayerInfoUI/AskEnergy(Clone)/chooseNum"));
        Click("PlayerInfoUI/AskEnergy(Clone)/ClickChooseAll");
        Assert.Equal("(已选3)", Text("PlayerInfoUI/AskEnergy(Clone)/chooseNum"));
        int asked = game.Sent("PlayerFriendAction/sendFriendMail").Count;
        Click("PlayerInfoUI/AskEnergy(Clone)/ClickButtonSend");
        Assert.True(game.RunUntil(() => game.Sent("PlayerFriendAction/sendFriendMail").Count > asked));
        game.Player.Do("frames 10");
        var request = game.Sent("PlayerFriendAction/sendFriendMail").Skip(asked).First();
        Assert.Equal("2", request["type"]);
        Assert.False(string.IsNullOrEmpty(request["accepterID"]));
        Assert.Contains("发送成功", game.Screen());
        Click(Board + "/Cancle");
    }

    // Too few diamonds for a battery: the diamond shop opens instead, nothing is sent or spent.
    [Fact]
    public void BuyingEnergyWithTooFewDiamondsOpensTheDiamondShop()
    {
        LogInAgain("\"diamondsNum\":\"50\"", "\"diamondsNum\":\"3\"");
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
        Click(Board + "/Cancle");
    }
}
