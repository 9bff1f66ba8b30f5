// The main map (open levels, stars, star boxes, moving to a level) and the level entry dialog (targets,
// pets, pre-battle props, energy), by the player's commands.
using System;
using System.Linq;
using UnityEngine;
using WelroTro;
using WelroTro.Data.Customs;
using WelroTro.Data.Level;
using WelroTro.Data.PlayerData;
using Xunit;

public class MapTests : IClassFixture<GameFixture>, IDisposable
{
    readonly GameFixture game;

    public MapTests(GameFixture game)
    {
        this.game = game;
        LinesDefine.IsConnnet = true;
    }

    public void Dispose()
    {
        foreach (NewCheckpointDialog dialog in UnityEngine.Object.FindObjectsOfType<NewCheckpointDialog>())
        {
            UnityEngine.Object.Destroy(dialog.gameObject);
        }
        foreach (MapBoxReward board in UnityEngine.Object.FindObjectsOfType<MapBoxReward>())
        {
            UnityEngine.Object.Destroy(board.gameObject);
        }
        ChangeScene.RemoveNowMainMapStatic();
        Big_Map_Main.hasNewCheckpointDialog = false;
        game.Player.Do("frames 2");
    }

    const string Dialog = "Canvas/MainMap/bigmapmain/CheckpointDialogCanvas/NewCheckpointDialogPrefabs2(Clone)";

    // A tap on level 1 opens its entry dialog: moves and target, the fighting pet, the pre-battle props (one
    // locked), the level's friends' ranking; the close button closes it.
    [Fact]
    public void TappingALevelOpensItsEntryDialog()
    {
        game.Tap("Levels/1");
        // the friends' ranking comes with the server's answer
        Assert.True(game.RunUntil(() => game.Screen().Contains("Name \"花轮\"")));
        string screen = game.Screen();
        Assert.Contains("move \"请在10步内通关\"", screen);
        Assert.Contains("text1 \"6\"", screen);
        Assert.Contains("Pet_Prefab_1_1(Clone)", screen);
        Assert.Contains("Lock \"7关开启\"", screen);
        Assert.Equal("1", game.Sent("PlayerFriendInfoAction/getFriendRank").Last()["level"]);
        game.Player.Do("click " + Dialog + "/XXX");
        Assert.DoesNotContain("NewCheckpointDialogPrefabs2(Clone)", game.Screen());
    }

    // The entry dialog's ranking: the level's friends in order, the player's place, then the nationwide players by
    // its tab; a refused nationwide or friends' answer shows the server's message.
    [Fact]
    public void TheRankingShowsFriendsThenTheNationwidePlayers()
    {
        const string Rank = Dialog + "/RankBoard";
        game.Tap("Levels/1");
        string screen = game.Screen();
        Assert.True(screen.IndexOf("Name \"花轮\"") < screen.IndexOf("Name \"小丸子\"") && screen.IndexOf("Name \"小丸子\"") < screen.IndexOf("Name \"小玉\""));
        Assert.Contains("rank \"2\"", screen);
        game.Player.Do("click " + Rank + "/TopBtns/CountryBtn");
        Assert.True(game.RunUntil(() => game.Screen().Contains("Name \"大野\"")));
        Assert.True(game.Sent("PlayerFriendInfoAction/getNationwideRank").Count > 0);
        screen = game.Screen().Substring(game.Screen().IndexOf("CountryItemParent"));
        Assert.True(screen.IndexOf("Name \"大野\"") < screen.IndexOf("Name \"杉山\"") && screen.IndexOf("Name \"杉山\"") < screen.IndexOf("Name \"花轮\""));
        game.Player.Do("click " + Dialog + "/XXX");

        game.Answer("PlayerFriendInfoAction/getNationwideRank", "{\"status\":0,\"info\":{\"message\":\"排行榜维护中\"},\"data\":[]}");
        game.Tap("Levels/1");
        game.Player.Do("click " + Rank + "/TopBtns/CountryBtn");
        Assert.True(game.RunUntil(() => game.Screen().Contains("排行榜维护中")));
        game.Restore("PlayerFriendInfoAction/getNationwideRank");
        game.Player.Do("click " + Dialog + "/XXX");

        // the friends' ranking is asked for as the dialog opens
        game.Answer("PlayerFriendInfoAction/getFriendRank", "{\"status\":0,\"info\":{\"message\":\"好友排行维护中\"},\"data\":{}}");
        game.Tap("Levels/1");
        Assert.True(game.RunUntil(() => game.Screen().Contains("好友排行维护中")));
        game.Restore("PlayerFriendInfoAction/getFriendRank");
        game.Player.Do("click " + Dialog + "/XXX");
    }

