/*
 * Fills a guide description label from trigger data looked up through this object's name, then
 * sizes a background to fit the label.
 */
using UnityEngine;
using UnityEngine.UI;

public class GuideTriggelDesPanel : MonoBehaviour
{
    public Text DesLabel;
    public UINumberDynamicBG NumBG;
    void Start()
    {
        // The name must hold three '|'-separated integers: the trigger type, then the two values
        // passed to the lookup.
        string[] strs = name.Split('|');
        GuideTriggerData guideData = GuideTriggerManager.instance.GetGuideTriggerDataByTypeAndID((GuideTriggerData.TriggerType)int.Parse(strs[0]), int.Parse(strs[1]), int.Parse(strs[2]));
        // Turns the literal two characters \n in the data into real line breaks.
        DesLabel.text = guideData.GuideDes.Replace("\\n", "\n");
        // Running the layout first makes sizeDelta match the new text before it is copied to the
        // background.
        DesLabel.GetComponent<ContentSizeFitter>().SetLayoutHorizontal();
        DesLabel.GetComponent<ContentSizeFitter>().SetLayoutVertical();
        NumBG.ResetRcWidth(DesLabel.rectTransform.sizeDelta.x);
        NumBG.ResetRcHeight(DesLabel.rectTransform.sizeDelta.y);
    }
}
