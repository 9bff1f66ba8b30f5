/*
 * Colors one combo tier's label and number with ComboUI's top/bottom gradient pair at index, and
 * fills the label with the localized text keyed "Level_combo_tip_" plus index, for example
 * "Level_combo_tip_2".
 */
using UnityEngine;
using UnityEngine.UI;

public class ComboCell : MonoBehaviour
{
    public ComboUI comboUI;

    public BattleMidWordTwoColor word;
    public BattleMidWordTwoColor num;

    public int index;

    // Use this for initialization
    void Start()
    {
        word.SetColor(comboUI.comboSucessWordColor_up[index], comboUI.comboSucessWordColor_down[index]);
        num.SetColor(comboUI.comboSucessWordColor_up[index], comboUI.comboSucessWordColor_down[index]);

        word.SetText(WelroTro.WelrotroLanguage.GetInstance().GetText("Level_combo_tip_" + index));
    }
}
