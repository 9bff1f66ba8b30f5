// The player's one table: for each scene, the root objects Unity's scene would hold (path: the game's classes on it),
// and the buttons the scene wires to the game's methods (path -> path:Class.Method).
using System.Collections.Generic;
using System.Linq;

public static class Scenes
{
    public const string First = "Loading";

    public static readonly Dictionary<string, string[]> Objects = new Dictionary<string, string[]>
    {
        ["Loading"] = new[]
        {
            "WelrotroEngine/m_welrotroAudioSource: WelrotroAudioSource",
            "WelrotroEngine: WelrotroEngineOld, AssetResources, GameDataDriver",
            // the game's clock on an object kept across scenes (KeyManager's): the map reads the countdowns the login set
            "KeyManager: KeyManager, GlobleTime",
            "WelrotroAssetBundleDataList: WelrotroAssetBundleDataList",
            "Canvas: Canvas",
            "Canvas/Logo: LogoContorl",
            // the start's loaders (each asks WWWLoadAssets, then its Enter goes on to the next on the object, the last to the
            // tourist login)
            "Canvas/StartButton: LoginBtnJudge, StartBigmapLoadOverCallBack, StartBattleMapOverCallBack, StartPetIconOverCallBack, StartPetPrefabOverCallBack",
            "WWWLoadAssets: WWWLoadAssets",
            "Canvas/CoverNotice: CoverNoticeManager",
            "PlayerInfoUI/PlayerInfoUICanvas: Canvas",
        },
        ["LoadingScene"] = new[]
        {
            "Canvas: Canvas",
            "Canvas/Loading: LoadingScene",
            "Canvas/Loading/LoadingLine: LoadingLine",
        },
        ["MapScene"] = new[]
        {
            "Main Camera: Camera",
            "CameraNew: Camera",
            "Canvas: Canvas",
            "Canvas/MainMap: MainMap_Change",
            "PlayerInfoUI/PlayerInfoUICanvas: Canvas",
            // the map's guide canvas and the objects of the guide's steps that no code registers: the screen after entering
            // level 1 is the canvas its entry dialog opens on, which (with the guide's pointer on it) hides while a story is told
            "GuideViewManager/guideMainCanvas: GuideMainCanvas{guideObjects=Canvas/MainMap/bigmapmain/CheckpointDialogCanvas; guideObjectTypes=UIObject; guideTypes=MainGuide; guideSteps=EnterMapLevel1; hiddenObjects=Canvas/MainMap/bigmapmain/CheckpointDialogCanvas}",
            "GuideViewManager: GuideViewManager",
            "StoryDataManager: StoryDataManager",
            "CanvasMainMap: Canvas",
            // the map's drag control: a full-screen touch panel behind the map's buttons
            "CanvasMainMap/MapTouch: TestMapMove",
            "WWWLoadAssets: WWWLoadAssets",
            "Map_Change: Canvas",
            "CanvasChoose: Canvas",
            // the online reward icon counting down the time to the next reward
            "PlayerInfoUI/PlayerInfoUICanvas/OnlineIcon/TimeDown: TimeDown",
            "PlayerInfoUI/PlayerInfoUICanvas/OnlineIcon/ReadTag: ReadTag",
            "PlayerInfoUI/PlayerInfoUICanvas/OnlineIcon/TextBG: TextBG",
            "PlayerInfoUI/PlayerInfoUICanvas/OnlineIcon: OnlineIcon",
            // the top info bar (energy, its regain timer, gold, diamonds, virus) with PlayerInfoOnClick,
            // the start ad and story, and the map's bar of screens (SetInterfascBtn, found as "Activity")
            "PlayerInfoUI/PlayerInfoUICanvas/TopLeft/TopBar: PlayerInfoOnClick",
            "PlayerInfoUI/PlayerInfoUICanvas/TopLeft/TopBar/Energy: PlayerInfoUITopEnergyShow",
            // the regain timer's text under its normal state (hidden with it at full energy)
            "PlayerInfoUI/PlayerInfoUICanvas/TopLeft/TopBar/EnergyTime: PlayerInfoUITopEnergyTimeShow{text=PlayerInfoUI/PlayerInfoUICanvas/TopLeft/TopBar/EnergyTime/typeNoraml/text}",
            "PlayerInfoUI/PlayerInfoUICanvas/TopLeft/TopBar/Golds: PlayerInfoUITopGoldsShow",
            "PlayerInfoUI/PlayerInfoUICanvas/TopLeft/TopBar/Diamonds: PlayerInfoUITopDiamondShow",
            "PlayerInfoUI/PlayerInfoUICanvas/TopLeft/TopBar/Virus: PlayerInfoUITopVIRUS",
            "GameStartManager: GameStartManager",
            // the UI font that boards reset their texts to (UITextResetWithFontTextureChange)
            "FontManager: FontManager",
            "Canvas/MainMap/Activity: SetInterfascBtn",
        },
    };

