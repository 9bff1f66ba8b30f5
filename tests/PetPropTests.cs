// Jobs 21-22: pets (list, details, level up, star up, grow up, choosing the fighting pet), props and the backpack.
using System.Linq;
using UnityEngine;
using WelroTro.Character.GrowUp;
using WelroTro.Character.LevelUp;
using WelroTro.Data.CharacterData;
using WelroTro.Data.PlayerData;
using Xunit;

public class PetPropTests : IClassFixture<GameFixture>
{
    readonly GameFixture game;

    public PetPropTests(GameFixture game)
    {
        this.game = game;
    }

    static PlayerData Data
    {
        get { return PlayerInfo.instance.playerData; }
    }

    static T Find<T>() where T : Component
    {
        return UnityEngine.Object.FindObjectOfType<T>();
    }

    // The pet list as the player opens it, with its pages of pet cards made.
    CharacterListPanel OpenPets()
    {
        LinesDefine.IsConnnet = true;
        game.Player.Do("open CharacterListPanel");
        game.RunUntil(() => Object.FindObjectsOfType<CharacterListPagePanel>().Length == 5);
        game.Player.Do("frames 3");
        return CharacterListPanel.instance;
    }

    void Close(Component screen)
    {
        if (screen != null)
        {
            Object.Destroy(screen.gameObject);
        }
        if (screen is CharacterListPanel)
        {
            // The pet back as the sync gave it, for the other tests.
            PlayerCharacterData pet = Pet(1, 1);
            pet.isFighting = true;
            pet.avatarID = 1;
        }
        game.Player.Do("frames 2");
    }

    static CharacterListCharacterPanel Card(int petId)
    {
        return Object.FindObjectsOfType<CharacterListCharacterPanel>().First(c => c.character != null && c.character.id == petId);
    }

    // The player's pet (pet 1, from the sync) at a known level and star.
    static PlayerCharacterData Pet(int level, int star)
    {
        PlayerCharacterData pet = PlayerInfo.instance.characterList.getOneByID(1);
        pet.level = level;
        pet.starLevel = star;
        return pet;
    }

    // Job 21: the list shows the player's pet with its level and the locked pets with their stones.
    [Fact]
    public void PetListShowsOwnedAndLockedPets()
    {
        Pet(1, 1);
        CharacterListPanel panel = OpenPets();
        CharacterListCharacterPanel owned = Card(1);
        Assert.Equal("1", owned.level.text);
        Assert.True(owned.NoPetfalse.activeSelf);
        CharacterListCharacterPanel locked = Card(2);
        Assert.Equal("", locked.level.text);
        Assert.True(locked.Stone.activeSelf);
        Assert.Equal("/ 10", locked.Stone.GetComponent<CharacterStone>().nums[1].text);
        Close(panel);
    }

    // Job 21: a pet's details show its name, level and attack computed from the tables.
    [Fact]
    public void PetDetailsShowLevelStarsAndAttack()
    {
        Pet(3, 1);
        CharacterListPanel panel = OpenPets();
        Card(1).clickIconButton();
        game.Player.Do("frames 2");
        CharacterDetailInfo detail = CharacterDetailInfo.Instance;
        Assert.NotNull(detail);
        Assert.Equal("小玉", detail.Name.text);
        Assert.Equal("3", detail.levelNum.text);
        // basic 110 + 10 a level above the first + 20 for the first star
        Assert.Equal("150", detail.Attack.text);
        Close(detail);
        Close(panel);
    }

    // Job 21: a locked pet with all its stones is summoned: the server is asked, the stones are spent and the pet joins the list.
    [Fact]
    public void ALockedPetWithItsStonesIsSummoned()
    {
        PropCkData stones = PropCkDataList.GetInstance().GetPropCkdata(23);
        PropCkDataList.GetInstance().SetBuyNum(23, 12 - stones.BuyNumber);
        CharacterListPanel panel = OpenPets();
        CharacterListCharacterPanel card = Card(2);
        Assert.Equal("12 / 10", card.Stone.GetComponent<CharacterStone>().num.text);
        card.OnClickZhaoHuan();
        Assert.True(game.RunUntil(() => PlayerInfo.instance.characterList.getOneByID(2) != null, 600));
        Assert.Equal("23", game.Sent("PlayerRoleAction/syntheticRole").Last()["propID"]);
        Assert.Equal(2, PropCkDataList.GetInstance().GetPropCkdata(23).BuyNumber);
        Assert.Equal("1", card.level.text);
        foreach (CGetRole shown in Object.FindObjectsOfType<CGetRole>())
        {
            Object.Destroy(shown.gameObject);
        }
        // Only the sync's pet again, for the other tests.
        PlayerInfo.instance.characterList.ClearCharacterList();
        PlayerInfo.instance.characterList.newOne(1);
        PlayerInfo.instance.characterList.changeIsNew(1, false);
        Close(panel);
    }

