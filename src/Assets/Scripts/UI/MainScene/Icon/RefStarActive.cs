/*
 * Activates Target each time this object is enabled.
 */
using UnityEngine;

public class RefStarActive : MonoBehaviour {
	public GameObject Target;
	void Start () {
		
	}

	void OnEnable(){
		Target.SetActive (true);
	}
}
