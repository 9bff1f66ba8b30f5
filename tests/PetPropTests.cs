// Pets (details, level up, star up, choosing the fighting pet, summoning), props and the backpack, by the player's
// commands.
using System.IO;
using System.Linq;
using UnityEngine;
using WelroTro.Data.PlayerData;
using Xunit;

public class PetPropTests : IClassFixture<GameFixture>
{
    readonly GameFixture game;

    public PetPropTests(GameFixture game)
    {
        this.game = game;
    }

    string Do(string command)
    {
        return game.Player.Do(command);
    }

    // The pet list as the map's pets button opens it; returns its path.
    string OpenPets()
    {
        Do("click Canvas/MainMap/GotoPet");
        Do("frames 60");
        return "Canvas/MainMap/CharacterListPanel(Clone)";
    }

    // The card of the n-th page (red, green, blue, purple, yellow): pet 1 is green, pets 0 and 5 red.
    static string Card(string pets, int page)
    {
        return pets + "/slidingPanelRectTransform/pagePanelPerfab(Clone)#" + page + "/characterSmallPanelGameObject(Clone)";
    }

    const string Details = "Canvas/MainMap/CharacterDetailInfo(Clone)";
    const string LevelUpShow = "Canvas/MainMap/CharacterLevelUpShow(Clone)";

    // Closed as the test's own step (the props browser and its dialog: nothing a player reaches opens them).
    void Close(string path)
    {
        Object.Destroy(GamePlayer.Find(path));
        Do("frames 2");
    }

    int Sent(string action)
    {
        return game.Sent(action).Count;
    }

    // The icon opens the pet's details; level up and star up send their requests (the show of each closes by its OK),
    // the pet is chosen for the fight, and locked pets are summoned from their stones (each new pet's panel closes by its
    // OK), one chosen for the fight; the list's close goes back to the map.
    [Fact]
    public void PetsLevelUpStarUpFightAndSummonByTheirButtons()
    {
        string pets = OpenPets();
        Do("click " + Card(pets, 2) + "/icon");
        Assert.Contains("Name \"小玉\"", game.Screen());
        // its stone's icon shows the stone's drop tip
        Assert.Contains("stoneInfo (inactive)", game.Screen());
        Do("click " + Details + "/StoneIcon");
        Assert.DoesNotContain("stoneInfo (inactive)", game.Screen());
        int sent = Sent("PlayerRoleAction/upPlayerRoleLevel");
        LevelUpToFour(10);
        Assert.Equal("1", game.Sent("PlayerRoleAction/upPlayerRoleLevel").Skip(sent).First()["roleID"]);
        Assert.Contains("levelNum \"4\"", game.Screen());

        Do("click " + Details + "/OnClickDetailStarUp");
        Assert.Contains("needGoldNum \"1000\"", game.Screen());
        Do("click " + Details + "/StarUp/OnClickStarUp");
        Assert.True(game.RunUntil(() => game.Screen().Contains("needGoldNum \"2000\"")));
        Assert.Equal("1", game.Sent("PlayerRoleAction/starUpLevel").Last()["roleID"]);
        CloseShow("Canvas/MainMap/CharacterStarUpShow(Clone)/OnClickOK");

        Do("click " + Details + "/CloseButton");
        Assert.DoesNotContain("CharacterDetailInfo(Clone)", game.Screen());

        // the red page's two locked pets: summoned from their stones, they join the list at level 1
        System.Func<int> summoned = () => Do("tree").Split("pagePanelPerfab(Clone)#2")[0].Split("level \"1\"").Length - 1;
        Do("click " + Card(pets, 1) + "/treass/zhaohuan");
        Assert.True(game.RunUntil(() => summoned() == 1));
        CloseShow(pets + "/CharacterInfo/NewRole(Clone)/OnClickOK");
        Do("click " + Card(pets, 1) + "#2/treass/zhaohuan");
        Assert.True(game.RunUntil(() => summoned() == 2));
        CloseShow(pets + "/CharacterInfo/NewRole(Clone)/OnClickOK");
        Assert.Equal(new[] { "21", "26" }, game.Sent("PlayerRoleAction/syntheticRole").Select(r => r["propID"]));

        // the second is chosen for the fight of its colour from its details
        Do("click " + Card(pets, 1) + "#2/icon");
        Assert.Contains("Name \"花轮\"", game.Screen());
        Do("click " + Details + "/shangchang");
        Assert.True(game.RunUntil(() => Sent("PlayerRoleAction/changeFightRole") > 0));
        Assert.Equal("5", game.Sent("PlayerRoleAction/changeFightRole").Last()["roleID"]);
        Assert.True(game.RunUntil(() => PlayerInfo.instance.characterList.getOneByID(5).isFighting));
        Do("frames 2");
        Assert.Contains("shangchang (inactive)", game.Screen());
        Do("click " + Details + "/CloseButton");
        Do("click " + pets + "/ClickCloseButton");
        Assert.DoesNotContain("CharacterListPanel(Clone)", game.Screen());
    }

