// Guide and story, settings, sweepstake, share and five-star rewards, by the player's commands (notices and the
// native bridge: DeviceTests).
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using WelroTro;
using WelroTro.Data.PlayerData;
using Xunit;

public class MiscTests : IClassFixture<GameFixture>
{
    readonly GameFixture game;

    public MiscTests(GameFixture game)
    {
        this.game = game;
    }

    string Do(string command)
    {
        return game.Player.Do(command);
    }

    static PlayerData Data
    {
        get { return PlayerInfo.instance.playerData; }
    }

    int Sent(string action)
    {
        return game.Sent(action).Count;
    }

    // ---- settings ----

    // The settings dialog as the map's settings button opens it; returns its path.
    string OpenSettings()
    {
        Do("click Canvas/MainMap/GoToSetting");
        Do("frames 3");
        return "Canvas/MainMap/BagParent/settin(Clone)";
    }

    // The older settings plane (nothing of the game opens it: open).
    string OpenSettingsPlane()
    {
        Do("open SetPlaneDialog");
        Do("frames 3");
        return "Canvas/SetPlaneDialog";
    }

    // The music slider, the light and friend switches; the plane's music and sound switches (on for a new player), its
    // credits, support, social and language dialogs, each closed back to the plane (its prefabs).
    [Fact]
    public void SettingsSwitchSlideAndShowCreditsAndLanguages()
    {
        string settings = OpenSettings();
        Do("type " + settings + "/MusicSlider 0.25");
        Assert.Equal(0.25f, Data.playerMusicValue);
        Do("click " + settings + "/LightNormal");
        Assert.Equal(1, Data.playerLightProtect);
        Do("click " + settings + "/LightCheck");
        Assert.Equal(2, Data.playerLightProtect);
        Assert.Contains("LightCheck (inactive)", game.Screen());
        int sent = Sent("PlayerFriendInfoAction/operationApplyFriend");
        Do("click " + settings + "/FriendNormal");
        Assert.True(game.RunUntil(() => game.Screen().Contains("FriendNormal (inactive)")));
        Assert.Equal("1", game.Sent("PlayerFriendInfoAction/operationApplyFriend").Skip(sent).First()["type"]);
        Do("click " + settings + "/OnClickClose");
        Assert.DoesNotContain("Setting\n", game.Screen().Replace("\r", ""));

        string plane = OpenSettingsPlane();
        Assert.Contains("StopMusic (inactive)", game.Screen());
        Assert.Contains("StopVoice (inactive)", game.Screen());
        bool music = Data.playerMusic, sound = Data.playerSound;
        Do("click " + plane + "/music");
        Do("click " + plane + "/voice");
        Assert.Equal(!music, Data.playerMusic);
        Assert.Equal(!sound, Data.playerSound);
        Do("click " + plane + "/music");
        Do("click " + plane + "/voice");
        Assert.Equal(music, Data.playerMusic);
        Assert.Equal(music, game.Screen().Contains("StopMusic (inactive)"));
        Do("click " + plane + "/Credits");
        Assert.Contains("策划：小丸子工作室", game.Screen());
        Do("click Canvas/CreditsPrefab(Clone)/closeBtn");
        Assert.DoesNotContain("CreditsPrefab(Clone)", game.Screen());
        plane = "Canvas/prefabs(Clone)";
        Assert.Contains("Creditname \"制作人员\"", game.Screen());

        Do("click " + plane + "/Support");
        Assert.Contains("遇到问题请联系客服", game.Screen());
        Do("click Canvas/SupportPrefab(Clone)/closeBtn");
        Do("click " + plane + "/Social");
        Assert.Contains("weibo \"微博登录\"", game.Screen());
        Assert.DoesNotContain("prefabs(Clone)", game.Screen());
        Do("click Canvas/SocialPrefab(Clone)/closeBtn");

        Do("click " + plane + "/Languages");
        Assert.Contains("title \"语言\"", game.Screen());
        Do("click Canvas/LanguagesPrefab(Clone)/背景/EN");
        Assert.Contains("title \"Language\"", game.Screen());
        Do("click Canvas/LanguagesPrefab(Clone)/CloseBtn");
        Do("click " + plane + "/Social");
        Assert.Contains("weibo \"Log in with Weibo\"", game.Screen());
        Do("click Canvas/SocialPrefab(Clone)/closeBtn");
        Do("click " + plane + "/Languages");
        Do("click Canvas/LanguagesPrefab(Clone)/背景/CN");
        Assert.Contains("title \"语言\"", game.Screen());
        Do("click Canvas/LanguagesPrefab(Clone)/CloseBtn");
        Do("click " + plane + "/CloseBtn");
        Assert.DoesNotContain("prefabs(Clone)", game.Screen());
    }

