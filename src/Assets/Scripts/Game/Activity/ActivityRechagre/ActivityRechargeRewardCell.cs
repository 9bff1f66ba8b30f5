/*
 * Shows one reward: the prop's icon from its PropDataList entry and its count, with a label
 * background sized to the text. Init remembers the last prop ID and count, so repeated calls with
 * the same values skip reloading the sprite and reformatting the text.
 */
using UnityEngine;
using UnityEngine.UI;
using WelroTro;
using WelroTro.Data.PlayerData;

public class ActivityRechargeRewardCell : MonoBehaviour {
    public Image Icon;
    public Text NumLabel;
    public Image Labelbackgtound;
    public float backGroundWidthAdd;


    int lastShowPropID = -1;
    int lastShowPropNumber = -1;

    /// <summary>
    /// IDs listed here get the scale at the same index in SpecialPropScale. Other IDs keep the
    /// icon's current scale.
    /// </summary>
    static int[] SpecialPropID = {111};
    static Vector3[] SpecialPropScale = {new Vector3(0.58f,0.58f,1f)};

    public void Init(int PropID,int PropNum) {

        if (PropID != lastShowPropID) {
            if (Icon == null) {
                Debuger.Log("init error ");
            }
            Icon.sprite = WelrotroSprite.LoadSprite("Texture/PropIcon/" + PropDataList.GetInstance().GetPropdata(PropID).Item_IconFileName);
            Icon.SetNativeSize();
            for (int i = 0; i < SpecialPropID.Length; i++) {
                if (PropID == SpecialPropID[i]) {
                    Icon.transform.localScale = SpecialPropScale[i];
                }
            }
            lastShowPropID = PropID;
        }
        
        if (PropNum != lastShowPropNumber) {
            NumLabel.text = IntToStr.parse(PropNum,6,0);
            lastShowPropNumber = PropNum;
        }

        float tmp = NumLabel.preferredWidth;
        // Runs on every call. The width is the text's preferred width plus backGroundWidthAdd, for
        // example 48 + 20 = 68.
        Labelbackgtound.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, tmp+ backGroundWidthAdd);
    }


}
