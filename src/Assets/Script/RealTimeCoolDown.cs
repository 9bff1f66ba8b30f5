/*
 * Every frame, unless timeScale is 0, shows the time left until EndTime on the local clock as
 * HH:MM:SS, or 00:00:00 once it has passed.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class RealTimeCoolDown : MonoBehaviour {
	
	public Text showText;
	
	private DateTime EndTime;
	
	public void SetEndTime(DateTime newEndTime)
	{
		EndTime = newEndTime;
	}
	
	void Update () 
	{
		if (Time.timeScale == 0) {
			return;
		}
		
		ShowRemainingTime();
	}
	
	public void ShowRemainingTime()
	{
		if (showText == null) {
			return;	
		}
		
		TimeSpan endSpan = EndTime - DateTime.Now;
		if (endSpan.TotalMilliseconds < 0) {
			showText.text = "00:00:00";
			return ;
		}
		
		string timeStr = string.Empty;
		
		// Uses only the Hours component, so days are left out: 1 day 2 h shows "02". The digits
		// are split with /10 and %10, so 5 h gives "05".
		timeStr = timeStr + (string.Empty + endSpan.Hours/10) + (string.Empty + endSpan.Hours%10) + ":";
		timeStr = timeStr + (string.Empty + endSpan.Minutes/10) + (string.Empty + endSpan.Minutes%10) + ":";
		timeStr = timeStr + (string.Empty + endSpan.Seconds/10) + (string.Empty + endSpan.Seconds%10);
		showText.text = timeStr;	
	}
}
