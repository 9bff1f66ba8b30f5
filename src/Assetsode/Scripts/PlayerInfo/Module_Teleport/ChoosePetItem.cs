/*
 * Sets this object's Spine animation: "Head" on Awake, or any named animation through SetAnim.
 */
using UnityEngine;
using Spine.Unity;
public class ChoosePetItem : MonoBehaviour {
	public ChoosePetItem(){
	}
	void Awake(){
		SkeletonAnimation skeletonAnimation =transform.GetComponent<SkeletonAnimation>();
		skeletonAnimation.AnimationName = "Head";
		// Advances the skeleton by 10 seconds in one step so the new animation's pose shows at
		// once.
		skeletonAnimation.Update (10);
	}
	
	public void SetAnim(string name){
		SkeletonAnimation skeletonAnimation =transform.GetComponent<SkeletonAnimation>();
		skeletonAnimation.AnimationName = name;
		skeletonAnimation.Update(10);
	}

	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {
	
	}
}