    // A show's OK (its path) closes it.
    void CloseShow(string ok)
    {
        string show = ok.Substring(0, ok.LastIndexOf('/'));
        Assert.True(game.RunUntil(() => game.Screen().Contains(show.Substring(show.LastIndexOf('/') + 1))));
        Do("click " + ok);
        Assert.DoesNotContain(show.Substring(show.LastIndexOf('/') + 1), game.Screen());
    }

    // Levels pet 1 up from its details, and closes the level up's show; the server's sync that follows answers it at level 4,
    // star 1, with that much gold (2000), no germs and that many of its stones.
    void LevelUpToFour(int stones, int golds = 2000)
    {
        string sync = File.ReadAllText(Path.Combine(game.DataDir, "server", "SynchroDataAction", "index.json"));
        game.Answer("SynchroDataAction/index", sync.Replace("\"roleLevel\":\"1\"", "\"roleLevel\":\"4\"").Replace("\"goldsNum\":\"1200\"", "\"goldsNum\":\"" + golds + "\"")
            .Replace("\"germsNum\":\"300\"", "\"germsNum\":\"0\"")
            .Replace("{\"propID\":\"3\"", "{\"propID\":\"22\",\"propNum\":\"" + stones + "\"},{\"propID\":\"3\""));
        int syncs = Sent("SynchroDataAction/index");
        Do("click " + Details + "/LevelUpButton");
        Do("click " + Details + "/LevelUp/btnLevelUp");
        Assert.True(game.Answered("SynchroDataAction/index", syncs + 1));
        game.Restore("SynchroDataAction/index");
        CloseShow(LevelUpShow + "/btnOk");
        Do("click " + Details + "/LevelUp/btnBack");
    }

