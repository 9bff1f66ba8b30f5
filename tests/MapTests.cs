// Jobs 4, 5, 8, 9: the main map (open levels, stars, star boxes, moving to a level), the level entry dialog (targets,
// pets, pre-battle props, energy), the copy levels and the timed challenge.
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


    MainMapCell OpenMap()
    {
        game.Player.Do("click Canvas/MainMap/MapButton");
        game.Player.Do("frames 70");
        return ChangeScene.GetMainMapCell();
    }

    NewCheckpointDialog OpenEntry(int level)
    {
        CustomsDataList.GetInstance().ReadLevelData(level);
        game.Player.Do("open NewCheckpointDialog");
        game.Player.Do("frames 3");
        return NewCheckpointDialog.Instance;
    }

    static bool Shown(Component c)
    {
        return c.gameObject.activeSelf;
    }

    // Job 4: the map shows each level up to the highest open one, the stars of the played ones, and the locks beyond.
    [Fact]
    public void TheMapShowsTheOpenLevelsAndTheirStars()
    {
        MainMapCell cell = OpenMap();
        Assert.NotNull(cell);
        Assert.Equal(1, cell.mapRootIndex);
        int max = LevelRecordDataList.GetInstance().GetMaxOpenLevel();
        Assert.True(max > 1);
        Assert.Equal(max.ToString(), cell.mapMaruko.name);
        Assert.True(Shown(cell.mapMaruko));
        Assert.Same(cell.mapButtonNormal[max - 1].parent, cell.mapMaruko.parent);
        int stars = LevelRecordDataList.GetInstance().GetBestRecordDataByLevelID(1).LevelStar;
        for (int i = 0; i < 3; i++)
        {
            Assert.Equal(i < stars, Shown(cell.mapButtonStars[MainMapCell.GetStarIndex(0, i, 0)]));
            Assert.Equal(i >= stars, Shown(cell.mapButtonStars[MainMapCell.GetStarIndex(0, i, 1)]));
        }
        Assert.True(Shown(cell.mapButtonStarsParent[0]));
        Assert.True(Shown(cell.mapButtonLockDD[max]));
        Assert.False(Shown(cell.mapButtonNormal[max]));
    }

    // Job 4: moving to a level reads its map and opens its entry dialog.
    [Fact]
    public void MovingToALevelOpensItsEntryDialog()
    {
        MainMap_Change.changeInstance.AttackPrepare(2);
        game.RunUntil(() => NewCheckpointDialog.Instance != null);
        Assert.NotNull(NewCheckpointDialog.Instance);
        Assert.Equal(2, CustomsDataList.GetInstance().levelData.levelManager.levelID);
        Assert.Same(MainMap_Change.changeInstance.bigmapmain.CheckpointDialogCanvas.transform, NewCheckpointDialog.Instance.transform.parent);
    }

    // Job 4: a star box the server has opened shows the player's stars and its rewards; taking it asks the server.
    [Fact]
    public void AStarBoxWithEnoughStarsIsTaken()
    {
        MapBoxRewardPlayerDataManager boxes = MapBoxRewardPlayerDataManager.GetInstance();
        boxes.boxState = LitJson.JsonMapper.ToObject("{\"1\":1}");
        OpenMap();
        int stars = LevelRecordDataList.GetInstance().GetPlayerStarNumber();
        Assert.True(stars >= 3);
        MapBoxReward board = OpenBox(1);
        Assert.Equal("3/3", board.pecentLabel.text);
        Assert.True(board.buttonEnable.activeSelf);
        Assert.False(board.buttonUnable.activeSelf);
        Assert.Contains("\"200\"", game.Screen());

        int sent = game.Sent("playerLevelAction/getLevelBox").Count;
        board.ClickReceive();
        game.RunUntil(() => board == null);
        Assert.True(board == null);
        Assert.Equal("1", game.Sent("playerLevelAction/getLevelBox").Skip(sent).First()["boxID"]);
        Assert.Equal(MapBoxRewardPlayerData.MapBoxRewardStatue.MapBoxRewardStatueReceived, boxes.GetData(1).boxStatue);
    }

    MapBoxReward OpenBox(int id)
    {
        MapBoxRewardPlayerDataManager.GetInstance().OpenMapBoxBoard(id, (GameObject)Resources.Load("common/MapBoxBoard"));
        game.Player.Do("frames 2");
        return UnityEngine.Object.FindObjectOfType<MapBoxReward>();
    }

    // Job 4: a box without enough stars cannot be taken; a box the server refuses shows its message and stays.
    [Fact]
    public void AStarBoxNeedsItsStarsAndTheServersConsent()
    {
        MapBoxRewardPlayerDataManager boxes = MapBoxRewardPlayerDataManager.GetInstance();
        boxes.boxState = LitJson.JsonMapper.ToObject("{\"1\":1,\"2\":1}");
        OpenMap();
        MapBoxReward board = OpenBox(2);
        Assert.True(board.buttonUnable.activeSelf);
        Assert.False(board.buttonEnable.activeSelf);
        UnityEngine.Object.Destroy(board.gameObject);
        game.Player.Do("frames 2");

        game.Answer("playerLevelAction/getLevelBox", "{\"status\":0,\"info\":{\"message\":\"宝箱已领取过\"},\"data\":{}}");
        board = OpenBox(1);
        board.ClickReceive();
        game.RunUntil(() => game.Screen().Contains("宝箱已领取过"));
        game.Restore("playerLevelAction/getLevelBox");
        Assert.Contains("宝箱已领取过", game.Screen());
        Assert.NotNull(board);
    }

    // Job 5: the entry dialog shows the level's targets and moves, the fighting pets and the pre-battle props.
    [Fact]
    public void TheEntryDialogShowsTheLevelsTargetsPetsAndProps()
    {
        NewCheckpointDialog dialog = OpenEntry(2);
        LevelManagerData level = CustomsDataList.GetInstance().levelData.levelManager;
        Assert.Equal("请在" + level.levelMoves + "步内通关", dialog.move.text);
        Assert.True(dialog.goal1.gameObject.activeSelf);
        Assert.Contains(dialog.text1.text, new[] { level.misBox, level.misDiamond, level.misBomb, level.misMonster }.Select(n => n.ToString()));
        PlayerCharacterData pet = PlayerInfo.instance.characterList.getAllIsFightingList().First();
        int colour = (int)WelroTro.Data.CharacterData.CharacterBasicList.instance.getOneById(pet.id).color;
        Assert.True(dialog.PetTransform[colour].childCount > 0);
        Assert.Equal(1, dialog.preItems[0].GetComponent<BattlePreItem>().ItemID);
        Assert.True(dialog.preItems[2].activeSelf);
    }

    // Job 5: starting spends the level's energy and leaves the map for the battle.
    [Fact]
    public void StartingALevelSpendsItsEnergy()
    {
        NewCheckpointDialog dialog = OpenEntry(2);
        PlayerData data = PlayerInfo.instance.playerData;
        int energy = data.playerRemainEnergy;
        data.infiniteEneryLeftTime = 0;
        data.playerRemainEnergy = 30;
        int cost = CustomsDataList.GetInstance().levelData.levelManager.levelCostEnergy;
        dialog.StartAnimation1();
        game.Player.Do("frames 2");
        Assert.Equal(new Vector3(1.1f, 1.1f, 1.1f), dialog._StartButton.transform.localScale);
        // The start animation ends in StartAnimation: the battle's packs load and the dialog's loader enters the battle.
        dialog.StartAnimation();
        Assert.True(game.RunUntil(() => dialog == null));
        Assert.Equal(30 - cost, data.playerRemainEnergy);
        Assert.Null(ChangeScene.GetMainMapCell());
        // the battle itself is job 6's: it is taken away again
        game.RunUntil(() => MainMap_Change.battleScenePrefab != null);
        MainMap_Change.DestoryBattleScene();
        MainMap_Change.changeInstance.Sences3D.SetActive(true);
        MainMap_Change.changeInstance.playerInfo.gameObject.SetActive(true);
        data.playerRemainEnergy = energy;
    }

    // Job 5: with too little energy the energy board opens instead, and nothing is spent.
    [Fact]
    public void TooLittleEnergyOpensTheEnergyBoard()
    {
        NewCheckpointDialog dialog = OpenEntry(2);
        PlayerData data = PlayerInfo.instance.playerData;
        int energy = data.playerRemainEnergy;
        data.infiniteEneryLeftTime = 0;
        data.playerRemainEnergy = 0;
        dialog.StartAnimation1();
        game.Player.Do("frames 3");
        Transform board = dialog.transform.parent.Cast<Transform>().FirstOrDefault(t => t.name.StartsWith("EnergyBoard"));
        Assert.NotNull(board);
        Assert.NotNull(board.GetComponent<BuyEnergyBoard>());
        Assert.True(dialog.isCanClickStart);
        Assert.Equal(Vector3.one, dialog._StartButton.transform.localScale);
        UnityEngine.Object.Destroy(board.gameObject);
        data.playerRemainEnergy = energy;
    }

    // Job 5: a chosen pre-battle prop is bought from the server before the battle; a refusal shows its message.
    [Fact]
    public void AChosenPreBattlePropIsBoughtFirst()
    {
        NewCheckpointDialog dialog = OpenEntry(2);
        PlayerData data = PlayerInfo.instance.playerData;
        data.playerDiamonds = 100;
        data.playerGolds = 1000;
        data.playerRemainEnergy = 30;
        game.Answer("PlayerShopAction/buyBeforFightProp", "{\"status\":0,\"info\":{\"message\":\"钻石不足\"},\"data\":{}}");
        int sent = game.Sent("PlayerShopAction/buyBeforFightProp").Count;
        dialog.ChooseItem(dialog.preItems[0]);
        dialog.StartAnimation1();
        game.RunUntil(() => game.Sent("PlayerShopAction/buyBeforFightProp").Count > sent && game.Screen().Contains("钻石不足"), 800);
        game.Restore("PlayerShopAction/buyBeforFightProp");
        Assert.Contains("钻石不足", game.Screen());
        Assert.Equal(new Vector3(1.1f, 1.1f, 1.1f), dialog._StartButton.transform.localScale);
    }
}
