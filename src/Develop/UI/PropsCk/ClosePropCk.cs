/*
 * Closes a panel on click. Clicks on both btnTrans and managerTrans go to DrogButton. DrogButton
 * ignores them while clickShow is false or when the clicked object has btnTrans's name, and
 * otherwise destroys managerTrans's object.
 */
using UnityEngine;

public class ClosePropCk : MonoBehaviour {
    public Transform btnTrans;

    public Transform managerTrans;
    
    /// <summary>
    /// 是否点击关闭
    /// </summary>
    public bool clickShow = true;
	// Use this for initialization
	void Start ()
    {

        EventTriggerListener.Get(btnTrans.gameObject).onClick = DrogButton;
        EventTriggerListener.Get(managerTrans.gameObject).onClick = DrogButton;
        
    }
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    public void DrogButton(GameObject obj)
    {

        if (!clickShow) {
            return;
        }
        if (obj.name.Equals(btnTrans.name))
        {
           
            return;
        }
        Destroy(managerTrans.gameObject);
    }
}
