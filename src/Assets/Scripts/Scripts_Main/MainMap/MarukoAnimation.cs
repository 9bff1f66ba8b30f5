using System.Collections;
using UnityEngine;

/// <summary>
/// Animations of Maruko, the player's figure standing on the highest open level of the map.
/// </summary>
public class MarukoAnimation : MonoBehaviour
{
    public delegate void MarukoAnimationOver();

    public Animator animator;

    //length of the happy animation (seconds)
    public float happyTime = 1.5f;

    //length of the jump into battle (seconds)
    public float gotoBattleTime = 0.5f;

    public void StartMarukoHappy(MarukoAnimationOver overCallBack)
    {
        PlayAnimation("Happy", happyTime, overCallBack);
    }

    public void StartMarukoGotoBattle(MarukoAnimationOver overCallBack)
    {
        PlayAnimation("GotoBattle", gotoBattleTime, overCallBack);
    }

    private void PlayAnimation(string stateName, float time, MarukoAnimationOver overCallBack)
    {
        StopAllCoroutines();
        animator.Play(stateName);
        StartCoroutine(AnimationOver(time, overCallBack));
    }

    private IEnumerator AnimationOver(float time, MarukoAnimationOver overCallBack)
    {
        yield return new WaitForSeconds(time);
        animator.Play("Stand");
        if (overCallBack != null)
        {
            overCallBack();
        }
    }
}
