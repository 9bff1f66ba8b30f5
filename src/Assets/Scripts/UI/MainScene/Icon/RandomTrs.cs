/*
 * Holds per-axis random limits and rolls one value for each of them on request.
 */
using UnityEngine;
[System.Serializable]
public class RandomTrsData{
	public float Max;
	public float Min;
	public bool IsInterval;
	private float result;
	public float Result 
	{
		get { return result; }
	}
	public float Rand(){
		if (IsInterval) {
			// Float result between Max and Min, rolled on a scale ten times larger and divided
			// back down.
			result=UnityEngine.Random.Range(Max*10,Min*10)/10;
		}else{
			// The integer Range excludes its upper bound, so 0 or 1 picks Max or Min with even
			// odds.
			result=UnityEngine.Random.Range(0,2)==0?Max:Min;
		}
		return result;
	}

}
public class RandomTrs : MonoBehaviour {
	public RandomTrsData ScaleLimit;
	public RandomTrsData PositionXLimit;
	public RandomTrsData PositionYLimit;
	public RandomTrsData PositionZLimit;
	private Transform randomTrs;

	/// <summary>
	/// Rerolls all four stored results, which callers read through Result.
	/// </summary>
	public void RandInit(){
		ScaleLimit.Rand ();
		PositionXLimit.Rand ();
		PositionYLimit.Rand ();
		PositionZLimit.Rand ();
	}
}