    // Binding on a device that never signs in to Weibo sends nothing and leaves the dialog as it was.
    [Fact]
    public void BindingWithoutAWeiboSignInSendsNothing()
    {
        string settings = OpenSettings();
        Do("click " + settings + "/TopBtns/UserBtn");
        int sent = Sent("LoginGame/bingWeiboAccount");
        Do("click " + settings + "/BtnBind");
        Do("frames 5");
        Assert.Equal(sent, Sent("LoginGame/bingWeiboAccount"));
        Assert.DoesNotContain("ObjUser (inactive)", game.Screen());
        Do("click " + settings + "/OnClickClose");
    }

    // ---- sweepstake ----

    const string Cat = "Canvas/MainMap/sweeppreats/SweepstakePass(Clone)";

    // The fortune cat as the map's lucky cat opens it; returns its path.
    string OpenFortuneCat()
    {
        Do("click Canvas/MainMap/catbutton");
        // it is built once its pack is in
        Assert.True(game.RunUntil(() => game.Screen(Cat).Length > 0));
        return Cat;
    }

    // The gold wheel (a pet's star up short of gold reaches it: PetPropTests): open.
    string OpenWheel()
    {
        Do("open sweepstake1");
        Do("frames 3");
        return "Canvas/SweepstakePass1";
    }

    const string Prize = "PlayerInfoUI/PlayerInfoUICanvas/stateprefabs1(Clone)";

    // The fortune cat's free and paid draws and the wheel's free draw show the prize of the answer and give it; the wheel's
    // paid draw without the diamonds gives the game's message. Logged in again with 45 s to the free draw, the map keeps the
    // login's countdown: the cat's draw is a paid one.
    [Fact]
    public void DrawsShowTheirPrizeAndWithoutDiamondsTheMessage()
    {
        float golds = Data.playerGolds;
        string cat = OpenFortuneCat();
        // the day's free draw, then one for 50 diamonds
        for (int i = 1; i <= 2; i++)
        {
            Do("click " + cat + "/sweepstakebutton");
            Assert.True(game.RunUntil(() => Sent("PlayerLuckDrawAction/luckDraw2") == i && game.Screen().Contains("jinbishuqian \"500\"")));
            Do("click " + Prize + "/SweepsExit");
        }
        Assert.Equal(golds + 1000, Data.playerGolds);
        Assert.Equal(0, Data.playerDiamonds);
        // a prize board builds no wheel of its own (whose _transform would stay on the canvas)
        Assert.DoesNotContain("_transform", game.Screen());
        Do("click " + cat + "/exitbutton");

        string wheel = OpenWheel();
        Do("click " + wheel + "/sweepstakebutton");
        Assert.True(game.RunUntil(() => game.Screen().Contains("jinbishuqian \"200\"")));
        Assert.Equal(1, Sent("PlayerLuckDrawAction/luckDraw"));
        Do("click " + Prize + "/Sweeps1Exit");
        Assert.Equal(golds + 1200, Data.playerGolds);

        Do("click " + wheel + "/sweepstakebutton");
        Do("frames 5");
        Assert.Contains("钻石不足请及时充值", game.Screen());
        Assert.Equal(1, Sent("PlayerLuckDrawAction/luckDraw"));
        Do("click " + wheel + "/exitbutton");

        // logged in again (the settings' quit) with 45 s to the free draw
        game.LogInAgain("\"LuckyFreeTime\":\"1\"", "\"LuckyFreeTime\":\"45\"");
        cat = OpenFortuneCat();
        Assert.Contains("shopbutton <textkaishi>", game.Screen());
        Do("click " + cat + "/sweepstakebutton");
        Assert.True(game.RunUntil(() => game.Screen().Contains("stateprefabs1(Clone)")));
        Assert.Equal(0, Data.playerDiamonds);
        Do("click " + Prize + "/SweepsExit");
        Do("click " + cat + "/exitbutton");

        // logged in again with the free draw due, the wheel's draw the server refuses gives its message and the wheel closes
        game.LogInAgain("\"LuckyFreeTime\":\"1\"", "\"LuckyFreeTime\":\"0\"");
        wheel = OpenWheel();
        game.Answer("PlayerLuckDrawAction/luckDraw", "{\"status\":0,\"info\":{\"message\":\"抽奖失败\"},\"data\":[]}");
        Do("click " + wheel + "/sweepstakebutton");
        Assert.True(game.RunUntil(() => game.Screen().Contains("抽奖失败")));
        game.Restore("PlayerLuckDrawAction/luckDraw");
        Do("click " + wheel + "/exitbutton");
        Assert.True(game.RunUntil(() => game.Screen(wheel) == ""));
    }

