/*
 * Places the child RectTransforms in one row from left to right, then widens this node to end at
 * the last child's right edge.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 数值排列工具
/// </summary>
public class MyFontLayout : MonoBehaviour
{
    /// <summary>
    /// 本节点RT组件
    /// </summary>
    RectTransform thisRectTransform;
    /// <summary>
    /// 子物体们RT组件
    /// </summary>
    RectTransform[] fonts;

    /// <summary>
    /// 文本数字，文本与之间的间距
    /// </summary>
    public float TextInterval = 10, NumInterval = 5;
    /// <summary>
    /// 最大宽度
    /// </summary>
    float maxWidth;

    /// <summary>
    /// 排列数值
    /// </summary>
    public void Layout()
    {
        //获取本节点和所有子物体RT组件
        thisRectTransform = GetComponent<RectTransform>();
        // GetComponentsInChildren returns this node's own RectTransform first and also includes
        // deeper descendants, which is why the loop starts at index 1.
        fonts = GetComponentsInChildren<RectTransform>();
        if (fonts == null)
        {
            return;
        }

        //X坐标
        float finalX = 0;
        //上一个子物体的宽度
        float sizeX = 0;
        //要排列的子物体间的间距
        float offsetX = 0;

        //遍历所有子物体
        for (int i = 1; i < fonts.Length; i++)
        {
            if (i != 1)
            {
                //从第三个子物体开始才加上宽度
                sizeX = fonts[i - 1].sizeDelta.x;
            }
            // The gap after the first child and the gap before the last child use TextInterval;
            // the gaps between them use NumInterval. With widths 40, 20, 20 and 30 and the
            // defaults, the x values are 0, 50, 75 and 105, and the node becomes 135 wide. A
            // single child counts as the last and sits at x = TextInterval.
            if (i == 2 || i == (fonts.Length - 1))
            {
                offsetX = TextInterval;
            }
            else if (i != 1)
            {
                offsetX = NumInterval;
            }
            //排列子物体
            fonts[i].anchoredPosition = new Vector2(finalX + sizeX + offsetX, 0);
            //记录坐标
            finalX = fonts[i].anchoredPosition.x;

            //如果是最后一个子物体，重新计算父节点宽度
            if (i == fonts.Length - 1)
            {
                maxWidth = fonts[i].anchoredPosition.x + fonts[i].sizeDelta.x;
                thisRectTransform.sizeDelta = new Vector2(maxWidth, thisRectTransform.sizeDelta.y);
                // This node's x is reset to 0 and its y is kept.
                thisRectTransform.anchoredPosition = new Vector2(0, thisRectTransform.anchoredPosition.y);
            }
        }
    }
}
