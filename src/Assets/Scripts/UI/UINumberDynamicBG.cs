/*
 * Resizes this RectTransform to a content width or height plus the same padding on both sides.
 * Example: width 100 with IntervalX 10 gives 120. Awake must run first to cache the transform.
 */
using UnityEngine;
/// <summary>
/// 用来动态修改number的背景图片大小
/// </summary>
[AddComponentMenu("CommonTools/UINumberDynamicBG", 50)]
public class UINumberDynamicBG : MonoBehaviour {

    public float IntervalX;
    public float IntervalY;

    RectTransform rc;
    void Awake()
    {
        rc = (RectTransform)transform;
    }
    /// <summary>
    /// 刷新width的时候调用就好了 保留两边间距
    /// </summary>
    /// <param name="width"></param>
    public void ResetRcWidth(float width)
    {
        rc.sizeDelta = new Vector2(width + IntervalX * 2, rc.sizeDelta.y);
    }
    public void ResetRcHeight(float height)
    {
        rc.sizeDelta = new Vector2(rc.sizeDelta.x, height + IntervalY * 2);
    }
}
