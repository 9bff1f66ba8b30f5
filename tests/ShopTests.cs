// Jobs 10-12: energy (count, regain timer, buying energy), the shop and payment, VIP and the monthly card.
using System;
using System.Linq;
using UnityEngine;
using WelroTro.Data.PlayerData;
using WelroTro.Data.Shop;
using Xunit;

public class ShopTests : IClassFixture<GameFixture>
{
    readonly GameFixture game;

    public ShopTests(GameFixture game)
    {
        this.game = game;
    }

    static PlayerData Data
    {
        get { return PlayerInfo.instance.playerData; }
    }

    static T Find<T>() where T : Component
    {
        return UnityEngine.Object.FindObjectOfType<T>();
    }

    // The shop as MainMap_Change makes it once its bundle (common/VipShopPrefab) is there: the prefab under the canvas, told
    // which page to open. (The bundle itself does not load here: no asset list is served.)
    VipShopMain OpenShop(ShopType type)
    {
        GameObject prefab = Resources.Load("common/VipShopPrefab") as GameObject;
        GameObject go = UnityEngine.Object.Instantiate(prefab) as GameObject;
        go.transform.SetParent(GameObject.Find("PlayerInfoUICanvas").transform);
        VipShopMain shop = go.GetComponent<VipShopMain>();
        shop.curShopType = type;
        game.Player.Do("frames 2");
        return shop;
    }

    // The energy board as MainMap_Change.GoBuyEnergy makes it once its bundle (common/EnergyBoard) is there.
    GameObject OpenEnergyBoard()
    {
        GameObject prefab = Resources.Load("common/EnergyBoard") as GameObject;
        GameObject board = UnityEngine.Object.Instantiate(prefab) as GameObject;
        board.transform.parent = GameObject.Find("PlayerInfoUICanvas").transform;
        game.Player.Do("frames 2");
        return board;
    }

    // Lets the answers still on their way arrive (a sync answer sets the player's diamonds and energy).
    void Settle()
    {
        game.Player.Do("frames 30");
    }

    void Close(Component screen)
    {
        UnityEngine.Object.Destroy(screen.gameObject);
        game.Player.Do("frames 2");
    }

    // Job 10: the energy count and the time to the next point show and count down.
    [Fact]
    public void EnergyCountAndRegainTimerShowAndCount()
    {
        Settle();
        Data.playerMaxEnergy = 30;
        Data.playerRemainEnergy = 25;
        Data.energyLastGiveTime = DateTime.Now.AddSeconds(-10);
        var top = new GameObject("EnergyTop");
        top.transform.SetParent(GameObject.Find("PlayerInfoUICanvas").transform, false);
        Frames.Placeholder("EnergyShow").transform.SetParent(top.transform, false);
        Frames.Placeholder("EnergyTime").transform.SetParent(top.transform, false);
        var count = top.transform.Find("EnergyShow").gameObject.AddComponent<PlayerInfoUITopEnergyShow>();
        var timer = top.transform.Find("EnergyTime").gameObject.AddComponent<PlayerInfoUITopEnergyTimeShow>();
        game.Player.Do("frames 3");

        Assert.Equal("25/30", count.text.text);
        Assert.True(timer.typeNoraml.activeSelf);
        Assert.False(timer.typeDouble.activeSelf);
        Assert.False(timer.typeInfinite.activeSelf);
        Assert.Matches(@"^\d\d:\d\d$", timer.text.text);
        TimeSpan left = TimeSpan.ParseExact(timer.text.text, @"mm\:ss", null);
        Assert.InRange(left.TotalSeconds, Data.flashRefillTimer - 20, Data.flashRefillTimer - 9);

        // A point comes back when its time has passed, and the count follows.
        Data.energyLastGiveTime = DateTime.Now.AddSeconds(-Data.flashRefillTimer - 5);
        game.Player.Do("frames 5");
        Assert.Equal(26, Data.playerRemainEnergy);
        Assert.Equal("26/30", count.text.text);
        UnityEngine.Object.Destroy(top);
    }

