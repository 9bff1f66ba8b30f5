using UnityEngine;
using WelroTro.BSEase;

/// <summary>
/// Tweens a GameObject's local position to a target over a set time, as a component that removes
/// itself. MoveGameObject attaches it and calls InitMove once, which stores the start position and
/// the offset to the target. Each Update advances the elapsed time and turns it into a 0..1
/// fraction. It eases that fraction separately per axis with the optional BSEaseRate objects and
/// places the object at start plus eased offset. When time runs out it invokes the callback and
/// destroys only this component.
/// </summary>
public class BSGameObjectMove : MonoBehaviour {

	private Vector3 rootPosition;
	private Vector3 targetPosition;

	private Vector3 disPosition;

	private float actionRunTime;
	
	private float moveTime;

	private BSEaseRate actionEaseX;
	private BSEaseRate actionEaseY;
	private BSEaseRate actionEaseZ;
	
	private BSActionOverCallBack moveOverCall;
	public delegate void BSActionOverCallBack();

	public static void MoveGameObject(GameObject moveObj, Vector3 targetLocalPosition
	                                  , float moveTime, BSActionOverCallBack moveOverCall = null, BSEaseRate actionEaseX = null, BSEaseRate actionEaseY = null, BSEaseRate actionEaseZ = null) {
		
		// A second move on an object that is already moving is refused with a warning, not
		// stacked.
		if(moveObj.GetComponent<BSGameObjectMove>() == null) {
			BSGameObjectMove bsAction = moveObj.AddComponent<BSGameObjectMove>();
			bsAction.InitMove(targetLocalPosition, moveTime, moveOverCall, actionEaseX, actionEaseY, actionEaseZ);
		} else {
			Debuger.LogWarning("GameObject:" + moveObj.name + "  has BSBezierMove already");
		}
	}

	// Use this for initialization
	void Start () {
	
	}
	
	private void InitMove(Vector3 targetLocalPosition_, float moveTime_, BSActionOverCallBack moveOverCall_ = null, BSEaseRate actionEaseX_ = null, BSEaseRate actionEaseY_ = null, BSEaseRate actionEaseZ_ = null) {
		
		rootPosition = this.gameObject.transform.localPosition;
		targetPosition = targetLocalPosition_;

		disPosition = targetLocalPosition_ - rootPosition;
		moveTime = moveTime_;
		
		actionRunTime = 0;
		moveOverCall = moveOverCall_;
		actionEaseX = actionEaseX_;
		actionEaseY = actionEaseY_;
		actionEaseZ = actionEaseZ_;

	}
	
	// Update is called once per frame
	void Update () {
	
		actionRunTime += Time.deltaTime;
		
		// Clamping keeps the fraction at exactly 1 on the last frame, so the object lands on the
		// target even when deltaTime overshoots.
		if(actionRunTime >= moveTime) {
			actionRunTime = moveTime;
		}
		
		float jingDu = actionRunTime / moveTime;
		
		float x = jingDu;
		// A null ease leaves that axis linear.
		if(actionEaseX != null) {
			x = actionEaseX.upDateTime(jingDu);
		}

		float y = jingDu;
		if(actionEaseY != null) {
			y = actionEaseY.upDateTime(jingDu);
		}

		float z = jingDu;
		if(actionEaseZ != null) {
			z = actionEaseZ.upDateTime(jingDu);
		}
		
		
		this.transform.localPosition = rootPosition + new Vector3(disPosition.x * x, disPosition.y * y, disPosition.z * z);
		if(actionRunTime >= moveTime) {
				
			if(moveOverCall != null) {
				moveOverCall();
			}
			Destroy(this);
		}
	}
}
