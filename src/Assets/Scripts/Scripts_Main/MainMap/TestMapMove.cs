/*
 * Scrolls moveTrans along local z by vertical drag. It adds rubber-band overscroll past the
 * beginPos/endPos range, fling inertia after release and a spring back into range. A drag counts
 * only while a press that began on this object (On_Off) is held with the mouse or first touch.
 * Each frame's y and deltaTime go into short histories, which CheckScroll turns into a fling speed
 * on release. ScrollMap decays that speed, MoveTrans applies every step with the overscroll rules,
 * and CheckNeedScrollMax and ScrollMax ease the position back.
 */
using UnityEngine;

public class TestMapMove : MonoBehaviour,
UnityEngine.EventSystems.IPointerDownHandler,
UnityEngine.EventSystems.IPointerUpHandler
{
    /// <summary>
    /// Fields read by the change handlers at the end to tune the scroll values at run time.
    /// </summary>
    public UnityEngine.UI.InputField inputMoreUpZ;
    public UnityEngine.UI.InputField inputMoreUpSpeed;
    public UnityEngine.UI.InputField inputMoreUpBackDis;
    public UnityEngine.UI.InputField inputMoveUpSpeedScale;
    public UnityEngine.UI.InputField inputScrollSpeed;

    [HideInInspector]
    public bool MoveEnableByOther;
    [HideInInspector]
    public Vector3 MoveTransPosByOther = Vector3.zero;

    public Transform moveTrans;
    public Vector2 lastToucPos;
    public Vector2 nowToucPos;
    public Vector2 rootToucPos;

    public Vector3 beginPos;

    public Vector3 endPos;

    public Big_Map_Main bigmapmain;

    /// <summary>
    /// Recent touch y values with index 0 newest; checkTime long, allocated in Start.
    /// </summary>
    [HideInInspector]
    public float[] touchPosSve;
    [HideInInspector]
    public static int checkTime = 10;//保存触摸点历史的数组长度

    /// <summary>
    /// Frame deltaTime for each sample in touchPosSve, in the same order.
    /// </summary>
    [HideInInspector]
    public float[] touchTimeSave;
    [HideInInspector]
    public float touchPos0;
    [HideInInspector]
    public float touchPos1;

    public bool OnScroll;//执行滑动
    public float scrollSpeed = 0;//滑动的速度
    public float moreDownZ = 1;//下方超出区域
    public float moreUpZ = 10;//上方超出区域
    public float moreUpSpeed = 1;//回退速度
    public float moreUpBackDis = 10;//回退停滞距离
    public float moveUpSpeedScale = 1;//上方滑动的速度比率
    public float scrollSpeedScale = 1;//滑动的惯性 缩放
    private Vector3 scrollMaxTargetPos;
    public bool OnScrollMax;    //执行滑动至极限位置
    public float scrollMaxTime;//滑动至极限的时长

    public bool touchIn = false;//是否已经按下去了
    public bool On_Off;

    /// <summary>
    /// Screen pixels per world unit for both drags and flings.
    /// </summary>
    public float maoMoveCoe = 100.0f;

    public void ClearSavePos(float y)
    {
        // Fills every sample with the press position and zeroes the times, so releasing without
        // moving gives a drag time of 0 and no fling.
        if (touchPosSve == null)
        {
            return;
        }
        for (int i = 0; i < touchPosSve.Length; i++)
        {
            touchPosSve[i] = y;
        }
        for (int j = 0; j < touchTimeSave.Length; j++)
        {
            touchTimeSave[j] = 0;
        }
    }

    public void SaveNewPos(float y)
    {
        // Shifts both histories by one place, dropping the oldest sample.
        for (int i = touchPosSve.Length - 1; i > 0; i--)
        {
            touchPosSve[i] = touchPosSve[i - 1];
        }
        touchPosSve[0] = y;
        for (int j = touchTimeSave.Length - 1; j > 0; j--)
        {
            touchTimeSave[j] = touchTimeSave[j - 1];
        }
        touchTimeSave[0] = Time.deltaTime;
    }

    /// <summary>
    /// Time spanned by the stored samples, at most checkTime frames.
    /// </summary>
    public float GetDragTime()
    {
        float sum = 0;
        for (int i = 0; i < touchTimeSave.Length; i++)
        {
            sum += touchTimeSave[i];
        }
        return sum;
    }

    void Start()
    {
        touchPosSve = new float[checkTime];
        touchTimeSave = new float[checkTime];
        // Only touch 0 is ever read.
        Input.multiTouchEnabled = false;

    }

    void Update()
    {
        if (moveTrans == null)
        {
            return;
        }

        if (!moveTrans.gameObject.activeInHierarchy)
        {
            return;
        }

        // While another script drives the position, input is ignored.
        if (MoveEnableByOther)
        {
            moveTrans.localPosition = MoveTransPosByOther;
            return;
        }

        // Scrolling runs only when beginPos lies at least 0.001 above endPos in z.
        if (beginPos.z - endPos.z < 0.001f)
            return;
        if (Input.touchCount > 0 || Input.GetMouseButton(0))
        {
            // A press that did not start on this object is ignored.
            if (!On_Off)
            {
                return;
            }

            Vector2 nowTouchPos = Vector2.zero;
            if (Input.touchCount > 0)
            {
                nowTouchPos = Input.GetTouch(0).position;
            }else
            {
                nowTouchPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
            }

            // First held frame: resets the fling and spring state and the histories, and allows
            // entering a level.
            if (!touchIn)
            {
                //记录第一个触摸点坐标
                lastToucPos = nowTouchPos;
                rootToucPos = nowTouchPos;

                OnScrollMax = false;
                OnScroll = false;
                scrollSpeed = 0;
                ClearSavePos(nowTouchPos.y);

                if (bigmapmain != null)
                {
                    bigmapmain.enableEnterGame = true;
                }
            } else
            {
                //刷新移动偏移值
                nowToucPos = nowTouchPos;

                float nowMovedy = nowToucPos.y - lastToucPos.y;

                // Dragging up (positive dy) lowers z, and with the default maoMoveCoe, 100 pixels
                // move one unit.
                MoveTrans(nowMovedy / maoMoveCoe);

                lastToucPos = nowToucPos;
                SaveNewPos(nowTouchPos.y);

                // Once the touch is more than 10 pixels from the press point (squared distance
                // 100), it counts as a drag and no longer enters a level.
                if ((nowToucPos - rootToucPos).sqrMagnitude > 100)
                {
                    if (bigmapmain != null)
                    {
                        bigmapmain.enableEnterGame = false;
                    }
                }
            }
            touchIn = true;
        }

        if (Input.touchCount <= 0 && !Input.GetMouseButton(0) && touchIn)
        {
            //当前触摸释放，松手
            touchIn = false;
            CheckScroll();
        }

        if (OnScroll)
        {
            ScrollMap();
        }

        // The spring back waits until the finger is lifted.
        if (OnScrollMax && !touchIn)
        {
            ScrollMax();
        }
    }

    public void CheckScroll()
    {
        float dragtime = GetDragTime();

        if (dragtime <= 0.02f)
        {
            CheckNeedScrollMax();
            return;
        }
        OnScroll = true;
        // Speed in pixels per second across the stored window, newest minus oldest. Example:
        // oldest 100 and newest 400 over 0.15 s give 2000.
        scrollSpeed = -(touchPosSve[touchPosSve.Length - 1] - touchPosSve[0]) / dragtime;
    }

    public void ScrollMap()
    {

        // Loses 10% each frame and is also scaled by scrollSpeedScale while out of range. Below
        // 100 pixels per second the fling ends and a spring back is checked.
        scrollSpeed *= 0.9f;

        float maxZ = Mathf.Max(beginPos.z, endPos.z);
        float minZ = Mathf.Min(beginPos.z, endPos.z);
        float zPos = moveTrans.localPosition.z;
        if (zPos > maxZ || zPos < minZ)
        {
            scrollSpeed *= scrollSpeedScale;
        }

        if (Mathf.Abs(scrollSpeed) <= 100)
        {
            scrollSpeed = 0;
            OnScroll = false;
            CheckNeedScrollMax();
            return;
        }
        MoveTrans(scrollSpeed / maoMoveCoe * Time.deltaTime);
    }

    public void CheckNeedScrollMax()
    {
        // Does nothing if a spring back is already running.
        if (OnScrollMax)
            return;

        float maxZ = Mathf.Max(beginPos.z, endPos.z);
        float minZ = Mathf.Min(beginPos.z, endPos.z);
        float zPos = moveTrans.localPosition.z;

        // Above the range it springs back to moreUpBackDis inside the top edge; below the range,
        // to the bottom edge.
        if (zPos > maxZ)
        {
            StartScrollMax(new Vector3(moveTrans.localPosition.x,
                moveTrans.localPosition.y,
                maxZ - moreUpBackDis));
        }

        if (zPos < minZ)
        {
            StartScrollMax(new Vector3(moveTrans.localPosition.x,
                moveTrans.localPosition.y,
                minZ));
        }
    }

    public void StartScrollMax(Vector3 maxTargetPos)
    {
        OnScrollMax = true;
        scrollMaxTime = 0;
        scrollMaxTargetPos = maxTargetPos;
    }

    public void ScrollMax()
    {
        // Each frame covers dt × 4 × moreUpSpeed of the remaining distance (Lerp clamps this to
        // 1), snapping to the target once within 0.001.
        Vector3 move = Vector3.Lerp(
            moveTrans.localPosition,
            scrollMaxTargetPos,
            Time.deltaTime * 4 * moreUpSpeed);

        if (Mathf.Abs(scrollMaxTargetPos.z - moveTrans.localPosition.z) < 0.001)
        {
            OnScrollMax = false;
            move = scrollMaxTargetPos;
        }
        moveTrans.localPosition = move;
    }

    /// <summary>
    /// Moves by −movedis in z, at full size inside the range. Past the top, a step is scaled by the
    /// fraction of moreUpZ still left, times moveUpSpeedScale. Example: maxZ 0, moreUpZ 10, z 4 and
    /// movedis −2 give nowZ 6 and a factor of 0.4, so z becomes 4.8. Reaching the outer limit stops
    /// the fling and starts a spring back.
    /// </summary>
    public void MoveTrans(float movedis)
    {
        float maxZ = Mathf.Max(beginPos.z, endPos.z);
        float minZ = Mathf.Min(beginPos.z, endPos.z);
        float nowZ = moveTrans.localPosition.z - movedis;
        if (nowZ > maxZ)
        {
            if (nowZ < maxZ + moreUpZ)
            {
                nowZ = moveTrans.localPosition.z - movedis * (1 - (nowZ - maxZ) / moreUpZ) * moveUpSpeedScale;
            } else
            {
                nowZ = maxZ + moreUpZ;
                scrollSpeed = 0;
                OnScroll = false;
                StartScrollMax(new Vector3(moveTrans.localPosition.x,
                    moveTrans.localPosition.y,
                    maxZ - moreUpBackDis));
            }
        }
        if (nowZ < minZ)
        {
            if (nowZ > minZ - moreDownZ)
            {
                // The bottom side works the same way with moreDownZ, still scaled by
                // moveUpSpeedScale, and springs back to minZ.
                nowZ = moveTrans.localPosition.z - movedis * (1 - (minZ - nowZ) / moreDownZ) * moveUpSpeedScale;
            } else
            {
                nowZ = minZ - moreDownZ;
                scrollSpeed = 0;
                OnScroll = false;
                StartScrollMax(new Vector3(moveTrans.localPosition.x,
                    moveTrans.localPosition.y,
                    minZ));
            }
        }
        moveTrans.localPosition = new Vector3(moveTrans.localPosition.x,
            moveTrans.localPosition.y,
            nowZ);
    }

    /// <summary>
    /// On_Off only marks that the press began on this object; the drag itself is read from Input in
    /// Update.
    /// </summary>
    public void OnPointerDown(UnityEngine.EventSystems.PointerEventData eventData)
    {
        On_Off = true;
    }

    public void OnPointerUp(UnityEngine.EventSystems.PointerEventData eventData)
    {
        On_Off = false;
    }

    /// <summary>
    /// float.Parse throws if the field text is not a number.
    /// </summary>
    public void MoreUpZChange()
    {
        moreUpZ = float.Parse(inputMoreUpZ.text);
    }

    public void RoleBackSpeedChange()
    {
        moreUpSpeed = float.Parse(inputMoreUpSpeed.text);
    }

    public void RoleBackDistanceChange()
    {
        moreUpBackDis = float.Parse(inputMoreUpBackDis.text);
    }

    public void MoveUpSpeedScaleChange()
    {
        moveUpSpeedScale = float.Parse(inputMoveUpSpeedScale.text);

    }

    public void ScrollSpeedScaleChange()
    {
        scrollSpeedScale = float.Parse(inputScrollSpeed.text);
    }
}
