using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Dismissable tip. ClickOK destroys the whole object this sits on.
/// </summary>
public class DownTip : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    public void ClickOK()
    {
        Destroy(this.gameObject);
    }
}