    CharacterDetailInfo OpenDetails(out CharacterListPanel panel)
    {
        panel = OpenPets();
        Card(1).clickIconButton();
        game.Player.Do("frames 2");
        return CharacterDetailInfo.Instance;
    }

    // Job 21: levelling up spends the level's gold and germs, and the pet and its details go up a level.
    [Fact]
    public void LevelUpSpendsMaterialsAndRaisesThePet()
    {
        PlayerCharacterData pet = Pet(1, 1);
        Data.playerGolds = 1200;
        Data.playerGerms = 300;
        CharacterDetailInfo detail = OpenDetails(out CharacterListPanel panel);
        detail.OnClickDetailLevelUp();
        CharacterDetailLevelUp levelUp = detail.LevelUp.GetComponent<CharacterDetailLevelUp>();
        Assert.Equal("1", levelUp.leftLevel.text);
        Assert.Equal("2", levelUp.rightLevel.text);
        int sent = game.Sent("PlayerRoleAction/upPlayerRoleLevel").Count;
        levelUp.OnClickLevelUp();
        Assert.True(game.RunUntil(() => pet.level == 2, 600));
        Assert.Equal(1100, Data.playerGolds);
        Assert.Equal(290, Data.playerGerms);
        Assert.Equal("1", game.Sent("PlayerRoleAction/upPlayerRoleLevel").Skip(sent).First()["roleID"]);
        Assert.Equal("2", detail.levelNum.text);
        Assert.Equal("2", levelUp.leftLevel.text);
        Close(detail);
        Close(panel);
    }

    // Job 21: with too little gold the level-up opens the game's shop of the missing materials and sends nothing.
    [Fact]
    public void LevelUpWithTooLittleGoldOpensTheMaterialShop()
    {
        PlayerCharacterData pet = Pet(1, 1);
        Data.playerGolds = 50;
        CharacterDetailInfo detail = OpenDetails(out CharacterListPanel panel);
        detail.OnClickDetailLevelUp();
        int sent = game.Sent("PlayerRoleAction/upPlayerRoleLevel").Count;
        detail.LevelUp.GetComponent<CharacterDetailLevelUp>().OnClickLevelUp();
        game.Player.Do("frames 5");
        CharacterShop shop = Find<CharacterShop>();
        Assert.NotNull(shop);
        Assert.Equal(1, pet.level);
        Assert.Equal(sent, game.Sent("PlayerRoleAction/upPlayerRoleLevel").Count);
        Close(shop);
        Close(detail);
        Close(panel);
    }

    // Job 21: starring up needs the pet's level, gold and its stones; it spends them and the pet gets a star.
    [Fact]
    public void StarUpSpendsStonesAndGoldAndAddsAStar()
    {
        PlayerCharacterData pet = Pet(4, 1);
        Data.playerGolds = 2000;
        PropCkData stones = PropCkDataList.GetInstance().GetPropCkdata(22);
        PropCkDataList.GetInstance().SetBuyNum(22, 10 - stones.BuyNumber);
        CharacterDetailInfo detail = OpenDetails(out CharacterListPanel panel);
        detail.OnClickDetailStarUp();
        CharacterDetailStarUp starUp = detail.StarUp.GetComponent<CharacterDetailStarUp>();
        Assert.Equal("4级", starUp.needLvNum.text);
        Assert.Equal("1000", starUp.needGoldNum.text);
        Assert.Equal("10", starUp.needStoneNum.text);
        starUp.OnClickStarUp();
        Assert.True(game.RunUntil(() => pet.starLevel == 2, 600));
        Assert.Equal(1000, Data.playerGolds);
        Assert.Equal(0, PropCkDataList.GetInstance().GetPropCkdata(22).BuyNumber);
        Assert.Equal("1", game.Sent("PlayerRoleAction/starUpLevel").Last()["roleID"]);
        Close(detail);
        Close(panel);
    }

