using UnityEngine;
//脚本为炸弹出现状态时添加的
public class mole_silt : MonoBehaviour {

	public mole_silt()
    {
	}

	// Use this for initialization
	void Start () 
    {
        // Requires a BlockCannon on the direct parent. It runs once, when this component first
        // starts.
        BlockCannon _BC = gameObject.transform.parent.GetComponent<BlockCannon>();
        _BC.ShowNormaState();
	}
	
	// Update is called once per frame
	void Update () 
    {

	}

}
