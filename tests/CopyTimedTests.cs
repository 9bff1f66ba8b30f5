// The copy levels and the timed challenge, reached from the map's top bar through the copy and timed board, driven
// by the player's commands only.
using System.IO;
using System.Linq;
using UnityEngine;
using WelroTro.Data.Customs;
using Xunit;

public class CopyTimedTests : IClassFixture<GameFixture>
{
    const string Copy = "Map_Change/CopyBattle(Clone)";
    const string Timed = "TimedChallenge/MainCanvas/LevelUI";
    readonly GameFixture game;

    public CopyTimedTests(GameFixture game)
    {
        this.game = game;
    }

    void Do(params string[] commands)
    {
        foreach (string command in commands) game.Player.Do(command);
    }

    // The top bar's copy button opens the board; its bar 0 is the copy levels', bar 1 the timed challenge's.
    void OpenBoardBar(int bar)
    {
        Do("click PlayerInfoUI/PlayerInfoUICanvas/TopLeft/TopBar/OnChilkCopyBattle", "frames 30");
        Do("click PlayerInfoUI/PlayerInfoUICanvas/CopyLevelUIBoard(Clone)/barCells" + bar + "/OnClickButton");
    }

    void OpenCopy()
    {
        OpenBoardBar(0);
        Assert.True(game.RunUntil(() => CopyBattleMain.instance != null));
        Do("frames 3");
    }

    void CloseCopy()
    {
        Do("click " + Copy + "/OnClickClose", "frames 5");
    }

    // The copy levels open with the server's reset time; their help shows and hides its info; a locked stone says so;
    // the current one (1002, one level passed) opens its entry dialog.
    [Fact]
    public void TheCopyLevelsOpenFromTheMapAndTheCurrentStoneEntersItsLevel()
    {
        const string reward = "PlayerLevelAction/getCopyLevelReward";
        int sent = game.Sent(reward).Count;
        // a day and a half: "1天…" until long after the test (the example's 86400 s reads so only until the clock's first tick)
        game.Answer(reward, File.ReadAllText(Path.Combine(game.DataDir, "server", reward + ".json")).Replace("\"secondNum\":86400", "\"secondNum\":129600"));
        OpenCopy();
        game.Restore(reward);
        Assert.True(game.Sent(reward).Count > sent);
        Assert.Contains("剩余重置时间: <color=#51ff51><size=44>1天", game.Screen());
        Do("click " + Copy + "/ClickInfo");
        Assert.DoesNotContain("info (inactive)", game.Screen());
        Do("click " + Copy + "/info/ClickInfoClose");
        Assert.Contains("info (inactive)", game.Screen());
        Do("click " + Copy + "/Levels/Level3", "frames 2");
        Assert.Contains("您还不能挑战此关", game.Screen());
        Do("click " + Copy + "/Levels/Level2");
        Assert.True(game.RunUntil(() => game.Screen().Contains("EnterCopyDialogPrefab(Clone)")));
        Assert.Equal(1002, CustomsDataList.GetInstance().levelData.levelManager.levelID);
        Do("click " + Copy + "/Canvas/EnterCopyDialogPrefab(Clone)/XXX", "frames 2");
        Assert.DoesNotContain("EnterCopyDialogPrefab(Clone)", game.Screen());
        CloseCopy();
    }

    // The entry dialog's start plays the copy level; lines drawn until the moves run out end on its lose screen, which
    // syncs; closing it returns to the copy levels. Won (the server's sync has the win), the win screen's next level opens the
    // next stone's entry; that level won, close returns to the copy levels (the win screen plays no battle of its own).
    [Fact]
    public void ACopyLevelIsPlayedUntilItsMovesRunOutAndLost()
    {
        OpenCopy();
        StartCopyLevel(Copy + "/Levels/Level2");
        int syncs = game.Sent("SynchroDataAction/index").Count;
        Play(false, () => Object.FindObjectOfType<DuplicateLevelLose>() != null);
        Assert.True(game.RunUntil(() => game.Screen().Contains("DuplicateLosePrefabs(Clone)"), 300));
        Assert.True(game.Answered("SynchroDataAction/index", syncs + 1));
        Do("click PlayerInfoUI/PlayerInfoUICanvas/DuplicateLosePrefabs(Clone)/Close");
        Assert.True(game.RunUntil(() => CopyBattleMain.instance != null));

        string sync = File.ReadAllText(Path.Combine(game.DataDir, "server", "SynchroDataAction", "index.json"));
        game.Answer("SynchroDataAction/index", sync.Replace("\"copyLevel\":[{\"levelID\":\"1\"}]", "\"copyLevel\":[{\"levelID\":\"1\"},{\"levelID\":\"2\"}]"));
        StartCopyLevel(Copy + "/Levels/Level2");
        Play(true, () => Object.FindObjectOfType<DuplicateLevelWin>() != null);
        const string win = "PlayerInfoUI/PlayerInfoUICanvas/DuplicateWinPrefabs(Clone)";
        Assert.True(game.RunUntil(() => game.Screen().Contains("DuplicateWinPrefabs(Clone)")));
        Assert.True(game.Answered("SynchroDataAction/index", syncs + 2));
        game.Restore("SynchroDataAction/index");
        Assert.Single(Object.FindObjectsOfType<BattleLogic>());
        StartCopyLevel(win + "/NextLevel");
        Assert.Equal(1003, CustomsDataList.GetInstance().levelData.levelManager.levelID);
        Play(true, () => Object.FindObjectOfType<DuplicateLevelWin>() != null);
        Assert.True(game.RunUntil(() => game.Screen().Contains("DuplicateWinPrefabs(Clone)"), 300));
        Do("click " + win + "/DestoryThis");
        Assert.True(game.RunUntil(() => CopyBattleMain.instance != null && !game.Screen().Contains("BattleScene(Clone)")));
        CloseCopy();
    }

