/*
 * Pages a strip of five panels, numbered 0 to 4, by drag or by button, and highlights the button
 * of the current page. bb sets the page width from the screen's aspect ratio. A drag moves the
 * plane directly, OnEndDrag picks a page from how far it moved, and Update then eases the plane
 * and LightFollow toward nowTargetPos until moveOver is set again. A page change also recolors the
 * buttons and passes the index to petDialog. The map button instead opens the main map, spawns
 * BattlePrefab and destroys ab.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;
using UnityEngine.UI;
/**
 * 战斗界面滚动脚本
 */

public class BattleSlidingPlane : MonoBehaviour, IEventSystemHandler, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public Canvas canvas;
    
    private float floStartPositionX = 0;

    public GameObject apple;
    public GameObject cabbage;
    public GameObject mushroom;
    public GameObject lemon;
    public GameObject radish;
    public GameObject map;
    
    private Vector3 slidingtransform;
    private Vector3 endtransform;
    private float differencetransform;

    public bool sliding = true;
    /// <summary>
    /// While true, UpDatePostion does nothing. A drag sets it so easing does not fight the finger,
    /// and a drag end or page change clears it.
    /// </summary>
    public bool moveOver = true;

    public Image appleimg;
    public Image cabbageimg;
    public Image mushroonimg;

    public Image lemonimg;
    public Image radishimg;

    public Color color1;
    public Color color2;

    public Image appl;
    public Image cabbag;
    public Image mushroon;

    public Image lemo;
    public Image radis;

    private WelroTro.Data.PlayerData.PlayerCharacterData characterData;

    public CanvasGroup Group;
    public Animator ani1;

    public float chazhi;

    public RectTransform plane1;
    public RectTransform plane2;
    public RectTransform plane3;
    public RectTransform plane4;
    public RectTransform plane5;

    public ArrayList list;

    public bool chose = false;

    public GameObject LightFollow;

    /// <summary>
    /// Width of one page in local units: 851 near 3:4, 640 otherwise. Page i is in view when the
    /// plane sits at x = -Changescreen * i.
    /// </summary>
    public float Changescreen;

    public GameObject Bobj;

    public GameObject bobj;

    public GameObject ab;
    public GameObject ac;

    public float smooth = 5f;

    public BattlePetDialog dialog;
    public GameObject Myself;
    /// <summary>
    /// Page order is 0 radish, 1 cabbage, 2 apple, 3 mushroom, 4 lemon, as used by SetUiButtonState
    /// and ButtonOnClick.
    /// </summary>
    public int nowIndex = 0;

    public BattlePetDialog petDialog;

    private Vector3 nowTargetPos;



    public GameObject obj1;
    public GameObject obj2;


    // Use this for initialization
    void Start()
    {
        bb();
    }
    private void bb()
    {
        chose = false;
        list = new ArrayList();
        list.Add(plane1);
        list.Add(plane2);
        list.Add(plane3);
        list.Add(plane4);
        list.Add(plane5);
        // Takes whichever of 3:4 (0.75) and 9:16 (0.5625) is nearer the pixel rect's xMax/yMax. A
        // 768x1024 rect gives 0.75 and 851-wide pages, and a 1080x1920 rect gives 0.5625 and keeps
        // 640.
        float full = 0.75f;
        float open = 0.5625f;
        float stand = canvas.pixelRect.xMax / canvas.pixelRect.yMax;
        if (Mathf.Abs(stand - full) < Mathf.Abs(stand - open))
        {
            Changescreen = 851;
            chose = true;
            Pro();
        }
        else
        {
            Changescreen = 640;
        }
    }

    public void Pro()
    {
        // Widens each panel to 851x1136 and puts panel i at x = 851 * i, so that -Changescreen * i
        // centres it.
        for (int i = 0; i < list.Count; ++i)
        {
            RectTransform rect = list[i] as RectTransform;
            rect.sizeDelta = new Vector2(851f, 1136);
            rect.transform.localPosition = new Vector3(851 * i, 0, 0);
        }
    }

    public void Begin(WelroTro.Data.CharacterData.CharacterBasicData data)
    {
        bb();
        // The character's color enum value is used directly as the page index. moveOver is left
        // alone here, so the jump below is instant rather than eased.
        nowIndex = (int) data.color;
        go();
        SetUiButtonState(nowIndex);
        petDialog.ACCEPT(nowIndex);
        transform.localPosition = new Vector3(-Changescreen * nowIndex, 0, 0);
    }
    public void OnBeginDrag(PointerEventData eventData)
    {
        floStartPositionX = eventData.position.x;
        slidingtransform = transform.localPosition;
    }

    public void OnDrag(PointerEventData eventData)
    {
        float floEndPositionX = eventData.position.x;
        // Only the change since the previous OnDrag is applied, because the start x is replaced on
        // each call. Dividing by scaleFactor turns pixels into canvas units: a 100-pixel move at
        // scale 2 shifts the plane by 50.
        float difPostion = (floEndPositionX - floStartPositionX);
        floStartPositionX = floEndPositionX;
        transform.localPosition = transform.localPosition + new Vector3(difPostion / canvas.scaleFactor, 0, 0);
        LightFollow.transform.localPosition = transform.localPosition + new Vector3(difPostion / canvas.scaleFactor, 0, 0);
        moveOver = true;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        endtransform = transform.localPosition;
        differencetransform = endtransform.x - slidingtransform.x;
        CheckMoveOfDragOver();
    }

    void Update()
    {
        UpDatePostion();
    }

    public void UpDatePostion()
    {
        if (true == moveOver)
        {
            return;
        }
        //让slide通过smooth步减缓使自身位置等于目标位置
        transform.localPosition = Vector3.Lerp(transform.localPosition, nowTargetPos, Time.deltaTime * smooth);
        LightFollow.transform.localPosition = Vector3.Lerp(transform.localPosition, nowTargetPos, Time.deltaTime * smooth);
        //slide与目标之间位置相差小于一个阈值，则认为达到该位置
        if (Mathf.Abs(transform.localPosition.x - nowTargetPos.x) < 5f)
        {
            moveOver = true;
            transform.localPosition = nowTargetPos;
            LightFollow.transform.localPosition = nowTargetPos;
        }
    }

    //超过阈值则进行该方向上的切换
    public void CheckMoveOfDragOver()
    {
        // Clearing moveOver lets Update ease toward the target set below. Moving more than 25
        // units left goes to the next page, more than 25 right goes to the previous one, and
        // anything less snaps back. For example, ending 40 units left of the start goes from page
        // 2 to page 3.
        moveOver = false;

        if (differencetransform < -25)
        {
            MoveToIndex(nowIndex + 1);
        }
        else if (differencetransform > 25)
        {
            MoveToIndex(nowIndex - 1);
        }
        else
        {
            nowTargetPos = new Vector3(-Changescreen * nowIndex, 0, 0);
        }
    }

    public void MoveToIndex(int newIndex)
    {
        // A repeated or out-of-range index only re-aims at the current page and does not clear
        // moveOver, so a button press here moves nothing.
        if (nowIndex == newIndex)
        {
            nowTargetPos = new Vector3(-Changescreen * nowIndex, 0, 0); ;
            return;
        }
        if (newIndex < 0 || newIndex > 4)
        {
            nowTargetPos = new Vector3(-Changescreen *nowIndex  , 0, 0);
            return;
        }
        nowIndex = newIndex;
        nowTargetPos = new Vector3(-Changescreen * nowIndex, 0, 0);
        moveOver = false;
        SetUiButtonState(nowIndex);
        petDialog.Accept(nowIndex);
    }

    public void SetUiButtonState(int index)
    {
        // Every button is reset to color2 first, so only the current page's pair ends up in
        // color1.
        go();
        if (index == 1)
        {
            cabbageimg.color = color1;
            cabbag.color = color1;


        }
        if (index == 2)
        {
            appleimg.color = color1;
            appl.color = color1;
        }
        if (index == 4)
        {
            lemonimg.color = color1;
            lemo.color = color1;
        }
        if (index == 3)
        {
            mushroonimg.color = color1;
            mushroon.color = color1;
        }
        if (index == 0)
        {
            radishimg.color = color1;
            radis.color = color1;
        }
    }

    public void ButtonOnClick(GameObject obj)
    {
        // Buttons are matched by GameObject name, and each matching branch runs.
        if (apple.name.Equals(obj.name))
        {
            MoveToIndex(2);
        }
        if (cabbage.name.Equals(obj.name))
        {
            MoveToIndex(1);
        }
        if (mushroom.name.Equals(obj.name))
        {
            MoveToIndex(3);
        }
        if (lemon.name.Equals(obj.name))
        {
            MoveToIndex(4);
        }
        if (radish.name.Equals(obj.name))
        {
            MoveToIndex(0);
        }
        if (map.name.Equals(obj.name))
        {
            MainMap_Change.OpenUIWindow();
            battle();
            Destroy(ab);
           
        }
    }

    public GameObject BattlePrefab;

    public void battle()
    {
        // Finds the parent by the name "Canvas". Local position and scale are reset after
        // SetParent because it keeps world placement by default.
        GameObject c = GameObject.Find("Canvas").gameObject;
        GameObject go1 = Instantiate(BattlePrefab) as GameObject;
        go1.transform.SetParent(c.transform);
        go1.transform.localPosition = new Vector3(0, 0, 0);
        go1.transform.localScale = new Vector3(1f, 1f, 1f);
    }

    public void go()
    {
        appleimg.color = color2;
        appl.color = color2;
        cabbageimg.color = color2;
        cabbag.color = color2;
        lemonimg.color = color2;
        lemo.color = color2;
        radishimg.color = color2;
        radis.color = color2;
        mushroonimg.color = color2;
        mushroon.color = color2;
    }
}
