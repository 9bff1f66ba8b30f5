/*
 * Pools floating damage-number animations. A scene instance serves as the template and the first
 * pooled item. GetOneAnimation pops from the end of the list, or clones the template when the list
 * is empty, and each AttackHPAnimation hands itself back through RecycleOneAnimation when its last
 * step finishes. Start must run before any ShowAttackHP so the template is hidden, linked to this
 * manager and pooled.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Script for Show the Battle's HP on battle_new
/// </summary>
public class AttackHPAnimationManager : MonoBehaviour 
{
    public Font[] attackHPFont;
    public enum AttackHPAnimationType
    {
        AttackHPAnimationNormal,
        AttackHPAnimationLevel1,
        AttackHPAnimationLevel2,
        AttackHPAnimationLevel3,
        AttackHPAnimationUseItem,
        AttackHPAnimationMax
    }

    //重要对象，第一个固定的动画，从该动画复制长生新动画。
    //If have more thing , use the animationlist to store the AttackHPAnimation
    public AttackHPAnimation firstAnimation;
    public IList<AttackHPAnimation> animationList = new List<AttackHPAnimation>();
    
	// Use this for initialization
	void Start () 
    {
        //1.第一个动画不显示
        firstAnimation.gameObject.SetActive(false);
        //2.绑定对象，使得子物体知道父物体
        firstAnimation.animationManager = this;
        animationList.Add(firstAnimation);//把第一个动画加入队列
	}

    public void ShowAttackHP(string showString, int levelIndex, bool isUsingItem)
    {
        // levelIndex indexes attackHPFont directly, so it must stay within the array. Using an
        // item overrides it with the UseItem slot (index 4), which also turns on the background.
        int levelAnimationType = levelIndex;
        if (isUsingItem)
        {
            levelAnimationType = (int)AttackHPAnimationType.AttackHPAnimationUseItem;
        }
        AttackHPAnimation animation = GetOneAnimation();
        animation.StartAnimation(showString, attackHPFont[levelAnimationType], isUsingItem);

    }

    //1.从队列尾取出一个可复用的动画，队列为空时生成一个新动画。
    public AttackHPAnimation GetOneAnimation()
    {
        if (animationList.Count <= 0)
        {
            return CreateOneAnimation();
        }
        AttackHPAnimation animation = animationList[animationList.Count - 1];
        animationList.RemoveAt(animationList.Count - 1);
        return animation;
    }

    //2.生成一个新的动画UI，从第一个动画实体克隆。并将新动画隐藏起来。
    public AttackHPAnimation CreateOneAnimation()
    {
        // The clone is parented under this manager, hidden and linked back to it. It joins
        // animationList only when it is recycled, not here.
        AttackHPAnimation newAnimation = Instantiate(firstAnimation) as AttackHPAnimation;
        newAnimation.transform.SetParent(transform);
        newAnimation.gameObject.SetActive(false);
        newAnimation.animationManager = this;//需要把克隆后的实体的父物体设置给克隆物
        return newAnimation;
    }

    //动画播放完后把该动画放入队列内，以供后期复用。
    public void RecycleOneAnimation(AttackHPAnimation animation)
    {
        animationList.Add(animation);
        animation.gameObject.SetActive(false);
    }
}
