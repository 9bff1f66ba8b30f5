using UnityEngine;
using UnityEngine.UI; 
/// <summary>
/// Attaching this component changes nothing at runtime, because Start and Update are both empty.
/// </summary>
public class GuideUILayerChange : MonoBehaviour {  

	// Use this for initialization
	void Start () {
	 
	}
	
	// Update is called once per frame
	void Update () {
	 
	}
}
