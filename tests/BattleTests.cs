// The battle (board from the level map, linking, elimination and drops, monsters, moves, win and lose,
// pause, goals) and the props used and bought in it.
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using WelroTro;
using WelroTro.Data.Customs;
using WelroTro.Data.PlayerData;
using Xunit;

public class BattleTests : IClassFixture<GameFixture>
{
    readonly GameFixture game;

    public BattleTests(GameFixture game)
    {
        this.game = game;
    }

    const string Down = "BattleScene(Clone)/DownScene";

    // Level n as a user starts it, once the answers still on their way from the battle before (its sync) have landed.
    BattleLogic Enter(int level)
    {
        Assert.True(game.Answered());
        Frames.Errors.Clear();
        return game.EnterLevel(level);
    }

    // Level 1 (rows of one colour, six red blocks to take) is won by a line over the red bottom row: the win screen
    // shows the level and its score, and the win's record goes to the server with the sync. At the start the goals dialog
    // shows the goal and flies it to the level's target, which shows it, and goes with its black background.
    [Fact]
    public void ALineOverTheRedRowWinsLevel1()
    {
        BattleLogic logic = Enter(1);
        string start = game.Screen();
        Assert.Contains("numText \"6\"", start);
        Assert.DoesNotContain("goalsdial", start);
        Assert.DoesNotContain("BlackBG", start);
        int syncs = game.Sent("SynchroDataAction/index").Count;
        game.Draw((0, 0), (1, 0), (2, 0), (3, 0), (4, 0), (5, 0), (6, 0));
        Assert.True(game.RunUntil(() => game.Screen().Contains("levelName \"第1关\""), 1500));
        Assert.Contains("scoretext \"" + logic.totalScore + "\"", game.Screen());
        // the close waits for the sync's answer
        Assert.True(game.Answered("SynchroDataAction/index", syncs + 1));
        Assert.Contains(game.Sent("SynchroDataAction/index").Last().Values, v => v.Contains("\"levelID\":1") || v.Contains("\"levelID\":\"1\""));
        game.Player.Do("click Win(Clone)/Canvas/WinBoard/OnClickClose");
        Assert.True(game.RunUntil(() => game.Screen().Contains("\nMainMap_0\n")));
        // the close shows the map alone: neither the loading mask nor the win screen is left over it
        Assert.DoesNotContain("GameLoading", game.Screen());
        Assert.DoesNotContain("Win(Clone)", game.Screen());
        Assert.Empty(Frames.Errors.Select(e => e.Message));
    }

    // Ten lines of other colours use up level 1's moves: the out-of-moves board sells five more moves through the
    // server; the pause button stops the battle, goes on, and leaves it for the map.
    [Fact]
    public void OutOfMovesFiveMoreAreBoughtAndThePauseLeavesTheLevel()
    {
        BattleLogic logic = Enter(1);
        foreach (int y in new[] { 6, 4, 3, 2, 1 })
        {
            game.Draw((0, y), (1, y), (2, y));
            game.Draw((4, y), (5, y), (6, y));
        }
        Assert.True(game.RunUntil(() => logic.losterstart.gameObject.activeSelf, 600));
        float diamonds = PlayerInfo.instance.playerData.playerDiamonds;
        game.Player.Do("click " + Down + "/losterstart/Shopfive");
        Assert.True(game.RunUntil(() => BlockManager.GetBlockManager().PlayerEventEnable, 300));
        Assert.Single(game.Sent("PlayerAction/fiveStep"));
        Assert.Equal(diamonds - 20, PlayerInfo.instance.playerData.playerDiamonds);
        Assert.Contains("numbertext \"5\"", game.Screen());

        game.Player.Do("click " + Down + "/pauseButton");
        Assert.Contains("name \"第1关\"", game.Screen());
        Assert.Equal(0, Time.timeScale);
        game.Player.Do("click " + Down + "/pauseButton/ParentTransform/PauseDialog(Clone)/Board/XXX");
        Assert.Equal(1, Time.timeScale);
        game.Player.Do("click " + Down + "/pauseButton");
        game.Player.Do("click " + Down + "/pauseButton/ParentTransform/PauseDialog(Clone)/Board/BackMap");
        Assert.True(game.RunUntil(() => !game.Screen().Contains("BattleScene(Clone)")));
        Assert.Contains("MainMap_0", game.Screen());
        Assert.Empty(Frames.Errors.Select(e => e.Message));
    }

