/*
 * Drives a two-page horizontal bag panel. The player drags it sideways, and on release it snaps to
 * the neighbouring page if the drag went more than 25 units, easing toward nowTargetPos in Update.
 * Page n sits at x = -Changescreen * n, and the label shows n+1 of 2. moveOver gates the easing:
 * dragging sets it true so Update leaves the position alone, while MoveToIndex and the end of a
 * drag set it false. InitBag turns the player's germ and virus counts into stacks of at most 999
 * and passes each 20-item page to BackPackWt.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using WelroTro.Data;
using WelroTro.Data.PlayerData;

public class BackPackPanl : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public Canvas sizeCan;
    public GameObject[] viewGroup;
    float floStartPositionX;
    float differencetransform;
    Vector3 endtransform;
    
    public Text text;
    int index;
    float smooth = 5f;
    float StartPoint;
    float EndPoint;
    bool isLeft;
    public bool moveOver = true;
    public Vector3 nowTargetPos = Vector3.zero;
    int maxIndex;
    public Color color1;
    public Canvas canvas;
    public Color color2;
    Vector3 slidingtransform;
    public BackPackWt backpacka;

    public enum Item_Type
    {
        Item_Type_germs=0,
        Item_Type_vires,
        Item_Type_MAX
    };
    public float Changescreen;
    public int nowIndex;

    public ArrayList bagDataList;

 void Start()
    {
        // The Canvas three levels up supplies pixelRect for the aspect check and scaleFactor for
        // converting drag deltas.
        sizeCan = transform.parent.parent.parent.GetComponent<Canvas>();
        Canvas CanPixelRect = sizeCan;
        Check();
    }
    //检测屏幕尺寸
    void Check()
    {
        float standardScreen1 = (float)3 / (float)4;
        float standardScreen2 = (float)9 / (float)16;
        float scaleFactor =(float) sizeCan.pixelRect.xMax / (float)sizeCan.pixelRect.yMax;
        if (Mathf.Abs(scaleFactor - standardScreen1) < Mathf.Abs(scaleFactor - standardScreen2))
        {
            Changescreen = 558;
        }
        else
        {
            Changescreen = 558;
        }
        Changescreen = 558;
        MoveToIndex(2);
        // Places the panel directly on the current page, with no easing.
        this.transform.localPosition = new Vector3(-Changescreen * nowIndex, 0f, 0);
    }
    public void Pro()
    {
    }
    //开始拖拽
    public void OnBeginDrag(PointerEventData eventData)
    {
        floStartPositionX = eventData.position.x;
        slidingtransform = this.transform.localPosition;
    }

    /// <summary>
    /// 4.拖拽中
    /// </summary>
    /// <param name="eventData"></param>
    public void OnDrag(PointerEventData eventData)
    {
        float offsetx = eventData.position.x - floStartPositionX;
        floStartPositionX = eventData.position.x;
        // The screen delta is divided by the canvas scale factor so the panel follows the pointer
        // in canvas units; 100 pixels at scale 2 moves it 50.
        this.transform.localPosition = this.transform.localPosition + new Vector3(offsetx / sizeCan.scaleFactor, 0, 0);
        moveOver = true;
        
    }

    /// <summary>
    /// 5.拖拽尾声
    /// </summary>
    /// <param name="eventData"></param>
    public void OnEndDrag(PointerEventData eventData)
    {
        endtransform = this.transform.localPosition;
        // Measured from where the drag began, not from the last frame, so the total drag decides
        // the page change.
        differencetransform = (endtransform.x - slidingtransform.x);
        CheckMoveOfDragOver();
    }
    void Update()
    {
        UpDatePostion();

    }
    public void UpDatePostion()
    {
        if (moveOver == true)
        {
            return;
        }

        this.transform.localPosition = Vector3.Lerp(this.transform.localPosition, nowTargetPos, Time.deltaTime * smooth);
        
        // Lerp only approaches the target, so within 2 units the panel snaps to it and easing
        // stops.
        if (Mathf.Abs(this.transform.localPosition.x - nowTargetPos.x) < 2)
        {
            moveOver = true;
            this.transform.localPosition = nowTargetPos;
        }
    
    }
    //移动结束
    public void CheckMoveOfDragOver()
    {
        moveOver = false;
        // A leftward (negative) drag advances a page. A drag within 25 units either way changes no
        // index, but moveOver false lets Update ease the panel back to its current target.
        if (differencetransform < -25)
        {
            MoveToIndex(nowIndex + 1);
        }
        else if (differencetransform > 25)
        {
            MoveToIndex(nowIndex - 1);
        }

    }

    //设置页面
    public void MoveToIndex(int newIndex)
    {
        // Only indices 0 and 1 are accepted; an unchanged or out-of-range index leaves the target,
        // the label and moveOver untouched.
        if (nowIndex == newIndex) { return; }
       
        if (newIndex < 0 || newIndex > 1) { return; }
        nowIndex = newIndex;

        nowTargetPos = new Vector3(-Changescreen * nowIndex, 0f, 0);
        moveOver = false;
        text.text = nowIndex + 1 + "/2";
        Debuger.Log(nowIndex+"");
    }

    

    public void Zise()
    {
        MoveToIndex(0);
    }
    public void Green()
    {
        MoveToIndex(1);
    }
    public void InitBag()
    {
        CreateBagData();
        int ItemCountPage = 20;
        // Rounds up; 41 stacks give (41+19)/20 = 3 pages, starting at indices 0, 20 and 40.
        int pageCount = ((bagDataList.Count + ItemCountPage - 1) / ItemCountPage);


        for (int index = 0; index < pageCount; ++index)
        {
            backpacka.ShowBagData(bagDataList, index * ItemCountPage);
        }

    }

    public void CreateBagData()
    {
        bagDataList = new ArrayList();
        for (int i = 0; i < (int)Item_Type.Item_Type_MAX; ++i)
        {
            AddItemToBagData((Item_Type)i, bagDataList);
        }
    }
    public void AddItemToBagData(Item_Type type, ArrayList dataList)
    {
        if (type == Item_Type.Item_Type_germs)
        {
            SplitItemDataToBag(dataList, 1, PlayerInfo.instance.playerData.playerGerms);
        }
        else if (type == Item_Type.Item_Type_vires)
        {
            SplitItemDataToBag(dataList, 2, PlayerInfo.instance.playerData.playerVirus);
        }
    }
    public void SplitItemDataToBag(ArrayList dataList, int itemID, int number)
    {
        // Splits a count into 999-sized stacks with the remainder last; 2100 becomes 999, 999,
        // 102, and zero or a negative count adds nothing.
        while (number > 0)
        {
            if (number > 999)
            {
                number -= 999;
                dataList.Add(new BagItemData(itemID, 999));
            }
            else
            {
                dataList.Add(new BagItemData(itemID, number));
                break;
            }
        }
    }
    public void Exit()
    {
        WelrotroLog.Debug("退出");
        WelroTro.WelrotroAudioSource.GetInstance().PlaySoundOnName("UI_Close");
        // Destroys the whole window, three levels above this panel, before reopening the main map
        // UI.
        Destroy(gameObject.transform.parent.parent.parent.gameObject);
        MainMap_Change.OpenUIWindow();
    }
}

//面板UI数据类型
public class BagItemData
{
    int id;
    int number;

    public BagItemData(int id_, int number_)
    {
        id = id_;
        number = number_;
    }
}
