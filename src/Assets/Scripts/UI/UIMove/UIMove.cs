/*
 * Lets the user drag this RectTransform, clamped vertically between two limit transforms. On
 * release, iTween moves it to the top or bottom limit. Each OnDrag adds the pointer's screen-pixel
 * movement since the previous drag event straight to localPosition. Beginning a drag stops any
 * running tween, so it does not work against the drag.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UIMove : MonoBehaviour ,IBeginDragHandler , IDragHandler , IEndDragHandler  {

    Vector2 StartPos;
    Vector2 MovePos;

    private RectTransform targetRectTransform;

    public bool IgnoreX;
    public bool IgnoreY;

    public Transform TopMoveLimit;
    public Transform BottomMoveLimit;

    private Vector3 refVec3 = Vector3.zero;

    void Awake()
    {
        targetRectTransform = this.transform as RectTransform;
    }

    void Update()
    {
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        iTween.Stop(gameObject);
        StartPos = eventData.position;
    }

    public void OnDrag(PointerEventData eventData)
    {
        MovePos = eventData.position - StartPos;
        if (!IgnoreX)
        {
            // refVec3 is never reset, but an ignored axis is never written, so that axis stays
            // zero.
            refVec3.x = MovePos.x;
        }
        if (!IgnoreY)
        {
            refVec3.y = MovePos.y;
        }
        Move(refVec3);
        StartPos = eventData.position;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        TestEndPosition();
    }

    public void Move(Vector3 offset)
    {

        targetRectTransform.localPosition = targetRectTransform.localPosition + offset;
        if (targetRectTransform.localPosition.y < BottomMoveLimit.localPosition.y)
        {
            // Clamping copies the whole limit position, x included, not just y.
            targetRectTransform.localPosition = BottomMoveLimit.localPosition;
        }
        if (targetRectTransform.localPosition.y > TopMoveLimit.localPosition.y)
        {
            targetRectTransform.localPosition = TopMoveLimit.localPosition;
        }
    }

    public void TestEndPosition()
    {
        // MovePos holds only the last drag event's delta, so the direction of the final movement
        // picks the target, not the total drag. A delta of zero goes to the bottom.
        if (MovePos.y > 0)
        {
            AutoMoveTop();
        }
        else
        {
            AutoMoveBottom();
        }
    }

    public void AutoMoveTop()
    {
        iTween.MoveTo(gameObject, TopMoveLimit.position, 1);
    }

    public void AutoMoveBottom()
    {
        iTween.MoveTo(gameObject, BottomMoveLimit.position, 1);
    }
}
