/*
 * Keeps one lazily created ActivityTasks object. GetInstance creates it on the first call and
 * returns that same object afterwards, and callers read and write its public fields directly.
 */
using System.Collections;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
public class ActivityTasks {
	public int day; //开服第几天
	public string[] propicon;  //道具icon
	public string[] number;
	public bool yes_no;	 //是否已领取
	public ArrayList SilpDays;//前几天的任务集合
	private static ActivityTasks _instance =null;
	public static ActivityTasks GetInstance(){
		
		if(_instance==null)
		{
			
			_instance=new ActivityTasks();
		}
		return _instance;
	}
}
