/*
 * Runs a board that asks the player to rate the game and then shows a reward. Awake registers the
 * fiveStar/FiveStar bundle, hides the panel and starts a coroutine that polls until the bundle
 * request is done. After that, StartShow fills the images from the bundle and shows the request
 * view. Going to rate opens the configured URL, shows a loading indicator and requests the reward
 * from the server; success swaps to the reward view, and failure removes the board.
 */
using UnityEngine;
using System.Collections;
using WelroTro.Data.PlayerData;
using WelroTro;
using UnityEngine.UI;

public class FiveStarRequestBoard : MonoBehaviour
{
    public static int fiveStarShow = 0;

    public GameObject requestBoard;

    public GameObject rewardBoard;

    public Image[] settingImages;

    /// <summary>
    /// Sprite names matched to settingImages by index.
    /// </summary>
    public string[] settingImagesName;

    public GameObject ShowPannel;

    void Awake()
    {
        AssetResources.instance.AddAssetName("fiveStar/FiveStar");
        ShowPannel.SetActive(false);
        StartCoroutine(LoadAsset());
    }

    IEnumerator LoadAsset()
    {
        AssetResources.instance.LoadAssetBundleByName("fiveStar/FiveStar");
        while (!AssetResources.instance.IsRequestDone("fiveStar/FiveStar"))
        {
            // Waits one frame between polls.
            yield return 0;
        }
        StartShow();
    }

    public void StartShow()
    {
        ShowPannel.SetActive(true);
        requestBoard.SetActive(true);
        rewardBoard.SetActive(false);
        for (int i = 0; i < settingImages.Length; i++)
        {
            // Null slots are skipped, but every non-null image needs a name at the same index in
            // settingImagesName.
            if (settingImages[i] != null)
            {
                settingImages[i].sprite = GetSpriteWithAsset(settingImagesName[i]);
            }
        }
    }

    public void ClickRefuse()
    {
        RemoveThisBoard();
    }

    public void ClickGoFiveStar()
    {
        Application.OpenURL(AssetResources.instance.fiveStarComments);
        NetLoading.GetInstance().ShowLoading();
        LinesGameHttpByPhp.GetInstance().ReceiveFiveStarRewardByPHP(ReceiveFiveStarRewardCallBack);
    }

    public void ClickSure()
    {
        RemoveThisBoard();
    }

    /// <summary>
    /// 移除自身
    /// </summary>
    public void RemoveThisBoard()
    {
        Destroy(gameObject);
        // Destroy takes effect at the end of the frame, so this release of the name registered in
        // Awake still runs.
        AssetResources.instance.RemoveUseAsseteName("fiveStar/FiveStar");
    }

	/// <summary>
	/// 获取UI精灵
	/// </summary>
	/// <returns>精灵列表</returns>
	/// <param name="imageName">Image name.</param>
    public Sprite GetSpriteWithAsset(string imageName)
    {
        return WelrotroSprite.LoadSprite (imageName,"FiveStar");
    }

    /// <summary>
    /// 请求领取回调
    /// </summary>
    /// <param name="isSuccess">If set to <c>true</c> is success.</param>
  public void ReceiveFiveStarRewardCallBack(bool isSuccess)
    {
		// Ends the loading indicator that ClickGoFiveStar started, before either outcome is
		// handled.
		NetLoading.GetInstance ().EndLoading ();
        if (isSuccess)
        {
            requestBoard.SetActive(false);
            rewardBoard.SetActive(true);

        }
        else
        {
            RemoveThisBoard();
        }
    }

    /// <summary>
    /// 判断是否够条件显示
    /// </summary>
    /// <returns><c>true</c>, if show was willed, <c>false</c> otherwise.</returns>
    /// <param name="level">Level.</param>
    public static bool WillShowFiveStarRewardBoard(int level)
    {
        //五星奖励 设置为不显示
        return false;
    }
}