    // ---- share and five-star rating ----

    // The five-star board, the rating and the share asks: nothing of the game that a player reaches opens them (the win
    // screen's five-star board is switched off in FiveStarRequestBoard.WillShowFiveStarRewardBoard): open.
    string Open(string screen)
    {
        Do("open " + screen);
        Do("frames 3");
        return "Canvas/" + screen;
    }

    // Rating five stars asks for its reward and shows it; the rating and share asks close on their buttons; the invite
    // dialog copies the invite code.
    [Fact]
    public void FiveStarRatingGivesItsRewardAndTheAsksClose()
    {
        float golds = Data.playerGolds;
        int sent = Sent("PlayerAction/fiveStar");
        string board = Open("FiveStarRequestBoard");
        Assert.True(game.RunUntil(() => !game.Screen().Contains("ShowPannel (inactive)")));
        Do("click " + board + "/requestBoard/ClickGoFiveStar");
        Assert.True(game.RunUntil(() => game.Screen().Contains("requestBoard (inactive)")));
        Assert.Equal(sent + 1, Sent("PlayerAction/fiveStar"));
        Assert.Equal(golds + 100, Data.playerGolds);
        Do("click " + board + "/rewardBoard/ClickSure");
        Assert.DoesNotContain("FiveStarRequestBoard", game.Screen());

        Do("click " + Open("FiveStarEvaluationDialog") + "/SureBtn");
        Do("click " + Open("ShareDialog") + "/CancelBtn");
        Assert.DoesNotContain("FiveStarEvaluationDialog", game.Screen());
        Assert.DoesNotContain("ShareDialog", game.Screen());
        Assert.Equal(1, WelrotroSave.GetInt("PLAYER_CLICK_FIVESTAR"));

        Do("click PlayerInfoUI/PlayerInfoUICanvas/TopLeft/TopBar/OnChilkShareAward");
        Assert.True(game.RunUntil(() => game.Screen().Contains("ShareAward(Clone)")));
        Do("click PlayerInfoUI/PlayerInfoUICanvas/ShareAward(Clone)/OnClickCopy");
        Assert.Contains("复制成功", game.Screen());
        Do("click PlayerInfoUI/PlayerInfoUICanvas/ShareAward(Clone)/OnClickClose");
    }

