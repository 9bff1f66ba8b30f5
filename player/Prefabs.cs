// The player's table of prefab shapes: for a prefab the game finds parts of by name, or asks for a base class, the children and
// classes its prefab holds (prefab name -> "child/path: Class"; an empty path is the prefab itself).
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using UnityEngine;

public static class Prefabs
{
    public static readonly Dictionary<string, string[]> Shapes = new Dictionary<string, string[]>
    {
        // The activity centre (opened as ActivityCenter): the scroll the activity panels open beside, the group of activity tabs and its grid.
        ["ActivityCenter"] = new[]
        {
            "ActivityGridScroll/ActivityGroup/Grid: UIGridPanel",
            "ActivityGridScroll/ActivityGroup: ActivityGroup",
        },
        // The activity tabs (Resources/Prefabs/Activity/GroupItem/...): each holds its own kind of ActivityGruopItem.
        ["ActivityGroupShopItem"] = new[] { ": ActivityGroupShopItem" },
        ["ActivityGroupNoticeItem"] = new[] { ": ActivityGroupNoticeItem" },
        ["ActivityGroupDailyLoginItem"] = new[] { ": ActivityGroupLoginRewardItem" },
        ["ActivityGroupTaskItem"] = new[] { ": ActivityGroupTaskItem" },
        ["ActivityGroupChengqiItem"] = new[] { ": ActivityGroupChengqiItem" },
        ["ActivityGroupHualunItem"] = new[] { ": ActivityGroupHualunItem" },
        ["ActivityGroupRechargeItem"] = new[] { ": ActivityGroupRechargeItem" },
        ["ActivityGroupMonthlyItem"] = new[] { ": ActivityGroupMonthlyItem" },
        ["ActivityGroupShakeTreeItem"] = new[] { ": ActivityGroupShakeTreeItem" },
        ["ActivityGroupAddEnergyItem"] = new[] { ": ActivityGroupAddEnergyItem" },
        ["ActivityGroupFortuneCatItem"] = new[] { ": ActivityGroupFortuneCatItem" },
        ["ActivityGroupFirstChargeItem"] = new[] { ": ActivityGroupFirstChargeItem" },
        ["ActivityGroupCumulativeRechargeItem"] = new[] { ": ActivityGroupCumulativeRechargeItem" },
        ["ActivityGroupCumulativeConsumerItem"] = new[] { ": ActivityGroupCumulativeConsumerItem" },
        ["ActivityGroupCaiquanGameItem"] = new[] { ": ActivityGroupCaiquanGameItem" },
        // The activity panels (bundles activity/<name>): the grids of their rows and the row each grid repeats.
        ["ActivityHualunSmallPanel"] = new[] { " #ActivityCenterSmallPanel", "Grid: UIGridPanel{SlidingGrid=@SignItem}" },
        ["SignItem"] = new[] { ": SignItem" },
        ["ActivityLoginRewardSmallPanel"] = new[]
        {
            " #ActivityCenterSmallPanel: ActivityLoginRewardSmallPanel",
            "Day1/Rewards: UIGridPanel{SlidingGrid=@LoginRewardItem}",
            "Day1: LoginItem{LoginDay=1}",
            "Day2/Rewards: UIGridPanel{SlidingGrid=@LoginRewardItem}",
            "Day2: LoginItem{LoginDay=2}",
            "Day3/Rewards: UIGridPanel{SlidingGrid=@LoginRewardItem}",
            "Day3: LoginItem{LoginDay=3}",
            "Day4/Rewards: UIGridPanel{SlidingGrid=@LoginRewardItem}",
            "Day4: LoginItem{LoginDay=4}",
            "Day5/Rewards: UIGridPanel{SlidingGrid=@LoginRewardItem}",
            "Day5: LoginItem{LoginDay=5}",
            "Day6/Rewards: UIGridPanel{SlidingGrid=@LoginRewardItem}",
            "Day6: LoginItem{LoginDay=6}",
            "Day7/Rewards: UIGridPanel{SlidingGrid=@LoginRewardItem}",
            "Day7: LoginItem{LoginDay=7}",
        },
        ["ActivityCumulativeRechargeSmallPanel"] = new[] { " #ActivityCenterSmallPanel", "Grid: UIGridPanel{SlidingGrid=@ActivityCumulativeItem}" },
        ["ActivityCumulativeConsumerSmallPanel"] = new[] { " #ActivityCenterSmallPanel", "Grid: UIGridPanel{SlidingGrid=@ActivityCumulativeItem}" },
        // the other activity panels: tagged, so that choosing another activity closes them
        ["ActivityFirstChargeSmallPanel"] = new[] { " #ActivityCenterSmallPanel" },
        ["ActivityChengqiSmallPanel"] = new[] { " #ActivityCenterSmallPanel" },
        ["ActivityRechargeSmallPanel"] = new[] { " #ActivityCenterSmallPanel" },
        ["ActivityMonthlySmallPanel"] = new[] { " #ActivityCenterSmallPanel" },
        ["ActivityShakeTreeSmallPanel"] = new[] { " #ActivityCenterSmallPanel" },
        ["ActivityFortuneCatSmallPanel"] = new[] { " #ActivityCenterSmallPanel" },
        ["ActivitycaiquangameSmallPanel"] = new[] { " #ActivityCenterSmallPanel" },
        ["ActivityShopSmallPanel"] = new[] { " #ActivityCenterSmallPanel" },
        ["ActivityNoticeSmallPanel"] = new[] { " #ActivityCenterSmallPanel" },
        // the rows the activity panels' grids repeat
        ["ActivityCumulativeItem"] = new[] { "Rewards: UIGridPanel{SlidingGrid=@LoginRewardItem}", ": ActivityCumulativeItem" },
        ["LoginRewardItem"] = new[] { ": LoginRewardItem" },
        // the energy bonus panel: its three lists (for one, two or more time ranges) lie two levels under the panel
        ["ActivityAddEnergy"] = new[] { " #ActivityCenterSmallPanel: ActivityAddEnergy{itemParent=Scroll/Mask/Items; itemParent1=Scroll1/Mask/Items; itemParent2=Scroll2/Mask/Items}" },
        // The mail panel: its three tabs (system, friend, add-friend mail) in that order, each with its red tag.
        ["MailPanel"] = new[]
        {
            "TopButtons/SystemBtn: ShopTypeBtn",
            "TopButtons/FriendBtn: ShopTypeBtn",
            "TopButtons/AddFriendBtn: ShopTypeBtn",
            "TopButtons/SystemBtn/SystemMailRedTag: ReadTag",
            "TopButtons/FriendBtn/FriendMailRedTag: ReadTag",
            "TopButtons/AddFriendBtn/FriendRedTag: ReadTag",
            "SystemGridPanel/Grid: UIGridPanel{SlidingGrid=SystemGridPanel/MailRow}",
            "FriderGridPanel/Grid: UIGridPanel{SlidingGrid=FriderGridPanel/FriendMailRow}",
            "AddFriendGridPanel/Grid: UIGridPanel{SlidingGrid=AddFriendGridPanel/AddFriendRow}",
        },
        // The daily task list (Prefabs/Task/TaskUIList) and the task activity panel: the grid of tasks and the row it repeats;
        // the panel's first task (all tasks done) stands apart.
        ["TaskUIList"] = new[] { "Grid: UIGridPanel{SlidingGrid=TaskRow}" },
        ["ActivityTaskSmallPanel"] = new[] { " #ActivityCenterSmallPanel", "FristTask: TaskFristItem", "Grid: UIGridPanel{SlidingGrid=TaskRow}" },
        // The online rewards (common/OnlinePanel): the grid of rewards by online time; each row has its own grid of props.
        ["OnlinePanel"] = new[]
        {
            "OnlineGridPanel/Grid: UIGridPanel{SlidingGrid=OnlineGridPanel/OnlineRow}",
            "OnlineGridPanel/OnlineRow/Rewards: UIGridPanel{SlidingGrid=OnlineGridPanel/OnlineRow/Reward}",
        },
        // The battle scene (common/BattleScene, GameDialog/BattleScene): the battle runs on its "DownScene" object.
        ["BattleScene"] = new[] { "DownScene: BattleLogic", "DownScene/pauseButton: BackButton", "!DownScene/losterstart", "DownCamera: UnityEngine.Camera" },
        // The level's win screen (common/Win) and the failed screen (common/BattleFail).
        // (the win board sits two levels down: it opens the new-function panel on the prefab's root)
        ["Win"] = new[] { "Canvas/WinBoard: MapLevelWin" },
        ["BattleFail"] = new[] { ": BattleFail" },
        // The copy level's win and lose screens (common/DuplicateWinPrefabs, common/DuplicateLosePrefabs): the battle asks each
        // for both classes to tell them apart, so each holds only its own.
        ["DuplicateWinPrefabs"] = new[] { ": DuplicateLevelWin" },
        ["DuplicateLosePrefabs"] = new[] { ": DuplicateLevelLose" },
        // The map scenes (BigMap/Bigmap/MainMap_<n>, 60 levels each) and the star box board opened on the map (common/MapBoxBoard).
        // Each level is a tap target: a box tagged "Customs" named by its level number, side by side.
        ["MainMap_0"] = Levels(1).Append(": MainMapCell{mapRootIndex=1}").ToArray(),
        ["MainMap_1"] = Levels(61).Append(": MainMapCell{mapRootIndex=61}").ToArray(),
        ["MainMap_2"] = Levels(121).Append(": MainMapCell{mapRootIndex=121}").ToArray(),
        ["MapBoxBoard"] = new[] { ": MapBoxReward" },
        // The level entry dialog (common/NewCheckpointDialogPrefabs2, or opened as NewCheckpointDialog): the start of the
        // battle (LoadBattleMapOverCallBack) sits on the dialog itself.
        ["NewCheckpointDialogPrefabs2"] = new[] { ": LoadBattleMapOverCallBack, NewCheckpointDialog" },
        ["NewCheckpointDialog"] = new[] { ": LoadBattleMapOverCallBack" },
        // The pet chooser (opened as BattlePetDialog): the coloured lights (figure) its pet buttons find by name.
        ["BattlePetDialog"] = new[] { "figure:" },
        // The copy levels' screen (copyBattle/CopyBattlePrefabs: CopyBattle) with its reset tickets' count and icon, its three
        // level stones, its info and two reset tips (shown when asked), and their entry dialog (common/EnterCopyDialogPrefab).
        ["CopyBattle"] = new[]
        {
            "Num: UnityEngine.UI.Text",
            "Icon: UnityEngine.UI.Image",
            "Levels/Level1: CopyItem{spineAnim=Levels/Level1/Anim; Icon=Levels/Level1/Reward/Icon}",
            "Levels/Level2: CopyItem{spineAnim=Levels/Level2/Anim; Icon=Levels/Level2/Reward/Icon}",
            "Levels/Level3: CopyItem{spineAnim=Levels/Level3/Anim; Icon=Levels/Level3/Reward/Icon}",
            "!info",
            "!infoTip",
            "!infoTip2",
            ": CopyBattleMain",
        },
        // (the start's poison warning plays a clip whose end starts the level: POISON.StartGame)
        ["EnterCopyDialogPrefab"] = new[]
        {
            "!POISONGameobject",
            ": LoadBattleMapOverCallBack, NewCheckpointDialog",
            "POISONGameobject: POISON, UnityEngine.AnimationClipEvent{functionName=StartGame}",
        },
        // The board of free energy, timed challenge and copy levels (common/CopyLevelUIBoard, the top bar's copy button): its bars,
        // the copy levels' (2) and the timed challenge's (3).
        ["CopyLevelUIBoard"] = new[] { "barCells0: CopyLevelUIBar{CopyType=2}", "barCells1: CopyLevelUIBar{CopyType=3}", ": CopyLevelUIBoard" },
        // The timed challenge (Prefabs/TimedChallenge/TimedChallenge): its wheel of ten levels, with a camera path point, a
        // camera stop and a turning point for each.
        ["TimedChallenge"] = Enumerable.Range(0, 10)
            .SelectMany(i => new[] { "WhirligigScr/MovePathsObj/path" + i + ":", "WhirligigScr/ViewPointsObj/point" + i + ":", "WhirligigScr/RotationPathsObj/point" + i + ":" })
            .Append("!MainCanvas/LevelUI/HelpPopup").Append(": TimedChallengeView").ToArray(),
        // The pet list (opened as CharacterListPanel): the canvases its pet boards and shops open on.
        ["CharacterListPanel"] = new[] { "CharacterInfo: UnityEngine.Canvas", "LevelUpCanvas: UnityEngine.Canvas" },
        // The shop (common/VipShopPrefab): its pages (props, diamonds, VIP, monthly card), the grids their rows fill and the
        // row each grid repeats; the VIP page's row of VIP icons is found by name; the monthly page's two cards.
        ["VipShopPrefab"] = new[]
        {
            "PropGridPanel/Grid: UIGridPanel{SlidingGrid=PropGridPanel/Item}",
            "ShopGridPanel/Grid: UIGridPanel{SlidingGrid=ShopGridPanel/Item}",
            "ShopGridPanel/Item: VipShopItem{GiveNum=ShopGridPanel/Item/Give/GiveNum}",
            "VipDetailPanel/VIPIconContent: UIGridPanel{SlidingGrid=VipDetailPanel/VIPIcon}",
            "VipDetailPanel/WelfareContent: UIGridPanel{SlidingGrid=VipDetailPanel/Welfare}",
            "VipDetailPanel/RewardContent: UIGridPanel{SlidingGrid=VipDetailPanel/Reward}",
            "MonthlyDetailPanel/NormalMonthlyElement: MonthlyElement",
            "MonthlyDetailPanel/SeniorMonthlyElement: MonthlyElement",
        },
        // The older shop (Resources/Prefabs/Shop/ShopPrefabVertical): its three tabs (props, diamonds, activity packs) and the
        // grids of goods and of activity packs with the row each repeats.
        ["ShopPrefabVertical"] = new[]
        {
            "TopButtons/PropBtn: ShopTypeBtn{Type=Type_Prop}",
            "TopButtons/DiamondBtn: ShopTypeBtn{Type=Type_Diamond}",
            "TopButtons/ActivityBtn: ShopTypeBtn{Type=Type_Activity}",
            "ShopGridPanel/Grid: UIGridPanel{SlidingGrid=ShopGridPanel/Item}",
            "ActivityGridPanel/Grid: UIGridPanel{SlidingGrid=ActivityGridPanel/Item}",
        },
        // The energy board (common/EnergyBoard): fill-up, double and endless energy, then the three batteries, then the board.
        ["EnergyBoard"] = new[]
        {
            "Special/AllEnery: SpecialEnergyItem{type=AllEnery}",
            "Special/DoubleEnery: SpecialEnergyItem{type=DoubleEnery}",
            "Special/InfiniteEnery: SpecialEnergyItem{type=InfiniteEnery}",
            "Items/Battery: BuyEnergyItem",
            "Items/SuperBattery: BuyEnergyItem",
            "Items/MysteryBattery: BuyEnergyItem",
            ": BuyEnergyBoard",
        },
        // The backpack (opened as BackPackweizhi): its pages slide three levels under the backpack's canvas.
        ["BackPackweizhi"] = new[] { "BagCanvas: UnityEngine.Canvas", "BagCanvas/Mask/Pages/BackPackPanl: BackPackPanl" },
        // The friend list and the nearby players (opened as FriendListMain, LocationFriend): the row each list repeats
        // lies beside its grid.
        ["FriendListMain"] = new[] { "FriendGrid: UIGridPanel{SlidingGrid=FriendRow}" },
        ["LocationFriend"] = new[] { "FriendGrid: UIGridPanel{SlidingGrid=LocationRow}" },
        // The rank board: its friends' and nationwide tabs, and the tip on its own background.
        ["RankBoard"] = new[] { "TopBtns/FriendBtn: RankBtnType{Type=Type_Friend}", "TopBtns/CountryBtn: RankBtnType{Type=Type_Country}", "TipBg/tip: UnityEngine.UI.Text" },
        // A row of the rank board (GameDialog/RankItem): the place number on its own background.
        ["RankItem"] = new[] { "NumBg/Num: UnityEngine.UI.Text" },
        // The settings dialog (opened as Setting): its sound, account and other tabs.
        ["Setting"] = new[] { "TopBtns/SoundBtn: SettingBtnType{Type=Type_Sound}", "TopBtns/UserBtn: SettingBtnType{Type=Type_User}", "TopBtns/OtherBtn: SettingBtnType{Type=Type_Other}" },
    };

