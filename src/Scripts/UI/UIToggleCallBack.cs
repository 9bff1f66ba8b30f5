using UnityEngine;

/// <summary>
/// Holds a button and text reference only. Start and Update do nothing.
/// </summary>
public class UIToggleCallBack : MonoBehaviour {
    public GameObject Button;
    public UnityEngine.UI.Text text;

	// Use this for initialization
	void Start () {	 
	}

	// Update is called once per frame
	void Update () {
	
	}
}
