using UnityEngine;

/// <summary>
/// Moves a train back and forth as a six-state loop: a first move, a second move that slows down, a
/// random wait, a return that speeds up, a last return, another wait, then it wraps around.
/// CheckTrainStatus sets each state's endpoints, speed, direction sign and animator speed. Update
/// hands moving states to TrainWalkMoving and waiting states to TrainWaiting. Each of these
/// advances nowStatus by one when it finishes and calls CheckTrainStatus again.
/// </summary>
public class TrainAnimation : MonoBehaviour
{
		/// <summary>
		/// States run in declared order; TrainMax only marks the wrap and is reset to TrainMove1.
		/// </summary>
		public enum TrainStatus{
	
			TrainMove1,
			TrainMove2,
			TrainWait1,
			TrainMove3,
			TrainMove4,
			TrainWait2,
			TrainMax
		}
	
		//缓动路线
		public Transform trainTransform;
		public Vector3 move1Point0;
		public Vector3 move1Point1;
		public Vector3 move2Point0;
		public Vector3 move2Point1;
	
		public Vector3 move1Rotation;
		public Vector3 move2Rotation;
	
		public float move1Time;
		public float moveSpeedSlowPersent;
		public float waitTimeMin;
		public float waitTimeMax;
		private float waitTime;
		public Animator animator;

		private TrainStatus nowStatus;
		private float movingTime;
		private float waitingTime;
		Vector3 moveSpeed;
		Vector3 moveSpeedSlow;
		Vector3 moveSpeedRoot;
	
		Vector3 moveStartPos;
		Vector3 moveEndPos;
		float maxMoveSqrMagnitude;
		float speedSide = 1;
	
		// Use this for initialization
		void Start () {
			// Base velocity covers segment 1 in move1Time. Every moving state travels along this
			// vector scaled by speedSide, and uses its endpoints only for the start point and the
			// distance.
			moveSpeedRoot = (move1Point1 - move1Point0 )/move1Time;
			animator.speed = 1f;
			nowStatus = TrainStatus.TrainMove1;
			CheckTrainStatus();

		}
		
		void CheckTrainStatus () {
			
			if(nowStatus == TrainStatus.TrainMax) {
				nowStatus = TrainStatus.TrainMove1;
			}
		
			// Resetting speed each state keeps the slowdown of one move from carrying into the
			// next.
			moveSpeed = moveSpeedRoot;
			moveSpeedSlow = Vector3.zero;
		
			if(nowStatus == TrainStatus.TrainMove1) {
				moveStartPos = move1Point0;
				moveEndPos = move1Point1;
				speedSide = 1;
				animator.speed = 1f;
				movingTime = 0;
			
			} else if(nowStatus == TrainStatus.TrainMove2) {
				moveStartPos = move2Point0;
				moveEndPos = move2Point1;
				speedSide = -1;
				// Speed shrinks each second by moveSpeedSlowPersent of the base: with 0.5, after
				// one second the speed is half the base.
				moveSpeedSlow = moveSpeed * moveSpeedSlowPersent;
			
				animator.speed = -1f;
				movingTime = 0;
			} else if(nowStatus == TrainStatus.TrainWait1) {
				animator.speed = 0f;
				waitTime = Random.Range(waitTimeMin, waitTimeMax);
				waitingTime = 0;
			} else if(nowStatus == TrainStatus.TrainMove3) {
				moveStartPos = move2Point1;
				moveEndPos = move2Point0;
				speedSide = 1;
				// Starts from zero speed and grows at the same rate, so the offset rises with the
				// square of elapsed time.
				moveSpeedSlow = - moveSpeed * moveSpeedSlowPersent;
				moveSpeed = Vector3.zero;
				animator.speed = 1f;
			
				movingTime = 0;
			} else if(nowStatus == TrainStatus.TrainMove4) {
				moveStartPos = move1Point1;
				moveEndPos = move1Point0;
				speedSide = - 1;
				movingTime = 0;
			} else if(nowStatus == TrainStatus.TrainWait2) {
				animator.speed = 0f;
				waitTime = Random.Range(waitTimeMin, waitTimeMax);
				waitingTime = 0;
			}
		
			// The stop test compares squared lengths, so no square root is taken per frame.
			maxMoveSqrMagnitude = (moveStartPos - moveEndPos).sqrMagnitude; 
		}
	
		void Update () {
		
			if(nowStatus == TrainStatus.TrainMove1 || nowStatus == TrainStatus.TrainMove2 
			   || nowStatus == TrainStatus.TrainMove3 || nowStatus == TrainStatus.TrainMove4) {
				TrainWalkMoving();
			} else if(nowStatus == TrainStatus.TrainWait1 || nowStatus == TrainStatus.TrainWait2) {
				TrainWaiting();
			}
		
		}
	
		/// <summary>
		/// 开始移动路线.
		/// </summary>
		private void TrainWalkMoving() {
			movingTime += Time.deltaTime;
		
			moveSpeed -= moveSpeedSlow * Time.deltaTime;
		
			Vector3 targetPos = movingTime * moveSpeed * speedSide;
			if(targetPos.sqrMagnitude >= maxMoveSqrMagnitude) {
				trainTransform.localPosition = moveEndPos;
				// Snapping to moveEndPos absorbs overshoot. Stepping past TrainWait2 yields
				// TrainMax, which CheckTrainStatus wraps.
				nowStatus = nowStatus + 1;
				CheckTrainStatus();
				return;
			}
		
			trainTransform.localPosition = moveStartPos + targetPos;
		
		}
	
		/// <summary>
		/// 开始等待
		/// </summary>
		private void TrainWaiting() {
			waitingTime += Time.deltaTime;
			if(waitingTime >= waitTime) {
				nowStatus = nowStatus + 1;
				CheckTrainStatus();
			}
		}
}
