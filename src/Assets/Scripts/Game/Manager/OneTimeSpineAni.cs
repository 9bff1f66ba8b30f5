/*
 * Plays a Spine skeleton animation once and then destroys its own GameObject. PlayerAnimation and
 * DestoryOnPlayerOver both fetch the SkeletonAnimation on the same object and hook
 * CompleteDelegate to its Complete event. That handler calls the optional aniPlayerCallBack before
 * destroying the object, so the callback runs while the object still exists.
 */
using UnityEngine;
using UnityEngine.UI;

public class OneTimeSpineAni : MonoBehaviour 
{

	public delegate void AniPlayerOver();
	public AniPlayerOver aniPlayerCallBack;
	[HideInInspector]
	public SkeletonAnimation animation;

	public void DestoryOnPlayerOver()
	{
		animation = this.transform.GetComponent<SkeletonAnimation>();
		if (animation != null)
		{
			animation.state.Complete += this.CompleteDelegate;
		}
	}

	public void	PlayerAnimation(string aniName){
		animation = this.transform.GetComponent<SkeletonAnimation>();
		animation.state.Complete += this.CompleteDelegate;
		// With looping off, Complete fires once at the end of the clip, and that single event
		// leads to Destorys.
		animation.loop = false;
		animation.AnimationName = aniName;
	}

	public void SetAnimationTimeScale(float timeScale)
	{
		animation = this.transform.GetComponent<SkeletonAnimation>();
		if (animation != null)
		{
			// Changes playback speed only; a missing SkeletonAnimation leaves the call without
			// effect.
			animation.timeScale = timeScale;
		}
	}
	
	public void CompleteDelegate(Spine.AnimationState state, int trackIndex, int loopCount)
	{
		if (aniPlayerCallBack != null)
		{
			aniPlayerCallBack();
		}
		Destorys();
	}

	public void Destorys()
	{
		GameObject.Destroy(this.gameObject);
	}
}
