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
            "WWWLoadAssets: WWWLoadAssets",
            "Map_Change: Canvas",
            "CanvasChoose: Canvas",
        },
    };

    public static readonly Dictionary<string, string[]> Wiring = new Dictionary<string, string[]>
    {
        ["MapScene"] = new[]
        {
            "Canvas/MainMap/MapButton -> Canvas/MainMap:MainMap_Change.Map1",
            // the copy levels' button of the top bar (jobs 8, 9)
            "PlayerInfoUI/PlayerInfoUICanvas/TopBar/OnChilkCopyBattle -> PlayerInfoUI/PlayerInfoUICanvas/TopBar:PlayerInfoOnClick.OnChilkCopyBattle",
        },
        ["Loading"] = new[]
        {
            "Canvas/StartButton/PlayGameButton -> Canvas/StartButton:LoginBtnJudge.PlayGameCallBack",
            "Canvas/StartButton/SwitchAccountButton -> Canvas/StartButton:LoginBtnJudge.SwitchAccountCallBack",
            "Canvas/StartButton/AccountLoginButton -> Canvas/StartButton:LoginBtnJudge.AccountLoginCallBack",
            "Canvas/StartButton/TouristLoginButton -> Canvas/StartButton:LoginBtnJudge.TouristLoginCallBack",
        },
    };

    // The timed challenge's scene (job 9): the map's objects, which its code goes on using (MainMap_Change, CanvasMainMap, the
    // player-info canvas) and shows again on the way back, and the timed challenge's prefab (its shape holds TimedChallengeView).
    static Scenes()
    {
        Objects["TimedChallengeScene"] = Objects["MapScene"].Append("TimedChallenge:").ToArray();
        Wiring["TimedChallengeScene"] = Wiring["MapScene"];
    }
}
