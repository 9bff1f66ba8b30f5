/*
 * Base for guide pop-ups. StartAnimation, called from Start, sets both animation transforms to
 * zero scale. Update then grows them over scaleTime seconds through BSEaseRate.Bezierat with
 * points 0, 0, 1.6, 1. ClickSure invokes clickSureCallBack when it is set.
 */
using UnityEngine;

public class NewFunctionPanel : MonoBehaviour {
    private static float scaleTime = 0.5f;
    private static float scaleP2 = 1.6f;
    private static float rootScale = 0;
    public Transform animationTransform;
    public Transform animationTransform2;
    private bool animationOver = false;
    /// <summary>
    /// Seconds since StartAnimation, capped at scaleTime.
    /// </summary>
    private float runActionTime = 0;

    public delegate void GuidePanelClickSure();

    /// <summary>
    /// 点击界面后回调
    /// </summary>
    [HideInInspector]
    public GuidePanelClickSure clickSureCallBack;

    /// <summary>
    /// ，用于关闭界面,只给Map Gag传参
    /// </summary>
    [HideInInspector]
    public MapLevelWin mapLevelWin;

    // Use this for initialization
    void Start() {
        StartAnimation();
    }

    //开始动画
    public void StartAnimation() {
        // Calling this again restarts the growth from zero.
        runActionTime = 0;
        if (animationTransform != null) {
            animationTransform.localScale = Vector3.zero;
        }
        if (animationTransform2 != null) {
            animationTransform2.localScale = Vector3.zero;
        }

        animationOver = false;
    }


    //点击
    public virtual void ClickSure() {
        if (clickSureCallBack != null) {
            clickSureCallBack();
        }
    }

    // Update is called once per frame
    void Update() {
        if (animationOver) {
            return;
        }
        runActionTime += Time.deltaTime;
        // After 0.5 s, rate stays at 1 and each frame rewrites the same end scale.
        if (runActionTime >= scaleTime) {
            runActionTime = scaleTime;
        }

        // Example: 0.25 s gives rate 0.5.
        float rate = runActionTime / scaleTime;
        float scale = WelroTro.BSEase.BSEaseRate.Bezierat(0, 0, scaleP2, 1, rate);
        if (animationTransform != null) {
            animationTransform.localScale = new Vector3(scale, scale, scale);
        }
        if (animationTransform2 != null) {
            animationTransform2.localScale = new Vector3(scale, scale, scale);
        }
    }
}