    // With 4 energy left after entering level 1 (it costs 5), the pause dialog's restart opens the energy board instead; leaving
    // then sends the lost level's record to the server once.
    [Fact]
    public void ThePauseRestartWithoutEnergyOpensTheEnergyBoardAndTheLeaveRecordsTheLossOnce()
    {
        const string Pause = Down + "/pauseButton/ParentTransform/PauseDialog(Clone)";
        game.LogInAgain("\"energyNum\":\"30\"", "\"energyNum\":\"9\"");
        try
        {
            int syncs = game.Sent("SynchroDataAction/index").Count;
            Enter(1);
            Assert.Equal(4, PlayerInfo.instance.playerData.playerRemainEnergy);
            game.Player.Do("click " + Down + "/pauseButton");
            game.Player.Do("click " + Pause + "/Board/RestartGame");
            Assert.True(game.RunUntil(() => GameObject.Find(Pause + "/EnergyBoard(Clone)") != null));
            Assert.True(game.Answered("SynchroDataAction/index", syncs + 1));
            game.Player.Do("click " + Pause + "/EnergyBoard(Clone)/Cancle");
            game.Player.Do("click " + Pause + "/Board/BackMap");
            Assert.True(game.RunUntil(() => !game.Screen().Contains("BattleScene(Clone)")));
            Assert.True(game.Answered("SynchroDataAction/index", syncs + 2));
            Assert.Single(game.Sent("SynchroDataAction/index").Skip(syncs).SelectMany(s => Regex.Matches(s["data"], "\"levelID\":1,[^}]*\"winStatus\":2")));
            Assert.Empty(Frames.Errors.Select(e => e.Message));
        }
        finally
        {
            game.LogInAgain();
        }
    }

    // Lines, up to that many cells, of the first of these colours that the board holds a line of (else of any other), until the
    // level is over.
    void Play(Func<bool> over, int length, params string[] colours)
    {
        for (int i = 0; i < 30 && !over(); i++)
        {
            var line = game.Line(length, colours) ?? game.Line(length, "Red", "Purple", "Blue", "Yellow", "Green");
            // none that the board's sprites show (once seen in about 50 plays): some frames pass and it is read again
            if (line == null) game.Player.Do("frames 60");
            else game.Draw(line);
        }
    }

    // Level 3's monster (1000 HP, shielded against red) meets the player's green pet: a green line's blocks fly by the pet
    // to the monster, each hit showing the pet's 130 over it; the pets' attack, the monster's turn and the next line follow. With
    // lines of every colour, then of its goals (blue, yellow), it is won: the bomb left on the board goes off and the win screen
    // shows and syncs. Played again with short lines of other colours, its moves run out.
    [Fact]
    public void Level3IsWonWithThePetAgainstItsMonsterAndLostByMoves()
    {
        BattleLogic logic = Enter(3);
        Play(() => game.Line(6, "Green") != null, 3, "Red", "Purple");
        game.Link(game.Line(6, "Green"));
        Assert.True(game.RunUntil(() => game.Screen().Contains("showText \"130\"")));
        Assert.True(game.RunUntil(() => logic.blockManager.PlayerEventEnable, 900));
        Assert.True(logic.battleMoster.GetBattleMoster() == null || logic.battleMoster.GetBattleMoster().mosterHP <= 1000 - 3 * 130);
        foreach (string colour in new[] { "Red", "Purple" }) game.Draw(game.Line(3, colour, "Blue", "Yellow"));
        // as the drops are random, it is played until won (or lost), at most three times each
        for (int i = 0; i < 3; i++)
        {
            if (i > 0) logic = Enter(3);
            Play(() => logic.targetComplete || logic.losterstart.gameObject.activeSelf, 6, "Blue", "Yellow");
            if (logic.targetComplete) break;
            GiveUp();
        }
        LeaveWin();
        for (int i = 0; i < 3; i++)
        {
            logic = Enter(3);
            Play(() => logic.losterstart.gameObject.activeSelf || logic.targetComplete, 3, "Red", "Purple", "Green");
            if (!logic.targetComplete) break;
            LeaveWin();
        }
        GiveUp();
        Assert.Empty(Frames.Errors.Select(e => e.Message));
    }