    // A click that opens a copy level's entry dialog, and its start.
    void StartCopyLevel(string path)
    {
        Do("click " + path);
        Assert.True(game.RunUntil(() => game.Screen().Contains("EnterCopyDialogPrefab(Clone)")));
        game.StartLevel(Copy + "/Canvas/EnterCopyDialogPrefab(Clone)/_StartButton", 800);
    }

    // Lines of three cells of one colour, red (the levels' goal) or not (the other where the board has none), as `tree` shows
    // the board, until the level is over (or that many lines are drawn).
    void Play(bool red, System.Func<bool> over, int lines = 40)
    {
        for (int i = 0; i < lines && !over(); i++)
        {
            BlockManager blocks = BlockManager.GetBlockManager();
            game.Link(red ? game.Line(3, "Red", "Purple", "Green", "Blue", "Yellow") : game.Line(3, "Purple", "Green", "Blue", "Yellow", "Red"));
            game.RunUntil(() => blocks.EventEnable || over(), 600);
        }
    }

    // Resetting asks before it spends the one reset ticket; a refused reset shows the server's message and keeps the
    // ticket; with none left, the game says so.
    [Fact]
    public void ResettingTheCopyLevelsSpendsTheTicketAndARefusalShowsTheServersMessage()
    {
        OpenCopy();
        Assert.Contains("Num \"x1\"", game.Screen());
        game.Answer("PlayerLevelAction/resetCopyLevel", "{\"status\":0,\"info\":{\"message\":\"今日重置次数已用完\"},\"data\":{}}");
        Do("click " + Copy + "/ClickReset", "click " + Copy + "/infoTip2/ClickInfoTip2OK");
        game.RunUntil(() => game.Screen().Contains("今日重置次数已用完"));
        game.Restore("PlayerLevelAction/resetCopyLevel");
        Assert.Contains("今日重置次数已用完", game.Screen());
        Assert.Contains("Num \"x1\"", game.Screen());

        int sent = game.Sent("PlayerLevelAction/resetCopyLevel").Count;
        Do("click " + Copy + "/ClickReset");
        Assert.Contains("infoTip2\n", game.Screen());
        Do("click " + Copy + "/infoTip2/ClickInfoTip2OK");
        Assert.True(game.RunUntil(() => game.Screen().Contains("Num \"x0\"")));
        Assert.Equal(sent + 1, game.Sent("PlayerLevelAction/resetCopyLevel").Count);

        Do("click " + Copy + "/ClickReset", "frames 2");
        Assert.Contains("您没有刷新符", game.Screen());
        CloseCopy();
    }

