/*
 * Drives a timed move. StartMove reparents the object, places it at the start, stores start,
 * target and their difference, resets the timer, and calls the SetMoveValue hook. Update then adds
 * scaled time to moveTime and calls MoveUpdate each frame. At the end, MoveOver clears isMove and
 * calls the callback with this object.
 */
using UnityEngine;
/// <summary>
/// UI基础移动类，用来处理多个UI移动动画的核心，有子物体进行设置图片，和具体运动轨迹
/// </summary>
public class UIMoveBase : MonoBehaviour 
{
    public delegate void UIMoveOver(UIMoveBase moveObject);
    protected Vector3 rootPosition;
    protected Vector3 targetPosition;
    protected Vector3 distancePosition;
    protected UIMoveOver flyOverCallBack;
    protected float moveTotalTime;
    protected float moveTime;
    protected bool isMove;

    public void StartMove(Vector3 rootPosition_, Vector3 targetPosition_, Transform parentTransform, float moveTotalTime_, UIMoveOver callBack)
    {
        isMove = true;
        transform.SetParent(parentTransform);
        flyOverCallBack = callBack;
        rootPosition = rootPosition_;
        transform.position = rootPosition_;
        targetPosition = targetPosition_;
        distancePosition = targetPosition - rootPosition;
        moveTotalTime = moveTotalTime_;
        moveTime = 0;
        SetMoveValue();
    }

    public virtual void SetMoveValue()
    {
    }

    void Update()
    {
        if (isMove)
        {
            moveTime += Time.deltaTime;
            // Clamping makes the last MoveUpdate see progress exactly 1. It also lets the equality
            // check below match, and MoveOver fires only once because it clears isMove.
            if (moveTime >= moveTotalTime)
            {
                moveTime = moveTotalTime;
            }
            MoveUpdate();
            if (moveTime == moveTotalTime)
            {
                MoveOver();
            }
        }
    }

    public virtual void MoveOver()
    {
        // isMove is cleared before the callback, so the callback can call StartMove again and
        // restart the move.
        isMove = false;
        if (flyOverCallBack != null)
        {
            flyOverCallBack(this);
        }
    }

    public virtual void MoveUpdate()
    {

    }
}
