// Start-up and login, the game's tables, save and sync.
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
        login = System.IO.File.ReadAllText(System.IO.Path.Combine(game.DataDir, "server/LoginGame/login.json"));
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

    // From the map back to the start screen: the settings' account tab logs out.
    void LogOut()
    {
        game.Player.Do("click Canvas/MainMap/GoToSetting");
        game.Player.Do("click Canvas/MainMap/BagParent/settin(Clone)/TopBtns/UserBtn");
        game.Player.Do("click Canvas/MainMap/BagParent/settin(Clone)/ObjUser/BtnQuit");
        Assert.True(game.RunUntil(() => Application.loadedLevelName == "Loading" && GameObject.Find("StartButton") != null));
        game.Player.Do("frames 5");
    }

    bool OnTheMap()
    {
        return game.RunUntil(() => Application.loadedLevelName == "MapScene" && MainMap_Change.changeInstance != null, 900);
    }

    // The fixture's login answer (it names this server's port for the asset list).
    string login;

    void RestoreLogin()
    {
        game.Answer("LoginGame/login", login);
    }

    // The login answer that asks for a new version (2: the player must update, else it may go on).
    void AnswerNewVersion(string type)
    {
        string answer = login;
        game.Answer("LoginGame/login", answer.Replace("\"status\":1,\"info\":{\"message\":\"\"}", "\"status\":-20,\"info\":{\"message\":{\"url\":\"http://127.0.0.1/apk\",\"status\":\"" + type + "\"}}"));
    }

    // A new version the player must take leaves the game for its page; one the player may skip goes on to the map.
    [Fact]
    public void TheNewVersionDialogLeavesOrGoesOnWithTheLogin()
    {
        LogOut();
        AnswerNewVersion("2");
        game.Player.Do("click Canvas/StartButton/TouristLoginButton");
        Assert.True(game.RunUntil(() => GameObject.Find("GameVersion(Clone)/btnExit") != null));
        Assert.Null(GameObject.Find("GameVersion(Clone)/btnIgnor"));
        game.Player.Do("click GameVersion(Clone)/btnExit");
        Assert.Equal("http://127.0.0.1/apk", Application.lastOpenedURL);
        Assert.True(GameObject.Find("GameVersion(Clone)/down") != null && GameObject.Find("GameVersion(Clone)/info") == null);
        Assert.True(game.RunUntil(() => Application.isQuitting, 120));
        Assert.Equal("Loading", Application.loadedLevelName);

        AnswerNewVersion("1");
        game.Player.Do("click Canvas/StartButton/TouristLoginButton");
        Assert.True(game.RunUntil(() => UnityEngine.Object.FindObjectsOfType<GameVersion>().Length == 2));
        RestoreLogin();
        game.Player.Do("click GameVersion(Clone)#2/btnIgnor");
        Assert.True(OnTheMap());
        Assert.Contains("TopBar", game.Screen());
    }

    // A refused login shows the server's message and stays on the start screen; the next try goes on.
    [Fact]
    public void AFailedLoginShowsTheServersMessage()
    {
        LogOut();
        game.Answer("LoginGame/login", "{\"status\":0,\"info\":{\"message\":\"账号已被冻结\"},\"data\":{}}");
        int sent = game.Sent("LoginGame/login").Count;
        game.Player.Do("click Canvas/StartButton/TouristLoginButton");
        Assert.True(game.Answered("LoginGame/login", sent + 1));
        RestoreLogin();
        Assert.Contains("账号已被冻结", game.Screen());
        Assert.Equal("Loading", Application.loadedLevelName);
        game.Player.Do("click Canvas/StartButton/TouristLoginButton");
        Assert.True(OnTheMap());
    }

    // The account and play buttons ask the server's address, then go through the start's loaders (with the start
    // scene's WWWLoadAssets, the only one of a fresh start) to the tourist login and the map; a tourist login after.
    [Fact]
    public void TheAccountAndPlayButtonsGoThroughTheLoadersToTheMap()
    {
        LogOut();
        Frames.Errors.Clear();
        Assert.Same(GameObject.Find("WWWLoadAssets").GetComponent<WWWLoadAssets>(), WWWLoadAssets.GetInstance());
        game.Player.Do("click Canvas/StartButton/AccountLoginButton");
        Assert.True(OnTheMap());
        LogOut();
        game.Player.Do("click Canvas/StartButton/PlayGameButton");
        Assert.True(OnTheMap());
        Assert.Equal(2, game.Sent("LoginGame/getRequestAdress").Count);
        LogOut();
        game.Player.Do("click Canvas/StartButton/TouristLoginButton");
        Assert.True(OnTheMap());
        Assert.Empty(Frames.Errors.Select(e => e.Message));
    }

    // The login answer's start ad (openAD: common/GameStartAD3 of the asset list) shows on the map; its button closes it.
    [Fact]
    public void TheStartAdShowsAndItsButtonClosesIt()
    {
        LogOut();
        game.Answer("LoginGame/login", login.Replace("\"openAD\":-1", "\"openAD\":3"));
        game.Player.Do("click Canvas/StartButton/TouristLoginButton");
        Assert.True(game.RunUntil(() => GameObject.Find("GameStartManager/GameStartAD3(Clone)") != null, 900));
        RestoreLogin();
        game.Player.Do("click GameStartManager/GameStartAD3(Clone)/ClickSure");
        game.Player.Do("frames 5");
        Assert.Null(GameObject.Find("GameStartManager/GameStartAD3(Clone)"));
    }

    [Fact]
    public void TablesLoadFromTheDataFiles()
    {
        Assert.Equal("加步数", PropDataList.GetInstance().GetPropdata(1).Item_Name);
        Assert.Equal(5, WelrotroConfig.instance().getConfigValueInt("openMaxLevel"));
    }

    // After login the loading screen reads the asset list the login answer names and loads its first packs.
    [Fact]
    public void TheAssetListIsReadAndItsPacksLoad()
    {
        Assert.NotEmpty(game.Sent("asset_info/asset_info_android.json"));
        Assert.True(AssetResources.instance.IsLoaded("petPrefabs/PetPrefabs"));
        // the settings pack fills the game's settings
        Assert.Equal("5", GameConfig.instance().getConfigValue("openMaxLevel"));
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
