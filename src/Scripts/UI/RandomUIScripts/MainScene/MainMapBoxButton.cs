/*
 * Pop-up and disappear scale animations for one map box button, built on UIButtonAnimation's
 * status, nowScale, rectTrans and buttonRootScale. PopUp and DoDisappear set the status. Each
 * CheckButtonStatus call then advances the matching state machine by Time.deltaTime and writes the
 * scale and colorImage's alpha.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMapBoxButton : UIButtonAnimation
{

    public static float popUpStepOne = 1.1f;

    public static float popUpStepTwo = 0.9f;

    public static float popUpStepThree = 1.05f;

    public static float disappearScaleMax = 1.3f;

    public static float rootPopUpRootScale = 0.6f;

    public static float scalePopUpSpeed = 2f;

    /// <summary>
    /// Evaluates to 48 scale units per second, against 2 for the pop-up.
    /// </summary>
    public static float scaleDisappearSpeed = (2f * 12f * 2f);

    public Image colorImage;

    public int popUpStep;

    public int scaleDisappearStep;

    private Color color;

    private float popUpFullScale;

    // Use this for initialization
    void Start()
    {
        color = colorImage.color;
        // The total scale distance of the pop-up path: 0.6 to 1.1, 0.9, 1.05, then 1.0. That is
        // 0.5 + 0.2 + 0.15 + 0.05 = 0.9, and the formula gives (1.1 + 1.05 - 0.9) * 2 - 1 - 0.6 =
        // 0.9.
        popUpFullScale = (popUpStepOne + popUpStepThree - popUpStepTwo) * 2f - 1f - rootPopUpRootScale;
        soundTypeString = soundType.ToString();
        // Drops the first SoundTypePrefixLength characters of the enum name.
        soundTypeString = soundTypeString.Substring(SoundTypePrefixLength);
    }

    public override void CheckButtonStatus()
    {
        base.CheckButtonStatus();
        if (status == UIButtonAnimationStatus.UIButtonAnimationStatusScalePopUp)
        {
            ScalePopUp();
        }
        if (status == UIButtonAnimationStatus.UIButtonAnimationStatusScaleDisappear)
        {
            ScaleDisappearAni();
        }
    }

    public virtual void ScalePopUp()
    {
        float alpha = 1f;
        if (popUpStep == 0)
        {
            nowScale += scalePopUpSpeed * Time.deltaTime;
            if (nowScale >= popUpStepOne)
            {
                nowScale = popUpStepOne;
                popUpStep++;
            }
            // In each step, alpha is the distance travelled so far divided by popUpFullScale, so
            // it rises steadily from 0 to 1. At the end of step 0 it is (1.1 - 0.6) / 0.9 ≈ 0.56.
            alpha = (nowScale - rootPopUpRootScale) / popUpFullScale;
        }
        else if (popUpStep == 1)
        {
            nowScale -= scalePopUpSpeed * Time.deltaTime;
            if (nowScale <= popUpStepTwo)
            {
                nowScale = popUpStepTwo;
                popUpStep++;
            }
            // Distance so far is 0.5 plus (1.1 - nowScale); at 0.9 this gives 0.7 / 0.9 ≈ 0.78.
            alpha = (popUpStepOne * 2f - nowScale - rootPopUpRootScale) / popUpFullScale;
        }
        else if (popUpStep == 2)
        {
            nowScale += scalePopUpSpeed * Time.deltaTime;
            if (nowScale >= popUpStepThree)
            {
                nowScale = popUpStepThree;
                popUpStep++;
            }
            // Equals (nowScale - 0.2) / 0.9 with the defaults, so at 1.05 it gives ≈ 0.94.
            alpha = (nowScale + popUpStepOne * 2f - popUpStepTwo * 2f - rootPopUpRootScale) / popUpFullScale;
        }
        else if (popUpStep == 3)
        {
            nowScale -= scalePopUpSpeed * Time.deltaTime;
            if (nowScale <= 1f)
            {
                nowScale = 1f;
                status = UIButtonAnimationStatus.UIButtonAnimationStatusNone;
                // After the pop-up ends, an attached Canvas is moved to sorting order 3.
                if (GetComponent<Canvas>() != null)
                {
                    GetComponent<Canvas>().overrideSorting = true;
                    GetComponent<Canvas>().sortingOrder = 3;
                }
            }
            // Equals (1.9 - nowScale) / 0.9, reaching exactly 1 at scale 1.
            alpha = ((popUpStepOne - popUpStepTwo + popUpStepThree) * 2f - nowScale - rootPopUpRootScale) / popUpFullScale;
        }
        rectTrans.localScale = buttonRootScale * nowScale;
        colorImage.color = new Color(color.r, color.g, color.b, alpha);
    }

    public virtual void ScaleDisappearAni()
    {
        float alpha = 0f;
        if (scaleDisappearStep == 0)
        {
            nowScale += scaleDisappearSpeed * Time.deltaTime;
            if (nowScale >= disappearScaleMax)
            {
                nowScale = disappearScaleMax;
                scaleDisappearStep++;
            }
            alpha = (nowScale - 1f) / (disappearScaleMax * 2f - 1.5f);
        }
        else if (scaleDisappearStep == 1)
        {
            nowScale -= scaleDisappearSpeed * Time.deltaTime;
            // At 0.5 or below the scale snaps to 0, the animation stops and the button's object is
            // deactivated.
            if (nowScale <= 0.5f)
            {
                nowScale = 0f;
                status = UIButtonAnimationStatus.UIButtonAnimationStatusNone;
                rectTrans.gameObject.SetActive(false);
            }
            alpha = (disappearScaleMax * 2f - 1.5f - nowScale) / (disappearScaleMax * 2f - 1.5f);
        }
        rectTrans.localScale = buttonRootScale * nowScale;
        colorImage.color = new Color(color.r, color.g, color.b, alpha);
    }

	[ContextMenu("PopUp")]
    public virtual void PopUp()
    {
        status = UIButtonAnimationStatus.UIButtonAnimationStatusScalePopUp;
        // Each pop-up restarts from scale 0.6 and alpha 0, whatever state the button was in.
        nowScale = rootPopUpRootScale;
        rectTrans.localScale = buttonRootScale * nowScale;
        popUpStep = 0;
        rectTrans.gameObject.SetActive(true);
        colorImage.color = new Color(color.r, color.g, color.b, 0f);
    }

	[ContextMenu("DoDisappear")]
    public virtual void DoDisappear()
    {
        // nowScale is not reset, so the disappear starts growing from the current scale.
        status = UIButtonAnimationStatus.UIButtonAnimationStatusScaleDisappear;
        scaleDisappearStep = 0;
        colorImage.color = new Color(color.r, color.g, color.b, 1f);
    }
}
