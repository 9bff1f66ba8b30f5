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
            "GuideViewManager: GuideViewManager",
            "StoryDataManager: StoryDataManager",
            "CanvasMainMap: Canvas",
            // the map's drag control: a full-screen touch panel behind the map's buttons
            "CanvasMainMap/MapTouch: TestMapMove",
            "WWWLoadAssets: WWWLoadAssets",
            "Map_Change: Canvas",
            "CanvasChoose: Canvas",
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
        },
        ["Loading"] = new[]
        {
            "Canvas/StartButton/PlayGameButton -> Canvas/StartButton:LoginBtnJudge.PlayGameCallBack",
            "Canvas/StartButton/SwitchAccountButton -> Canvas/StartButton:LoginBtnJudge.SwitchAccountCallBack",
            "Canvas/StartButton/AccountLoginButton -> Canvas/StartButton:LoginBtnJudge.AccountLoginCallBack",
            "Canvas/StartButton/TouristLoginButton -> Canvas/StartButton:LoginBtnJudge.TouristLoginCallBack",
        },
    };
}