    // The buttons each prefab wires to a method (prefab name -> "button/path -> target/path:Class.Method", paths from the prefab's
    // root, an empty target path the root itself; a button is named after the field that holds it, else after its method).
    public static readonly Dictionary<string, string[]> Wiring = new Dictionary<string, string[]>
    {
        // Jobs 8, 9: the copy and timed board's bars and close; the copy levels' stones, reset (its two tips) and close; the copy
        // level's entry dialog; the timed challenge's reset, help and back.
        ["CopyLevelUIBoard"] = new[]
        {
            "barCells0/OnClickButton -> barCells0:CopyLevelUIBar.OnClickButton",
            "barCells1/OnClickButton -> barCells1:CopyLevelUIBar.OnClickButton",
            "Over -> :CopyLevelUIBoard.Over",
        },
        ["CopyBattle"] = new[]
        {
            "Levels/Level1 -> Levels/Level1:CopyItem.ClickLevel",
            "Levels/Level2 -> Levels/Level2:CopyItem.ClickLevel",
            "Levels/Level3 -> Levels/Level3:CopyItem.ClickLevel",
            "ClickReset -> :CopyBattleMain.ClickReset",
            "infoTip/ClickInfoTipClose -> :CopyBattleMain.ClickInfoTipClose",
            "infoTip2/ClickInfoTip2OK -> :CopyBattleMain.ClickInfoTip2OK",
            "infoTip2/ClickInfoTip2Close -> :CopyBattleMain.ClickInfoTip2Close",
            "OnClickClose -> :CopyBattleMain.OnClickClose",
        },
        ["EnterCopyDialogPrefab"] = new[] { "_StartButton -> :NewCheckpointDialog.StartAnimation1", "XXX -> :NewCheckpointDialog.XXX" },
        ["DuplicateLosePrefabs"] = new[] { "Close -> :DuplicateLevelLose.Close" },
        ["TimedChallenge"] = new[]
        {
            "MainCanvas/LevelUI/RightGroup/OnRefreshBtnClick -> MainCanvas/LevelUI:TimedChallengeLevelUI.OnRefreshBtnClick",
            "MainCanvas/LevelUI/OnHelpBtnClick -> MainCanvas/LevelUI:TimedChallengeLevelUI.OnHelpBtnClick",
            "MainCanvas/LevelUI/HelpPopup/OnCloseHelpBtnClick -> MainCanvas/LevelUI:TimedChallengeLevelUI.OnCloseHelpBtnClick",
            "MainCanvas/LevelUI/OnBackBtnClick -> MainCanvas/LevelUI:TimedChallengeLevelUI.OnBackBtnClick",
        },
    };

