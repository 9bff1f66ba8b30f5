using UnityEngine;

public class testChildAdd : MonoBehaviour {
    public Transform[] childrenList;
    // Use this for initialization
	void Start ()
    {
        // Iterating a Transform visits direct children only; childrenList is not filled here.
        foreach (Transform a in this.gameObject.transform)
        {
            Debug.Log(a.name);
        }
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
