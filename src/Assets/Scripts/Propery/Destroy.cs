/*
 * Re-enables UI input on the stored block manager when this object is destroyed. Appect must be
 * called before destruction, because OnDestroy uses the stored manager without a null check.
 */
using UnityEngine;

public class Destroy : MonoBehaviour {
    public BlockManager Manger; 
	void Start () {
	
	}
    void Update() {
    }
    public void Appect(BlockManager a)
    {
        Manger = a;
    }
	public void OnDestroy()
    {
        Manger.PlayerEventEnable_UI = true;
    }
}
