using UnityEngine;
using System.Collections;

public class Test : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        Hashtable aaa = new Hashtable();

        aaa.Add("easeType", iTween.EaseType.easeInOutExpo);
        aaa.Add("time", 3f);
        aaa.Add("bezier", new Vector3[] { Vector3.one * 3 });
        // The tween parameters are passed by key name: a 3-second expo ease-in-out toward a single
        // bezier point at (3,3,3).
        iTween.MoveTo(gameObject, aaa);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
