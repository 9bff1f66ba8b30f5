/*
 * Closes the purchase prompt when its backdrop object is clicked. Clicks on btnTrans reach
 * DrogButton without effect, setting clickShow to false stops closing entirely, and accept ignores
 * its argument.
 */
using UnityEngine;

public class CloseBuy : MonoBehaviour {
    public Transform btnTrans;
    public BlockManager Manger;
    public BattleLogic battleLogic;
    public Transform managerTrans;
    public bool clickShow = true;
    void Start()
    {
        EventTriggerListener.Get(btnTrans.gameObject).onClick = DrogButton;
        EventTriggerListener.Get(managerTrans.gameObject).onClick = DrogButton;
    }
    void Update() {
    }
    public void accept(BlockManager a)
    {
    }
    public void DrogButton(GameObject obj)
    {
        if (!clickShow)
        {
            return;
        }
        if (obj.name.Equals(managerTrans.name))
        {
            Destroy(managerTrans.gameObject);
            return;
        }
      
    }
}
