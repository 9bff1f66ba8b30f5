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
        // the first charge's reward popup (its AwardPop, made on the player-info canvas)
        ["AwardPop"] = new[] { ": AwardPopup" },
        ["ActivityChengqiSmallPanel"] = new[] { " #ActivityCenterSmallPanel" },
        ["ActivityRechargeSmallPanel"] = new[] { " #ActivityCenterSmallPanel" },
        ["ActivityMonthlySmallPanel"] = new[] { " #ActivityCenterSmallPanel" },
        ["ActivityShakeTreeSmallPanel"] = new[] { " #ActivityCenterSmallPanel" },
        ["ActivityFortuneCatSmallPanel"] = new[] { " #ActivityCenterSmallPanel" },
        ["ActivitycaiquangameSmallPanel"] = new[] { " #ActivityCenterSmallPanel" },
        ["ActivityShopSmallPanel"] = new[] { " #ActivityCenterSmallPanel" },
        ["ActivityNoticeSmallPanel"] = new[] { " #ActivityCenterSmallPanel" },
        // the recharge panel's phone form (activity/ActivityRechargeSmallPanelPrefabs): its two input fields show their numbers
        // in the texts Photo1, Photo2 that the form reads
        ["ActivityRechargeSmallPanelPrefabs"] = new[]
        {
            "Input1: UnityEngine.UI.InputField{m_TextComponent=Input1/Photo1}",
            "Input2: UnityEngine.UI.InputField{m_TextComponent=Input2/Photo2}",
            ": ActivityRechargeSmallPanelPrefabs",
        },
        // the rows the activity panels' grids repeat
        ["ActivityCumulativeItem"] = new[] { "Rewards: UIGridPanel{SlidingGrid=@LoginRewardItem}", ": ActivityCumulativeItem" },
        ["LoginRewardItem"] = new[] { ": LoginRewardItem" },
        // the energy bonus panel: its three lists (for one, two or more time ranges) lie two levels under the panel
        ["ActivityAddEnergy"] = new[] { " #ActivityCenterSmallPanel: ActivityAddEnergy{itemParent=Scroll/Mask/Items; itemParent1=Scroll1/Mask/Items; itemParent2=Scroll2/Mask/Items}" },
        // The mail panel (common/MailPanel): its three tabs (system, friend, add-friend mail) in that order, each with its red tag.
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
            ": MailPanel",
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
            ": OnlinePanel",
        },
        // The battle scene (common/BattleScene, GameDialog/BattleScene): the battle runs on its "DownScene" object.
        // (its level targets sit on "Target", which the goals dialog finds by name: BattleLogic comes with the targets' reference;
        // the goals dialog's show ends in SetGoals, which lays out the level's goals and flies them to the targets; the timed
        // levels' clock is the part it shows only on them, so that it runs only there)
        ["BattleScene"] = new[] { "DownScene/timeLevelController: TimeLevelController{ShowOnTimeLeve=DownScene/timeLevelController}", "DownScene/Target: LevelTargetManager{battleLogic=DownScene}", "DownScene/goalsdial: UnityEngine.AnimationClipEvent{functionName=SetGoals}", "DownScene/pauseButton: BackButton", "!DownScene/losterstart", "!DownScene/propsBattlesMgr/PropsInfoObj", "DownCamera: UnityEngine.Camera" },
        // A block's flight from the board to its pet or the monster (BattlePet.blockFly): it holds only its own classes (its flight
        // adds its move).
        ["blockFly"] = new[] { ": BlockFlyAni, BlockFlyScale" },
        // A bomb's blast when a won level sets off the bombs left (MapLaoder.bombPrefabsInWinState): its skeleton plays the
        // bomb's animation from the start, whose end takes the bomb away.
        ["bombPrefabsInWinState"] = new[] { ": SkeletonAnimation{animationName=SkillBormb}" },
        // The level's win screen (common/Win) and the failed screen (common/BattleFail).
        // (the win board sits two levels down: it opens the new-function panel on the prefab's root)
        ["Win"] = new[] { "Canvas/WinBoard: MapLevelWin" },
        ["BattleFail"] = new[] { ": BattleFail" },
        // The win screen's new-function panel of the pets (Prefabs/Guide/NewFunctionCharacter, opened on the win screen's root).
        ["NewFunctionCharacter"] = new[] { ": NewFunctionCharacter" },
        // The pause dialog (BackButton.PauseDialog): the dialog sits one level down (going on destroys its parent).
        ["PauseDialog"] = new[] { "Board: PauseDialog" },
        // The copy level's win and lose screens (common/DuplicateWinPrefabs, common/DuplicateLosePrefabs): the battle asks each
        // for both classes to tell them apart, so each holds only its own.
        ["DuplicateWinPrefabs"] = new[] { ": DuplicateLevelWin" },
        ["DuplicateLosePrefabs"] = new[] { ": DuplicateLevelLose" },
        // The timed level's win screen (timeBattle/TimeBattleWin): the reward items its SetRewardState fills one by one, the
        // level's reward under State1, or with the challenge's random reward of the level under State2.
        ["TimeBattleWin"] = new[] { "State1/Reward1: RewardItem", "State2/Reward1: RewardItem", "State2/Reward2: RewardItem" },
        // The map scenes (BigMap/Bigmap/MainMap_<n>, 60 levels each) and the star box board opened on the map (common/MapBoxBoard).
        // Each level is a tap target: a box tagged "Customs" named by its level number, side by side.
        // The star boxes of the map's area (starbox.csv) are tap targets "BX_<id>" above the levels.
        ["MainMap_0"] = Levels(1).Concat(Boxes(1, 2, 3)).Append(": MainMapCell{mapRootIndex=1}").ToArray(),
        ["MainMap_1"] = Levels(61).Append(": MainMapCell{mapRootIndex=61}").ToArray(),
        ["MainMap_2"] = Levels(121).Append(": MainMapCell{mapRootIndex=121}").ToArray(),
        ["MapBoxBoard"] = new[] { ": MapBoxReward" },
        // The rewards' show (GameDialog/AwardTipAnimation, a taken star box): its two cells take turns, each reward's clip (its
        // Animator's state 1) hiding the light and then the cell, which shows the next; the board's own clip removes it.
        ["AwardTipAnimation"] = Enumerable.Range(0, 2).Select(i => "awardCells" + i + ": UnityEngine.Animator, UnityEngine.AnimationClipEvent{functionName=HiddenLight; parameter=state; value=1}, UnityEngine.AnimationClipEvent{functionName=HiddenSelf; parameter=state; value=1; time=1}, AwardTipAnimationCell{animator=awardCells" + i + "}")
            .Append(": UnityEngine.Animator, UnityEngine.AnimationClipEvent{functionName=RemoveThisBoard; parameter=state; value=1}, AwardTipAnimation{animator=}").ToArray(),
        // The start ad on the map (common/GameStartAD<openAD of the login answer>, under GameStartManager).
        ["GameStartAD3"] = new[] { ": GameStartADBoard" },
        // The level entry dialog (common/NewCheckpointDialogPrefabs2, or opened as NewCheckpointDialog): the start of the
        // battle (LoadBattleMapOverCallBack) sits on the dialog itself.
        // Its energy animation (POISONGameobject, shown on start) ends in POISON.StartGame, its own show in AnimFinish (the
        // ranking inside it, the entry dialog's board, starts there).
        ["NewCheckpointDialogPrefabs2"] = new[]
        {
            // each colour's pet place (PetTransform, by colour number) under its button, which a chosen pet's light hides (made
            // before the dialog takes its parts)
            "purple/PetTransform0",
            "green/PetTransform1",
            "red/PetTransform2",
            "blue/PetTransform3",
            "yellow/PetTransform4",
            ": LoadBattleMapOverCallBack, NewCheckpointDialog, UnityEngine.AnimationClipEvent{functionName=AnimFinish}",
            "!POISONGameobject: POISON, UnityEngine.AnimationClipEvent{functionName=StartGame}",
            "RankBoard/TopBtns/FriendBtn: RankBtnType{Type=Type_Friend}",
            "RankBoard/TopBtns/CountryBtn: RankBtnType{Type=Type_Country}",
            "RankBoard/TipBg/tip: UnityEngine.UI.Text",
            "RankBoard: RankBoard{rankBoardType=Type_NewCheckpoint}",
        },
        ["NewCheckpointDialog"] = new[] { ": LoadBattleMapOverCallBack" },
        // The entry dialog's pet chooser (its choosePerfab) and a pet's icon in it (IconPrefab).
        ["choosePerfab"] = new[] { ": ChooseManager" },
        ["IconPrefab"] = new[] { ": ChooseItem" },
        // The battle pet dialog (opened as BattlePetDialog): the coloured lights (figure) its pet buttons find by name.
        ["BattlePetDialog"] = new[] { "figure:" },
        // The copy levels' screen (copyBattle/CopyBattlePrefabs: CopyBattle) with its reset tickets' count and icon, its ten
        // level stones (one for each copy level of the table: the screen lays out none when the table has more), its info and two
        // reset tips (shown when asked), and their entry dialog (common/EnterCopyDialogPrefab).
        ["CopyBattle"] = new[] { "Num: UnityEngine.UI.Text", "Icon: UnityEngine.UI.Image" }
            .Concat(Enumerable.Range(1, 10).Select(i => "Levels/Level" + i + ": CopyItem{spineAnim=Levels/Level" + i + "/Anim; Icon=Levels/Level" + i + "/Reward/Icon}"))
            .Concat(new[] { "!info", "!infoTip", "!infoTip2", ": CopyBattleMain" }).ToArray(),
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
        // camera stop and a turning point for each, and its wooden horses "1".."10" (a tap on one enters its level).
        ["TimedChallenge"] = Enumerable.Range(0, 10)
            .SelectMany(i => new[] { "WhirligigScr/MovePathsObj/path" + i + ":", "WhirligigScr/ViewPointsObj/point" + i + ":", "WhirligigScr/RotationPathsObj/point" + i + ":" })
            .Concat(Enumerable.Range(1, 10).Select(n => "WhirligigScr/WhirligigObj/" + n + ": UnityEngine.BoxCollider, WoodenHorse"))
            .Append("!MainCanvas/LevelUI/HelpPopup").Append(": TimedChallengeView").ToArray(),
        // The pet list (opened as CharacterListPanel): the canvases its pet boards and shops open on.
        // (the pack common/CharacterListPanel that the map's pets button loads holds the list's class; its close destroys the
        // list's root, parentGameObject)
        ["CharacterListPanel"] = new[] { "CharacterInfo: UnityEngine.Canvas", "LevelUpCanvas: UnityEngine.Canvas", ": CharacterListPanel{parentGameObject=}" },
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
            // each page shows when the shop opens it
            "!PropGridPanel", "!ShopGridPanel", "!VipDetailPanel", "!MonthlyDetailPanel",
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
            // the board's own info (the regain time), apart from the fill-up's count left (Special/AllEnery/Info)
            ": BuyEnergyBoard{Info=Info}",
        },
        // The backpack (opened as BackPackweizhi): its pages slide three levels under the backpack's canvas.
        ["BackPackweizhi"] = new[] { "BagCanvas: UnityEngine.Canvas", "BagCanvas/Mask/Pages/BackPackPanl: BackPackPanl" },
        // The friend list and the nearby players (opened as FriendListMain, LocationFriend): the row each list repeats
        // lies beside its grid.
        ["FriendListMain"] = new[] { "FriendGrid: UIGridPanel{SlidingGrid=FriendRow}" },
        ["LocationFriend"] = new[] { "FriendGrid: UIGridPanel{SlidingGrid=LocationRow}", ": LocationFriend" },
        // The friends' dialogs made from the friend list's prefabs (add friends, search by id) and the invited friends'
        // list inside the social panel (MapSocial, its row a switched-off template).
        ["AddFriendMain"] = new[] { ": AddFriendMain" },
        ["SearchFriend"] = new[] { ": SearchFriend" },
        ["AddFriendDialog"] = new[] { ": FriendAddDialog" },
        // the invite dialog (common/ShareAward) and the board when no friend's energy can be asked (common/InviteEnergy)
        ["ShareAward"] = new[] { ": ShareAward" },
        ["InviteEnergy"] = new[] { ": InviteEnergyBoard" },
        ["MapSocial"] = new[] { "!inviteFriendListTrans", "!inviteFriendListTrans/inviteFriendOnesTrans", "inviteFriendListTrans: InviteFriendList" },
        // The rank board: its friends' and nationwide tabs, and the tip on its own background.
        ["RankBoard"] = new[] { "TopBtns/FriendBtn: RankBtnType{Type=Type_Friend}", "TopBtns/CountryBtn: RankBtnType{Type=Type_Country}", "TipBg/tip: UnityEngine.UI.Text" },
        // A row of the rank board (GameDialog/RankItem): the place number on its own background.
        ["RankItem"] = new[] { "NumBg/Num: UnityEngine.UI.Text" },
        // the ask to bind Weibo again (GameDialog/BindDialog), when the friend list or rank answers error_code 21315
        ["BindDialog"] = new[] { ": BindDialog" },
        // the new-version dialog (GameDialog/GameVersion) and the relogin tip (GameDialog/ReLoginTip)
        ["GameVersion"] = new[] { ": GameVersion" },
        ["ReLoginTip"] = new[] { ": ReLoginTip" },
        // the buy panels of the shop's goods (their field BuyPanelPrefab) and of the energy board and the battle's props (BuyPrefab)
        ["BuyPanelPrefab"] = new[] { ": BuyPanel" },
        ["BuyPrefab"] = new[] { ": BuyBattleItem" },
        // the board that asks friends for energy (common/AskEnergy) and a friend's row on it
        ["AskEnergy"] = new[] { ": AskEnergyBoard" },
        ["askItemPrefab"] = new[] { ": AskEnergyItem" },
        // the choice of payment (common/PayChoose)
        ["PayChoose"] = new[] { ": PayChoose" },
        // the VIP gift board (no code opens it: `open GiftVIPBoard`) and the pets' shop of missing gold and stones (the pet
        // boards' field CharacterPrefabs)
        ["GiftVIPBoard"] = new[] { ": GiftVIPBoard" },
        ["CharacterPrefabs"] = new[] { ": CharacterShop" },
        // a pet's details (CharacterListPanel.CharacterDetailInfo): the drop tip of the pet's stone shows when its icon is pressed;
        // its class before its buttons, so that its own btnLevelUp (the details' level-up light) is not the level-up page's
        ["CharacterDetailInfo"] = new[] { "!stoneInfo", ": CharacterDetailInfo" },
        // the sign-in calendar (common/SignInPrefab): its repair board shows when a missed day is chosen; the templates of the
        // cumulative progress, of the repair times (one for each month card type) and of the repair's times and cost.
        ["SignInPrefab"] = new[]
        {
            "!repairBoard: SignRepairBoard{repairTimesLabelString=本月已补签NowValue/MaxValue次; repairDiamondsLabelString=补签需要NowValue钻石}",
            ": SignInBoard{cumulativeLabelString=累计签到NowValue/MaxValue天; cardRepairLabelString=每月可补签MaxValue次|月卡每月可补签MaxValue次|高级月卡每月可补签MaxValue次; cardRepairLabelTimesString=NowValue/MaxValue|NowValue/MaxValue|NowValue/MaxValue}",
        },
        // the map's activeness prefab (MainMap_Change.activeObj) closes itself (CloseSelfUI)
        ["activeObj"] = new[] { ": CloseSelfUI" },
        // The credits and the languages dialogs of the settings.
        ["CreditsPrefab"] = new[] { ": CloseCreditsDialog" },
        ["LanguagesPrefab"] = new[] { ": SetLanguagesDialog" },
        // the settings plane's support and social dialogs
        ["SupportPrefab"] = new[] { ": CloseSupportDialog" },
        ["SocialPrefab"] = new[] { ": SetSocialDialog" },
        // the fortune cat (common/SweepstakePass, the map's lucky cat) and the gold wheel (common/SweepstakePass1, the pets'
        // GetGoldTip): each holds only its own class (the map asks the fortune cat for a wheel)
        ["SweepstakePass"] = new[] { ": sweepstake" },
        ["SweepstakePass1"] = new[] { ": sweepstake1" },
        // The settings dialog (opened as Setting): its sound, account and other tabs, and its music and sound sliders.
        ["Setting"] = new[] { "TopBtns/SoundBtn: SettingBtnType{Type=Type_Sound}", "TopBtns/UserBtn: SettingBtnType{Type=Type_User}", "TopBtns/OtherBtn: SettingBtnType{Type=Type_Other}", "MusicSlider: UnityEngine.UI.Slider", "EffectSlider: UnityEngine.UI.Slider" },
    };

    // The buttons each prefab wires to a method (prefab name -> "button/path -> target/path:Class.Method", paths from the prefab's
    // root, an empty target path the root itself; a button is named after the field that holds it, else after its method;
    // "...:Class.Method(argument)": a fixed argument, for a component parameter the path of a part from the target).
    public static readonly Dictionary<string, string[]> Wiring = new Dictionary<string, string[]>
    {
        // Friends: the list's three button bars (main, add, delete) and its rows' send, choose and not-deletable
        // buttons; adding by search or from the nearby players (a row's btnAdd and btnSend, the list's search again); the search
        // and its answer.
        ["FriendListMain"] = new[]
        {
            "BtnMain/OnClickMainAdd -> :FriendListMain.OnClickMainAdd",
            "BtnMain/AskFriendPhysical -> :FriendListMain.AskFriendPhysical",
            "BtnAdd/OnClickAddFriend -> :FriendListMain.OnClickAddFriend",
            "BtnAdd/OnClickDeleteFriend -> :FriendListMain.OnClickDeleteFriend",
            "BtnDelete/OnDeleteCofirm -> :FriendListMain.OnDeleteCofirm",
            "BtnDelete/OnClickCancle -> :FriendListMain.OnClickCancle",
            "FriendRow/btn -> FriendRow:FriendItem.SendPhysical",
            "FriendRow/btnChoose -> FriendRow:FriendItem.OnClickChoose",
            "FriendRow/btnUnChoose -> FriendRow:FriendItem.OnClickUnChoose",
            "Close -> :FriendListMain.Close",
            // the mail button and the player's own row's switch of accepting energy
            "GoToMailPanelBtn -> :FriendListMain.GoToMailPanel",
            "MyItem/btn -> MyItem:MyItem.SendSwitch",
        },
        ["AddFriendMain"] = new[]
        {
            "OnClickSearchID -> :AddFriendMain.OnClickSearchID",
            "OnClickSearch -> :AddFriendMain.OnClickSearch",
            "OnClickClose -> :AddFriendMain.OnClickClose",
        },
        // the switch's ask before it stops accepting energy (GameDialog/SureOrCencal): either button closes it
        ["SureOrCencal"] = new[] { "Sure -> :SureOrCencal.Close", "Cancel -> :SureOrCencal.Close" },
        ["SearchFriend"] = new[] { "OnClickSearch -> :SearchFriend.OnClickSearch", "OnClickClose -> :SearchFriend.OnClickClose" },
        ["AddFriendDialog"] = new[] { "OnClickAdd -> :FriendAddDialog.OnClickAdd", "OnClickCancle -> :FriendAddDialog.OnClickCancle" },
        // the ask to bind Weibo again: bind, close
        ["BindDialog"] = new[] { "OnClickBind -> :BindDialog.OnClickBind", "Close -> :BindDialog.Close" },
        ["LocationFriend"] = new[]
        {
            "LocationRow/btnAdd -> LocationRow:LocationFriendItem.OnClickAdd",
            "LocationRow/btnSend -> LocationRow:LocationFriendItem.OnClickSend",
            "OnClickSearch -> :LocationFriend.OnClickSearch",
            "OnClickClose -> :LocationFriend.OnClickClose",
        },
        // Invites: the invite dialog (common/ShareAward), the board when no friend's energy can be asked
        // (common/InviteEnergy), the invited friends' list of the social panel.
        ["ShareAward"] = new[]
        {
            "askBtn -> :ShareAward.OnClickAskAward",
            "passBtn -> :ShareAward.OnClickPassAward",
            "OnClickShare -> :ShareAward.OnClickShare",
            "OnClickCopy -> :ShareAward.OnClickCopy",
            "OnClickClose -> :ShareAward.OnClickClose",
        },
        ["InviteEnergy"] = new[] { "invite -> :InviteEnergyBoard.ClickInvite", "send -> :InviteEnergyBoard.ClickSend", "Cancle -> :InviteEnergyBoard.Cancle" },
        ["MapSocial"] = new[]
        {
            "ClickInviteFriendList -> :MapSocial.ClickInviteFriendList",
            "inviteFriendListTrans/ClickReloadButton -> inviteFriendListTrans:InviteFriendList.ClickReloadButton",
            "inviteFriendListTrans/ClickExitButton -> inviteFriendListTrans:InviteFriendList.ClickExitButton",
        },
        // Activities: first charge, shake tree, the energy bonus rows (one prefab per colour, a button per state),
        // the recharge panel and its phone form.
        ["ActivityCenter"] = new[] { "CloseCallBack -> :ActivityCenter.CloseCallBack" },
        ["ActivityFirstChargeSmallPanel"] = new[]
        {
            "GetAwardBtn -> :ActivityFirstChargeSmallPanel.OnGetAwardBtnClick",
            "RechargeBtn -> :ActivityFirstChargeSmallPanel.OnRechargeBtnClick",
        },
        ["AwardPop"] = new[] { "ConfirmButton -> :AwardPopup.DestroyPopup" },
        ["ActivityShakeTreeSmallPanel"] = new[]
        {
            "FreeButton -> :ActivityShakeTreeSmallPanel.SendShakeTreeFreeComm",
            "PayButton -> :ActivityShakeTreeSmallPanel.SendShakeTreePayComm",
            "HelpButton -> :ActivityShakeTreeSmallPanel.OpenHelpPanel",
        },
        ["ActivityAddEnergy"] = Enumerable.Range(0, 10)
            .SelectMany(i => Enumerable.Range(1, 4).Select(t => "energyItem" + i + "/type" + t + " -> energyItem" + i + ":EnergyItem.ClickType" + t)).ToArray(),
        ["ActivityRechargeSmallPanel"] = new[] { "BtnImage -> :ActivityRechargeSmallPanel.MeetRequirements" },
        ["ActivityRechargeSmallPanelPrefabs"] = new[]
        {
            "Submit -> :ActivityRechargeSmallPanelPrefabs.Submit",
            "DestiryThis -> :ActivityRechargeSmallPanelPrefabs.DestiryThis",
        },
        // the sign-in calendar, the seven-day board, the mail panel and a mail's attachments, the task
        // list, the online rewards
        ["SignInPrefab"] = new[]
        {
            "cumulativeButton -> :SignInBoard.GetCumulativeReward",
            "repairBoard/CheckRepair -> repairBoard:SignRepairBoard.CheckRepair",
            "repairBoard/ClickClose -> repairBoard:SignRepairBoard.ClickClose",
            "Over -> :SignInBoard.Over",
        },
        ["Sign"] = new[] { "SignButton -> :Sign.Signs", "Over -> :Sign.Over" },
        ["MailPanel"] = new[]
        {
            "SystemGridPanel/OnyKeyAllMail -> :MailPanel.OnyKeyAllMail",
            "SystemGridPanel/OnyKeyDeleteAllMail -> :MailPanel.OnyKeyDeleteAllMail",
            "FriderGridPanel/AllGetCallBack -> :MailPanel.AllGetCallBack",
            "FriderGridPanel/AllIgnoreCallBack -> :MailPanel.AllIgnoreCallBack",
            "BackMapsences -> :MailPanel.BackMapsences",
        },
        ["MailAttachmentOpenPanel"] = new[] { "Close -> :MailAttachmentsOpenPanel.Close" },
        ["MailNormalOpenPanel"] = new[] { "Close -> :MailNormalOpenPanel.Close" },
        ["TaskUIList"] = new[] { "Close -> :TaskUIList.Close" },
        ["OnlinePanel"] = new[] { "BackMapsences -> :OnlinePanel.BackMapsences" },
        // the map's achievement and activeness prefabs (MainMap_Change.achment, .activeObj); the reached row's take button
        ["achment"] = new[] { "Prefabstwo/AchievementLingqu -> Prefabstwo:AchievementPrefabs.AchievementLingqu", "Over -> :Achievement.Over" },
        ["activeObj"] = new[] { "ActiveButon -> :ActiveUI.AcceptPrizeget", "CloseSelf -> :CloseSelfUI.CloseSelf" },
        // their reward tip (Prefabs/Sign/兑换码奖励弹出框): its close
        ["兑换码奖励弹出框"] = new[] { "anniu -> :Settingtips.Deleted" },
        // the new-version dialog (GameDialog/GameVersion) and the relogin tip (GameDialog/ReLoginTip)
        ["GameVersion"] = new[] { "btnIgnor -> :GameVersion.OnClickIgnore", "btnExit -> :GameVersion.OnClickOK" },
        ["ReLoginTip"] = new[] { "OnClickOk -> :ReLoginTip.OnClickOk", "OnClickClose -> :ReLoginTip.OnClickClose" },
        // the energy board (common/EnergyBoard): buying each energy goods, using a battery, closing
        ["EnergyBoard"] = new[]
        {
            "Special/AllEnery/ClickBuy -> Special/AllEnery:SpecialEnergyItem.ClickBuy",
            "Special/DoubleEnery/ClickBuy -> Special/DoubleEnery:SpecialEnergyItem.ClickBuy",
            "Special/InfiniteEnery/ClickBuy -> Special/InfiniteEnery:SpecialEnergyItem.ClickBuy",
            "Items/Battery/btnBuy -> Items/Battery:BuyEnergyItem.OnClickBuy",
            "Items/Battery/btnHui -> Items/Battery:BuyEnergyItem.OnClickBuy",
            "Items/Battery/btnUse -> Items/Battery:BuyEnergyItem.OnClickUse",
            "Items/SuperBattery/btnBuy -> Items/SuperBattery:BuyEnergyItem.OnClickBuy",
            "Items/SuperBattery/btnHui -> Items/SuperBattery:BuyEnergyItem.OnClickBuy",
            "Items/SuperBattery/btnUse -> Items/SuperBattery:BuyEnergyItem.OnClickUse",
            "Items/MysteryBattery/btnBuy -> Items/MysteryBattery:BuyEnergyItem.OnClickBuy",
            "Items/MysteryBattery/btnHui -> Items/MysteryBattery:BuyEnergyItem.OnClickBuy",
            "Items/MysteryBattery/btnUse -> Items/MysteryBattery:BuyEnergyItem.OnClickUse",
            "Cancle -> :BuyEnergyBoard.Cancle",
        },
        ["BuyPrefab"] = new[] { "BuyButton -> :BuyBattleItem.BuyButtonClick", "MoreButtonClick -> :BuyBattleItem.MoreButtonClick", "LessButtonClick -> :BuyBattleItem.LessButtonClick", "CloseSelf -> :BuyBattleItem.CloseSelf" },
        ["AskEnergy"] = new[] { "ClickChooseAll -> :AskEnergyBoard.ClickChooseAll", "ClickButtonSend -> :AskEnergyBoard.ClickButtonSend", "ClickButtonClose -> :AskEnergyBoard.ClickButtonClose" },
        ["askItemPrefab"] = new[] { "ClickIcon -> :AskEnergyItem.ClickIcon" },
        ["PayChoose"] = new[] { "PlatformPay -> :PayChoose.PlatformPay", "SMSPay -> :PayChoose.SMSPay", "Close -> :PayChoose.Close" },
        ["GiftVIPBoard"] = new[] { "ClickShowVIP -> :GiftVIPBoard.ClickShowVIP" },
        ["CharacterPrefabs"] = new[] { "ExchangeGolds -> :CharacterShop.ExchangeGolds", "CharacterShopStart -> :CharacterShop.CharacterShopStart", "Xbutton -> :CharacterShop.Xbutton" },
        ["BuyPanelPrefab"] = new[] { "BuyButtonClick -> :BuyPanel.BuyButtonClick", "MoreButtonClick -> :BuyPanel.MoreButtonClick", "LessButtonClick -> :BuyPanel.LessButtonClick", "CloseSelf -> :BuyPanel.CloseSelf" },
        // the shop (common/VipShopPrefab): its front page's buttons to each page, each page's close; the VIP page's receive and
        // arrows; the monthly page's receive, and each card's buy and renew (the argument: the card)
        ["VipShopPrefab"] = new[]
        {
            "effect/OpenPropGridPanel -> :VipShopMain.OpenPropGridPanel",
            "effect/OpenShopGridPanel -> :VipShopMain.OpenShopGridPanel",
            "effect/OpenVipDetailPanel -> :VipShopMain.OpenVipDetailPanel",
            "effect/OpenMonthlyDetailPanel -> :VipShopMain.OpenMonthlyDetailPanel",
            "Close -> :VipShopMain.Close",
            "PropGridPanel/Close -> PropGridPanel:PropGridPanel.Close",
            "ShopGridPanel/Close -> ShopGridPanel:ShopGridPanel.Close",
            "VipDetailPanel/ReceiveButton -> VipDetailPanel:VipDetailPanel.ReceiveCallBack",
            "VipDetailPanel/LeftMove -> VipDetailPanel:VipDetailPanel.LeftMove",
            "VipDetailPanel/RightMove -> VipDetailPanel:VipDetailPanel.RightMove",
            "VipDetailPanel/Close -> VipDetailPanel:VipDetailPanel.Close",
            "MonthlyDetailPanel/ReciveBtn -> MonthlyDetailPanel:MonthlyDetailPanel.ReceiveCallBack",
            "MonthlyDetailPanel/NormalMonthlyElement/BuyButton -> MonthlyDetailPanel:MonthlyDetailPanel.BuyCallBack(NormalMonthlyElement)",
            "MonthlyDetailPanel/NormalMonthlyElement/RenewButton -> MonthlyDetailPanel:MonthlyDetailPanel.RenewCallBack(NormalMonthlyElement)",
            "MonthlyDetailPanel/SeniorMonthlyElement/BuyButton -> MonthlyDetailPanel:MonthlyDetailPanel.BuyCallBack(SeniorMonthlyElement)",
            "MonthlyDetailPanel/SeniorMonthlyElement/RenewButton -> MonthlyDetailPanel:MonthlyDetailPanel.RenewCallBack(SeniorMonthlyElement)",
            "MonthlyDetailPanel/Close -> MonthlyDetailPanel:MonthlyDetailPanel.Close",
        },
        // The pet list's close (back to the map). A pet card (CharacterListPagePanel.characterSmallPanelGameObject):
        // its icon opens the details, the summon button under the pet's stage.
        ["CharacterListPanel"] = new[] { "ClickCloseButton -> :CharacterListPanel.ClickCloseButton" },
        ["characterSmallPanelGameObject"] = new[]
        {
            "icon -> :CharacterListCharacterPanel.clickIconButton",
            "treass/zhaohuan -> :CharacterListCharacterPanel.OnClickZhaoHuan",
        },
        // A pet's details (CharacterListPanel.CharacterDetailInfo): level up and star up open their pages, whose own buttons
        // level up, star up and go back (the level-up page's held by its btnLevelUp and btnBack, where the guide points); choose
        // the pet.
        ["CharacterDetailInfo"] = new[]
        {
            "LevelUpButton -> :CharacterDetailInfo.OnClickDetailLevelUp",
            "OnClickDetailStarUp -> :CharacterDetailInfo.OnClickDetailStarUp",
            "shangchang -> :CharacterDetailInfo.OnClickShangZhen",
            "CloseButton -> :CharacterDetailInfo.OnClickClose",
            "LevelUp/btnLevelUp -> LevelUp:CharacterDetailLevelUp.OnClickLevelUp",
            "LevelUp/btnBack -> :CharacterDetailInfo.OnClickLevelUpBack",
            "StarUp/OnClickStarUp -> StarUp:CharacterDetailStarUp.OnClickStarUp",
            "StarUp/OnClickStarUpBack -> :CharacterDetailInfo.OnClickStarUpBack",
            // the stone's icon shows its drop tip
            "StoneIcon -> :CharacterDetailInfo.OnClickIcon",
        },
        // The shows after a level up and a star up (the pet list's CharacterLevelUpShow, CharacterStarUpShow) and a new pet's
        // (GameDialog/NewRole, a summon's or a won level's): their OK closes them.
        ["CharacterLevelUpShow"] = new[] { "btnOk -> :CharacterLevelUpShow.OnClickOK" },
        ["CharacterStarUpShow"] = new[] { "OnClickOK -> :CharacterStarUpShow.OnClickOK" },
        ["NewRole"] = new[] { "OnClickOK -> :CGetRole.OnClickOK" },
        // The fortune cat (common/SweepstakePass, opened by the map's lucky cat) and the gold wheel (common/SweepstakePass1,
        // opened by GetGoldTip's OK): draw and close; their prize board (stateprefabs1) closes back to the one that drew.
        ["SweepstakePass"] = new[] { "sweepstakebutton -> :sweepstake.StartSweepStake", "exitbutton -> :sweepstake.DestoryThis" },
        ["SweepstakePass1"] = new[] { "sweepstakebutton -> :sweepstake1.StartSweepStake", "exitbutton -> :sweepstake1.DestoryThis" },
        // The tip of missing gold (GameDialog/GetGoldTip, a pet's star up): OK opens the gold wheel, cancel closes.
        ["GetGoldTip"] = new[] { "ClickOK -> :GetGoldTip.ClickOK", "ClickCancel -> :GetGoldTip.ClickCancel" },
        // The tip of missing gold for the entry's pre-battle props (GameDialog/GoldTip): close, or the gold shop.
        ["GoldTip"] = new[] { "OnClickClose -> :GoldTip.OnClickClose", "OnClickExChange -> :GoldTip.OnClickExChange" },
        // The props browser (opened as PropsBrowse): unlocking the second slot.
        ["PropsBrowse"] = new[] { "jiesuoBtn -> :PropsBrowse.ButtonOnClick(jiesuoBtn)" },
        // The backpack (common BackPackweizhi): its two page buttons and its close.
        ["BackPackweizhi"] = new[]
        {
            "BagCanvas/Zise -> BagCanvas/Mask/Pages/BackPackPanl:BackPackPanl.Zise",
            "BagCanvas/Green -> BagCanvas/Mask/Pages/BackPackPanl:BackPackPanl.Green",
            "overa -> :BackPackweizhi.overa",
        },
        // The settings dialog (the map's settings prefab): its sliders, the switches (the off part turns on, the on part off),
        // the bind button, the account tab's quit (back to the start screen) and its close.
        ["Setting"] = new[]
        {
            "MusicSlider -> :Setting.OnMusicValueChange",
            "EffectSlider -> :Setting.OnSoundValueChange",
            "LightNormal -> :Setting.SetLightOn",
            "LightCheck -> :Setting.SetLightOff",
            "FriendNormal -> :Setting.OnClickFriendOn",
            "FriendCheck -> :Setting.OnClickFriendOff",
            "BtnBind -> :Setting.OnClickBind",
            "ObjUser/BtnQuit -> :Setting.OnClickQuit",
            "OnClickClose -> :Setting.OnClickClose",
        },
        // The older settings plane (opened as SetPlaneDialog): its buttons name themselves to ButtonClick.
        ["SetPlaneDialog"] = new[]
        {
            "music -> :SetPlaneDialog.ButtonClick(music)",
            "voice -> :SetPlaneDialog.ButtonClick(voice)",
            "Credits -> :SetPlaneDialog.ButtonClick(Credits)",
            "Support -> :SetPlaneDialog.ButtonClick(Support)",
            "Social -> :SetPlaneDialog.ButtonClick(Social)",
            "Languages -> :SetPlaneDialog.ButtonClick(Languages)",
            "CloseBtn -> :SetPlaneDialog.ButtonClick(CloseBtn)",
        },
        // the credits', support's, social and languages dialogs' closes (each opens its prefabs, the settings plane, in its place)
        ["CreditsPrefab"] = new[] { "closeBtn -> :CloseCreditsDialog.ButtonClick(closeBtn)" },
        ["SupportPrefab"] = new[] { "closeBtn -> :CloseSupportDialog.ButtonClick(closeBtn)" },
        ["SocialPrefab"] = new[] { "closeBtn -> :SetSocialDialog.ButtonClick(closeBtn)" },
        ["LanguagesPrefab"] = new[] { "CloseBtn -> :SetLanguagesDialog.closeClick(CloseBtn)" },
        // The five-star board (opened as FiveStarRequestBoard): rate, refuse, and the reward's sure; the rating and share asks.
        ["FiveStarRequestBoard"] = new[]
        {
            "requestBoard/ClickGoFiveStar -> :FiveStarRequestBoard.ClickGoFiveStar",
            "requestBoard/ClickRefuse -> :FiveStarRequestBoard.ClickRefuse",
            "rewardBoard/ClickSure -> :FiveStarRequestBoard.ClickSure",
        },
        ["FiveStarEvaluationDialog"] = new[] { "SureBtn -> :FiveStarEvaluationDialog.ButtonClick(SureBtn)", "CancelBtn -> :FiveStarEvaluationDialog.ButtonClick(CancelBtn)" },
        ["ShareDialog"] = new[] { "SureBtn -> :ShareDialog.ButtonClick(SureBtn)", "CancelBtn -> :ShareDialog.ButtonClick(CancelBtn)" },
        ["stateprefabs1"] = new[] { "Sweeps1Exit -> :Sweepstakeup.Sweeps1Exit", "SweepsExit -> :Sweepstakeup.SweepsExit" },
        // The battle: pause, the out-of-moves board (five more moves, give up) and a prop's use board (the prop buy board is BuyPrefab's).
        ["BattleScene"] = new[]
        {
            "DownScene/pauseButton -> DownScene/pauseButton:BackButton.BackToMain",
            "DownScene/losterstart/Shopfive -> DownScene/losterstart:Loststart.Shopfive",
            "DownScene/losterstart/ClickShowFailUI -> DownScene/losterstart:Loststart.ClickShowFailUI",
            "DownScene/propsBattlesMgr/PropsInfoObj/useButton -> DownScene/propsBattlesMgr/PropsInfoObj:PropsInfo.ClickUse",
            "DownScene/propsBattlesMgr/PropsInfoObj/ClickCancel -> DownScene/propsBattlesMgr/PropsInfoObj:PropsInfo.ClickCancel",
        },
        // The win screen: close (back to the map).
        ["Win"] = new[] { "Canvas/WinBoard/OnClickClose -> Canvas/WinBoard:MapLevelWin.OnClickClose", "Canvas/WinBoard/displayervoid -> Canvas/WinBoard:MapLevelWin.displayervoid" },
        // The new-function panel: its sure (the win screen's close, back to the map).
        ["NewFunctionCharacter"] = new[] { "ClickSure -> :NewFunctionCharacter.ClickSure" },
        // The win screen's show-off (Prefabs/battlesences/displayPass): share to Weibo or WeChat, close.
        ["displayPass"] = new[] { "WeiboButton -> :displayPass.WeiboButton", "WeixinButton -> :displayPass.WeixinButton", "Deatorys -> :displayPass.Deatorys" },
        // The failed screen: again, back to the map.
        ["BattleFail"] = new[] { "RestartGame -> :BattleFail.RestartGame", "GreatBtnOnClick -> :BattleFail.GreatBtnOnClick" },
        // The star box board: take, the greyed and taken buttons, close.
        ["MapBoxBoard"] = new[]
        {
            "buttonEnable -> :MapBoxReward.ClickReceive",
            "buttonUnable -> :MapBoxReward.OnClickUnableButton",
            "buttonHasReceived -> :MapBoxReward.OnClickHasReceivedButton",
            "OnClickClose -> :MapBoxReward.OnClickClose",
        },
        // The start ad: its sure closes it.
        ["GameStartAD3"] = new[] { "ClickSure -> :GameStartADBoard.ClickSure" },
        // The pause dialog: go on, again, back to the map.
        ["PauseDialog"] = new[]
        {
            "Board/XXX -> Board:PauseDialog.XXX",
            "Board/RestartGame -> Board:PauseDialog.RestartGame",
            "Board/BackMap -> Board:PauseDialog.BackMap",
        },
        // The level entry dialog: start, close, the five pets (by colour), the three pre-battle props.
        ["NewCheckpointDialogPrefabs2"] = new[]
        {
            "_StartButton -> :NewCheckpointDialog.StartAnimation1",
            "XXX -> :NewCheckpointDialog.XXX",
            "purple -> :NewCheckpointDialog.OnClickPurple",
            "red -> :NewCheckpointDialog.OnClickRed",
            "green -> :NewCheckpointDialog.OnClickGreen",
            "blue -> :NewCheckpointDialog.OnClickBule",
            "yellow -> :NewCheckpointDialog.OnClickYellow",
            "preItems0 -> :NewCheckpointDialog.ChooseItem(preItems0)",
            "preItems1 -> :NewCheckpointDialog.ChooseItem(preItems1)",
            "preItems2 -> :NewCheckpointDialog.ChooseItem(preItems2)",
        },
        // The copy and timed board's bars and close; the copy levels' stones, reset (its two tips), help (its info) and
        // close; the copy level's entry dialog; the timed challenge's reset, help and back.
        ["CopyLevelUIBoard"] = new[]
        {
            "barCells0/OnClickButton -> barCells0:CopyLevelUIBar.OnClickButton",
            "barCells1/OnClickButton -> barCells1:CopyLevelUIBar.OnClickButton",
            "Over -> :CopyLevelUIBoard.Over",
        },
        ["CopyBattle"] = Enumerable.Range(1, 10).Select(i => "Levels/Level" + i + " -> Levels/Level" + i + ":CopyItem.ClickLevel").Concat(new[]
        {
            "ClickReset -> :CopyBattleMain.ClickReset",
            "ClickInfo -> :CopyBattleMain.ClickInfo",
            "info/ClickInfoClose -> :CopyBattleMain.ClickInfoClose",
            "infoTip/ClickInfoTipClose -> :CopyBattleMain.ClickInfoTipClose",
            "infoTip2/ClickInfoTip2OK -> :CopyBattleMain.ClickInfoTip2OK",
            "infoTip2/ClickInfoTip2Close -> :CopyBattleMain.ClickInfoTip2Close",
            "OnClickClose -> :CopyBattleMain.OnClickClose",
        }).ToArray(),
        ["EnterCopyDialogPrefab"] = new[] { "_StartButton -> :NewCheckpointDialog.StartAnimation1", "XXX -> :NewCheckpointDialog.XXX" },
        ["DuplicateLosePrefabs"] = new[] { "Close -> :DuplicateLevelLose.Close" },
        // the copy level's win screen: the next level (its entry dialog on the copy levels), close (back to the copy levels)
        ["DuplicateWinPrefabs"] = new[] { "NextLevel -> :DuplicateLevelWin.NextLevel", "DestoryThis -> :DuplicateLevelWin.DestoryThis" },
        // the timed level's win screen (timeBattle/TimeBattleWin): the next level, or the reset after the last one, and back (each
        // shows the timed challenge again)
        ["TimeBattleWin"] = new[] { "BtnNext -> :TimeBattleWin.NextLevel", "BtnReset -> :TimeBattleWin.ResetButton", "DestoryThis -> :TimeBattleWin.DestoryThis" },
        // its lose screen (timeBattle/TimeBattleLose), when the time is up: close (the timed challenge again), play it again
        ["TimeBattleLose"] = new[] { "Close -> :TimeBattleLose.Close", "Restart -> :TimeBattleLose.Restart" },
        ["TimedChallenge"] = new[]
        {
            "MainCanvas/LevelUI/RightGroup/OnRefreshBtnClick -> MainCanvas/LevelUI:TimedChallengeLevelUI.OnRefreshBtnClick",
            "MainCanvas/LevelUI/OnHelpBtnClick -> MainCanvas/LevelUI:TimedChallengeLevelUI.OnHelpBtnClick",
            "MainCanvas/LevelUI/HelpPopup/OnCloseHelpBtnClick -> MainCanvas/LevelUI:TimedChallengeLevelUI.OnCloseHelpBtnClick",
            "MainCanvas/LevelUI/OnBackBtnClick -> MainCanvas/LevelUI:TimedChallengeLevelUI.OnBackBtnClick",
        },
        // The pet chooser: close; a pet's icon chooses it.
        ["choosePerfab"] = new[] { "OnClickClose -> :ChooseManager.OnClickClose" },
        ["IconPrefab"] = new[] { "OnClickIcon -> :ChooseItem.OnClickIcon" },
    };

    // The screens that `open` builds from a prefab of another name (class -> prefab name).
    public static readonly Dictionary<string, string> Screens = new Dictionary<string, string>
    {
        ["ShopMain"] = "ShopPrefabVertical",
        ["VipShopMain"] = "VipShopPrefab",
        ["BuyEnergyBoard"] = "EnergyBoard",
        ["CopyBattleMain"] = "CopyBattle",
        ["TimedChallengeView"] = "TimedChallenge",
        // the screens the map opens from its own prefabs
        ["SignInBoard"] = "SignInPrefab",
        ["Achievement"] = "achment",
        ["ActiveUI"] = "activeObj",
        ["sweepstake"] = "SweepstakePass",
        ["sweepstake1"] = "SweepstakePass1",
    };

    static IEnumerable<string> Levels(int first)
    {
        return Enumerable.Range(first, 60).Select(level => "Levels/" + level + " #Customs @" + (level - first) + ",0,0: UnityEngine.BoxCollider");
    }

    static IEnumerable<string> Boxes(params int[] ids)
    {
        return ids.Select((id, i) => "BX_" + id + " @" + i + ",2,0: UnityEngine.BoxCollider, MapBoxItem{boxID=" + id + "}");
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
        // the rewards' show takes turns on two cells
        ["AwardTipAnimation.awardCells"] = 2,
        // the level entry dialog: a pet place for each of the five colours, the digits of the level number, three
        // pre-battle props
        ["NewCheckpointDialog.PetTransform"] = 5,
        ["NewCheckpointDialog.image"] = 5,
        ["NewCheckpointDialog.preItems"] = 3,
        // the pet chooser's rows of icons, one per colour
        ["ChooseManager.IconPrant"] = 5,
        // the map's four function buttons that open with a level (pets, sign-in, copies, lucky cat)
        ["GuideMainCanvas.functionButtons"] = 4,
        // the map's guide targets with their guide types and steps: the prefab's own values, none on a blank prefab
        ["GuideMainCanvas.guideObjects"] = 0,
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
        // the map's drag control is left without the map's Big_Map_Main (its Update asks it nothing while the map lies still)
        "TestMapMove.bigmapmain",
        "BackButton.PauseDialog",
        "Loststart.battlefail",
        "LevelTargetManager.battleLogic",
        // the scene's Big_Map_Main is MainMap_Change's: the start animation's reference to it makes no second one
        "PlayerinfoPointcs._bigmapmain",
        "BattleLogic.roundFlyPrefabs",
        "BattlePet.blockFly",
        "MapLaoder.bombPrefabsInWinState",
        "MainMap_Change.settin",
        "MainMap_Change.settingprefab",
        "BackPackweizhi.mainmap",
        "CharacterListPanel.levelUpBoardPrefabs",
        "CharacterListPanel.growUpBoardPrefabs",
        "CharacterGrowUpBoard.slidingPlan",
        "BlockAttachment.block",
        // a bomb on the board is handed its block and board (GridBomb.InitData)
        "GridBomb.bombBlock",
        "GridBomb.blockManager",
        "WinRoundFly.targetBlock",
        "ComboUI.manager",
        "BattleFail.battleLogic",
        "DuplicateLevelWin.battlelogic",
        "DuplicateLevelLose.battlelogic",
        "TimeBattleWin.battlelogic",
        "TimeBattleLose.battlelogic",
        // the friend list's add-friend dialog and what it opens
        "FriendListMain.AddFriendMain",
        "AddFriendMain.AddFriendDialog",
        "AddFriendMain.LocationFriend",
        "AddFriendMain.SearchFriend",
        // the map's achievement, activeness and task list prefabs
        "MainMap_Change.achment",
        "MainMap_Change.activeObj",
        "MainMap_Change.taskUIListPrefab",
        // the buy panels and the ask board's pages and rows
        "PropGridPanel.BuyPanelPrefab",
        "ShopGridPanel.BuyPanelPrefab",
        "ShopMain.BuyPanelPrefab",
        "BuyEnergyBoard.BuyPrefab",
        "PropsBattlesMgr.BuyPrefab",
        "AskEnergyBoard.askItemPrefab",
        "AskEnergyBoard.ItemPage",
        "CharacterLevelUpBoard.CharacterPrefabs",
        "CharacterDetailLevelUp.CharacterPrefabs",
        "CharacterShop.characterboard",
        // The pet card and the pet details
        "CharacterListPagePanel.characterSmallPanelGameObject",
        "CharacterListPanel.CharacterDetailInfo",
        "CharacterListPanel.CharacterLevelUpShow",
        "CharacterListPanel.CharacterStarUpShow",
        "sweepstake1.stateprefabs1",
        "sweepstake.stateprefabs1",
        "SetPlaneDialog.CreditsPrefab",
        "SetPlaneDialog.LanguagesPrefab",
        "SetPlaneDialog.SupportPrefab",
        "SetPlaneDialog.SocialPrefab",
        "CloseCreditsDialog.prefabs",
        "CloseSupportDialog.prefabs",
        "SetSocialDialog.prefabs",
        "SetLanguagesDialog.prefabs",
        "ActivityFirstChargeSmallPanel.AwardPop",
        "MainMap_Change.BackPack1",
        "NewCheckpointDialog.choosePerfab",
        "ChooseManager.IconPrefab",
    };

    // The skeleton animations whose art carries an event the game waits for (animation -> event, at its end, 0.5 s in): the
    // lucky cat's wheel and the fortune cat call the game back when they stop.
    static readonly Dictionary<string, string> SkeletonEvents = new Dictionary<string, string>
    {
        ["zhuanpan"] = "huidiao",
        ["zhaocaimao_run"] = "huidiao",
    };

    // References to objects the game sets itself, empty in the prefab or scene (the map's pressed level, the entry dialog's
    // pet chooser, made from its prefab at the first pet button; the copy win screen's battleLogic, beside the battlelogic the
    // battle hands it; the prize board's wheel or fortune cat, the one that drew; a block's flight's battle pets)
    static readonly string[] CodeFields = { "Big_Map_Main.buttonDown", "NewCheckpointDialog.choose", "displayPass.maplevewin", "DuplicateLevelWin.battleLogic", "Sweepstakeup.sweeps1", "Sweepstakeup.sweeps", "BlockFlyAni.battlePet" };

    // The sprites a pack of art holds (pack -> sprite names): the battle's elements (battleUI/BattleElement_1_0) hold a block of
    // each colour (Block_List.csv's icons of its atlas 1), which the board shows.
    static readonly Dictionary<string, string[]> PackSprites = new Dictionary<string, string[]>
    {
        ["BattleElement_1_0"] = new[] { "Purple", "Red", "Green", "Blue", "Yellow" },
    };

    // A prefab of another name with the shape (and the classes added to it) and the buttons of one in the table.
    static void Alias(string prefab, string of, params string[] added)
    {
        GameObject.PrefabShapes[prefab] = Shapes[of].Concat(added).ToArray();
        GameObject.PrefabWiring[prefab] = Wiring[of];
    }

    [ModuleInitializer]
    internal static void Register()
    {
        foreach (var entry in Shapes) GameObject.PrefabShapes[entry.Key] = entry.Value;
        foreach (var entry in Wiring) GameObject.PrefabWiring[entry.Key] = entry.Value;
        foreach (var entry in Arrays) GameObject.BlankArrayLengths[entry.Key] = entry.Value;
        foreach (string field in PrefabFields) GameObject.PrefabFields.Add(field);
        Spine.SkeletonData skeleton = Spine.Unity.SkeletonAnimation.BlankAsset().GetSkeletonData(false);
        foreach (var entry in SkeletonEvents)
        {
            var animation = new Spine.Animation(entry.Key, 0.5f);
            animation.Events.Add(new Spine.Event(0.5f, new Spine.EventData(entry.Value)) { String = entry.Value });
            skeleton.Animations.Add(animation);
        }
        // a bomb's blast lasts as long as its bomb waits for it (GridBomb.aniTime)
        skeleton.Animations.Add(new Spine.Animation("SkillBormb", 0.6f));
        GameObject.CodeFields.UnionWith(CodeFields);
        foreach (var entry in PackSprites) AssetBundle.PackSprites[entry.Key] = entry.Value;
        // (a goal of the goals dialog, GoalsDialog.oneGoals, holds none of the game's classes: its flight to the targets adds its own)
        GameObject.ClosedShapes.UnionWith(new[] { "DuplicateWinPrefabs", "DuplicateLosePrefabs", "SweepstakePass", "oneGoals", "blockFly" });
        // the map's settings prefab (its field settin) is the settings dialog
        Alias("settin", "Setting");
        // the settings plane's dialogs' prefabs (what their close opens) is the settings plane
        GameObject.PrefabShapes["prefabs"] = new[] { ": SetPlaneDialog" };
        GameObject.PrefabWiring["prefabs"] = Wiring["SetPlaneDialog"];
        // the map opens the friend list and the activity centre from these prefabs (common/FriendPanelPrefab, common/ActivityCenterPanel)
        Alias("FriendPanelPrefab", "FriendListMain", ": FriendListMain");
        Alias("ActivityCenterPanel", "ActivityCenter", ": ActivityCenter");
        // the map's task list prefab (MainMap_Change.taskUIListPrefab) is the task list
        Alias("taskUIListPrefab", "TaskUIList");
        // the map's backpack prefab (its field BackPack1) is the backpack
        Alias("BackPack1", "BackPackweizhi");
        // the reward boards (GameDialog/AwardTip<n>, AwardManager.ShowAward: one for each number of rewards, up to six): an
        // AwardItem for each reward, and the close
        for (int n = 1; n <= 6; n++)
        {
            GameObject.PrefabShapes["AwardTip" + n] = Enumerable.Range(1, n).Select(i => "Items/AwardItem" + i + ": AwardItem").Append(": AwardTip").ToArray();
            GameObject.PrefabWiring["AwardTip" + n] = new[] { "OnClickAward -> :AwardTip.OnClickAward" };
        }
        // the battle's guide panels (Prefabs/Guide/GuideBattle_<n>, levels 1, 3 and 4): their sure
        for (int n = 1; n <= 4; n++)
        {
            GameObject.PrefabWiring["GuideBattle_" + n] = new[] { "ClickSure -> :GuideBattleGamePlay.ClickSure" };
        }
        // a timed level's entry (timeBattle/TimeBattleDetail) is the copy level's entry dialog
        Alias("TimeBattleDetail", "EnterCopyDialogPrefab");
    }
}
