using UnityEngine;

/// <summary>
/// Holds no state. Dispose is called from the view's Dispose along with the other parts.
/// </summary>
public class TimedChallengeMinorCanvas : MonoBehaviour {


	// Use this for initialization
    void Start()
    {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void Dispose(){
	
	}
}
