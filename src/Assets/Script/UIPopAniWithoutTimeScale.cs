/*
 * Pops one or two transforms in from scale 0, eased by BSEase Bezierat with control values 0, 0,
 * 1.6 and 1 over 0.5 s. It is timed with realtimeSinceStartup, so it also runs while timeScale is
 * 0. StartAnimation restarts it from zero.
 */
using UnityEngine;

public class UIPopAniWithoutTimeScale : MonoBehaviour {
	
	public Transform animationTransform;
	
	public Transform animationTransform2;
	
	private bool animationOver = false;

	static private float scaleTime = 0.5f;
	static private float scaleP2 = 1.6f;
	
	static private float rootScale;
	
	private float runActionTime;
	
	private float runActionStartTime;
	
	void Start()
	{
		StartAnimation();
	}
	
	public void StartAnimation()
	{
		runActionTime = 0;
		runActionStartTime = Time.realtimeSinceStartup;
		if (animationTransform != null) {	
			animationTransform.localScale = Vector3.zero;
		}
		
		if (animationTransform2 != null) {
			animationTransform2.localScale = Vector3.zero;
		}
		
		animationOver = false;
	}
	 
	void Update() {
		if (animationOver) {
			return;
		}
		runActionTime = Time.realtimeSinceStartup - runActionStartTime;
		
		// Clamping keeps the rate at most 1, so the last scale is the curve's end value.
		if (runActionTime >= scaleTime) {
			runActionTime = scaleTime;
		}
		float rate = runActionTime / scaleTime;
		float runningActionScale = WelroTro.BSEase.BSEaseRate.Bezierat(0, 0, scaleP2, 1, rate);//轨迹计算
		if (animationTransform != null) {
			animationTransform.localScale = new Vector3(runningActionScale, runningActionScale, runningActionScale);
		}
		if (animationTransform2 != null) {
			animationTransform2.localScale = new Vector3(runningActionScale, runningActionScale, runningActionScale);
		}
	}
}