    // The screens that `open` builds from a prefab of another name (class -> prefab name).
    public static readonly Dictionary<string, string> Screens = new Dictionary<string, string>
    {
        ["ShopMain"] = "ShopPrefabVertical",
        ["BuyEnergyBoard"] = "EnergyBoard",
        ["CopyBattleMain"] = "CopyBattle",
        ["TimedChallengeView"] = "TimedChallenge",
    };

    static IEnumerable<string> Levels(int first)
    {
        return Enumerable.Range(first, 60).Select(level => "Levels/" + level + " #Customs @" + (level - first) + ",0,0: UnityEngine.BoxCollider");
    }

    // The prefabs' lists that start with another number of entries than a blank prefab's (Class.field -> entries).
    public static readonly Dictionary<string, int> Arrays = new Dictionary<string, int>
    {
        // one map scene (BigMap/Bigmap/MainMap_<n>): 60 level buttons, a lit and a dark star for each of a level's three
        // stars, no level locks
        ["MainMapCell.mapButtonNumbers"] = 60,
        ["MainMapCell.mapButtonLocks"] = 60,
        ["MainMapCell.mapButtonNormal"] = 60,
        ["MainMapCell.mapButtonLockDD"] = 60,
        ["MainMapCell.mapButtonStarsParent"] = 60,
        ["MainMapCell.mapButtonStars"] = 360,
        ["MainMapCell.mapLeveLocks"] = 0,
        // the level entry dialog: a pet place for each of the five colours, the digits of the level number, three
        // pre-battle props
        ["NewCheckpointDialog.PetTransform"] = 5,
        ["NewCheckpointDialog.image"] = 5,
        ["NewCheckpointDialog.preItems"] = 3,
        // the map's four function buttons that open with a level (pets, sign-in, copies, lucky cat)
        ["GuideMainCanvas.functionButtons"] = 4,
        // the copy and timed board's two bars; a map's guide places, one per level (the way back from the timed challenge
        // redraws a new map before it starts)
        ["CopyLevelUIBoard.barCells"] = 2,
        ["MainMapCell.mapGuideFunctions"] = 60,
        // the activity tabs are made at run time
        ["ActivityGroup.groupItems"] = 0,
        // the pet cards of a pet list page are made at run time
        ["CharacterListPagePanel.petGameObjects"] = 0,
    };

