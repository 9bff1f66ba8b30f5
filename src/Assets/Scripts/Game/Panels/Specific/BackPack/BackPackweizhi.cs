using UnityEngine;

public class BackPackweizhi : MonoBehaviour {
    public MainMap_Change mainmap;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	    
	}
    public void overa()
    {
        // Clears the bigmapminyesorno flag on MainMap_Change before the panel is removed.
        MainMap_Change.changeInstance.bigmapminyesorno = false;
        Destroy(this.gameObject);
    }
}