    // Starring up short of gold opens the tip of missing gold: cancel closes it, OK opens the gold wheel, whose
    // draw gives the gold; without the stones then, the game's message, nothing sent. Levelling up short of germs buys
    // them in the pets' shop, then levels up.
    [Fact]
    public void StarUpShortOfGoldOrStonesAndLevelUpShortOfGerms()
    {
        string pets = OpenPets(), tip = pets + "/LevelUpCanvas/GetGoldTip(Clone)";
        Do("click " + Card(pets, 2) + "/icon");
        LevelUpToFour(3, 900);
        int sent = Sent("PlayerRoleAction/starUpLevel");
        Do("click " + Details + "/OnClickDetailStarUp");
        Do("click " + Details + "/StarUp/OnClickStarUp");
        Do("click " + tip + "/ClickCancel");
        Assert.DoesNotContain("GetGoldTip(Clone)", game.Screen());
        Do("click " + Details + "/StarUp/OnClickStarUp");
        Do("click " + tip + "/ClickOK");
        Assert.True(game.RunUntil(() => game.Screen().Contains("SweepstakePass1(Clone)")));
        string wheel = pets + "/LevelUpCanvas/SweepstakePass1(Clone)";
        Do("click " + wheel + "/sweepstakebutton");
        Assert.True(game.RunUntil(() => game.Screen().Contains("stateprefabs1(Clone)")));
        Do("click PlayerInfoUI/PlayerInfoUICanvas/stateprefabs1(Clone)/Sweeps1Exit");
        Assert.Equal(1100, PlayerInfo.instance.playerData.playerGolds);
        Do("click " + wheel + "/exitbutton");
        Assert.DoesNotContain("SweepstakePass1(Clone)", game.Screen());

        // the star-up page shown again counts the gold anew
        Do("click " + Details + "/StarUp/OnClickStarUpBack");
        Do("click " + Details + "/OnClickDetailStarUp");
        Do("click " + Details + "/StarUp/OnClickStarUp");
        Do("frames 5");
        Assert.Contains("您的碎片不足！", game.Screen());
        Assert.Equal(sent, Sent("PlayerRoleAction/starUpLevel"));

        sent = Sent("PlayerRoleAction/upPlayerRoleLevel");
        Do("click " + Details + "/StarUp/OnClickStarUpBack");
        Do("click " + Details + "/LevelUpButton");
        Do("click " + Details + "/LevelUp/btnLevelUp");
        Do("click " + pets + "/LevelUpCanvas/CharacterPrefabs(Clone)/CharacterShopStart");
        Assert.True(game.RunUntil(() => Sent("PlayerRoleAction/upPlayerRoleLevel") > sent));
        Assert.Equal("[{\"shopID\":37,\"shopNum\":1}]", game.Sent("PlayerShopAction/buyRoleUpMaterial").Single()["propArr"]);
        CloseShow(LevelUpShow + "/btnOk");
        Do("click " + Details + "/CloseButton");
        Do("click " + pets + "/ClickCloseButton");
    }

    // The backpack as the map's backpack button opens it; returns its path.
    string OpenBackpack()
    {
        Do("click Canvas/MainMap/GotoBackPack");
        Do("frames 3");
        return "Canvas/MainMap/BagParent/BackPack1(Clone)";
    }

    // The backpack's page buttons turn its pages; its close button closes it.
    [Fact]
    public void TheBackpacksButtonsTurnPagesAndClose()
    {
        string bag = OpenBackpack();
        Do("click " + bag + "/BagCanvas/Green");
        Assert.Contains("text \"2/2\"", game.Screen());
        Do("click " + bag + "/BagCanvas/Zise");
        Assert.Contains("text \"1/2\"", game.Screen());
        Do("click " + bag + "/overa");
        Assert.DoesNotContain("BackPackweizhi", game.Screen());
    }

    // After the fortune cat's (the map's lucky cat) free and paid draws took the diamonds, unlocking the props browser's
    // second slot shows the game's "too few diamonds" dialog and unlocks nothing. (Nothing a player reaches opens the browser: open.)
    [Fact]
    public void UnlockingASlotWithTooFewDiamondsShowsTheDialog()
    {
        Do("click Canvas/MainMap/catbutton");
        const string cat = "Canvas/MainMap/sweeppreats/SweepstakePass(Clone)";
        Assert.True(game.RunUntil(() => game.Screen(cat).Length > 0));
        // the day's free draw, then one for 50 diamonds
        for (int i = 0; i < 2; i++)
        {
            Do("click " + cat + "/sweepstakebutton");
            Assert.True(game.RunUntil(() => game.Screen().Contains("stateprefabs1(Clone)")));
            Do("click PlayerInfoUI/PlayerInfoUICanvas/stateprefabs1(Clone)/SweepsExit");
        }
        Assert.Equal(0, PlayerInfo.instance.playerData.playerDiamonds);
        Do("click " + cat + "/exitbutton");

        Do("open PropsBrowse");
        Do("frames 3");
        Do("click Canvas/PropsBrowse/jiesuoBtn");
        Assert.Contains("surePrefabs(Clone)", game.Screen());
        Assert.DoesNotContain("Pronamewo \"", game.Screen());
        Close("Canvas/surePrefabs(Clone)");
        Close("Canvas/PropsBrowse");
    }
}