    // References to prefabs that the game instantiates, or to objects it hands over itself (the map the backpack opens
    // on, the pet list a board opens from, the block an attachment sits on or a win reward flies to, the battle a combo
    // board or a result screen belongs to), not parts of the object
    static readonly string[] PrefabFields =
    {
        "BattleMoster.mapLevelWin",
        "BattleLogic.roundFlyPrefabs",
        "MainMap_Change.settin",
        "MainMap_Change.settingprefab",
        "BackPackweizhi.mainmap",
        "CharacterListPanel.levelUpBoardPrefabs",
        "CharacterListPanel.growUpBoardPrefabs",
        "CharacterGrowUpBoard.slidingPlan",
        "BlockAttachment.block",
        "WinRoundFly.targetBlock",
        "ComboUI.manager",
        "BattleFail.battleLogic",
        "DuplicateLevelWin.battlelogic",
        "DuplicateLevelLose.battlelogic",
        "TimeBattleWin.battlelogic",
        "TimeBattleLose.battlelogic",
    };

    [ModuleInitializer]
    internal static void Register()
    {
        foreach (var entry in Shapes) GameObject.PrefabShapes[entry.Key] = entry.Value;
        foreach (var entry in Wiring) GameObject.PrefabWiring[entry.Key] = entry.Value;
        foreach (var entry in Arrays) GameObject.BlankArrayLengths[entry.Key] = entry.Value;
        foreach (string field in PrefabFields) GameObject.PrefabFields.Add(field);
        GameObject.ClosedShapes.UnionWith(new[] { "DuplicateWinPrefabs", "DuplicateLosePrefabs" });
        // the map's settings prefab (its field settin) is the settings dialog
        GameObject.PrefabShapes["settin"] = Shapes["Setting"];
    }
}
