// Jobs 1-3: start-up and login, the game's tables, save and sync.
using System;
using System.Linq;
using UnityEngine;
using WelroTro;
using WelroTro.Data.PlayerData;
using Xunit;

public class StartTests : IClassFixture<GameFixture>
{
    readonly GameFixture game;

    public StartTests(GameFixture game)
    {
        this.game = game;
    }

    [Fact]
    public void LoginSendsThePlayersFieldsAndReachesTheMap()
    {
        var login = game.Sent("LoginGame/login").First();
        Assert.False(string.IsNullOrEmpty(login["equipmentID"]));
        Assert.Equal("1.1.3", login["playerVersion"]);
        Assert.Equal(100001, PlayerInfo.instance.playerData.playerID);
        Assert.Equal("MapScene", Application.loadedLevelName);
    }

    [Fact]
    public void AFailedLoginShowsTheServersMessage()
    {
        game.Answer("LoginGame/login", "{\"status\":0,\"info\":{\"message\":\"账号已被冻结\"},\"data\":{}}");
        bool? result = null;
        HttpManager.GetInstance().SendPost(new RQOrderLogin(), new RPOrderLogin((ok, objs) => result = ok), true);
        game.RunUntil(() => result.HasValue);
        game.Restore("LoginGame/login");
        Assert.False(result);
        Assert.Contains("账号已被冻结", game.Screen());
    }

    [Fact]
    public void ANewVersionAnswerOpensTheVersionDialog()
    {
        string answer = System.IO.File.ReadAllText(System.IO.Path.Combine(Resources.SourceRoot, "stubs/GameServer/data/LoginGame/login.json"));
        answer = answer.Replace("\"status\":1,\"info\":{\"message\":\"\"}", "\"status\":-20,\"info\":{\"message\":{\"url\":\"http://127.0.0.1/apk\",\"status\":\"2\"}}");
        game.Answer("LoginGame/login", answer);
        bool? result = null;
        HttpManager.GetInstance().SendPost(new RQOrderLogin(), new RPOrderLogin((ok, objs) => result = ok), true);
        game.RunUntil(() => result.HasValue);
        game.Restore("LoginGame/login");
        Assert.False(result);
        GameVersion dialog = UnityEngine.Object.FindObjectOfType<GameVersion>();
        Assert.NotNull(dialog);
        UnityEngine.Object.Destroy(dialog.gameObject);
    }

    [Fact]
    public void TablesLoadFromTheDataFiles()
    {
        Assert.Equal("加步数", PropDataList.GetInstance().GetPropdata(1).Item_Name);
        Assert.Equal(180, WelrotroConfig.instance().getConfigValueInt("openMaxLevel"));
    }

    // Job 2: after login the loading screen reads the asset list the login answer names and loads its first packs.
    [Fact]
    public void TheAssetListIsReadAndItsPacksLoad()
    {
        Assert.Single(game.Sent("asset_info/asset_info_android.json"));
        Assert.True(AssetResources.instance.IsLoaded("petPrefabs/PetPrefabs"));
        // the settings pack fills the game's settings
        Assert.Equal("180", GameConfig.instance().getConfigValue("openMaxLevel"));
        // a listed pack loads when asked for; one the list doesn't name fails
        AssetResources.instance.LoadAssetBundleByName("common/EnergyBoard");
        AssetResources.instance.LoadAssetBundleByName("common/NotListed");
        Assert.True(game.RunUntil(() => AssetResources.instance.IsRequestDone("common/EnergyBoard")));
        Assert.True(AssetResources.instance.IsLoaded("common/EnergyBoard"));
        Assert.True(AssetResources.instance.IsRequestError("common/NotListed"));
    }

    [Fact]
    public void PlayerDataIsSavedAndLoadedBack()
    {
        PlayerData data = PlayerInfo.instance.playerData;
        data.playerDiamonds = 77;
        data.saveData(true);
        var loaded = new PlayerData();
        loaded.init();
        Assert.Equal(77, loaded.playerDiamonds);
    }

    [Fact]
    public void SyncCarriesThePlayedLevels()
    {
        SynchronousDataManager.GetInstance().AddLevelRecordData(3, 1234, 2, 1, 0, 10, 0, 0, DateTime.Now);
        int before = game.Sent("SynchroDataAction/index").Count;
        bool? result = null;
        SynchronousDataManager.GetInstance().GetPlayerDataForLogin(ok => result = ok);
        game.RunUntil(() => result.HasValue);
        Assert.True(result);
        string sent = game.Sent("SynchroDataAction/index").Skip(before).First()["data"];
        Assert.Contains("1234", sent);
    }
}