    // Job 21: a pet below the star's level, or without its stones, gets the game's prompt and no star.
    [Fact]
    public void StarUpWithoutLevelOrStonesGivesThePrompt()
    {
        PlayerCharacterData pet = Pet(1, 1);
        Data.playerGolds = 2000;
        CharacterDetailInfo detail = OpenDetails(out CharacterListPanel panel);
        detail.OnClickDetailStarUp();
        CharacterDetailStarUp starUp = detail.StarUp.GetComponent<CharacterDetailStarUp>();
        starUp.OnClickStarUp();
        Assert.Contains("请将角色升至4级！", game.Screen());

        pet.level = 4;
        PropCkData stones = PropCkDataList.GetInstance().GetPropCkdata(22);
        PropCkDataList.GetInstance().SetBuyNum(22, 3 - stones.BuyNumber);
        starUp.Init(new CharacterAllData(pet));
        starUp.OnClickStarUp();
        game.Player.Do("frames 5");
        Assert.Contains("您的碎片不足！", game.Screen());
        Assert.Equal(1, pet.starLevel);
        Close(detail);
        Close(panel);
    }

    // The level-up board of a pet, as the list opens it.
    CharacterLevelUpBoard OpenBoard(CharacterListPanel panel, PlayerCharacterData pet)
    {
        CharacterLevelUpBoard board = Object.Instantiate(panel.levelUpBoardPrefabs);
        board.transform.SetParent(panel.transform, false);
        board.parents = panel.gameObject;
        board.characterInListPanel = Card(pet.id);
        board.init(new CharacterAllData(pet));
        game.Player.Do("frames 2");
        return board;
    }

    // Job 21: growing up spends the next star's materials, adds the star and unlocks the star's look.
    [Fact]
    public void GrowUpSpendsMaterialsAndUnlocksTheNextLook()
    {
        PlayerCharacterData pet = Pet(4, 1);
        Data.playerGolds = 2000;
        Data.playerGerms = 300;
        CharacterListPanel panel = OpenPets();
        CharacterLevelUpBoard board = OpenBoard(panel, pet);
        board.clickGrowUpButton();
        game.Player.Do("frames 2");
        CharacterGrowUpBoard grow = Object.FindObjectsOfType<CharacterGrowUpBoard>().First(b => b.showData != null);
        Assert.Equal("解锁：小玉2星", grow.unlockAvatarText.text);
        Assert.Equal("600", grow.goldNeedText.text);
        grow.ClickGrowUpButton();
        game.Player.Do("frames 2");
        Assert.Equal(2, pet.starLevel);
        Assert.Equal(112, pet.avatarID);
        Assert.Equal(1400, Data.playerGolds);
        Assert.Equal(260, Data.playerGerms);
        Close(board);
        Close(panel);
    }

    // Job 21: growing up without the materials gives the game's prompt.
    [Fact]
    public void GrowUpWithoutMaterialsGivesThePrompt()
    {
        PlayerCharacterData pet = Pet(4, 1);
        Data.playerGolds = 100;
        CharacterListPanel panel = OpenPets();
        CharacterLevelUpBoard board = OpenBoard(panel, pet);
        board.clickGrowUpButton();
        game.Player.Do("frames 2");
        CharacterGrowUpBoard grow = Object.FindObjectsOfType<CharacterGrowUpBoard>().First(b => b.showData != null);
        grow.ClickGrowUpButton();
        Assert.Contains("请收集到足够的材料再进化!", game.Screen());
        Assert.Equal(1, pet.starLevel);
        Close(grow);
        Close(board);
        Close(panel);
    }

    // Job 21: choosing the fighting pet sends it and the details show it in the fight.
    [Fact]
    public void ChoosingThePetSendsItAndMakesItFight()
    {
        PlayerCharacterData pet = Pet(1, 1);
        pet.isFighting = false;
        CharacterDetailInfo detail = OpenDetails(out CharacterListPanel panel);
        Assert.True(detail.shangchang.activeSelf);
        detail.OnClickShangZhen();
        Assert.True(game.RunUntil(() => pet.isFighting, 600));
        Assert.Equal("1", game.Sent("PlayerRoleAction/changeFightRole").Last()["roleID"]);
        Assert.True(detail.yishangchang.gameObject.activeSelf);
        Close(detail);
        Close(panel);
    }

