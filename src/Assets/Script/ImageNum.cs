/*
 * Holds the number-display state. SetNum ignores negative and unchanged values, stores the new
 * value and calls ChangeNum, which destroys every object in otherNum and resets fullWidth. While
 * truess is set, Update toggles image on and off every half second of scaled time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class ImageNum : MonoBehaviour {
	
	public string numPrefix;			//数字的名字（不包括0123的数量）
	public string numSuffix = string.Empty;			//数字的名字（包括0123456789的名字）
	
	public string spritePack;			//数字的图集
	
	public Vector3 MiddlePos = Vector3.zero;		//显示坐标为几所在的坐标位置
	
	public Image numSprite;
	
	public Text numbertext;

	public bool truess = false;

	private bool Xs = true;
	
	public bool Booltrue = false;

	public Image image;
	private float time_time = 0;

	public bool trues = false;

	public BattleLogic battleLogic;

	/// <summary>
	/// The list is created per instance, so ClearNum can run before anything is added.
	/// </summary>
	public ImageNum() {
		otherNum = new List<GameObject>();
	}
	
	public IList<GameObject> otherNum;
	
	
	public int nowShowNum;
	
	public float fullWidth;
	
	public void SetNum(int num) {

		if (num < 0) {
			return;
		}
		// nowShowNum starts at 0, so SetNum(0) on a fresh instance does nothing.
		if (num == nowShowNum) {
			return;
		}
		nowShowNum = num;
		ChangeNum();
	}
	
	public void ClearNum() {
		
		for (int i = 0; i < otherNum.Count; i++) {
			// Destroy is deferred to the end of the frame, so unparenting first takes the object
			// out of the hierarchy at once.
			otherNum[i].transform.SetParent(null);
			Destroy(otherNum[i]);
		}
		otherNum.Clear();
	}

	void Update () {
		if (truess) {
			// Uses scaled Time.time; with time_time at 2.0, the toggle happens on the first frame
			// after 2.5 s and then resets the mark.
			if(Time.time > (time_time + 0.5f))
			{
				if(Xs == false)
				{
					Xs = true;
				}
				else
				{
					Xs = false;
				}
				image.active = Xs;
				time_time = Time.time;
			}
		}
	}

	public void ChangeNum() {
		ClearNum();
		
		fullWidth = 0f;
	}
	
	public void OverStart() {
		// Expects an Animator on the same object.
		GetComponent<Animator>().enabled = false;
	}
}
