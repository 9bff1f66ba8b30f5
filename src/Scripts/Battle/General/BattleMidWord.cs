/*
 * Spawns floating centre text. CreateWorld clones middleTextPrefab, sets its text and gradient
 * colors and places it at this transform's origin; an overload uses white for both colors.
 * shuffleWorld does the same with shufflePrefab and the localized "Level_pop_tip_shuffle" text,
 * and leaves the colors to the prefab's own Start.
 */
using UnityEngine;

public class BattleMidWord : MonoBehaviour
{







    /// <summary>
    /// 中间飘字 预制体
    /// </summary>
    public BattleMidWordTwoColor middleTextPrefab;




    /// <summary>
    /// 胜利预制体
    /// </summary>
    public BattleMidWordShuffle winPrefab;

    /// <summary>
    /// 洗牌预设
    /// </summary>
    public BattleMidWordShuffle shufflePrefab;

    /// <summary>
    /// 创建飘字
    /// </summary>
    public void CreateWorld(string textString, Color textColor_up, Color textColor_down)
    {
        BattleMidWordTwoColor midWordImage = Instantiate(middleTextPrefab) as BattleMidWordTwoColor;

        midWordImage.SetText(textString);
        midWordImage.SetColor(textColor_up, textColor_down);
        midWordImage.transform.SetParent(transform);
        // localPosition is zeroed after SetParent because SetParent keeps the world position by
        // default.
        midWordImage.transform.localPosition = Vector3.zero;
    }
    public void CreateWorld(string text)
    {
        CreateWorld(text, Color.white, Color.white);
    }

    /// <summary>
    /// 洗牌
    /// </summary>
    public void shuffleWorld()
    {
        BattleMidWordShuffle midWordImage = Instantiate(shufflePrefab) as BattleMidWordShuffle;
        midWordImage.SetText(WelroTro.WelrotroLanguage.GetInstance().GetText("Level_pop_tip_shuffle"));
        midWordImage.transform.SetParent(transform);
        midWordImage.transform.localPosition = Vector3.zero;
    }
    public void winWorld()
    {

    }

}