    // A reward given already: the server refuses, the game shows its message and takes the board away.
    [Fact]
    public void ASecondFiveStarRewardIsRefused()
    {
        game.Answer("PlayerAction/fiveStar", "{\"status\":0,\"info\":[{\"message\":\"已经领取过五星好评奖励\"}],\"data\":[]}");
        string board = Open("FiveStarRequestBoard");
        Assert.True(game.RunUntil(() => !game.Screen().Contains("ShowPannel (inactive)")));
        Do("click " + board + "/requestBoard/ClickGoFiveStar");
        Assert.True(game.RunUntil(() => game.Screen().Contains("已经领取过五星好评奖励")));
        game.Restore("PlayerAction/fiveStar");
        Assert.DoesNotContain("FiveStarRequestBoard", game.Screen());
    }
}

// A new player: the server's sync answers no level played and the guide at its first step.
public sealed class NewPlayerFixture : GameFixture
{
    public NewPlayerFixture() : base(false, server =>
    {
        string sync = Path.Combine(server, "SynchroDataAction", "index.json");
        File.WriteAllText(sync, Regex.Replace(File.ReadAllText(sync), "\"level\":\\[[^\\]]*\\]", "\"level\":[]")
            .Replace("\"story\":[[\"0\",\"8\"]]", "\"story\":[[\"0\",\"0\"]]"));
    })
    {
    }
}

// A player who has passed levels 1-3, the guide at level 4's entry (the sync's story 18): level 4 opens a new function when
// passed.
public sealed class Level4PlayerFixture : GameFixture
{
    public Level4PlayerFixture() : base(false, server =>
    {
        string sync = Path.Combine(server, "SynchroDataAction", "index.json");
        File.WriteAllText(sync, File.ReadAllText(sync).Replace("\"levelStar\":\"2\"}]", "\"levelStar\":\"2\"},{\"levelID\":\"3\",\"levelScore\":\"900\",\"levelStar\":\"1\"}]")
            .Replace("\"story\":[[\"0\",\"8\"]]", "\"story\":[[\"0\",\"18\"]]"));
    })
    {
    }
}

// The level that opens the pets (4), its guide at its entry, shows its battle's two guides; won by a line over its red
// row, it shows the new function's panel on the win screen, whose sure goes back to the map, which shows alone. Level 3's battle
// shows its guide once the hamsters' story on the map is told. The pets' training guide points at each next button.
public class NewFunctionTests : IClassFixture<Level4PlayerFixture>
{
    readonly GameFixture game;

    public NewFunctionTests(Level4PlayerFixture game)
    {
        this.game = game;
    }

    const string Start = "Canvas/MainMap/bigmapmain/CheckpointDialogCanvas/NewCheckpointDialogPrefabs2(Clone)/_StartButton";