    // Out of moves, the failed screen is shown and left for the map.
    void GiveUp()
    {
        Assert.True(BlockManager.GetBlockManager().battleLogic.losterstart.gameObject.activeSelf);
        game.Player.Do("click " + Down + "/losterstart/ClickShowFailUI");
        Assert.True(game.RunUntil(() => GameObject.Find(Down + "/battleOverTransformContainer/BattleFail(Clone)") != null, 300));
        game.Player.Do("click " + Down + "/battleOverTransformContainer/BattleFail(Clone)/GreatBtnOnClick");
        Assert.True(game.RunUntil(() => !game.Screen().Contains("BattleScene(Clone)")));
    }

    // Level 3's win screen, once its sync is answered, closed for the map.
    void LeaveWin()
    {
        int syncs = game.Sent("SynchroDataAction/index").Count;
        Assert.True(game.RunUntil(() => game.Screen().Contains("levelName \"第3关\""), 3000));
        Assert.True(game.Answered("SynchroDataAction/index", syncs + 1));
        game.Player.Do("click Win(Clone)/Canvas/WinBoard/OnClickClose");
        Assert.True(game.RunUntil(() => game.Screen().Contains("\nMainMap_0\n")));
    }

    const string Props = Down + "/propsBattlesMgr/";

    void LeaveBattle()
    {
        game.Player.Do("click " + Down + "/pauseButton");
        game.Player.Do("click " + Down + "/pauseButton/ParentTransform/PauseDialog(Clone)/Board/BackMap");
        Assert.True(game.RunUntil(() => !game.Screen().Contains("BattleScene(Clone)")));
        Assert.Empty(Frames.Errors.Select(e => e.Message));
    }

    // A prop used from its button on a cell: its board, the cell, its use; the board settles.
    void UseProp(int button, int x, int y)
    {
        game.Player.Do("click " + Props + "propButtons" + button);
        Assert.True(UnityEngine.Object.FindObjectOfType<PropsInfo>().gameObject.activeSelf);
        game.Player.Do("press " + Down + "/blockManager/blockEvent " + x + " " + y);
        game.Player.Do("release");
        game.Player.Do("click " + Props + "PropsInfoObj/useButton");
        Assert.True(game.RunUntil(() => BlockManager.GetBlockManager().PlayerEventEnable, 600));
    }

    // Level 3 (20 moves) entered with the entry dialog's add-moves prop (bought for gold) starts with 25 moves, its
    // goals dialog naming its goals in words; the hammer, none owned, opens the buy board from its button, whose buy pays 8
    // diamonds through PlayerShopAction/playerBuyGoods; the bought hammer is used on a cell.
    [Fact]
    public void PropsAreUsedOnACellAndBoughtForDiamondsWhenOut()
    {
        const string Dialog = "Canvas/MainMap/bigmapmain/CheckpointDialogCanvas/NewCheckpointDialogPrefabs2(Clone)/";
        Assert.True(game.Answered());
        Frames.Errors.Clear();
        game.Tap("Levels/3");
        game.Player.Do("click " + Dialog + "preItems0");
        game.Player.Do("click " + Dialog + "_StartButton");
        Assert.True(game.RunUntil(() => game.Screen().Contains("Num \"收集\"")));
        Assert.True(game.RunUntil(() => BlockManager.GetBlockManager() != null && BlockManager.GetBlockManager().PlayerEventEnable));
        game.Player.Do("frames 150");
        Assert.Contains("numbertext \"25\"", game.Screen());
        Assert.Equal("[41]", game.Sent("PlayerShopAction/buyBeforFightProp").Last()["propArr"]);
        float diamonds = PlayerInfo.instance.playerData.playerDiamonds;
        int sent = game.Sent("PlayerShopAction/playerBuyGoods").Count;
        game.Player.Do("click " + Props + "propButtons3");
        Assert.Contains("锤子", game.Screen());
        game.Player.Do("click BattleScene(Clone)/BuyPrefab(Clone)/BuyButton");
        Assert.True(game.RunUntil(() => PlayerInfo.instance.playerData.playerDiamonds == diamonds - 8));
        Assert.Equal(sent + 1, game.Sent("PlayerShopAction/playerBuyGoods").Count);
        game.Player.Do("press " + Down + "/blockManager/blockEvent 3 3");
        game.Player.Do("release");
        game.Player.Do("click " + Props + "PropsInfoObj/useButton");
        Assert.True(game.RunUntil(() => BlockManager.GetBlockManager().PlayerEventEnable, 600));
        Assert.Equal(0, PropCkDataList.GetInstance().GetPropCkdata(5).BuyNumber);
        LeaveBattle();
    }

