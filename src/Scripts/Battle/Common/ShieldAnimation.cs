/*
 * Caches the SkeletonAnimation on this object in Awake. When CompleteDelegate is hooked to a Spine
 * complete event, it disables that renderer and deactivates the object; nothing in this class
 * subscribes it.
 */
using UnityEngine;

public class ShieldAnimation : MonoBehaviour
{
    [HideInInspector]
    public SkeletonAnimation skeletionanimation;
    // Use this for initialization
    void Start()
    {





    }
    void Awake()
    {
        awark();
    }
    void awark()
    {
        skeletionanimation = gameObject.GetComponent<SkeletonAnimation>();
    }
    void Update()
    {
    }
    public void SkeletionAnimationPlayerAnimation()
    {

    }
    public void CompleteDelegate(Spine.AnimationState state, int trackIndex, int loopCount)
    {
        skeletionanimation.enabled = false;
        gameObject.SetActive(false);
    }

}
