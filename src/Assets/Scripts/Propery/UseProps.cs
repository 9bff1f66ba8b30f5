/*
 * Fills the scrolling prop panel from the static InstanceBrowe.dataList, creating one
 * UsePropPrefabs slot per entry and giving each the block manager and item logic. accept must run
 * before Start, because go passes Manager and BattleItem to every slot it creates; accept also
 * links the close handler. Scrolling is enabled only when there are seven or more entries.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

using WelroTro.Data.PlayerData;

public class UseProps : MonoBehaviour {
    public GameObject a;
    public ScrollRect rect;
    public GameObject Parent;
    public RectTransform parentRectTransform;
    public int Count;
    public BlockManager Manager;
    public BattleItemLogic BattleItem;
    public GameObject mianban;
    public CloseBrowe close;
    public static ArrayList arrlist = new ArrayList();
    public static ArrayList Proplist = new ArrayList();
    void Start() {
        // Proplist is static, so it is cleared before filling to drop slots left from an earlier
        // panel.
        Proplist.Clear();
        rect = gameObject.GetComponent<UnityEngine.UI.ScrollRect>();
        go();
    }
	
	void Update () {
	
	}
    public void accept(BlockManager a, BattleItemLogic b)
    {
        Manager = a;
        BattleItem = b;
        close= mianban.GetComponent<CloseBrowe>();
        close.accept(Manager);
    }
    public void go()
    {
        arrlist = InstanceBrowe.dataList;
        if (arrlist.Count >= 7)
        {
            // Content width grows by 121 for each entry beyond six: with 9 entries Count is 3, so
            // the width delta is -34 + 363 = 329 and the height delta is -79.
            Count = arrlist.Count - 6;
      parentRectTransform.sizeDelta = new Vector2(-34 + Count * 121, -79);
            rect.enabled = true;
        }
        else {
            rect.enabled = false;
        }
        for (int i = 0; i < arrlist.Count; i++)
        {

            GameObject b = Instantiate(a, transform.position, Quaternion.identity) as GameObject;
            b.transform.SetParent(Parent.transform);
            b.transform.localScale = new Vector3(1f, 1f, 1f);
            // Every entry in dataList must be a PropBattleData, or this cast throws.
            PropBattleData SS = (PropBattleData)arrlist[i];
            UsePropPrefabs script = b.GetComponent<UsePropPrefabs>();
            script.Accept(SS, Manager, BattleItem);
            Proplist.Add(b);
        }
    }
}