    // Job 10: buying energy spends diamonds and fills the energy (the energy board's "fill up" goods, shop item 7).
    [Fact]
    public void BuyingEnergySpendsDiamondsAndFillsTheEnergy()
    {
        Settle();
        Data.playerMaxEnergy = 30;
        Data.playerRemainEnergy = 12;
        Data.energyLastGiveTime = DateTime.Now;
        Data.allEneryLeftCount = 3;
        Data.playerDiamonds = 100;
        GameObject board = OpenEnergyBoard();
        var fill = board.GetComponentsInChildren<SpecialEnergyItem>().First(i => i.type == SpecialEnergyType.AllEnery);
        Assert.Equal("20", fill.SpendNum.text);
        Assert.Equal("12/30", BuyEnergyBoard.instance.EnergyNum.text);

        int sent = game.Sent("PlayerShopAction/playerBuyGoods").Count;
        fill.ClickBuy();
        game.RunUntil(() => Data.playerRemainEnergy == 30);
        Assert.Equal(30, Data.playerRemainEnergy);
        Assert.Equal(80, (int)Data.playerDiamonds);
        Assert.Equal("7", game.Sent("PlayerShopAction/playerBuyGoods").Skip(sent).First()["shopGoodsID"]);
        game.Player.Do("frames 2");
        Assert.Contains("30/30", game.Screen());
        Close(board.transform);
    }

    // Too few diamonds for energy: nothing is sent or spent, the buy board steps aside for the diamond shop.
    [Fact]
    public void BuyingEnergyWithTooFewDiamondsSendsNothing()
    {
        Settle();
        Data.playerDiamonds = 3;
        int energy = Data.playerRemainEnergy;
        GameObject board = OpenEnergyBoard();
        var charge = board.GetComponentsInChildren<BuyEnergyItem>()[1];     // shop item 23, paid with diamonds

        int sent = game.Sent("PlayerShopAction/playerBuyGoods").Count;
        charge.OnClickBuy();
        var buy = board.GetComponentsInChildren<BuyBattleItem>().Last();     // the one opened (after the prefab's own)
        Assert.Equal("超级充电", buy.name.text);
        Assert.Equal("10", buy.price.text);
        buy.BuyButtonClick();
        game.Player.Do("frames 5");
        Assert.False(buy.gameObject.activeSelf);
        Assert.Equal(3, (int)Data.playerDiamonds);
        Assert.Equal(energy, Data.playerRemainEnergy);
        Assert.Equal(sent, game.Sent("PlayerShopAction/playerBuyGoods").Count);
        Close(board.transform);
    }

    // Job 10: asking friends for energy (the battery friends give, shop item 22): the friends not asked yet are listed,
    // the chosen ones are sent the request.
    [Fact]
    public void AskingFriendsForEnergySendsTheChosenFriends()
    {
        Settle();
        GameObject board = OpenEnergyBoard();
        int marks = game.Sent("PlayerFriendAction/GetSendMailMark").Count;
        board.GetComponentsInChildren<BuyEnergyItem>()[0].OnClickBuy();
        game.RunUntil(() => game.Sent("PlayerFriendAction/GetSendMailMark").Count > marks);
        game.Player.Do("frames 5");
        int friends = FriendDataList.GetInstance().GetNotAskEneryFriendDataList().Count;
        Assert.True(friends > 0);

        // The ask board as AskEnergyManager makes it once its bundle (common/AskEnergy) is there.
        GameObject ask = UnityEngine.Object.Instantiate(Resources.Load("common/AskEnergy") as GameObject) as GameObject;
        ask.transform.SetParent(board.transform.parent);
        AskEnergyBoard askBoard = ask.GetComponent<AskEnergyBoard>();
        game.RunUntil(() => ask.GetComponentsInChildren<AskEnergyItem>().Length == friends, 60);
        AskEnergyItem[] items = ask.GetComponentsInChildren<AskEnergyItem>();
        Assert.Equal(friends, items.Length);
        Assert.Equal("(已选0)", askBoard.chooseNum.text);

        askBoard.ClickChooseAll();
        Assert.Equal("(已选" + friends + ")", askBoard.chooseNum.text);
        int sent = game.Sent("PlayerFriendAction/sendFriendMail").Count;
        askBoard.ClickButtonSend();
        game.RunUntil(() => game.Sent("PlayerFriendAction/sendFriendMail").Count > sent);
        game.Player.Do("frames 5");
        var request = game.Sent("PlayerFriendAction/sendFriendMail").Skip(sent).First();
        Assert.Equal(string.Join(",", items.Select(i => i.friendData.Item_Id)), request["accepterID"]);
        Assert.Equal("2", request["type"]);
        Assert.Contains("发送成功", game.Screen());
        Assert.Empty(FriendDataList.GetInstance().GetNotAskEneryFriendDataList());
        foreach (AskEnergyItem item in items) item.friendData.Item_IsAskPhysical = false;
        Close(board.transform);
    }

