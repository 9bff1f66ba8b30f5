/*
 * Plays three monster Animator states by name on an assigned Animator, keeping no state; the
 * particle hook does nothing.
 */
using UnityEngine;

public class MosterAnimator : MonoBehaviour {

    /// <summary>
    /// Must be set from outside; Awake does not fetch it.
    /// </summary>
    public Animator animator;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    void Awake()
    {
    }
    public void PlayStandBaseLayer()
    {
        animator.Play("standbaselayer");
    }

    public void PlayUnderAttackBaseLayer()
    {
        animator.Play("underAttackbaselayer");

    }

    public void PlayAttackBaseLayer()
    {
        animator.Play("attackbaselayer");
    }

    public void PlayUnderAttackParticle()
    {
    }
}
