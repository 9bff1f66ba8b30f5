/*
 * Applies the value in order in one of two ways. When isUI is true, it goes to a Canvas on this
 * object, which is added if missing and set to override sorting. Otherwise it goes to every active
 * Renderer on this object and its children. The refresh flag makes this happen once in the Update
 * after Awake or after each SetOrder call, and it also happens whenever OnBecameVisible fires.
 */
using UnityEngine;
/// <summary>
/// UI人物动画部分，根据位置发生层级改变（因为使用Spine.Scale9Graphic，CanvasDepthChange插件方案会导致图片折叠问题，暂时没有比较好方法解决，所以只是针对动画）
/// 人物动画在每侧4个，每两个位置之间有3个做法如下图
/// UI人物：  5_0_0_5_0
/// 说   明：  5 --->人物（层级加5）
///            0和5之间-->五个位置（一层一个）
/// 在预制身上挂上该组件，设置层级int变量即可
/// </summary>
public class UIDepth : MonoBehaviour 
{
    public int order;
    public bool refresh;


    public bool isUI = true;
    void Awake()
    {
        refresh = true;
    }
    void OnBecameVisible()
    {
        if (isUI)
        {
            Canvas cas = GetComponent<Canvas>();
            if (cas == null)
            {
                cas = gameObject.AddComponent<Canvas>();
            }
            cas.overrideSorting = true;
            cas.sortingOrder = order;
        }
        else
        {
            Renderer[] Spriterender = GetComponentsInChildren<Renderer>();
            foreach (Renderer item in Spriterender)
            {
                item.sortingOrder  = order;
            }
        }
    }
    /// <summary>
    /// The change waits for the next Update, so several calls in one frame apply only the last
    /// order.
    /// </summary>
    public void SetOrder(int tempOrder,bool tempIsUI = true)
    {
        order = tempOrder;
        isUI = tempIsUI;
        refresh = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (refresh)
        {
            if (isUI)
            {
                Canvas cas = GetComponent<Canvas>();
                if (cas == null)
                {
                    cas = gameObject.AddComponent<Canvas>();
                }
                cas.overrideSorting = true;
                cas.sortingOrder = order;
            }
            else
            {
                Renderer[] Spriterender = GetComponentsInChildren<Renderer>();
                foreach (Renderer item in Spriterender)
                {
                    item.sortingOrder = order;
                }
            }


            refresh = false;
        }
    }
}
