// With the player in device mode: the start screen's notice, and sign-in, pay and share through the platform
// SDK's bridge (a device with no account signed in: cancelled, unpaid).
using UnityEngine;
using WelroTro.Data.PlayerData;
using Xunit;

public class DeviceTests : IClassFixture<DeviceFixture>
{
    const string Notice = "api/sdk/app/showgamenotification.json";
    readonly GameFixture game;

    public DeviceTests(DeviceFixture game)
    {
        this.game = game;
    }

    // The settings dialog's quit: back to the start screen.
    void QuitToStart()
    {
        game.Player.Do("click Canvas/MainMap/GoToSetting");
        game.Player.Do("click Canvas/MainMap/BagParent/settin(Clone)/ObjUser/BtnQuit");
        Assert.True(game.RunUntil(() => Application.loadedLevelName == "Loading"));
    }

    void TouristToMap()
    {
        game.Player.Do("click Canvas/StartButton/TouristLoginButton");
        Assert.True(game.RunUntil(() => Application.loadedLevelName == "MapScene"));
        game.Player.Do("frames 30");
    }

    // The start screen fetches its notice and shows it until it is closed.
    [Fact]
    public void TheStartScreensNoticeShowsAndCloses()
    {
        int fetched = game.Sent(Notice).Count;
        QuitToStart();
        Assert.True(game.RunUntil(() => game.Screen().Contains("停服维护公告")));
        Assert.Equal(fetched + 1, game.Sent(Notice).Count);
        Assert.Contains("本周四6:00-8:00停服维护", game.Screen());
        game.Player.Do("click Canvas/CoverNotice/noticeBoard/CloseButton");
        Assert.DoesNotContain("CoverNotice", game.Screen());
        TouristToMap();
    }

    // A notice without content is not shown.
    [Fact]
    public void AnEmptyNoticeIsNotShown()
    {
        game.Answer(Notice.Replace(".json", ""), "{\"id\":\"2\",\"title\":\"空公告\"}");
        int fetched = game.Sent(Notice).Count;
        QuitToStart();
        Assert.True(game.RunUntil(() => game.Sent(Notice).Count > fetched && !game.Screen().Contains("CoverNotice")));
        game.Restore(Notice.Replace(".json", ""));
        Assert.DoesNotContain("空公告", game.Screen());
        TouristToMap();
    }

    // The SDK's sign-in is cancelled (the start screen stays and can be pressed again), a real-money good is
    // cancelled and grants nothing, a WeChat share is cancelled with the SDK's message.
    [Fact]
    public void SignInPayAndShareAreCancelledUnpaid()
    {
        QuitToStart();
        int logins = game.Sent("LoginGame/login").Count;
        game.Player.Do("click Canvas/StartButton/AccountLoginButton");
        game.Player.Do("frames 10");
        Assert.Equal("Loading", Application.loadedLevelName);
        Assert.Equal(logins, game.Sent("LoginGame/login").Count);
        Assert.False(Object.FindObjectOfType<LoginBtnJudge>().isLogIn);
        TouristToMap();

        PlayerData data = PlayerInfo.instance.playerData;
        float diamonds = data.playerDiamonds, paid = VipDataList.GetInstance().CurExValue;
        game.Player.Do("click PlayerInfoUI/PlayerInfoUICanvas/TopLeft/TopBar/OnClickDiamond");
        Assert.True(game.RunUntil(() => game.Screen().Contains("60钻石")));
        game.Player.Do("click CanvasMainMap/VipShopPrefab(Clone)/ShopGridPanel/Grid/Item(Clone)/btn");
        game.Player.Do("frames 10");
        Assert.Equal(diamonds, data.playerDiamonds);
        Assert.Equal(paid, VipDataList.GetInstance().CurExValue);

        game.Player.Do("click PlayerInfoUI/PlayerInfoUICanvas/TopLeft/TopBar/OnChilkShareAward");
        Assert.True(game.RunUntil(() => game.Screen().Contains("ShareAward(Clone)")));
        game.Player.Do("click PlayerInfoUI/PlayerInfoUICanvas/ShareAward(Clone)/OnClickShare");
        game.Player.Do("frames 2");
        Assert.Contains("分享已取消", game.Screen());
    }

    // The win screen's show-off shares to WeChat through the bridge, which cancels it with the SDK's message.
    [Fact]
    public void TheWinScreensShareIsCancelled()
    {
        game.EnterLevel(1);
        game.Draw((0, 0), (1, 0), (2, 0), (3, 0), (4, 0), (5, 0), (6, 0));
        Assert.True(game.RunUntil(() => game.Screen().Contains("levelName \"第1关\""), 1500));
        game.Player.Do("click Win(Clone)/Canvas/WinBoard/displayervoid");
        Assert.Contains("displayPass(Clone)", game.Screen());
        game.Player.Do("click Win(Clone)/Canvas/WinBoard/sharePanelPrent/displayPass(Clone)/WeixinButton");
        Assert.True(game.RunUntil(() => game.Screen().Contains("分享已取消"), 100));
    }
}
