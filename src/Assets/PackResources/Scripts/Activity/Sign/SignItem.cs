/*
 * One day slot of a sign-in reward list. InitItemData shows the day count and prop amount, then
 * applies one of three looks from data.State. The looks swap GrayMaterial onto the three images
 * and toggle the received tag and effect. Only the claimed look disables the button.
 */
using UnityEngine;
using UnityEngine.UI;
using WelroTro;

public class SignItem : MonoBehaviour {

    /// <summary>
    /// 累签天数
    /// </summary>
    public Text DayNum;

    /// <summary>
    /// 道具数量
    /// </summary>
    public Text PropNum;

    /// <summary>
    /// 道具icon
    /// </summary>
    public Image PropIcon;

    /// <summary>
    /// icon背景
    /// </summary>
    public Image PropIconBG;

    /// <summary>
    /// 数量背景
    /// </summary>
    public Image PropNumBG;

    /// <summary>
    /// 已领取标签
    /// </summary>
    public GameObject ReceiveTag;

    /// <summary>
    /// 黑白材质球
    /// </summary>
    public Material GrayMaterial;

    public Button btn;

    public SignData data;

    public GameObject Effect;

    

   
    /// <summary>
    /// Stores data and redraws. A State outside 1 to 3 leaves the previous materials, tag and
    /// effect as they were.
    /// </summary>
    public void InitItemData(SignData data)
    {
        this.data = data;
        DayNum.text = "累签" + this.data.DayNum + "天";
        PropNum.text = data.PropNum.ToString();
        // The icon is a fixed sprite, not taken from data. SetNativeSize then sizes the image to
        // that sprite.
        this.PropIcon.sprite = WelrotroSprite.LoadSpriteByPath("Texture/PropIcon/", "Props_Icon_26", "Activity");
        PropIcon.SetNativeSize();
      
        //初始化状态
        if (data.State == 1)
        {
            UnFinishState();
        }
        else if (data.State == 2)
        {
            FinishState();
        }
        else if (data.State == 3)
        {
            OnFinishState();
        }
        
    }

    /// <summary>
    /// 不可领取，未完成状态
    /// </summary>
    public void UnFinishState()
    {
        ReceiveTag.SetActive(false);
        this.PropIcon.material = GrayMaterial;
        this.PropNumBG.material = GrayMaterial;
        this.PropIconBG.material = GrayMaterial;
        Effect.SetActive(false);
    }

    /// <summary>
    /// 可领取，已完成状态
    /// </summary>
    public void FinishState()
    {
        ReceiveTag.SetActive(false);
        // A null material returns each image to the default UI material, which undoes the gray
        // look.
        this.PropIcon.material = null;
        this.PropNumBG.material = null;
        this.PropIconBG.material = null;
        Effect.SetActive(true);
    }

    /// <summary>
    /// 已完成状态
    /// </summary>
    public void OnFinishState()
    {
        ReceiveTag.SetActive(true);
        this.PropIcon.material = GrayMaterial;
        this.PropNumBG.material = GrayMaterial;
        this.PropIconBG.material = GrayMaterial;
        Effect.SetActive(false);
        // Disabling the component stops clicks, and the button animation is switched off too.
        // Neither of the other two states re-enables them.
        btn.enabled = false;
        btn.GetComponent<UIButtonAnimation>().animationEnable = false;
    }


}
