/*
 * Moves one item image along a curve from start to target and scales it on the way.
 * SetMoveItemInfo stores the sprite, scale range and control points, then starts the base move.
 * Each frame, MoveUpdate calls BSEaseRate.Bezierat once per axis with the start, both control
 * points and the target, at progress moveTime / moveTotalTime.
 */
using WelroTro.BSEase;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// UI的Item移动管理，根据起始位置，起始层级，结束位置，结束层级平稳移动的具体处理（贝塞尔曲线：二阶构造曲线（所以包含控制打点））
/// </summary>
public class UIMoveItem : UIMoveBase
{
    public Image itemImage;

    Vector3 p1Position;
    Vector3 p2Position;

    float rootScale;
    float distanceScale;
    [HideInInspector]
    public float itemScaleSide;
    /// <summary>
    /// start to run this method
    /// </summary>
    public override void MoveOver()
    {
        base.MoveOver();
    }
    /// <summary>
    /// Update to cal run position
    /// </summary>
    public override void MoveUpdate()
    {
        float x = BSEaseRate.Bezierat(rootPosition.x, p1Position.x, p2Position.x, targetPosition.x, moveTime / moveTotalTime);
        float y = BSEaseRate.Bezierat(rootPosition.y, p1Position.y, p2Position.y, targetPosition.y, moveTime / moveTotalTime);
        float z = BSEaseRate.Bezierat(rootPosition.z, p1Position.z, p2Position.z, targetPosition.z, moveTime / moveTotalTime);
        transform.position = new Vector3(x, y, z);
        // Scale follows vertical progress. Example: with rootScale 1.25 and distanceScale -0.47,
        // an item halfway up in y gets 1.25 - 0.235 = 1.015. When the vertical distance is under
        // 0.001 units, the scale is left unchanged to avoid dividing by almost zero.
        if (Mathf.Abs(distancePosition.y) > 0.001)      //distance.Y = 0 ,this will happen error
        {
            float localscale = rootScale + ((transform.position.y - rootPosition.y) / distancePosition.y) * distanceScale;
            // itemScaleSide only multiplies x, so -1 mirrors the image horizontally.
            transform.localScale = new Vector3(localscale * itemScaleSide, localscale, localscale);
        }
    }
    /// <summary>
    /// init UI info
    /// </summary>
    /// <param name="p1Position_">the first contorl position</param>
    /// <param name="p2Position_">the second contorl position</param>
    public void SetMoveItemInfo(float itemScaleSide_, Vector3 p1Position_, Vector3 p2Position_, Vector3 rootPos, Vector3 targetPos, float rootscale_,
        float distanceScale_, Transform parentTransform_, float moveTotalTime_, Sprite itemSrite_, UIMoveOver callBack_)
    {
        itemScaleSide = itemScaleSide_;
        itemImage.sprite = itemSrite_;
        itemImage.SetNativeSize();
        rootScale = rootscale_;
        distanceScale = distanceScale_;
        p1Position = p1Position_;
        p2Position = p2Position_;
        StartMove(rootPos, targetPos, parentTransform_, moveTotalTime_, callBack_);
        // This is set after StartMove, whose SetParent keeps world scale. The local scale
        // therefore starts at exactly rootscale_, unmirrored until the first MoveUpdate.
        transform.localScale = new Vector3(rootscale_, rootscale_, rootscale_);
    }
}
