using UnityEngine;
using WelroTro.BSEase;

/// <summary>
/// Moves its object along a cubic Bezier curve in local space over moveTime seconds, then removes
/// itself.
/// </summary>
public class BSBezierMove : MonoBehaviour {
	
	private Vector3 rootPosition;
	private Vector3 targetPosition;

	private Vector3 movePosition;

	private Vector3 p1;
	private Vector3 p2;
	
	private float actionRunTime;

	private float moveTime;

	private BSActionOverCallBack moveOverCall;
	public delegate void BSActionOverCallBack();

	/// <summary>
	/// Moves the game object.
	/// </summary>
	/// <param name="moveObj">Move object.</param>
	/// <param name="targetLocalPosition">Target local position.</param>
	/// <param name="moveTime">Move time.</param>
	/// <param name="p1">P1.</param>
	/// <param name="p2">P2.</param>
	/// <param name="moveOverCall">Move over call.</param>
	public static void MoveGameObject(GameObject moveObj, Vector3 targetLocalPosition
	                                  , float moveTime, Vector3 p1, Vector3 p2, BSActionOverCallBack moveOverCall = null) {

		// Only one move per object runs at a time; a second request while one is running is
		// dropped with a warning.
		if(moveObj.GetComponent<BSBezierMove>() == null) {
			BSBezierMove bsAction = moveObj.AddComponent<BSBezierMove>();
			bsAction.InitMove(targetLocalPosition, moveTime, p1, p2, moveOverCall);
		} else {
			Debuger.LogWarning("GameObject:" + moveObj.name + "  has BSBezierMove already");
		}
	}
	
	// Use this for initialization
	void Start () {
	
	}

	/// <summary>
	/// Inits the move.
	/// </summary>
	/// <param name="targetLocalPosition_">Target local position.</param>
	/// <param name="moveTime_">Move time.</param>
	/// <param name="p1_">P1.</param>
	/// <param name="p2_">P2.</param>
	/// <param name="moveOverCall_">Move over call.</param>
	private void InitMove(Vector3 targetLocalPosition_, float moveTime_, Vector3 p1_, Vector3 p2_, BSActionOverCallBack moveOverCall_ = null) {

		rootPosition = this.gameObject.transform.localPosition;
		targetPosition = targetLocalPosition_;

		// The curve is built as an offset from the start position, so p1 and p2 are also offsets
		// from the start, not absolute positions.
		movePosition = targetPosition - rootPosition;
		p1 = p1_;
		p2 = p2_;
		moveTime = moveTime_;

		actionRunTime = 0;
		moveOverCall = moveOverCall_;
	}


	// Update is called once per frame
	void Update () {

		actionRunTime += Time.deltaTime;

		// Clamping makes the last frame evaluate at exactly t = 1, so the object ends on the
		// target.
		if(actionRunTime >= moveTime) {
			actionRunTime = moveTime;
		}

		float jingDu = actionRunTime / moveTime;
		
		// The curve runs from offset zero to movePosition, and Bezierat returns d at t = 1.
		float x = BSEaseRate.Bezierat(0, p1.x, p2.x, movePosition.x, jingDu);
		float y = BSEaseRate.Bezierat(0, p1.y, p2.y, movePosition.y, jingDu);
		float z = BSEaseRate.Bezierat(0, p1.z, p2.z, movePosition.z, jingDu);

		transform.localPosition = rootPosition + new Vector3(x, y, z);
		if(actionRunTime >= moveTime) {

			if(moveOverCall != null) {
				moveOverCall();
			}
			// Destroy is deferred to the end of the frame, so a new move started from the callback
			// in this frame is rejected by the check in MoveGameObject.
			Destroy(this);
		}

	}
}
