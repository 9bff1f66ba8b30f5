/*
 * Refits a background to a label once each time changeLabelBg is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextBG : MonoBehaviour
{
    public Text text;
    public RectTransform labelBackground;
    public bool changeLabelBg=false;
    public float sideWidth = 0;
    void Update()
    {
        if (changeLabelBg)
        {
            // For example, a text width of 100, an x offset of 5 and a sideWidth of 8 give 126.
            // The flag then clears.
            labelBackground.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, text.rectTransform.rect.size.x + text.rectTransform.anchoredPosition.x * 2+ sideWidth * 2);
            changeLabelBg = false;
        }
    }
}
