/*
 * Sets a Text label's string and its two-tone gradient, written as the material properties
 * "_Color" and "_Color_down". SetText does nothing without textLabel, and SetColor also needs the
 * label's material.
 */
using UnityEngine;
using UnityEngine.UI;

public class BattleMidWordTwoColor : MonoBehaviour
{
    //文本
    public Text textLabel;



    /// <summary>
    /// 设置文字
    /// </summary>
    /// <param name="text"></param>
    public void SetText(string text)
    {
        if (textLabel == null)
        {
            //如果文本为空 返回
            return;
        }

        textLabel.text = text;
    }
    public void SetColor(Color upColor, Color downColor)
    {
        if (textLabel == null)
        {
            return;
        }

        if (textLabel.material != null)
        {
            textLabel.material.SetColor("_Color", upColor);
            textLabel.material.SetColor("_Color_down", downColor);
        }
    }
}
