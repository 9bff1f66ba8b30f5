using UnityEngine;

/// <summary>
/// Holds no state or behavior; every Unity callback is empty.
/// </summary>
public class SticksManager : MonoBehaviour {

	public SticksManager() {
	}

	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
	
	}
}
