/*
 * Keeps named countdowns in whole seconds, takes one second off each entry every elapsed second,
 * and subtracts the paused seconds on resume. Entries that reach zero are removed. It also formats
 * a second count as a day, hour, minute and second text.
 */
using UnityEngine;
using System.Collections.Generic;

public class GlobleTime : MonoBehaviour
{
	public static GlobleTime instance;
	
	Dictionary<string,int> timeDic = new Dictionary<string,int>();
	
	List<string> deleteList = new List<string>();
	
	List<string> modifyList = new List<string>();
	
	float upTime;
	
	void Awake()
	{
		instance = this;
	}

	void Update()
	{
		upTime += Time.deltaTime;
        if (upTime >= 1)
        {
            // Subtracting 1 keeps the fractional remainder; a single frame longer than 2 seconds
            // still ticks only once.
            upTime -= 1;
            SetDicTimes(1);
        }
	}
	
	void SetDicTimes(int num)
	{
		// Keys are collected first and changed after the loop, because changing a Dictionary while
		// enumerating it throws.
		foreach(string key in timeDic.Keys)
		{
			// A value equal to num is deleted, e.g. 3 with num 3; GetTimeValue then returns 0.
			if(timeDic[key]-num>0)
			{
				modifyList.Add(key);
			}
			else
			{
				deleteList.Add(key);
			}
		}
		
		for(int i=0;i<modifyList.Count;i++)
		{
			timeDic[modifyList[i]]-=num;
		}
		
		for(int i=0;i<deleteList.Count;i++)
		{
			timeDic.Remove(deleteList[i]);
		}
		
		modifyList.Clear();
		deleteList.Clear();
	}
	
	
	/// <summary>
	/// An existing key is overwritten with the new value, not added to.
	/// </summary>
	public void AddTimeKey(string key,int value)
	{
		if(timeDic.ContainsKey(key))
		{
			timeDic[key]=value;
		}
		else
		{
			timeDic.Add(key,value);
		}
	}
	
	public int GetTimeValue(string key)
	{
		if(timeDic.ContainsKey(key))
		{
			return timeDic[key];
		}
		else
		{
			return 0;
		}
	}
	
	float time;
	
	void OnApplicationPause(bool isPause)
	{
		if(isPause)
		{
			time = Time.realtimeSinceStartup;
		}
		else
		{
			// Truncated to whole seconds, e.g. a 2.9 second pause subtracts 2, and the fraction is
			// lost.
			int temp = (int)(Time.realtimeSinceStartup-time);
			
			SetDicTimes(temp);
		}
	}


	/// <summary>
	/// Shows only the two largest units: 90061 gives "1天1小时" and drops the minute and second; 3661
	/// gives "1小时1分".
	/// </summary>
	public static string GetyTimeStringTypeOne(int temp)
	{
		System.TimeSpan span = new System.TimeSpan(0,0,temp);
		if(span.Days>0)
		{
			if(span.Hours<=0)
			{
				return span.Days+"天";
			}
			else
			{
				return span.Days+"天"+span.Hours+"小时";
			}
		}
		else if(span.Hours>0)
		{
			if(span.Minutes<=0)
			{
				return span.Hours+"小时";
			}
			else
			{
				return span.Hours+"小时"+span.Minutes+"分";
			}
		}
		else if(span.Minutes>0)
		{
			if(span.Seconds<=0)
			{
				return span.Minutes+"分";
			}
			else
			{
				return span.Minutes+"分"+span.Seconds+"秒";
			}
		}
		else if(span.Seconds<0)
		{
			return "0秒";
		}
		else
		{
			return span.Seconds+"秒";
		}
	}
}
