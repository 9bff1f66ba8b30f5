/*
 * Plays one-shot Spine banner animations on this object: a step-count warning ("5bu" or "10bu")
 * placed at (56, 90), or the "ready go" opener placed near the centre with the Menghei image
 * activated. Each entry point positions and scales the transform, activates the object, sets the
 * animation name and subscribes CompleteDelegate, which decides what happens when the clip ends.
 * Update triggers the five-step clip on pressing W or E and the ten-step clip on releasing Q.
 */
using UnityEngine;
using Spine;
using DG.Tweening;
using UnityEngine.UI;

public class BattleStartReadyAnimation : MonoBehaviour
{
    [HideInInspector]
    public SkeletonAnimation skeletonanimator;
    [HideInInspector]
    public BlockManager blockmanager;
    public Image Menghei;
    void Awake()
    {
        // Requires a SkeletonAnimation on the same GameObject. The entry points activate the
        // object before using this field, so Awake has run by then even if the object started
        // inactive.
        skeletonanimator = GetComponent<SkeletonAnimation>();
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.W))
        {
            LeaveFiveStepAnimation();
        }
        if (Input.GetKeyUp(KeyCode.Q))
        {
            LeaveTenStepAnimation();
        }
        if (Input.GetKeyDown(KeyCode.E))
        {
            LeaveFiveStepAnimation();
        }
    }
    public void LeaveFiveStepAnimation()
    {
        transform.localPosition = new Vector3(56f, 90f, -2f);
        transform.localScale = new Vector3(177.783f, 177.783f, 1f);
        gameObject.SetActive(true);
        skeletonanimator.AnimationName = "5bu";
        skeletonanimator.state.Complete += CompleteDelegate;
    }
    public void LeaveTenStepAnimation()
    {
        transform.localPosition = new Vector3(56f, 90f, -2f);
        transform.localScale = new Vector3(177.9f, 177.9f, 1f);
        gameObject.SetActive(true);
        skeletonanimator.AnimationName = "10bu";
        skeletonanimator.state.Complete += CompleteDelegate;
    }
    public void BattleStartAnimation()
    {
        Menghei.gameObject.SetActive(true);
        transform.localPosition = new Vector3(0f, .61f, -2f);
        transform.localScale = new Vector3(150f, 150f, 1f);
        gameObject.SetActive(true);
        skeletonanimator.AnimationName = "ready go";
        skeletonanimator.state.Complete += CompleteDelegate;
    }


    /// <summary>
    /// An active Menghei marks the end of the "ready go" opener: the image is hidden, the clip
    /// switches to "10bu" and the object moves to x = -800 but stays active. After a step warning
    /// Menghei is already inactive, so the object simply deactivates.
    /// </summary>
    public void CompleteDelegate(Spine.AnimationState state, int trackIndex, int loopCount)
    {
        if (Menghei.active)
        {
            Menghei.gameObject.SetActive(false);
            skeletonanimator.AnimationName = "10bu";
            transform.localPosition = new Vector3(-800f, 1.5f, -2f);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }
}