    // The locked rainbow ball's button shows no use board; the one small bomb is used on a cell and clears the 3x3
    // around it; out of it, its buy board (12 diamonds each) is raised to 5 (60), more than the player's 50 diamonds: its buy
    // opens the diamond shop instead, sending nothing.
    [Fact]
    public void ABombUsedUpIsNotBoughtWithTooFewDiamonds()
    {
        const string Buy = "BattleScene(Clone)/BuyPrefab(Clone)/";
        BlockManager board = Enter(1).blockManager;
        game.Player.Do("click " + Props + "propButtons0");
        game.Player.Do("click " + Props + "PropsInfoObj/ClickCancel");
        Assert.Contains("PropsInfoObj (inactive)", game.Screen());
        Block[] square = (from x in new[] { 2, 3, 4 } from y in new[] { 2, 3, 4 } select board.GetBlockOfPos(x, y)).ToArray();
        Block[] beyond = { board.GetBlockOfPos(1, 3), board.GetBlockOfPos(5, 3), board.GetBlockOfPos(3, 5) };
        UseProp(1, 3, 3);
        Assert.DoesNotContain(board.blocks, b => square.Contains(b));
        Assert.All(beyond, b => Assert.Contains(b, board.blocks));
        Assert.Equal(0, PropCkDataList.GetInstance().GetPropCkdata(3).BuyNumber);
        int sent = game.Sent("PlayerShopAction/playerBuyGoods").Count;
        game.Player.Do("click " + Props + "propButtons1");
        for (int i = 0; i < 4; i++) game.Player.Do("click " + Buy + "MoreButtonClick");
        Assert.Contains("name \"小炸弹\"", game.Screen());
        Assert.Contains("price \"60\"", game.Screen());
        game.Player.Do("click " + Buy + "BuyButton");
        // the diamond shop comes from its pack, loaded in the background
        Assert.True(game.RunUntil(() => UnityEngine.Object.FindObjectOfType<VipShopMain>() != null));
        Assert.Contains("BuyPrefab(Clone) (inactive)", game.Screen());
        Assert.Equal(sent, game.Sent("PlayerShopAction/playerBuyGoods").Count);
        LeaveBattle();
    }

    // Lines of other colours until level 1's moves are used up and its out-of-moves board shows.
    void UseUpMoves(BattleLogic logic)
    {
        foreach (int y in new[] { 6, 4, 3, 2, 1 })
        {
            game.Draw((0, y), (1, y), (2, y));
            game.Draw((4, y), (5, y), (6, y));
        }
        Assert.True(game.RunUntil(() => logic.losterstart.gameObject.activeSelf, 600));
    }

    // Out of moves, giving up shows the failed screen; its "again" spends the level's energy (the server is told; the
    // stand-in's sync answer then gives its own count) and starts the level anew, its back button leaves for the map. The start shows no network failure.
    [Fact]
    public void GivingUpShowsTheFailedScreenWhichStartsAgainOrLeaves()
    {
        const string Fail = Down + "/battleOverTransformContainer/BattleFail(Clone)";
        BattleLogic logic = Enter(1);
        Assert.DoesNotContain("网络连接失败", game.Screen());
        foreach (string button in new[] { "RestartGame", "GreatBtnOnClick" })
        {
            UseUpMoves(logic);
            game.Player.Do("click " + Down + "/losterstart/ClickShowFailUI");
            Assert.True(game.RunUntil(() => GameObject.Find(Fail) != null, 300));
            game.Player.Do("frames 2");
            Assert.Contains("scoretext \"分数:", game.Screen());
            int sent = game.Sent("120007").Count;
            game.Player.Do("click " + Fail + "/" + button);
            if (button == "RestartGame")
            {
                Assert.True(game.RunUntil(() => BlockManager.GetBlockManager() != null && BlockManager.GetBlockManager().battleLogic != logic && BlockManager.GetBlockManager().PlayerEventEnable, 600));
                game.Player.Do("frames 150");
                logic = BlockManager.GetBlockManager().battleLogic;
                Assert.True(game.RunUntil(() => game.Sent("120007").Count == sent + 1));
            }
        }
        Assert.True(game.RunUntil(() => !game.Screen().Contains("BattleScene(Clone)")));
        Assert.Contains("MainMap_0", game.Screen());
        Assert.Empty(Frames.Errors.Select(e => e.Message));
    }
}
