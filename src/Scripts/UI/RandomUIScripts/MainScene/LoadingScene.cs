using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// The loading screen between two scenes: Load opens it, and it then opens the scene asked for.
/// </summary>
public class LoadingScene : MonoBehaviour
{
    //the scene that holds this loading screen
    public const string SceneName = "LoadingScene";

    private static string nextSceneName;

    //loading progress bar
    public Slider progressSlider;

    public static void Load(string sceneName)
    {
        nextSceneName = sceneName;
        Application.LoadLevel(SceneName);
    }

    IEnumerator Start()
    {
        progressSlider.value = 0;
        //let the loading screen show for one frame first
        yield return null;
        //after login: the asset list, then the packs it loads first (the game's settings among them)
        if (!AssetResources.instance.assetInfoLoaded)
        {
            AssetResources.instance.isFirstLoadStep = true;
            AppAssetLocalManager.instance.LoadAssetInfo();
            while (!AssetResources.instance.assetInfoLoaded)
            {
                yield return null;
            }
            AssetResources.instance.AutoPreLoadAssets();
            yield return null;
            while (!AssetResources.instance.IsRequestDone())
            {
                yield return null;
            }
            AssetResources.instance.isFirstLoadStep = false;
        }
        if (string.IsNullOrEmpty(nextSceneName))
        {
            yield break;
        }
        AsyncOperation async_ = Application.LoadLevelAsync(nextSceneName);
        while (!async_.isDone)
        {
            progressSlider.value = async_.progress;
            yield return null;
        }
    }
}