    [Fact]
    public void PassingLevel4ShowsTheNewFunctionPanel()
    {
        // the entry's start completes the guide's step of level 4's entry: the battle's guide, then its next
        game.Tap("Levels/4");
        game.Player.Do("click " + Start);
        Assert.True(game.RunUntil(() => game.Screen().Contains("GuideBattle_3(Clone)"), 900));
        game.Player.Do("click GuideBattle_3(Clone)/ClickSure");
        Assert.True(game.RunUntil(() => game.Screen().Contains("GuideBattle_4(Clone)")));
        game.Player.Do("click GuideBattle_4(Clone)/ClickSure");
        int syncs = game.Sent("SynchroDataAction/index").Count;
        game.Draw((0, 0), (1, 0), (2, 0), (3, 0), (4, 0), (5, 0), (6, 0));
        Assert.True(game.RunUntil(() => game.Screen().Contains("NewFunctionCharacter(Clone)"), 1500));
        // once the win's sync is answered, its sure goes on as the win screen's close does: the map shows again
        Assert.True(game.Answered("SynchroDataAction/index", syncs + 1));
        Assert.DoesNotContain("MainMap_0", game.Screen());
        game.Player.Do("click Win(Clone)/NewFunctionCharacter(Clone)/ClickSure");
        Assert.True(game.RunUntil(() => game.Screen().Contains("MainMap_0")));
        Assert.DoesNotContain("Win(Clone)", game.Screen());

        // logged in again at the hamsters' story (the server's step 6): told on the map (its pointer pressed), level 3's battle
        // shows its guide; the pause leaves it
        game.LogInAgain("\"story\":[[\"0\",\"18\"]]", "\"story\":[[\"0\",\"6\"]]");
        game.Player.Do("click Canvas/MainMap/MapButton");
        game.Player.Do("frames 30");
        game.Player.Do("click GuideViewManager/guideMainCanvas/mapGuideCanvasParent");
        game.Tap("Levels/3");
        game.Player.Do("click " + Start);
        Assert.True(game.RunUntil(() => game.Screen().Contains("GuideBattle_2(Clone)"), 900));
        game.Player.Do("click GuideBattle_2(Clone)/ClickSure");
        game.Player.Do("click BattleScene(Clone)/DownScene/pauseButton");
        game.Player.Do("click BattleScene(Clone)/DownScene/pauseButton/ParentTransform/PauseDialog(Clone)/Board/BackMap");
        Assert.True(game.RunUntil(() => !game.Screen().Contains("BattleScene(Clone)")));

        // logged in again at the pets' training (the server's step 10) with pet 0: from its card to the details' close, each
        // pointed button moves the guide on (the sync after the level up answering the step it reached, taken before the next)
        const string pet0 = "\"role\":[{\"roleID\":\"0\",\"roleLevel\":\"1\",\"roleStar\":\"1\",\"fightStatus\":\"0\"},";
        game.LogInAgain("\"story\":[[\"0\",\"8\"]]", "\"story\":[[\"0\",\"10\"]]", "\"role\":[", pet0);
        string sync = File.ReadAllText(Path.Combine(game.DataDir, "server", "SynchroDataAction", "index.json"));
        game.Player.Do("click Canvas/MainMap/GotoPet");
        const string details = "Canvas/MainMap/CharacterDetailInfo(Clone)";
        string card = "Canvas/MainMap/CharacterListPanel(Clone)/slidingPanelRectTransform/pagePanelPerfab(Clone)/characterSmallPanelGameObject(Clone)";
        Follow(card, card + "/icon");
        Follow(details + "/LevelUpButton");
        game.Answer("SynchroDataAction/index", sync.Replace("\"story\":[[\"0\",\"8\"]]", "\"story\":[[\"0\",\"13\"]]").Replace("\"role\":[", pet0));
        int synced = game.Sent("SynchroDataAction/index").Count;
        Follow(details + "/LevelUp/btnLevelUp");
        Assert.True(game.Answered("SynchroDataAction/index", synced + 1));
        game.Restore("SynchroDataAction/index");
        Follow("Canvas/MainMap/CharacterLevelUpShow(Clone)/btnOk");
        Follow(details + "/LevelUp/btnBack");
        Follow(details + "/CloseButton");
        Assert.Empty(Frames.Errors.Select(e => e.Message));
    }

    // The guide's pointer of its step stands on that object; a click on it (or on the button given) moves the guide on.
    void Follow(string pointed, string click = null)
    {
        int step = GuideDataManager.instance.GetGuideStep(GuideDataManager.GuideType.MainGuide);
        Assert.True(game.RunUntil(() => GameObject.Find(pointed + "/Guide_MainGuide_" + (GuideDataManager.MainGuideStep)step + "(Clone)") != null));
        game.Player.Do("click " + (click ?? pointed));
        Assert.True(game.RunUntil(() => GuideDataManager.instance.GetGuideStep(GuideDataManager.GuideType.MainGuide) == step + 1));
    }
}

// Guide and story, as a new player meets them.
public class GuideTests : IClassFixture<NewPlayerFixture>
{
    readonly GameFixture game;

    public GuideTests(NewPlayerFixture game)
    {
        this.game = game;
    }