    // Job 11: the shop lists its goods by type; buying one spends its currency and adds the goods.
    [Fact]
    public void TheShopListsGoodsAndBuyingSpendsTheirCurrency()
    {
        Settle();
        Data.playerDiamonds = 100;
        Data.playerGolds = 500;
        VipShopMain shop = OpenShop(ShopType.Type_Prop);
        PropGridPanel grid = shop.PropGridPanel.GetComponent<PropGridPanel>();
        game.RunUntil(() => grid.GetComponentsInChildren<ShopPropItem>().Any(i => i.data != null));
        string screen = game.Screen();
        Assert.Contains("加步数", screen);
        Assert.Contains("小炸弹", screen);
        ShopPropItem[] items = grid.GetComponentsInChildren<ShopPropItem>().Where(i => i.data != null).ToArray();
        Assert.All(items, i => Assert.Equal(ShopType.Type_Prop, i.data.Item_Type));

        // A prop paid with diamonds.
        int before = PropCkDataList.GetInstance().GetBuyNumber(1);
        int sent = game.Sent("PlayerShopAction/playerBuyGoods").Count;
        GamePlayer.Click(items.First(i => i.data.Item_Id == 1).btn.gameObject);
        BuyPanel buy = grid.GetComponentsInChildren<BuyPanel>().Last();     // the one opened (after the prefab's own)
        Assert.Equal("加步数", buy.name.text);
        Assert.Equal("10", buy.price.text);
        buy.BuyButtonClick();
        game.RunUntil(() => (int)Data.playerDiamonds == 90);
        Assert.Equal(90, (int)Data.playerDiamonds);
        Assert.Equal(before + 1, PropCkDataList.GetInstance().GetBuyNumber(1));
        Assert.Equal("1", game.Sent("PlayerShopAction/playerBuyGoods").Skip(sent).First()["shopGoodsID"]);

        // A prop paid with gold.
        GamePlayer.Click(items.First(i => i.data.Item_Id == 3).btn.gameObject);
        grid.GetComponentsInChildren<BuyPanel>().Last().BuyButtonClick();
        game.RunUntil(() => (int)Data.playerGolds == 400);
        Assert.Equal(400, (int)Data.playerGolds);
        Assert.Equal(90, (int)Data.playerDiamonds);
        Close(shop);
    }

