/*
 * Fills one activity reward card from an ActiveData row: the completed marker, the activity
 * threshold label and the reward icon looked up in SignPropBattleList. A null row leaves the card
 * untouched.
 */
using UnityEngine;
using UnityEngine.UI;

public class ActiveReward : MonoBehaviour {

    public Image unfinished_image;
    public Image activereward_image;
    public Text activenumber;

    public void ActiveRewardData(ActiveData activedata)
    {
        if (activedata != null)
        {
            if (activedata.Activegetreward)
            {
                unfinished_image.sprite = Resources.Load<Sprite>("UI/Image/Active/已完成");
            }
            activenumber.text = "活跃 " + activedata.Activedegree;

            SignPropbattle sign = SignPropBattleList.GetInstance().GetSilp(activedata.ActiveReward);  //根据表中的id获取兑换码表中的奖励的id

            activereward_image.sprite = Resources.Load<Sprite>("Prefabs/Sign/" + sign.PropIcon);          //根据id获取得到图片的名字，进行加载

            RectTransform rect = activereward_image.GetComponent<RectTransform>();

            // The icon is forced to 105 by 105 whatever the loaded sprite's size.
            rect.sizeDelta = new Vector2(105,105);

        }
    }



    public void AnimatorPlayer()
    {
        // Stops the card's animation by disabling the Animator on the same object; the object
        // needs an Animator component.
        Animator animator = gameObject.GetComponent<Animator>();

        animator.enabled = false;
    }
    
}
