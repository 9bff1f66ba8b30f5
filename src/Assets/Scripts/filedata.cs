using UnityEngine;
using UnityEngine.UI;

public class filedata : MonoBehaviour {

    /// <summary>
    /// Only holds a Text reference; Start and Update do nothing.
    /// </summary>
    public Text shuchu;
	// Use this for initialization
	void Start () {
 
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