    // The start button spends the level's energy and leaves the map for the battle.
    [Fact]
    public void TheStartButtonEntersTheBattle()
    {
        game.Tap("Levels/2");
        int energy = PlayerInfo.instance.playerData.playerRemainEnergy;
        game.Player.Do("click " + Dialog + "/_StartButton");
        Assert.True(game.RunUntil(() => game.Screen().Contains("BattleScene(Clone)"), 300));
        Assert.Equal(energy - CustomsDataList.GetInstance().levelData.levelManager.levelCostEnergy, PlayerInfo.instance.playerData.playerRemainEnergy);
        Assert.DoesNotContain("MainMap_0", game.Screen());
        game.Player.Do("click BattleScene(Clone)/DownScene/pauseButton");
        game.Player.Do("click BattleScene(Clone)/DownScene/pauseButton/ParentTransform/PauseDialog(Clone)/Board/BackMap");
        Assert.True(game.RunUntil(() => !game.Screen().Contains("BattleScene(Clone)")));
    }

    // A chosen pre-battle prop (priced in gold) is bought from the server before the battle; a refusal shows the
    // server's message. With 50 gold (the prop costs 100) the start shows the gold tip instead, sending nothing; it closes.
    [Fact]
    public void AChosenPreBattlePropIsBoughtFirst()
    {
        game.Answer("PlayerShopAction/buyBeforFightProp", "{\"status\":0,\"info\":{\"message\":\"钻石不足\"},\"data\":{}}");
        game.Tap("Levels/2");
        game.Player.Do("click " + Dialog + "/preItems0");
        game.Player.Do("click " + Dialog + "/_StartButton");
        game.RunUntil(() => game.Screen().Contains("钻石不足"));
        game.Restore("PlayerShopAction/buyBeforFightProp");
        Assert.Contains("钻石不足", game.Screen());
        Assert.Single(game.Sent("PlayerShopAction/buyBeforFightProp"));
        Assert.True(game.RunUntil(() => game.Screen().Contains("BattleScene(Clone)"), 300));
        game.Player.Do("click BattleScene(Clone)/DownScene/pauseButton");
        game.Player.Do("click BattleScene(Clone)/DownScene/pauseButton/ParentTransform/PauseDialog(Clone)/Board/BackMap");
        Assert.True(game.RunUntil(() => !game.Screen().Contains("BattleScene(Clone)")));

        game.LogInAgain("\"goldsNum\":\"1200\"", "\"goldsNum\":\"50\"");
        try
        {
            game.Tap("Levels/2");
            game.Player.Do("click " + Dialog + "/preItems0");
            game.Player.Do("click " + Dialog + "/_StartButton");
            Assert.NotNull(GameObject.Find("CanvasChoose/GoldTip(Clone)"));
            Assert.Single(game.Sent("PlayerShopAction/buyBeforFightProp"));
            game.Player.Do("click CanvasChoose/GoldTip(Clone)/OnClickClose");
            Assert.Null(GameObject.Find("CanvasChoose/GoldTip(Clone)"));
            Assert.NotNull(GameObject.Find(Dialog));
        }
        finally
        {
            Dispose();
            game.LogInAgain();
        }
    }

    // A pet's button opens the chooser with the player's pets of its colour; choosing the other red pet tells the
    // server, the chooser and the dialog show it.
    [Fact]
    public void ThePetChooserListsThePetsAndChoosesOne()
    {
        const string Chooser = "CanvasChoose/choosePerfab(Clone)";
        game.LogInAgain("\"fightStatus\":\"1\"}]", "\"fightStatus\":\"1\"},{\"roleID\":\"0\",\"roleLevel\":\"1\",\"roleStar\":\"1\",\"fightStatus\":\"1\"},{\"roleID\":\"5\",\"roleLevel\":\"2\",\"roleStar\":\"1\",\"fightStatus\":\"0\"}]");
        try
        {
            game.Tap("Levels/2");
            game.Player.Do("click " + Dialog + "/red");
            string screen = game.Screen();
            Assert.Contains("name \"樱桃子\"", screen);
            Assert.Contains("lvNum \"2\"", screen);
            Assert.Contains("NewCheckpointDialogPrefabs2(Clone)\n", screen);
            game.Player.Do("click " + Chooser + "/IconPrant2/IconPrefab(Clone)#2/OnClickIcon");
            Assert.True(game.RunUntil(() => game.Screen().Contains("name \"花轮\"")));
            Assert.Equal("5", game.Sent("PlayerRoleAction/changeFightRole").Last()["roleID"]);
            game.Player.Do("click " + Chooser + "/OnClickClose");
            Assert.NotNull(GameObject.Find(Dialog + "/red/PetTransform2/Pet_Prefab_5_1(Clone)"));
            Assert.Null(GameObject.Find(Chooser));
        }
        finally
        {
            Dispose();
            game.LogInAgain();
        }
    }