    // The full-screen panel of a scene that takes a press on a world object (a collider, not a button) no handler takes, as
    // Unity's event system gives it the UI under the pointer.
    public static readonly Dictionary<string, string> Behind = new Dictionary<string, string>
    {
        ["MapScene"] = "CanvasMainMap/MapTouch",
    };

    public static readonly Dictionary<string, string[]> Wiring = new Dictionary<string, string[]>
    {
        ["MapScene"] = new[]
        {
            "Canvas/MainMap/MapButton -> Canvas/MainMap:MainMap_Change.Map1",
            // the online reward icon
            "PlayerInfoUI/PlayerInfoUICanvas/OnlineIcon -> Canvas/MainMap/Activity:SetInterfascBtn.OnlinePanelPrefabButtonOnClickCoroutine",
            // the top bar's buttons, the map's own buttons (the lucky cat: catbutton), the bar of screens (its
            // buttons beside the screens it opens in its Parent, not above them: a screen's row takes the button above it as its own)
            "PlayerInfoUI/PlayerInfoUICanvas/TopLeft/TopBar/OnClickEnergy -> PlayerInfoUI/PlayerInfoUICanvas/TopLeft/TopBar:PlayerInfoOnClick.OnClickEnergy",
            "PlayerInfoUI/PlayerInfoUICanvas/TopLeft/TopBar/OnClickGolds -> PlayerInfoUI/PlayerInfoUICanvas/TopLeft/TopBar:PlayerInfoOnClick.OnClickGolds",
            "PlayerInfoUI/PlayerInfoUICanvas/TopLeft/TopBar/OnClickCats -> PlayerInfoUI/PlayerInfoUICanvas/TopLeft/TopBar:PlayerInfoOnClick.OnClickCats",
            "PlayerInfoUI/PlayerInfoUICanvas/TopLeft/TopBar/OnClickDiamond -> PlayerInfoUI/PlayerInfoUICanvas/TopLeft/TopBar:PlayerInfoOnClick.OnClickDiamond",
            "PlayerInfoUI/PlayerInfoUICanvas/TopLeft/TopBar/OnClickVIP -> PlayerInfoUI/PlayerInfoUICanvas/TopLeft/TopBar:PlayerInfoOnClick.OnClickVIP",
            "PlayerInfoUI/PlayerInfoUICanvas/TopLeft/TopBar/OnChilkMonthly -> PlayerInfoUI/PlayerInfoUICanvas/TopLeft/TopBar:PlayerInfoOnClick.OnChilkMonthly",
            "PlayerInfoUI/PlayerInfoUICanvas/TopLeft/TopBar/OnChilkCopyBattle -> PlayerInfoUI/PlayerInfoUICanvas/TopLeft/TopBar:PlayerInfoOnClick.OnChilkCopyBattle",
            "PlayerInfoUI/PlayerInfoUICanvas/TopLeft/TopBar/OnChilkTask -> PlayerInfoUI/PlayerInfoUICanvas/TopLeft/TopBar:PlayerInfoOnClick.OnChilkTask",
            "PlayerInfoUI/PlayerInfoUICanvas/TopLeft/TopBar/OnChilkShareAward -> PlayerInfoUI/PlayerInfoUICanvas/TopLeft/TopBar:PlayerInfoOnClick.OnChilkShareAward",
            "Canvas/MainMap/GotoPet -> Canvas/MainMap:MainMap_Change.GotoPet",
            "Canvas/MainMap/GoToSign -> Canvas/MainMap:MainMap_Change.GoToSign",
            "Canvas/MainMap/GoToSetting -> Canvas/MainMap:MainMap_Change.GoToSetting",
            "Canvas/MainMap/GoToArray -> Canvas/MainMap:MainMap_Change.GoToArray",
            "Canvas/MainMap/GoToActive -> Canvas/MainMap:MainMap_Change.GoToActive",
            "Canvas/MainMap/GoBuyEnergy -> Canvas/MainMap:MainMap_Change.GoBuyEnergy",
            "Canvas/MainMap/GotoTask -> Canvas/MainMap:MainMap_Change.GotoTask",
            "Canvas/MainMap/GotoBackPack -> Canvas/MainMap:MainMap_Change.GotoBackPack",
            "Canvas/MainMap/GotoLuck -> Canvas/MainMap:MainMap_Change.GotoLuck",
            "Canvas/MainMap/GotoGold -> Canvas/MainMap:MainMap_Change.GotoGold",
            "Canvas/MainMap/CustomerService -> Canvas/MainMap:MainMap_Change.CustomerService",
            "Canvas/MainMap/MailPanelPrefabButtonOnClickCoroutine -> Canvas/MainMap:MainMap_Change.MailPanelPrefabButtonOnClickCoroutine",
            "Canvas/MainMap/catbutton -> Canvas/MainMap:MainMap_Change.Address1",
            "Canvas/MainMap/Activity/ActivityPanelPrefabButtonOnClickCoroutine -> Canvas/MainMap/Activity:SetInterfascBtn.ActivityPanelPrefabButtonOnClickCoroutine",
            "Canvas/MainMap/Activity/FriendPanelPrefabButtonOnClickCoroutine -> Canvas/MainMap/Activity:SetInterfascBtn.FriendPanelPrefabButtonOnClickCoroutine",
            "Canvas/MainMap/Activity/MailPanelPrefabButtonOnClickCoroutine -> Canvas/MainMap/Activity:SetInterfascBtn.MailPanelPrefabButtonOnClickCoroutine",
            "Canvas/MainMap/Activity/ShopPanelPrefabButtonOnClickCoroutine -> Canvas/MainMap/Activity:SetInterfascBtn.ShopPanelPrefabButtonOnClickCoroutine",
            "Canvas/MainMap/Activity/OnFirstChargeBtnClick -> Canvas/MainMap/Activity:SetInterfascBtn.OnFirstChargeBtnClick",
            "Canvas/MainMap/Activity/PackagePanelPrefabButtonOnClickCoroutine -> Canvas/MainMap/Activity:SetInterfascBtn.PackagePanelPrefabButtonOnClickCoroutine",
            "Canvas/MainMap/Activity/OnlinePanelPrefabButtonOnClickCoroutine -> Canvas/MainMap/Activity:SetInterfascBtn.OnlinePanelPrefabButtonOnClickCoroutine",
            "Canvas/MainMap/Activity/CatPanelPrefabButtonOnClickCoroutine -> Canvas/MainMap/Activity:SetInterfascBtn.CatPanelPrefabButtonOnClickCoroutine",
            "Canvas/MainMap/Activity/ShakeTreePanelPrefabButtonOnClickCoroutine -> Canvas/MainMap/Activity:SetInterfascBtn.ShakeTreePanelPrefabButtonOnClickCoroutine",
        },
        ["Loading"] = new[]
        {
            "Canvas/StartButton/PlayGameButton -> Canvas/StartButton:LoginBtnJudge.PlayGameCallBack",
            "Canvas/StartButton/PlayGameButton -> Canvas/StartButton:StartBigmapLoadOverCallBack.StartGame",
            "Canvas/StartButton/SwitchAccountButton -> Canvas/StartButton:LoginBtnJudge.SwitchAccountCallBack",
            "Canvas/StartButton/AccountLoginButton -> Canvas/StartButton:LoginBtnJudge.AccountLoginCallBack",
            "Canvas/StartButton/AccountLoginButton -> Canvas/StartButton:StartBigmapLoadOverCallBack.StartGame",
            "Canvas/StartButton/TouristLoginButton -> Canvas/StartButton:LoginBtnJudge.TouristLoginCallBack",
            "Canvas/CoverNotice/noticeBoard/CloseButton -> Canvas/CoverNotice/noticeBoard:CoverNoticeBoard.ClickClose",
        },
    };

    // The timed challenge's scene: the map's objects, which its code goes on using (MainMap_Change, CanvasMainMap, the
    // player-info canvas) and shows again on the way back, and the timed challenge's prefab (its shape holds TimedChallengeView).
    static Scenes()
    {
        Objects["TimedChallengeScene"] = Objects["MapScene"].Append("TimedChallenge:").ToArray();
        Wiring["TimedChallengeScene"] = Wiring["MapScene"];
    }
}
