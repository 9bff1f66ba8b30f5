/*
 * Base for data records that load themselves through overridable string, value-list or JSON hooks,
 * and save their public instance fields as one '|'-joined string.
 */
using UnityEngine;
using  WelroTro;
using System.Reflection;
using LitJson;

public class GameDataCellBase{

	static char[] SplitLocalDataChar = new char[]{'|'};

	protected static int ReadDataIndex = 0;


	public virtual void InitWithString(string dataString)
	{

	}

	public virtual void InitWithValues(params string[] values)
	{

	}

	public virtual void InitWithJson(JsonData jsonData)
	{
		
	}


	public static string[] GetValuesWithStirng(string stringValue)
	{	
		if(stringValue == null)
		{
			return null;
		}
		return stringValue.Split(SplitLocalDataChar);
	}
	
	public virtual string GetSaveString()
	{
		string returnString = string.Empty;
		
		System.Type dType = this.GetType();
		
		FieldInfo[] infos = dType.GetFields(BindingFlags.Instance | BindingFlags.Public);
		for(int i = 0; i < infos.Length; i++)
		{
			object localValue = infos[i].GetValue(this);
			// A null field adds an empty segment, so fields null and 5 save as '|5'. The bar goes
			// only between fields, so n fields give n-1 bars.
			returnString += localValue != null ? localValue.ToString() : string.Empty;
			if(i < infos.Length - 1)
			{
				returnString += SplitLocalDataChar[0].ToString();
			}
			
		}
		
		return returnString;
	}

}
