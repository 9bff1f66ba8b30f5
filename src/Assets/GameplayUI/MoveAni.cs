/*
 * Slides the object's local position toward targetPos at a fixed rate per axis, snaps onto it at
 * the last step and then runs a callback once. Move must be called by someone each frame.
 */
using UnityEngine;


public class MoveAni : MonoBehaviour {

	public delegate void MoveDelegate();	
	public MoveAni.MoveDelegate delMove = null; 
	
	public float moveX;
	public float moveY;
	public Vector3 targetPos = new Vector3(-1, 3.2f, 0 );
	
	
	public float speed = 3f;
	// Use this for initialization
	void Start () {
		
		InitMove();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	
	public virtual void InitMove()
	{
		// speed works as a duration in seconds: going from (2, 0.2) to (-1, 3.2) with speed 3
		// gives -1 and 1 units per second.
		moveX = (targetPos.x-transform.localPosition.x)/speed;
		moveY = (targetPos.y-transform.localPosition.y)/speed;
		
		
	}
	public virtual void Move()
	{
		
		float t = Time.deltaTime;
		
		
		Vector3 posv3 = transform.localPosition;
		
		float dir = posv3.x-targetPos.x;
		float dirY = posv3.y-targetPos.y;
		
		if(Mathf.Abs(t*moveX) > Mathf.Abs(dir)
			|| Mathf.Abs(t*moveY) > Mathf.Abs(dirY))
		{
			transform.localPosition = targetPos;
			
			MoveOver();
		}else{
			transform.localPosition = new Vector3(posv3.x+t*moveX,posv3.y+t*moveY,posv3.z);
		}
		
		
	}
	
	public virtual void MoveOver()
	{
		if(delMove != null)
		{
			delMove();
			delMove = null;
		}	
	}
	
	
	public virtual void SetMoeOverCal(MoveAni.MoveDelegate del)
	{
		delMove = del;
	}
	
	
	
	
	
	
}
