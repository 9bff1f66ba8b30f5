/*
 * Component on a prop browser element that handles pointer clicks. Each frame Update calls
 * UpdateTranform, which has an empty body, and a click writes a debug log entry. The fields below
 * hold swipe positions, an index, a movement flag, a speed and a target position.
 */
using UnityEngine;

using UnityEngine.EventSystems;
using UnityEngine.UI;



public class UsePropBrowe : MonoBehaviour, IEventSystemHandler, IPointerClickHandler
{
    public Canvas canvas;
    /// <summary>
    /// 记录滑动开始的X坐标  
    /// </summary>  
    private float floStartPositionX;
    /// <summary>
    /// 当前滑动的起始位置
    /// </summary>
    private Vector3 slidingtransform;
    /// <summary>
    /// 当前滑动的结束位置
    /// </summary>
    private Vector3 endtransform;
    /// <summary>
    /// 当前滑动的距离
    /// </summary>
    private float differencetransform;
    /// <summary>
    /// 当前Index的索引
    /// </summary>
    public int nowIndex = 0;
    public bool moveOver = true;
    /// <summary>
    /// 当前移动速度
    /// </summary>
    public float smooth = 1f;
    public Vector3 nowTargetPos = Vector3.zero;
    void Start()
    {

    }
    void Update()
    {
        UpdateTranform();
    }
    public void UpdateTranform()
    {

    }

    public void OnPointerClick(PointerEventData eventData)
    {
        WelrotroLog.Debug("dsfsdfsdfs");
    }

}
