// The player's one table: for each scene, the root objects Unity's scene would hold (path: the game's classes on it),
// and the buttons the scene wires to the game's methods (path -> path:Class.Method).
using System.Collections.Generic;

public static class Scenes
{
    public const string First = "Loading";

    public static readonly Dictionary<string, string[]> Objects = new Dictionary<string, string[]>
    {
        ["Loading"] = new[]
        {
            "WelrotroEngine/m_welrotroAudioSource: WelrotroAudioSource",
            "WelrotroEngine: WelrotroEngineOld, AssetResources",
            "GlobleTime: GlobleTime",
            "KeyManager: KeyManager",
            "WelrotroAssetBundleDataList: WelrotroAssetBundleDataList",
            "Canvas: Canvas",
            "Canvas/Logo: LogoContorl",
            "Canvas/StartButton: LoginBtnJudge, StartBigmapLoadOverCallBack",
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
            "PlayerInfoUI/PlayerInfoUICanvas/TopLeft/PlayerInfo: PlayerInfoOnClick",
            "GuideViewManager: GuideViewManager",
            "StoryDataManager: StoryDataManager",
            "CanvasMainMap: Canvas",
            "WWWLoadAssets: WWWLoadAssets",
            "Map_Change: Canvas",
            "CanvasChoose: Canvas",
            // the online reward icon counting down the time to the next reward, the icon buttons' handler that opens
            // the online rewards in its Parent, and the game's clock the icon counts on
            "GlobleTime: GlobleTime",
            "PlayerInfoUI/PlayerInfoUICanvas/OnlineIcon/TimeDown: TimeDown",
            "PlayerInfoUI/PlayerInfoUICanvas/OnlineIcon/ReadTag: ReadTag",
            "PlayerInfoUI/PlayerInfoUICanvas/OnlineIcon/TextBG: TextBG",
            "PlayerInfoUI/PlayerInfoUICanvas/OnlineIcon: OnlineIcon",
            "CanvasChoose/IconButtons: SetInterfascBtn",
        },
    };

    public static readonly Dictionary<string, string[]> Wiring = new Dictionary<string, string[]>
    {
        ["MapScene"] = new[]
        {
            "Canvas/MainMap/MapButton -> Canvas/MainMap:MainMap_Change.Map1",
            "Canvas/MainMap/SettingButton -> Canvas/MainMap:MainMap_Change.GoToSetting",
            "PlayerInfoUI/PlayerInfoUICanvas/TopLeft/PlayerInfo/DiamondButton -> PlayerInfoUI/PlayerInfoUICanvas/TopLeft/PlayerInfo:PlayerInfoOnClick.OnClickDiamond",
            "PlayerInfoUI/PlayerInfoUICanvas/TopLeft/PlayerInfo/ShareAwardButton -> PlayerInfoUI/PlayerInfoUICanvas/TopLeft/PlayerInfo:PlayerInfoOnClick.OnChilkShareAward",
            // the online reward icon
            "PlayerInfoUI/PlayerInfoUICanvas/OnlineIcon -> CanvasChoose/IconButtons:SetInterfascBtn.OnlinePanelPrefabButtonOnClickCoroutine",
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
}
