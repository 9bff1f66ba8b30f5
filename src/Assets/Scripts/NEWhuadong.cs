/*
 * Slides this panel vertically between two pages. MoveToIndex sets a target y of 3266 + index *
 * 901, and Update eases the transform toward it.
 */
using UnityEngine;

public class NEWhuadong : MonoBehaviour {
	public ActiveUI activeui;
	public float Changescreen;
	float smooth = 6;
	public int nowIndex = 1;
	public bool moveOver = true;
	public Vector3 nowTargetPos = new Vector3(0,3266,0);

	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
		UpDatePostion();
	}


	void UpDatePostion()
	{
		if (moveOver)
		{
			return;
		}
		
		// Each frame covers a deltaTime * 6 share of the remaining distance, so the panel slows as
		// it nears the target.
		transform.localPosition = Vector3.Lerp(transform.localPosition , nowTargetPos , Time.deltaTime * smooth);
	}


	//显示子界面
	public void MoveToIndex(int newIndex)
	{
		// Starting at index 1 with moveOver true, the left button does nothing until the right
		// button has been pressed.
		if (nowIndex == newIndex)
		{
			return;
		}
		nowIndex = newIndex;

		
		// Index 1 gives y = 4167 and index 0 gives y = 3266.
		nowTargetPos = new Vector3(0, 3266 + nowIndex * 901 , 0);
		
		moveOver = false;

	}

	public void ClickLeftPageButton()
	{
		
		
		MoveToIndex(1);

	}
	
	public void ClickRightPageButton()
	{
		
		MoveToIndex(0);
	}
}