    // A player past level 4 taps level 5: its story closes into its entry dialog; with too little energy the start
    // button opens the energy board instead of the battle.
    [Fact]
    public void TooLittleEnergyOpensTheEnergyBoard()
    {
        game.LogInAgain("\"energyNum\":\"30\"", "\"energyNum\":\"1\"", "\"levelStar\":\"2\"}]",
            "\"levelStar\":\"2\"},{\"levelID\":\"3\",\"levelScore\":\"900\",\"levelStar\":\"1\"},{\"levelID\":\"4\",\"levelScore\":\"900\",\"levelStar\":\"1\"}]");
        try
        {
            Frames.Errors.Clear();
            game.Tap("Levels/5");
            Assert.DoesNotContain("StoryBoardPrefab(Clone)", game.Screen());
            Assert.NotNull(GameObject.Find(Dialog));
            Assert.Equal("5", game.Sent("PlayerFriendInfoAction/getFriendRank").Last()["level"]);
            Assert.Empty(Frames.Errors.Select(e => e.Message));
            game.Player.Do("click " + Dialog + "/_StartButton");
            Assert.True(game.RunUntil(() => GameObject.Find("Canvas/MainMap/bigmapmain/CheckpointDialogCanvas/EnergyBoard(Clone)") != null));
            Assert.Equal(1, PlayerInfo.instance.playerData.playerRemainEnergy);
            Assert.DoesNotContain("BattleScene(Clone)", game.Screen());
        }
        finally
        {
            Dispose();
            game.LogInAgain();
        }
    }

    // A player past level 61, beyond the open cap (level 5), sees the map's second part (levels 61 to 120) without an
    // exception, level 61 not shown open (it lies past the cap).
    [Fact]
    public void APlayerPastLevel61SeesTheSecondPartOfTheMap()
    {
        game.LogInAgain("\"levelStar\":\"2\"}]", "\"levelStar\":\"2\"},{\"levelID\":\"61\",\"levelScore\":\"900\",\"levelStar\":\"1\"}]");
        try
        {
            Frames.Errors.Clear();
            game.Player.Do("click Canvas/MainMap/MapButton");
            game.Player.Do("frames 30");
            string screen = game.Screen();
            Assert.Contains("\nMainMap_1\n  Levels\n    61\n", screen);
            Assert.DoesNotContain("MainMap_0", screen);
            Assert.Contains("mapButtonNormal0 (inactive)", screen);
            Assert.Empty(Frames.Errors.Select(e => e.Message));
        }
        finally
        {
            Dispose();
            game.LogInAgain();
        }
    }

    // A star box with its stars shows it is ready when the map opens and opens its board; taking it asks the server,
    // and a refusal shows the server's message. Taken, its rewards show one after the other, and their board goes.
    [Fact]
    public void AStarBoxWithItsStarsIsTaken()
    {
        game.Answer("playerLevelAction/getLevelBox", "{\"status\":0,\"info\":{\"message\":\"宝箱已领取过\"},\"data\":{}}");
        game.Tap("BX_1");
        Assert.Contains("BX_1\n    BX\n    BX_DK (inactive)\n    ParticleBx (inactive)\n    ParticleBXDK\n", game.Screen());
        Assert.Contains("pecentLabel \"3/3\"", game.Screen());
        game.Player.Do("click CanvasMainMap/MapBoxBoard(Clone)/buttonEnable");
        game.RunUntil(() => game.Screen().Contains("宝箱已领取过"));
        game.Restore("playerLevelAction/getLevelBox");
        Assert.Contains("宝箱已领取过", game.Screen());

        game.Player.Do("click CanvasMainMap/MapBoxBoard(Clone)/buttonEnable");
        Assert.True(game.RunUntil(() => !game.Screen().Contains("MapBoxBoard(Clone)")));
        Assert.Equal("1", game.Sent("playerLevelAction/getLevelBox").Last()["boxID"]);
        Assert.True(game.RunUntil(() => game.Screen().Contains("itemIcon <gold>\n    numberLabel \"200\"")));
        Assert.True(game.RunUntil(() => game.Screen().Contains("itemIcon <prop_1>\n    numberLabel \"1\"")));
        Assert.True(game.RunUntil(() => !game.Screen().Contains("AwardTipAnimation(Clone)")));
    }

    // A box that needs more stars than the player has shows it is locked when the map opens, shows how many and
    // cannot be taken.
    [Fact]
    public void AStarBoxWithTooFewStarsCannotBeTaken()
    {
        game.Tap("BX_2");
        string screen = game.Screen();
        Assert.Contains("BX_2\n    BX\n    BX_DK (inactive)\n    ParticleBx\n    ParticleBXDK (inactive)\n", screen);
        Assert.Contains("pecentLabel \"5/15\"", screen);
        Assert.Contains("buttonEnable (inactive)", screen);
        game.Player.Do("click CanvasMainMap/MapBoxBoard(Clone)/buttonUnable");
        game.Player.Do("click CanvasMainMap/MapBoxBoard(Clone)/OnClickClose");
        Assert.DoesNotContain("MapBoxBoard(Clone)", game.Screen());
    }
}
