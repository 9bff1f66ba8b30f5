/*
 * Plays "weifeng" looping on every child SkeletonAnimation. After enough loops it plays
 * "yizhengfeng" once on all of them, then returns to the loop. Only the first skeleton's Complete
 * event drives the switching, and each mode removes the other mode's handler. That way only one
 * handler is attached at a time. At least one child skeleton is required.
 */
using UnityEngine;

public class RoleSpineContorl : MonoBehaviour
{
    private float curTime;

    public float IntervalTime = 3f;

    public float IntervalCount = 3f;

    private int curCount;

    private SkeletonAnimation[] rolesAni;

    void Start()
    {
        rolesAni = GetComponentsInChildren<SkeletonAnimation>();
        ActionLoop();
    }

    public void ActionLoop()
    {
        for (int i = 0; i < rolesAni.Length; i++)
        {
            rolesAni[i].loop = true;
            rolesAni[i].AnimationName = "weifeng";
        }

        // Index 0 is read without a check, so an empty rolesAni array throws here.
        rolesAni[0].state.Complete -= ActionOnceCallBack;
        rolesAni[0].state.Complete += ActionLoopCallBack;
    }

    public void ActionOnce()
    {
        for (int i = 0; i < rolesAni.Length; i++)
        {
            rolesAni[i].loop = false;
            rolesAni[i].AnimationName = "yizhengfeng";
        }

        rolesAni[0].state.Complete -= ActionLoopCallBack;
        rolesAni[0].state.Complete += ActionOnceCallBack;
    }

    public void ActionOnceCallBack(Spine.AnimationState state, int trackIndex, int loopCount)
    {
        ActionLoop();
    }

    public void ActionLoopCallBack(Spine.AnimationState state, int trackIndex, int loopCount)
    {
        // loopCount is compared with IntervalCount (a float, 3 by default), so the one-shot starts
        // when the completed count reaches 3.
        if (loopCount >= IntervalCount)
        {
            ActionOnce();
        }
    }
}