    // The timed challenge's bar loads its scene, which counts down to the server's reset. Without its ticket (item 34;
    // the sync on entering gives none) a reset only says so; the current level's wooden horse enters its level, played by lines;
    // with a ticket, a reset asks the server and spends it; help opens and closes; back shows the map again.
    [Fact]
    public void TheTimedChallengeOpensFromTheMapResetsWithItsTicketAndGoesBack()
    {
        string sync = File.ReadAllText(Path.Combine(game.DataDir, "server", "SynchroDataAction", "index.json"));
        game.Answer("SynchroDataAction/index", sync.Replace("{\"propID\":\"34\",\"propNum\":\"1\"}", "{\"propID\":\"34\",\"propNum\":\"0\"}"));
        EnterTimed();
        int resets = game.Sent("PlayerDeadlineCopyAction/reset").Count;
        Do("click " + Timed + "/RightGroup/OnRefreshBtnClick", "frames 2");
        game.Restore("SynchroDataAction/index");
        Assert.Contains("刷新券不足", game.Screen());
        Assert.Equal(resets, game.Sent("PlayerDeadlineCopyAction/reset").Count);
        Do("click " + Timed + "/OnBackBtnClick", "frames 5");

        // level 1 passed: the second wooden horse opens its level's entry; the level is played by lines (a red line takes 3 of its
        // 6 red goal) until won; the win screen shows its rewards, its back shows the challenge again
        EnterTimed();
        Do("click TimedChallenge/WhirligigScr/WhirligigObj/2");
        Assert.True(game.RunUntil(() => game.Screen().Contains("TimeBattleDetail(Clone)")));
        Assert.Equal(2002, CustomsDataList.GetInstance().levelData.levelManager.levelID);
        game.StartLevel("CanvasMainMap/TimeBattleDetail(Clone)/_StartButton", 800);
        Play(true, () => false, 1);
        Assert.True(game.RunUntil(() => game.Screen().Contains("numText \"3\"")));
        Play(true, () => BlockManager.GetBlockManager().battleLogic.targetComplete);
        Assert.True(game.RunUntil(() => Object.FindObjectOfType<TimeBattleWin>() != null, 1500));
        Do("frames 5");
        // its rewards: the level's 300 gold and the challenge's random reward of level 2 (prop 3)
        Assert.Contains("PropImg <gold>\n          NumText \"300\"", game.Screen());
        Assert.Contains("PropImg <prop_3>\n          NumText \"1\"", game.Screen());
        Do("click PlayerInfoUI/PlayerInfoUICanvas/TimeBattleWin(Clone)/DestoryThis");
        Assert.True(game.RunUntil(() => !game.Screen().Contains("BattleScene(Clone)") && !TimedChallengeController.instance().view.isLocked));
        Assert.DoesNotContain("TimeBattleWin(Clone)", game.Screen());
        Assert.DoesNotContain("LevelUI (inactive)", game.Screen());
        Do("click " + Timed + "/RightGroup/OnRefreshBtnClick");
        Assert.True(game.RunUntil(() => game.Screen().Contains("限时挑战关卡已重置")));
        Assert.Equal(resets + 1, game.Sent("PlayerDeadlineCopyAction/reset").Count);
        Assert.Contains("ResetBtnTxt \"X0\"", game.Screen());

        Do("click " + Timed + "/OnHelpBtnClick");
        Assert.DoesNotContain("HelpPopup (inactive)", game.Screen());
        Do("click " + Timed + "/HelpPopup/OnCloseHelpBtnClick");
        Assert.Contains("HelpPopup (inactive)", game.Screen());

        Do("click " + Timed + "/OnBackBtnClick", "frames 5");
        Assert.NotNull(ChangeScene.GetMainMapCell());
        Assert.Contains("\nMainMap_0\n", game.Screen());
    }

    // A timed level's clock starts as its goals go and counts down; at its time the level is lost: the lose screen's
    // restart plays it again from its full time, its close shows the challenge again.
    [Fact]
    public void ATimedLevelIsLostAtItsTimeAndPlayedAgainOrLeft()
    {
        const string lose = "PlayerInfoUI/PlayerInfoUICanvas/TimeBattleLose(Clone)";
        EnterTimed(false);
        Do("click TimedChallenge/WhirligigScr/WhirligigObj/" + LevelRecordDataList.GetInstance().GetTimePassMaxLevel());
        Assert.True(game.RunUntil(() => game.Screen().Contains("TimeBattleDetail(Clone)")));
        game.StartLevel("CanvasMainMap/TimeBattleDetail(Clone)/_StartButton", 800);
        Assert.DoesNotContain("BlackBG", game.Screen());
        Assert.Matches("timeLabel \"00:5\\d\"", game.Screen());
        Assert.True(game.RunUntil(() => Object.FindObjectOfType<TimeBattleLose>() != null, 2500));
        Do("frames 5");
        game.StartLevel(lose + "/Restart", 800);
        Assert.Null(Object.FindObjectOfType<TimeBattleLose>());
        Assert.Matches("timeLabel \"00:5\\d\"", game.Screen());
        Assert.True(game.RunUntil(() => Object.FindObjectOfType<TimeBattleLose>() != null, 2500));
        Do("frames 5", "click " + lose + "/Close");
        Assert.True(game.RunUntil(() => !game.Screen().Contains("BattleScene(Clone)") && !TimedChallengeController.instance().view.isLocked));
        Assert.DoesNotContain("TimeBattleLose(Clone)", game.Screen());
        Assert.DoesNotContain("LevelUI (inactive)", game.Screen());
        Do("click " + Timed + "/OnBackBtnClick", "frames 5");
    }

    // Through the board's timed bar, until the scene is built, the server's settings arrived and the entry's sync (a passed
    // level is shown again) is answered (sync: one is due, as the first time the scene shows).
    void EnterTimed(bool sync = true)
    {
        int syncs = game.Sent("SynchroDataAction/index").Count;
        OpenBoardBar(1);
        Assert.True(game.RunUntil(() => Application.loadedLevelName == "TimedChallengeScene"));
        Assert.True(game.RunUntil(() => game.Screen().Contains("后重置\""), 600) && game.Answered("SynchroDataAction/index", sync ? syncs + 1 : 0));
        game.RunUntil(() => !TimedChallengeController.instance().view.isLocked, 300);
        Do("frames 20");
    }
}