    // After the login's sync a new player's guide stands at its first step, which the map of levels shows on its
    // guide canvas; pressed, the guide moves on to its next step (tap level 1, shown at Maruko on the map). The tap tells level
    // 1's story, which moves on when pressed (a press on a line still showing only finishes it), once; the guide then shows on
    // the canvas the entry dialog opens on and, pressed, points at the entry's start; the battle shows its guide, whose sure
    // lets the winning line be drawn; the player's guide step is then past level 1.
    [Fact]
    public void ANewPlayerIsGuidedThroughLevelOnesStoryEntryAndBattle()
    {
        Assert.Equal((int)GuideDataManager.MainGuideStep.StoryMother, GuideDataManager.instance.GetGuideStep(GuideDataManager.GuideType.MainGuide));
        game.Player.Do("click Canvas/MainMap/MapButton");
        game.Player.Do("frames 30");
        Assert.Contains("Guide_MainGuide_StoryMother(Clone)", game.Screen());
        game.Player.Do("click GuideViewManager/guideMainCanvas/mapGuideCanvasParent");
        Assert.Equal((int)GuideDataManager.MainGuideStep.ClickMapLevel1, GuideDataManager.instance.GetGuideStep(GuideDataManager.GuideType.MainGuide));
        Assert.DoesNotContain("Guide_MainGuide_StoryMother(Clone)", game.Screen());
        Assert.Contains("Guide_MainGuide_ClickMapLevel1(Clone)", game.Screen());

        game.Player.Do("press MainMap_0/Levels/1");
        game.Player.Do("release");
        Assert.True(game.RunUntil(() => game.Screen().Contains("小丸子，今天要去冒险吗？")));
        // the guide's next step waits, hidden, until the story is told
        Assert.DoesNotContain("Guide_MainGuide_EnterMapLevel1(Clone)", game.Screen());
        bool second = false;
        for (int i = 0; i < 10 && game.Screen().Contains("StoryBoardPrefab(Clone)"); i++)
        {
            game.Player.Do("click StoryBoardPrefab(Clone)");
            game.Player.Do("frames 2");
            second |= game.Screen().Contains("嗯！我会小心的！");
        }
        Assert.True(second);
        Assert.DoesNotContain("StoryBoardPrefab(Clone)", game.Screen());
        // seen: it is not told again
        Assert.True(StoryLocalData.GetInstance().HasCompleteStory(1));

        const string dialog = "Canvas/MainMap/bigmapmain/CheckpointDialogCanvas";
        Assert.True(game.RunUntil(() => game.Screen().Contains("NewCheckpointDialogPrefabs2(Clone)")));
        Assert.Contains("Guide_MainGuide_EnterMapLevel1(Clone)", game.Screen());
        Assert.DoesNotContain("Guide_MainGuide_EnterLevel1(Clone)", game.Screen());
        game.Player.Do("click " + dialog);
        Assert.Contains("Guide_MainGuide_EnterLevel1(Clone)", game.Screen());
        // the canvas pressed again leaves the guide at the entry's start, its pointer still shown
        game.Player.Do("click " + dialog);
        Assert.Equal((int)GuideDataManager.MainGuideStep.EnterLevel1, GuideDataManager.instance.GetGuideStep(GuideDataManager.GuideType.MainGuide));
        Assert.Contains("Guide_MainGuide_EnterLevel1(Clone)", game.Screen());
        game.Player.Do("click " + dialog + "/NewCheckpointDialogPrefabs2(Clone)/_StartButton");
        Assert.True(game.RunUntil(() => game.Screen().Contains("GuideBattle_1(Clone)"), 900));
        game.Player.Do("click GuideBattle_1(Clone)/ClickSure");
        game.Draw((0, 0), (1, 0), (2, 0), (3, 0), (4, 0), (5, 0), (6, 0));
        Assert.True(game.RunUntil(() => game.Screen().Contains("levelName \"第1关\""), 1500));
        Assert.True(PlayerInfo.instance.playerData.completeGuideStep > (int)GuideDataManager.MainGuideStep.PlayedGuideLevel1);
        Assert.Empty(Frames.Errors.Select(e => e.Message));
    }
}
