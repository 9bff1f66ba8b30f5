using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// uguis语音
/// </summary>
public class UILanguage : MonoBehaviour
{
    /// <summary>
    /// UI上文本 数组
    /// </summary>
    public Text[] texts;

    /// <summary>
    /// UI文本对应 的key值
    /// </summary>
    public string[] textKeys;

    /// <summary>
    /// 是否添加冒号
    /// </summary>
    public bool[] addColon;

    void Start()
    {
        // texts, textKeys and addColon are parallel arrays, and textKeys and addColon must be at
        // least as long as texts.
        for (int i = 0; i < texts.Length; i++)
        {
            texts[i].text = WelroTro.WelrotroLanguage.GetInstance().GetText(textKeys[i]);

            //添加冒号 但是冒号 是写死的
            if (addColon[i])
            {

                // The colon is appended after localisation, so it is the same in every language.
                texts[i].text = texts[i].text + ":";

            }

        }
    }
}
