/*
 * Pages a shop view horizontally across three pages. Dragging moves the content by the pointer
 * delta in canvas units. On release, a move of more than 25 units selects the next or previous
 * page through MoveToIndex, which sets the target position and the page label. Update then eases
 * the content toward the target each frame and snaps it into place at the end. The arrow buttons
 * and named page methods use the same MoveToIndex, which accepts only indexes 0 to 2.
 */
using UnityEngine;
using UnityEngine.UI;
using WelroTro;
using LitJson;
using UnityEngine.EventSystems;

public class ShopGroup : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public Canvas sizeCan;
    /// <summary>
    /// Each frame the content covers Time.deltaTime * smooth of the remaining distance.
    /// </summary>
    private float smooth = 5;
    /// <summary>
    /// True while no easing is wanted; UpDatePostion does nothing until something sets it to false.
    /// </summary>
    public bool moveOver = true;
    public Vector3 nowTargetPos = Vector3.zero;
    public GameObject[] viewGroup;

    /// <summary>
    /// 滑动组件启始X坐标
    /// </summary>
    private float floStartPositionX;

    /// <summary>
    /// 拖动位移差
    /// </summary>
    private float differencetransform;

    /// <summary>
    /// 结束坐标
    /// </summary>
    private Vector3 endtransform;

    /// <summary>
    /// 拖动物体的下标
    /// </summary>
    private int index;

    private float StartPoint;
    private float EndPoint;



    /// <summary>
    /// 滑动临时存储数据
    /// </summary>
    private bool isLeft;

    private int maxIndex;

    //滑动
    public Color color1;
    public Canvas canvas;
    public Color color2;
    private Vector3 slidingtransform;
    public Image[] image;
    public Text page;

    private void Start()
    {
        ///获取父节点添加的画布组件
        sizeCan = GetComponentInParent<Canvas>();
        Check();

    }
    /// <summary>
    /// Page width in local units; page n sits at x = -Changescreen * n.
    /// </summary>
    public float Changescreen = 0;
    public int nowIndex = 0;

    /// <summary>
    /// 滑动界面切换
    /// 依据比率判断切换距离
    /// </summary>
    private void Check()
    {
        float moren = 0.75f;
        float xiaomoren = 0.5625f;
        float zongmoren = sizeCan.pixelRect.xMax/ sizeCan.pixelRect.yMax;

        if (Mathf.Abs(zongmoren - moren) < Mathf.Abs(zongmoren - xiaomoren))
        {
            Changescreen = 564;
        }
        else
        {
            Changescreen = 564;
        }
        MoveToIndex(0);
        // Places the content directly at the current page's position, which is x 0 for page 0.
        this.transform.localPosition = new Vector3(-Changescreen * nowIndex, 0, 0);

    }

    /// <summary>
    /// 滑动
    /// </summary>
    /// <param name="eventData"></param>
    public void OnBeginDrag(PointerEventData eventData)
    {
        floStartPositionX = eventData.position.x;
        // Keeps the starting local position so that OnEndDrag can measure the whole drag.
        slidingtransform = transform.localPosition;
    }

    public void OnDrag(PointerEventData eventData)
    {
        // The screen delta since the last drag event is divided by the canvas scale factor to get
        // local units; with a scale factor of 2, a 100-pixel move shifts the content 50 units.
        float delta = eventData.position.x - floStartPositionX;
        floStartPositionX = eventData.position.x;
        transform.localPosition += new Vector3(delta / sizeCan.scaleFactor, 0, 0);
        // Stops any easing so it does not fight the finger.
        moveOver = true;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        endtransform = transform.localPosition;
        differencetransform = endtransform.x - slidingtransform.x;
        CheckMoveOfDragOver();
    }

    private void Update()
    {
        UpDatePostion();
    }

    /// <summary>
    /// position 刷新
    /// </summary>
    public void UpDatePostion()
    {
        if (moveOver)
        {
            return;
        }

        // With smooth 5 at 60 frames per second, each frame covers about 8% of the remaining gap.
        transform.localPosition = Vector3.Lerp(transform.localPosition, nowTargetPos, Time.deltaTime * smooth);

        // The lerp never quite arrives, so within 2 units it snaps to the target and stops.
        if (Mathf.Abs(transform.localPosition.x - nowTargetPos.x) < 2)
        {
            moveOver = true;
            transform.localPosition = nowTargetPos;
        }
    }
    /// <summary>
    /// 滑动界面边界判断
    /// </summary>
    public void CheckMoveOfDragOver()
    {
        // Setting this first makes a short drag, or a drag past the first or last page, ease back
        // to the current page instead of staying where it was dropped.
        moveOver = false;

        // A negative value means the content was dragged left, which shows the next page; for
        // example -40 moves page 0 to page 1, with target x -564.
        if (differencetransform < -25f)
        {
            MoveToIndex(nowIndex + 1);
        }
        else if (differencetransform > 25f)
        {
            MoveToIndex(nowIndex - 1);
        }
        else
        {

        }
    }

    /// <summary>
    /// 图片移动
    /// </summary>
    /// <param name="newIndex"></param>
    public void MoveToIndex(int newIndex)
    {
        if (nowIndex == newIndex)
        {
            return;
        }
        // Index values outside 0 to 2 are ignored. A valid new index sets the target, starts
        // easing and updates the label, so index 1 shows "2/3".
        if (newIndex < 0 || newIndex > 2)
        {
            return;
        }
        nowIndex = newIndex;
        nowTargetPos = new Vector3(-Changescreen * nowIndex, 0, 0);
        moveOver = false;
        SetUiButtonState(nowIndex);
        page.text = (nowIndex + 1) + "/" + 3;
    }

    /// <summary>
    /// 更换图片
    /// </summary>
    /// <param name="index"></param>
    public void SetUiButtonState(int index)
    {
        go();
    }



    /// <summary>
    /// 鼠标滑动红苹果开始
    /// </summary>
    public void Apple()
    {
        MoveToIndex(2);
    }

    /// <summary>
    /// 鼠标滑动香蕉开始
    /// </summary>
    public void Zise()
    {
        MoveToIndex(0);
    }

    /// <summary>
    /// 鼠标滑动绿苹果开始
    /// </summary>
    public void Green()
    {
        MoveToIndex(1);
    }

    /// <summary>
    /// 鼠标滑动蓝莓开始
    /// </summary>
    public void Blue()
    {
        MoveToIndex(3);
    }

    /// <summary>
    /// 鼠标滑动菠萝开始
    /// </summary>
    public void Yellow()
    {
        MoveToIndex(4);
    }

    public void Exit()
    {
        WelrotroLog.Debug("退出");
        WelroTro.WelrotroAudioSource.GetInstance().PlaySoundOnName("UI_Close");
        // Destroys the object three levels up the hierarchy, so this component has to sit at
        // exactly that depth; the main map UI is then reopened.
        Destroy(gameObject.transform.parent.parent.parent.gameObject);
        MainMap_Change.OpenUIWindow();
    }

    public void go()
    {
        for (int i = 0; i < image.Length; i++)
        {
        }
    }

    /// <summary>
    /// 点击页面向左移动
    /// </summary>
    public void ClickLeftPageButton()
    {
        MoveToIndex(nowIndex - 1);
    }


    /// <summary>
    /// 点击页面向右移动
    /// </summary>
    public void ClickRightPageButton()
    {
        MoveToIndex(nowIndex + 1);
    }



}
