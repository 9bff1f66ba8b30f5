/*
 * Lays out its children as a vertical stack every frame and sizes itself to fit; a begin event on
 * child Button2 only writes a log line.
 */
using UnityEngine;
using UnityEngine.UI;
using WelroTro.HttpCommand;
using WelroTro.HttpCommand.Data;
using WelroTro;

public class TextScroll : MonoBehaviour {
    // Use this for initialization

    void Start()
    {
        EventTriggerListener.Get(transform.FindChild("Button2").gameObject).onBegin = ViewCallBack;
    }

    // Update is called once per frame
    void Update()
    {
        // Each child after the first goes 100 units below the one before it, with x and z copied
        // from the first, and the height becomes childCount times 100; e.g. three children with
        // the first at y 0 land at 0, -100, -200 in a 300-high rect. GetChild(0) needs at least
        // one child.
        int temp = transform.childCount;
        Transform a = transform.GetChild(0);
        Vector3 v = new Vector3(a.localPosition.x, a.localPosition.y, a.localPosition.z);
        for (int i = 1; i < temp; i++)
        {
            a = transform.GetChild(i);
            a.localPosition = new Vector3(v.x, v.y - 100, v.z);
            v = a.localPosition;
        }
        RectTransform titleParentRect = transform.GetComponent<RectTransform>();
        titleParentRect.sizeDelta = new Vector2(titleParentRect.rect.width, transform.childCount * 100);
        ScrollRect sclcontent = transform.parent.GetComponent<ScrollRect>();
    }

    public void ViewCallBack(GameObject obj)
    {
        Debuger.Log("1231231");
    }
    public void OnBeginDrag(UnityEngine.EventSystems.PointerEventData eventdata)
    {
        Debuger.Log("1231231");
    }
}
