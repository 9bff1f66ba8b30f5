/*
 * Closes the prop browser when its backdrop object is clicked. accept stores the block manager and
 * hands it to the parent's Destroy component, which re-enables UI input when the parent goes away.
 */
using UnityEngine;

public class CloseBrowe : MonoBehaviour {
    public Transform btnTrans;
    public BlockManager Manger;
    public BattleLogic battleLogic;
    public Transform managerTrans;
    public Destroy dest;
    public bool clickShow = true;
    void Start() {
        EventTriggerListener.Get(btnTrans.gameObject).onClick = DrogButton;
        EventTriggerListener.Get(managerTrans.gameObject).onClick = DrogButton;
    }
    void Update() {
    }
    public void accept(BlockManager a)
    {
        Manger = a;
       dest= transform.parent.GetComponent<Destroy>();
        dest.Appect(Manger);
    }
    public void DrogButton(GameObject obj)
    {
        if (!clickShow)
        {
            return;
        }
        // Both transforms share this handler, and a click whose object name matches the button is
        // dropped so only the backdrop closes the panel.
        if (obj.name.Equals(btnTrans.name))
        {
            return;
        }
        
        Destroy(managerTrans.gameObject);
        Manger.PlayerEventEnable_UI = true;
    }
}
