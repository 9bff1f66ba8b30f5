using UnityEngine;
using System.Collections;

public class TestDm : MonoBehaviour {
    // Use this for initialization
    void Start () {
        StartCoroutine (waitTime(5.0f));
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Waits the given time once, then logs it. Start passes 5 seconds.
    /// </summary>
    IEnumerator waitTime(float time)
    {
        
            yield return new WaitForSeconds(time);
            Debuger.Log(time);
        
    }
}
