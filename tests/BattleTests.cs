// Jobs 6-7: the battle (board from the level map, linking, elimination and drops, monsters, moves, win and lose,
// pause, goals) and the props used and bought in it.
using System;
using System.IO;
using System.Linq;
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

    // The battle as the entry dialog starts it: the level's map is read, the battle scene is loaded; the scene's
    // prefab holds BattleLogic on its "DownScene" object, which is added here as the prefab would bring it.
    BattleLogic StartBattle(int level)
    {
        Frames.Errors.Clear();
        CustomsDataList.GetInstance().ReadLevelData(level);
        BattleSpriteLoader.GetInstance().InitAssets(CustomsDataList.GetInstance().levelData);
        GameObject scene = UnityEngine.Object.Instantiate(Resources.Load("GameDialog/BattleScene")) as GameObject;
        MainMap_Change.GotoBattleScene(scene);
        BattleLogic logic = scene.GetComponentInChildren<BattleLogic>();
        game.RunUntil(() => logic.blockManager.PlayerEventEnable, 300);
        game.Player.Do("frames 5");
        return logic;
    }

    void EndBattle()
    {
        Time.timeScale = 1;
        // the result screens go with the battle
        foreach (BattleFail screen in UnityEngine.Object.FindObjectsOfType<BattleFail>())
        {
            UnityEngine.Object.Destroy(screen.gameObject);
        }
        MainMap_Change.DestoryBattleScene();
        // answers still on their way (the win screen's sync) land before the next battle
        game.Player.Do("frames 100");
        // the battle and its dialogs ran without an exception
        Assert.Empty(Frames.Errors.Select(e => e.Message));
    }

    static BlockData.BlockCategory Colour(BattleLogic logic, int x, int y)
    {
        return logic.blockManager.GetBlockOfPos(x, y).blockData.category;
    }

    // The player draws a line over the cells and lets go.
    static void Link(BlockManager board, params (int x, int y)[] cells)
    {
        board.TouchBlockBegin(cells[0].x, cells[0].y);
        foreach (var c in cells.Skip(1)) board.TouchBlockMove(c.x, c.y);
        board.TouchBlockEnd();
    }

    int LeftToDo(BattleLogic logic, LevelTarget.TargetType type)
    {
        return logic.targetManager.GetLessTarget().First(t => t.targetType == type).lessNum;
    }

    [Fact]
    public void TheBoardComesFromTheMapAndALinkOfThreeIsEliminatedRefilledAndCostsAMove()
    {
        BattleLogic logic = StartBattle(1);
        BlockManager board = logic.blockManager;
        try
        {
            Assert.True(board.PlayerEventEnable);
            // map_1: rows of one colour; the top row purple, the bottom row red
            Assert.Equal(BlockData.BlockCategory.BlockPurple, Colour(logic, 0, 6));
            Assert.Equal(BlockData.BlockCategory.BlockBlue, Colour(logic, 3, 3));
            Assert.Equal(BlockData.BlockCategory.BlockRed, Colour(logic, 6, 0));
            Assert.Equal("10", logic.numbertext.text);
            Assert.Equal(6, LeftToDo(logic, LevelTarget.TargetType.TargetRed));

            Block first = board.GetBlockOfPos(0, 0);
            Link(board, (0, 0), (1, 0), (2, 0));
            Assert.True(game.RunUntil(() => board.roundIndex == 1 && board.PlayerEventEnable, 1500));

            Assert.DoesNotContain(board.blocks, b => b == null);
            Assert.NotSame(first, board.GetBlockOfPos(0, 0));
            Assert.Equal("9", logic.numbertext.text);
            Assert.Equal(3, LeftToDo(logic, LevelTarget.TargetType.TargetRed));
            Assert.True(logic.totalScore > 0);
        }
        finally
        {
            EndBattle();
        }
    }

    [Fact]
    public void ALinkShorterThanTheMinimumIsRefused()
    {
        BattleLogic logic = StartBattle(1);
        BlockManager board = logic.blockManager;
        try
        {
            Block first = board.GetBlockOfPos(0, 0);
            Link(board, (0, 0), (1, 0));
            game.Player.Do("frames 30");
            Assert.Equal(0, board.roundIndex);
            Assert.Same(first, board.GetBlockOfPos(0, 0));
            Assert.Empty(board.linkBlocks);
            Assert.Equal("10", logic.numbertext.text);
            Assert.True(board.PlayerEventEnable);
        }
        finally
        {
            EndBattle();
        }
    }

    [Fact]
    public void OnlyNeighboursOfTheLinksColourJoinIt()
    {
        BattleLogic logic = StartBattle(1);
        BlockManager board = logic.blockManager;
        try
        {
            board.TouchBlockBegin(0, 0);
            board.TouchBlockMove(0, 1);   // purple
            Assert.Single(board.linkBlocks);
            board.TouchBlockMove(2, 0);   // red, but not next to the last block
            Assert.Single(board.linkBlocks);
            board.TouchBlockMove(1, 0);
            board.TouchBlockMove(2, 0);
            Assert.Equal(3, board.linkBlocks.Count);
            board.TouchBlockMove(1, 0);   // back over the block before: the last one leaves the link
            Assert.Equal(2, board.linkBlocks.Count);
            board.TouchBlockEnd();
            Assert.Equal(0, board.roundIndex);
        }
        finally
        {
            EndBattle();
        }
    }

    [Fact]
    public void ReachingTheTargetWinsTheLevel()
    {
        BattleLogic logic = StartBattle(1);
        BlockManager board = logic.blockManager;
        try
        {
            Link(board, (0, 0), (1, 0), (2, 0), (3, 0), (4, 0), (5, 0), (6, 0));
            Assert.True(game.RunUntil(() => logic.targetComplete, 1500));
            Assert.Equal(0, LeftToDo(logic, LevelTarget.TargetType.TargetRed));
            Assert.True(game.RunUntil(() => logic.hasCheckComplete, 600));
            Assert.False(board.PlayerEventEnable);
            // the moves left turn into bombs and rewards, then the win screen is loaded
            Assert.True(game.RunUntil(() => AssetResources.instance.bundleFiles.ContainsKey("common/Win"), 1500));
        }
        finally
        {
            EndBattle();
        }
    }

    // The win screen as the common/Win prefab brings it: the level's record and stars go to the server with the sync.
    [Fact]
    public void TheWinScreenRecordsTheLevelAndSendsItWithTheSync()
    {
        BattleLogic logic = StartBattle(1);
        try
        {
            logic.totalScore = 2500;
            logic.CheckLevelStar();
            Assert.Equal(2, logic.levelStar);
            int syncs = game.Sent("SynchroDataAction/index").Count;
            GameObject win = UnityEngine.Object.Instantiate(Resources.Load("common/Win")) as GameObject;
            MapLevelWin screen = win.GetComponentInChildren<MapLevelWin>();
            Assert.True(game.RunUntil(() => game.Sent("SynchroDataAction/index").Count > syncs, 300));
            Assert.Equal(2, screen.levelStar);
            Assert.Equal(2500, screen.totalScore);
            Assert.Contains(game.Sent("SynchroDataAction/index").Last().Values, v => v.Contains("2500"));
            UnityEngine.Object.Destroy(win);
        }
        finally
        {
            EndBattle();
        }
    }

    [Fact]
    public void RunningOutOfMovesOffersMoreMoves()
    {
        BattleLogic logic = StartBattle(1);
        BlockManager board = logic.blockManager;
        try
        {
            logic.levelMoves = 1;
            Link(board, (0, 6), (1, 6), (2, 6));
            Assert.True(game.RunUntil(() => logic.losterstart.gameObject.activeSelf, 1500));
            Assert.False(board.PlayerEventEnable);
            Assert.False(logic.targetComplete);

            // five more moves for 20 diamonds, through the server
            PlayerInfo.instance.playerData.playerDiamonds = 100;
            PlayerInfo.instance.playerData.fiveStepNum = 0;
            logic.losterstart.Shopfive();
            Assert.True(game.RunUntil(() => board.PlayerEventEnable, 300));
            Assert.Single(game.Sent("PlayerAction/fiveStep"));
            Assert.Equal(80, PlayerInfo.instance.playerData.playerDiamonds);
            Assert.False(logic.losterstart.gameObject.activeSelf);

            // out of moves again: giving up shows the failed screen
            logic.levelMoves = board.roundIndex + 1;
            Link(board, (0, 5), (1, 5), (2, 5));
            Assert.True(game.RunUntil(() => logic.losterstart.gameObject.activeSelf, 1500));
            logic.losterstart.ClickShowFailUI();
            Assert.True(game.RunUntil(() => GameObject.Find("BattleFail(Clone)") != null, 300));
        }
        finally
        {
            EndBattle();
        }
    }

    [Fact]
    public void ThePauseButtonStopsTheBattleAndResumes()
    {
        BattleLogic logic = StartBattle(1);
        try
        {
            BackButton back = logic.pauseButton.GetComponent<BackButton>();
            back.BackToMain();
            game.Player.Do("frames 2");
            PauseDialog pause = UnityEngine.Object.FindObjectOfType<PauseDialog>();
            Assert.NotNull(pause);
            Assert.Equal(0, Time.timeScale);
            Assert.False(logic.blockManager.EventEnable);
            Assert.Equal("第1关", pause.name.text);
            logic.ResumeGame();
            Assert.True(logic.blockManager.EventEnable);
            UnityEngine.Object.Destroy(pause.gameObject);
        }
        finally
        {
            EndBattle();
        }
    }

    [Fact]
    public void APropWithNoneLeftIsBoughtAndTooFewDiamondsOpenTheDiamondShop()
    {
        BattleLogic logic = StartBattle(1);
        // a player past the tutorial: no guide holds the props
        GuideDataManager.instance.isInGuide = false;
        try
        {
            PropsBattlesMgr props = logic.propsBattlesMgr;
            UsePropButton button = props.GetUsePropButton(1);
            Assert.NotNull(button);
            PropCkDataList.GetInstance().GetPropCkdata(1).BuyNumber = 0;
            button.UpdateData();
            button.GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
            game.Player.Do("frames 2");
            BuyBattleItem buy = UnityEngine.Object.FindObjectsOfType<BuyBattleItem>().FirstOrDefault(b => b.gameObject.name.EndsWith("(Clone)"));
            Assert.True(buy != null, string.Join(",", UnityEngine.Object.FindObjectsOfType<BuyBattleItem>().Select(b => b.gameObject.name)) + " enable " + BlockManager.GetBlockManager().EventEnable + " same " + (BlockManager.GetBlockManager() == logic.blockManager));
            Assert.False(logic.blockManager.PlayerEventEnable_UI);

            // too few diamonds: the game opens its diamond shop instead
            PlayerInfo.instance.playerData.playerDiamonds = 0;
            buy.BuyButtonClick();
            game.Player.Do("frames 5");
            Assert.False(buy.gameObject.activeSelf);
            Assert.Equal(0, PropCkDataList.GetInstance().GetPropCkdata(1).BuyNumber);

            // with diamonds the prop is bought through the server
            int bought = game.Sent("PlayerShopAction/playerBuyGoods").Count;
            PlayerInfo.instance.playerData.playerDiamonds = 100;
            buy.gameObject.SetActive(true);
            buy.BuyButtonClick();
            Assert.True(game.RunUntil(() => game.Sent("PlayerShopAction/playerBuyGoods").Count > bought, 300));
            Assert.True(game.RunUntil(() => PlayerInfo.instance.playerData.playerDiamonds == 90, 100));
            Assert.Contains("购买成功", game.Screen());
            UnityEngine.Object.Destroy(buy.gameObject);
        }
        finally
        {
            EndBattle();
        }
    }

    [Fact]
    public void AHammerPropTakesOneBlockAndIsUsedUp()
    {
        BattleLogic logic = StartBattle(1);
        // a player past the tutorial: no guide holds the props
        GuideDataManager.instance.isInGuide = false;
        BlockManager board = logic.blockManager;
        try
        {
            PropsBattlesMgr props = logic.propsBattlesMgr;
            UsePropButton button = props.GetUsePropButton(5);
            PropCkDataList.GetInstance().SetBuyNum(5, 1 - PropCkDataList.GetInstance().GetPropCkdata(5).BuyNumber);
            button.UpdateData();
            button.GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
            game.Player.Do("frames 2");
            Assert.True(props.itemUseState == 1, "state " + props.itemUseState + " enable " + BlockManager.GetBlockManager().EventEnable + " same " + (BlockManager.GetBlockManager() == board) + " guide " + board.blockGuide.isGuide + " num " + button.num.text + " ck " + PropCkDataList.GetInstance().GetPropCkdata(5).BuyNumber + " ui " + board.PlayerEventEnable_UI + " p " + board.PlayerEventEnable);

            Block target = board.GetBlockOfPos(0, 0);
            board.TouchBlockBegin(0, 0);
            Assert.Same(target, board.itemSelectBlock);
            props.UseProp(button, 5);
            Assert.True(game.RunUntil(() => board.GetBlockOfPos(0, 0) != target && board.PlayerEventEnable, 1000));
            Assert.Equal(0, PropCkDataList.GetInstance().GetPropCkdata(5).BuyNumber);
            Assert.Equal(0, props.itemUseState);
        }
        finally
        {
            EndBattle();
        }
    }
}
