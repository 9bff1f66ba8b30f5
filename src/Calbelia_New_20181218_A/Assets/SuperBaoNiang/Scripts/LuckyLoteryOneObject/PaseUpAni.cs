using UnityEngine;

public class PaseUpAni : MonoBehaviour {
    private Animator animators;
	// Use this for initialization
	void Start () {
        animators = this.GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    public void PauseUpEnd()
    {
       // Turns off the Animator so it stops driving the object. Start must have run first, or
       // animators is still null.
       this.animators.enabled = false;
    }
}
