/*
 * Cross-fades a set of banner images. Each one stays alone for the interval, then the next fades
 * in over 0.5 s while the current one fades out, and the cycle wraps back to the first. InitBanner
 * must run before Update, since Update reads the array it stores.
 */
using UnityEngine;
using UnityEngine.UI;

public class CopyLevelUIBanner : MonoBehaviour
{
    enum UIBannerState
    {
        ChangeInterval = 0,
        ChangeImage
    }

    UIBannerState nowState;
    Image[] banners;
    int nowShowBannerIndex;
    int nextBannerIndex = 1;
    float nowIntervalTime;
    float nowChangeImageTime;
    static float ChangeBannerTime = 0.5f;
    static float ChangeBannerIntervalTime = 5f;
    /// <summary>
    /// 初始化Banner动效
    /// </summary>
    /// <param name="banners_"></param>
    public void InitBanner(Image[] banners_)
    {
        banners = banners_;
        nowShowBannerIndex = 0;
        nextBannerIndex = 1;
        nowChangeImageTime = 0;
        // Because the timer starts at 4.5 of the 5-second interval, the first change begins 0.5 s
        // after init.
        nowIntervalTime = ChangeBannerIntervalTime - ChangeBannerTime;
        nowState = UIBannerState.ChangeInterval;

        for (int i = 0; i < banners.Length; i++)
        {
            banners[i].gameObject.SetActive(i == 0);
            banners[i].color = i == 0 ? Color.white : Color.clear;
        }
    }

    private void Update()
    {
        // One banner or none needs no animation.
        if (banners.Length <= 1)
        { 
            return;
        }

        if (nowState == UIBannerState.ChangeInterval)
        {
            nowIntervalTime += Time.deltaTime;
            if (nowIntervalTime >= ChangeBannerIntervalTime)
            {
                nowIntervalTime = 0;
                nowChangeImageTime = 0;
                nowState = UIBannerState.ChangeImage;
                banners[nextBannerIndex].gameObject.SetActive(true);
            }
        }

        // This is not an else, so the fade starts in the same frame that the interval ends.
        if (nowState == UIBannerState.ChangeImage)
        {
            nowChangeImageTime += Time.deltaTime;
            // The two alphas add up to one: at 0.25 s both are 0.5.
            banners[nowShowBannerIndex].color = new Color(1, 1, 1, 1 - nowChangeImageTime / ChangeBannerTime);
            banners[nextBannerIndex].color = new Color(1, 1, 1, nowChangeImageTime / ChangeBannerTime);

            if (nowChangeImageTime >= ChangeBannerTime)
            {
                banners[nowShowBannerIndex].gameObject.SetActive(false);

                nowIntervalTime = 0;
                nowChangeImageTime = 0;
                nowShowBannerIndex = nextBannerIndex;
                nextBannerIndex++;
                // Wraps to the first banner after the last one.
                if (nextBannerIndex >= banners.Length)
                {
                    nextBannerIndex = 0;
                }
                nowState = UIBannerState.ChangeInterval;
            }
        }
    }
}