    // Job 21: a refused choice shows the server's message and the pet stays out of the fight.
    [Fact]
    public void ARefusedChoiceShowsTheServersMessage()
    {
        PlayerCharacterData pet = Pet(1, 1);
        pet.isFighting = false;
        CharacterDetailInfo detail = OpenDetails(out CharacterListPanel panel);
        game.Answer("PlayerRoleAction/changeFightRole", "{\"status\":0,\"info\":{\"message\":\"角色不存在\"},\"data\":{}}");
        int sent = game.Sent("PlayerRoleAction/changeFightRole").Count;
        detail.OnClickShangZhen();
        game.RunUntil(() => game.Sent("PlayerRoleAction/changeFightRole").Count > sent, 600);
        game.Player.Do("frames 10");
        game.Restore("PlayerRoleAction/changeFightRole");
        Assert.Contains("角色不存在", game.Screen());
        Assert.False(pet.isFighting);
        pet.isFighting = true;
        Close(detail);
        Close(panel);
    }

    // Job 22: the backpack shows the player's virus in slots of up to 999.
    [Fact]
    public void BackpackShowsThePlayersVirus()
    {
        Data.playerVirus = 1030;
        game.Player.Do("open BackPackweizhi");
        game.Player.Do("frames 3");
        BackPackWt slots = Find<BackPackWt>();
        Assert.Equal("999", slots.text[1].text);
        Assert.Equal("31", slots.text[2].text);
        Close(Find<BackPackweizhi>());
    }

    PropsBrowse OpenPropsBrowser()
    {
        game.Player.Do("open PropsBrowse");
        game.Player.Do("frames 2");
        return Find<PropsBrowse>();
    }

    // Job 22: the props browser shows the chosen prop's name, the second slot's price and the third slot's level.
    [Fact]
    public void PropsBrowserShowsTheChosenPropAndTheLockedSlots()
    {
        WelroTro.WelrotroSave.SetInt("PROPS_ONE", 1, true);
        WelroTro.WelrotroSave.SetInt("PROPS_SECOND", 0, true);
        PropsBrowse browser = OpenPropsBrowser();
        Assert.Equal("加步数", browser.PronameOne.text);
        Assert.Equal("2", browser.Text2.text);
        Assert.Equal("通过第12关解锁", browser.Text3.text);
        WelroTro.WelrotroSave.SetInt("PROPS_ONE", 0, true);
        Close(browser);
    }

    // Job 22: unlocking the second slot spends its diamonds; with too few the game's "not enough" dialog opens instead.
    [Fact]
    public void UnlockingASlotSpendsDiamondsOrSaysThereAreTooFew()
    {
        WelroTro.WelrotroSave.SetInt("PROPS_SECOND", 0, true);
        Data.playerDiamonds = 1;
        PropsBrowse browser = OpenPropsBrowser();
        browser.go1();
        game.Player.Do("frames 2");
        Assert.Equal(1, Data.playerDiamonds);
        Assert.NotNull(GameObject.Find("surePrefabs(Clone)"));
        Assert.Equal(0, WelroTro.WelrotroSave.GetInt("PROPS_SECOND"));

        Data.playerDiamonds = 10;
        browser.go1();
        Assert.Equal(8, Data.playerDiamonds);
        Assert.Equal(1, WelroTro.WelrotroSave.GetInt("PROPS_SECOND"));
        Assert.Equal("未选", browser.Pronamewo.text);
        WelroTro.WelrotroSave.SetInt("PROPS_SECOND", 0, true);
        Object.Destroy(GameObject.Find("surePrefabs(Clone)"));
        Close(browser);
    }

    // Job 22: using props tells the server which were spent; a refusal shows the server's message.
    [Fact]
    public void UsingPropsIsSentToTheServer()
    {
        var used = new System.Collections.ArrayList { new System.Collections.Generic.Dictionary<string, int> { { "propID", 1 }, { "propNum", 1 } } };
        bool? result = null;
        LinesGameHttpByPhp.GetInstance().UseShopByPHP(ok => result = ok, used);
        Assert.True(game.RunUntil(() => result.HasValue, 600));
        Assert.True(result);
        Assert.Contains("propID", game.Sent("PlayerAction/consumePlayerProps").Last()["propArr"]);

        game.Answer("PlayerAction/consumePlayerProps", "{\"status\":0,\"info\":{\"message\":\"道具不足\"},\"data\":{}}");
        result = null;
        LinesGameHttpByPhp.GetInstance().UseShopByPHP(ok => result = ok, used);
        game.RunUntil(() => result.HasValue, 600);
        game.Restore("PlayerAction/consumePlayerProps");
        Assert.False(result);
        Assert.Contains("道具不足", game.Screen());
    }
}
