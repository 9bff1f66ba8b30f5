/*
 * Runs a seconds countdown label kept in GlobleTime under the key TimeDown. CountDown stores the
 * callbacks and registers the start value. Update reads the value back each frame, calls once
 * every second and calls end once the count reaches zero.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
public class TimeDown : MonoBehaviour {
	public Text CountdownNumTxt;
	public int TimeNum;
	private float upTime;
	private Action once;
	private Action end;
	void Start () {
		
	}
	public void CountDown(int num,Action once,Action end){
		this.once = once;
		this.end = end;
		TimeNum = num;
		RefreshCountdownNumTxt();
		// Every instance uses the same key, so they share one countdown value.
		GlobleTime.instance.AddTimeKey("TimeDown", TimeNum);
	}	
	void Update ()
	{
		TimeNum = GlobleTime.instance.GetTimeValue("TimeDown");
		RefreshCountdownNumTxt();
		upTime += Time.deltaTime;
		if (upTime >= 1)
		{
			// Reset to 0 instead of subtracting, so the leftover fraction of a second is dropped.
			upTime = 0;
			if (once != null) {
				once();
			}
		}
		if(TimeNum <= 0 && end != null){
			end();
			TimeOver();
		}
			
	}
	public void RefreshCountdownNumTxt()
	{
		CountdownNumTxt.gameObject.SetActive(true);
		// Negative counts show as 00:00:00.
		CountdownNumTxt.text = GetTime(TimeNum<0?0:TimeNum);
	}
	public void TimeOver(){
		CountdownNumTxt.gameObject.SetActive(false);
	}
	public static string GetTime(int fixedTime){
		TimeSpan ts1 = new TimeSpan(0,0,fixedTime);
		// Days are folded into the hours: 3725 gives 01:02:05 and 90000 gives 25:00:00.
		return string.Format("{0:00}:", ts1.Days * 24 + ts1.Hours) + string.Format("{0:00}:", ts1.Minutes) + string.Format("{0:00}", ts1.Seconds);
	}
}