    // Job 11, the older shop (ShopMain): its tabs list the goods of their type; a row opens the buy panel.
    [Fact]
    public void TheShopTabsListGoodsByType()
    {
        Settle();
        int syncs = game.Sent("SynchroDataAction/index").Count;
        ShopMain.OpenShopPanel(ShopType.Type_Prop);
        ShopMain shop = Find<ShopMain>();
        game.RunUntil(() => shop.ShopGridPanel.activeSelf && shop.ShopGridPanel.GetComponentsInChildren<ShopItem>().Length > 0);
        // With the goods loaded the shop syncs the player's data (the server's answer sets the diamonds).
        game.RunUntil(() => game.Sent("SynchroDataAction/index").Count > syncs);
        game.Player.Do("frames 10");
        Data.playerDiamonds = 100;
        int before = PropCkDataList.GetInstance().GetBuyNumber(2);
        ShopItem[] items = shop.ShopGridPanel.GetComponentsInChildren<ShopItem>();
        Assert.Equal(ShopDataList.GetInstance().GetShopdataByType(ShopType.Type_Prop).Count, items.Length);
        Assert.Contains("彩虹球", game.Screen());

        game.Player.Do("click PlayerInfoUI/PlayerInfoUICanvas/ShopPrefabVertical(Clone)/TopButtons/DiamondBtn");
        items = shop.ShopGridPanel.GetComponentsInChildren<ShopItem>();
        Assert.Equal(new[] { "60钻石", "300钻石" }, items.Select(i => i.name.text));
        Assert.Equal("6", items[0].price.text);

        game.Player.Do("click PlayerInfoUI/PlayerInfoUICanvas/ShopPrefabVertical(Clone)/TopButtons/ActivityBtn");
        Assert.True(shop.ActivityGridPanel.activeSelf);
        Assert.False(shop.ShopGridPanel.activeSelf);
        Assert.Single(shop.ActivityGridPanel.GetComponentsInChildren<ActivityShopItem>());

        game.Player.Do("click PlayerInfoUI/PlayerInfoUICanvas/ShopPrefabVertical(Clone)/TopButtons/PropBtn");
        ShopItem rainbow = shop.ShopGridPanel.GetComponentsInChildren<ShopItem>().First(i => i.data.Item_Id == 2);
        GamePlayer.Click(rainbow.btn.gameObject);
        BuyPanel buy = shop.GetComponentsInChildren<BuyPanel>().Last();
        buy.MoreButtonClick();
        Assert.Equal("2", buy.count.text);
        Assert.Equal("30", buy.price.text);
        buy.BuyButtonClick();
        game.RunUntil(() => (int)Data.playerDiamonds == 70);
        Assert.Equal(70, (int)Data.playerDiamonds);
        Assert.Equal(before + 2, PropCkDataList.GetInstance().GetBuyNumber(2));
        shop.BackMapsences();
        game.Player.Do("frames 2");
    }

    // Too few diamonds: the game's prompt, nothing is bought.
    [Fact]
    public void BuyingWithTooFewDiamondsShowsThePrompt()
    {
        Settle();
        Data.playerDiamonds = 5;
        ShopData goods = ShopDataList.GetInstance().GetShopdata(2);
        int before = PropCkDataList.GetInstance().GetBuyNumber(2);
        int sent = game.Sent("PlayerShopAction/playerBuyGoods").Count;
        ShopDataList.GetInstance().BuyCallBack(goods, 1, goods.Item_SpendData.Value);
        game.Player.Do("frames 5");
        Assert.Contains("钻石不足", game.Screen());
        Assert.Equal(5, (int)Data.playerDiamonds);
        Assert.Equal(before, PropCkDataList.GetInstance().GetBuyNumber(2));
        Assert.Equal(sent, game.Sent("PlayerShopAction/playerBuyGoods").Count);
    }

    // A refused purchase gives the server's message and grants nothing.
    [Fact]
    public void ARefusedPurchaseShowsTheServersMessage()
    {
        Settle();
        Data.playerDiamonds = 100;
        game.Answer("PlayerShopAction/playerBuyGoods", "{\"status\":0,\"info\":{\"message\":\"商品已下架\"},\"data\":{}}");
        ShopData goods = ShopDataList.GetInstance().GetShopdata(1);
        int before = PropCkDataList.GetInstance().GetBuyNumber(1);
        int sent = game.Sent("PlayerShopAction/playerBuyGoods").Count;
        ShopDataList.GetInstance().BuyCallBack(goods, 1, goods.Item_SpendData.Value);
        game.RunUntil(() => game.Sent("PlayerShopAction/playerBuyGoods").Count > sent);
        game.Player.Do("frames 10");
        game.Restore("PlayerShopAction/playerBuyGoods");
        Assert.Contains("商品已下架", game.Screen());
        Assert.Equal(100, (int)Data.playerDiamonds);
        Assert.Equal(before, PropCkDataList.GetInstance().GetBuyNumber(1));
    }

    // Diamonds are paid with money: the pay goes to the platform's billing, which answers unpaid; nothing is granted.
    [Fact]
    public void PayingMoneyForDiamondsAnswersUnpaidAndGrantsNothing()
    {
        Settle();
        Data.playerDiamonds = 100;
        VipShopMain shop = OpenShop(ShopType.Type_Diamond);
        ShopGridPanel grid = shop.ShopGridPanel.GetComponent<ShopGridPanel>();
        game.RunUntil(() => grid.GetComponentsInChildren<VipShopItem>().Any(i => i.data != null));
        Assert.Contains("60钻石", game.Screen());
        Assert.Contains("￥6", game.Screen());
        VipShopItem item = grid.GetComponentsInChildren<VipShopItem>().First(i => i.data != null && i.data.Item_Id == 10);
        Assert.Equal(SpendType.Type_Money, item.data.Item_SpendData.Types);

        int sent = game.Sent("PlayerShopAction/playerBuyGoods").Count;
        GamePlayer.Click(item.btn.gameObject);
        game.Player.Do("frames 30");
        Assert.Equal(100, (int)Data.playerDiamonds);
        Assert.Equal(sent, game.Sent("PlayerShopAction/playerBuyGoods").Count);
        Close(shop);
    }

