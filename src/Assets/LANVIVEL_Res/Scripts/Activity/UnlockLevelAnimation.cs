/*
 * Moves a transform from a start to an end position over a set time, shaped by aniCurve, then
 * invokes a callback and destroys its own GameObject. A caller calls StartAnimation, which stores
 * the path and resets the clock; Update then advances the motion every frame.
 */
using UnityEngine;
using static BSBezierMove;

public class UnlockLevelAnimation : MonoBehaviour {

    public AnimationCurve aniCurve;                        //动画曲线

    Vector3 rootPosition;                //底部动画起始位置

    Vector3 targetPosition;                //底部动画终止位置

    Transform moveTransform;            //运动物体

    float actionRunTime;                //动作持续时间                

    float moveTime;     //运动时间

    /// <summary>
    /// Delegate type imported from BSBezierMove; it may be null, in which case no callback runs.
    /// </summary>
    BSActionOverCallBack moveOverCall;//运动结束时的回调


    public void StartAnimation(Transform moveTransform_, Vector3 rootPosition_, Vector3 targetPosition_, float actionRunTime_, BSActionOverCallBack moveOverCall_)
    {
        moveTransform = moveTransform_;
        rootPosition = rootPosition_;
        targetPosition = targetPosition_;
        actionRunTime = actionRunTime_;
        moveOverCall = moveOverCall_;

        moveTime = 0;
    }

    void Update()
    {
        moveTime += Time.deltaTime;
        if(moveTime >= actionRunTime)
        {
            moveTime = actionRunTime;
        }

        // Elapsed time is clamped, so the curve is sampled from 0 to 1. For example, with a 0.5 s
        // duration at 0.25 s, a curve value of 0.8 puts the object 80% of the way along, and
        // values above 1 overshoot the target.
        float rate = aniCurve.Evaluate(moveTime / actionRunTime);
        moveTransform.localPosition = rootPosition+(targetPosition - rootPosition)*rate;

        if (moveTime >= actionRunTime)
        {
            MoveOver();
        }
    }

    /// <summary>
    /// 运动结束
    /// </summary>
    void MoveOver()
    {
        if(null!=moveOverCall)
            moveOverCall();
        // Runs after the callback, so the callback still sees this object; the destroy itself is
        // deferred to the end of the frame.
        GameObject.Destroy(this.gameObject);
    }

}
