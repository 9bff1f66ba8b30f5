/*
 * Shows one award entry, an item icon and its count, inside a tip animation driven by the Animator
 * integer "state", and hands control back to its owning AwardTipAnimation. ShowWithData fills the
 * cell, sets state 1 and moves it into view; HiddenSelf sets state 2, parks it off-screen and asks
 * the owner for the next award.
 */
using UnityEngine;
using UnityEngine.UI;

public class AwardTipAnimationCell : MonoBehaviour
{
    public Animator animator;
    public Image itemIcon;
    public Text numberLabel;
    public RectTransform XTransform;

    private AwardTipAnimation tipAnimation;

    static float XRootWidth = 10f;
    static Vector3 rootPosition = new Vector3(0, 55, 0);
    static Vector3 hiddenPosition = new Vector3(2000, 55, 0);

    public void ShowWithData(AwardData data, AwardTipAnimation tipAnimation_)
    {
        tipAnimation = tipAnimation_;
        //icon
        itemIcon.sprite = WelroTro.WelrotroSprite.LoadSprite("Texture/PropIcon/" + WelroTro.Data.PlayerData.PropDataList.GetInstance().GetPropdata(data.ItemId).Item_IconFileName);
        itemIcon.SetNativeSize();

        //text
        numberLabel.text = IntToStr.parse(data.Num, 6);
        float numberWidth = numberLabel.preferredWidth;
        // Centres the X mark against the number: with a label width of 30 the x position is (10 +
        // 30) * -0.5 = -20, and y is kept.
        XTransform.localPosition = new Vector3((XRootWidth + numberWidth) * -0.5f, XTransform.localPosition.y, 0);

        animator.SetInteger("state", 1);
        transform.localPosition = rootPosition;
    }
    //showNextAward
    public void ShowNextAward()
    {
        // Needs ShowWithData to have run first, since that is the only place tipAnimation is set.
        tipAnimation.NextAward();
    }

    public void HiddenLight()
    {
        tipAnimation.LightAddHidden();
    }

    public void HiddenSelf()
    {
        animator.SetInteger("state", 2);
        transform.localPosition = hiddenPosition;
        ShowNextAward();
    }
}