    // Job 12: the VIP level and its rewards show, and a reward is taken.
    [Fact]
    public void VipRewardsShowAndOneIsTaken()
    {
        Settle();
        VipDataList vip = VipDataList.GetInstance();
        vip.CurLv = 1;
        vip.ReceiveReward = new int[] { 1, 0, 0 };
        Data.playerGolds = 0;
        VipShopMain shop = OpenShop(ShopType.Type_Vip);
        VipDetailPanel panel = shop.VipDetailPanel.GetComponent<VipDetailPanel>();
        string screen = game.Screen();
        Assert.Contains("每日登录多送100金币", screen);
        Assert.Equal("领取", panel.ReceiveText.text);
        Assert.True(panel.ReceiveButton.enabled);

        int sent = game.Sent("PlayerVipAction/receiveVipReward").Count;
        panel.ReceiveCallBack();
        game.RunUntil(() => vip.ReceiveReward[0] == 2);
        Assert.Equal(2, vip.ReceiveReward[0]);
        Assert.Equal("1", game.Sent("PlayerVipAction/receiveVipReward").Skip(sent).First()["level"]);
        Assert.Equal(500, (int)Data.playerGolds);
        Assert.Equal("已领", panel.ReceiveText.text);
        Assert.False(panel.ReceiveButton.enabled);

        // A level not reached yet cannot be taken.
        panel.MoveToIndex(2, true);
        Assert.False(panel.ReceiveButton.enabled);
        Close(shop);
    }

    // Job 12: the monthly card shows its state and takes its daily reward.
    [Fact]
    public void TheMonthlyCardShowsItsStateAndTakesItsDailyReward()
    {
        Settle();
        VipDataList vip = VipDataList.GetInstance();
        vip.AddMyMonthlyDataByID(1001, 12);
        vip.isReceive = false;
        Data.playerDiamonds = 0;
        VipShopMain shop = OpenShop(ShopType.Type_Monthly);
        MonthlyDetailPanel panel = shop.MonthlyDetailPanel.GetComponent<MonthlyDetailPanel>();
        MonthlyElement normal = panel.GetComponentsInChildren<MonthlyElement>().First(e => e.name == "NormalMonthlyElement");
        MonthlyElement senior = panel.GetComponentsInChildren<MonthlyElement>().First(e => e.name == "SeniorMonthlyElement");
        Assert.True(normal.RenewButton.gameObject.activeSelf);      // the card held: its days left, renew
        Assert.Equal("12", normal.RemainTime.text);
        Assert.Equal("X10", normal.WelfareEveryDayValue.text);
        Assert.True(senior.BuyButton.gameObject.activeSelf);        // the card not held: its price, buy
        Assert.Equal("￥68.00", senior.PriceValue.text);
        Assert.True(panel.ReciveBtn.gameObject.activeSelf);
        Assert.Equal("领取奖励", panel.ReciveText.text);

        panel.ReceiveCallBack();
        game.RunUntil(() => vip.isReceive);
        Assert.True(vip.isReceive);
        Assert.Equal(10, (int)Data.playerDiamonds);
        Assert.Equal("今日已领", panel.ReciveTextDark.text);

        // Buying the other card is paid with money: the billing answers unpaid, no card and no diamonds come.
        panel.BuyCallBack(senior);
        game.Player.Do("frames 30");
        Assert.Null(vip.GetMyMonthlyDataByID(1002));
        Assert.Equal(10, (int)Data.playerDiamonds);
        Assert.True(senior.BuyButton.gameObject.activeSelf);
        Close(shop);
        vip.MyMonthlyDataList.Clear();
    }
}

