using UnityEngine;

public class TestCamera : MonoBehaviour {

    public Transform map1;

    public Transform map2;

    public Transform cameraTran;
    
    public Animator ani;

    public TestCamera2 cameraLogic;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
        
	}

    //启动动画切换摄像机
    public void ChangeMap()
    {
        // Forwards to cameraLogic, which must be assigned in the inspector.
        cameraLogic.ChangeMap();
    }

}
