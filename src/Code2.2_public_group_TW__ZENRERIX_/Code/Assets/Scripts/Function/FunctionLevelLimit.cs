/*
 * Keeps the minimum player level at which each game function unlocks. A lazily created singleton
 * loads the list from local storage, ReceiveServerData replaces it with the server's JSON array,
 * and SaveFunctionLevelLimitDatas writes it back. Lookups scan the list by function ID and return
 * 0 for unknown IDs.
 */
using UnityEngine;
using System.Collections;
using LitJson;
using WelroTro;

public class FunctionLevelLimit {

	private ArrayList dataList;

	public FunctionLevelLimit()
	{
		InitFunctionLevelLimitData();
	}

	static FunctionLevelLimit _instance = null;
	
	static string saveDataKey = "FunctionLevelLimit";
	
	static char[] connectorChar = new char[]{'|'};
	static string connectorString = "|";
	
	
	static char[] connectorCharSec = new char[]{'&'};
	static string connectorStringSec = "&";
	
	public static FunctionLevelLimit GetInstance()
	{
		if(_instance == null)
		{
			_instance = new FunctionLevelLimit();
		}
		return _instance;
	}

	public void InitFunctionLevelLimitData()
	{
		dataList = new ArrayList();

		string saveData = WelrotroSave.GetString(saveDataKey);
		// With no saved data the list stays empty, so every lookup returns 0 until server data
		// arrives.
		if(saveData == null || saveData.Equals(string.Empty))
		{
			return;
		}
		// Entries are joined by '&' and each reads 'functionID|level'. For example, '1|5&3|10'
		// gives function 1 at level 5 and function 3 at level 10.
		string[] dataStrings = saveData.Split(connectorCharSec);
		
		for(int i = 0 ; i < dataStrings.Length;i++)
		{
			string[] valueStrings = dataStrings[i].Split(connectorChar);
			
			// Each entry must hold two integers split by '|'.
			int functionID = int.Parse(valueStrings[0]);
			int level = int.Parse(valueStrings[1]);

			

			dataList.Add(new FunctionLevelLimitData(functionID, level));
		}

	}

	public void SaveFunctionLevelLimitDatas()
	{
		string saveString = string.Empty;
		for(int i = 0 ; i < dataList.Count;i++)
		{
			FunctionLevelLimitData data = (FunctionLevelLimitData)dataList[i];
			saveString += data.GetSaveString();
			if(i != dataList.Count - 1)
			{
				saveString += connectorStringSec;
			}
		}

		WelrotroSave.SetString(saveDataKey,saveString);
	}

	public string GetFunctionLevelLimit(params FunctionID[] ids)
	{
		string rtnVale = string.Empty;
		for(int i = 0; i < ids.Length;i++)
		{
			// For example, ids Sign and CopyUI with limits 5 and 0 give '5,0'.
			rtnVale += GetFunctionLevelLimit((int)ids[i]);
			if(i != ids.Length - 1)
			{
				rtnVale += ",";
			}
		}
		return rtnVale;
	}

	public enum FunctionID
	{
		FunctionCharacter = 1,//角色
		FunctionCopyLevel = 2,//副本
		FunctionMoneyCat = 3, //摇钱猫
		FunctionMoneyTree = 4, //摇钱树
		FunctionSign = 5, //签到
		FunctionTimeLevel = 6, //定时挑战
		FunctionCopyUI = 7, //副本界面
	}


	public void ReceiveServerData(JsonData functionLevelLimitData)
	{
		if(functionLevelLimitData == null)
		{
			return ;
		}
		
		// The server list replaces the old one. It is not stored until SaveFunctionLevelLimitDatas
		// is called.
		dataList = new ArrayList();
		
		for(int i = 0; i <  functionLevelLimitData.Count; i++)
		{
			JsonData data = functionLevelLimitData[i];
			
			// id and level arrive as JSON strings, so they are cast to string and then parsed.
			int functionID = int.Parse((string)data["id"]);
			int level = int.Parse((string)data["level"]);
			
			dataList.Add(new FunctionLevelLimitData(functionID, level));
		}
	}

	public FunctionLevelLimitData GetData(int functionID)
	{
		for(int i = 0;i < dataList.Count; i++)
		{
			FunctionLevelLimitData data = (FunctionLevelLimitData)dataList[i];
			if(data.functionID == functionID)
			{
				return data;
			}
		}
		return null;
	}
		
	public int GetFunctionLevelLimit(int functionID)
	{
		for(int i = 0;i<dataList.Count;i++)
		{
			FunctionLevelLimitData data = (FunctionLevelLimitData)dataList[i];
			if(data.functionID == functionID)
			{
				return data.LevelLimit;
			}
		}
		// An unlisted function returns 0, the same as a limit of 0.
		return 0;
	}

	public class FunctionLevelLimitData
	{
		public int functionID;
		public int LevelLimit;

		public FunctionLevelLimitData(int functionID_, int LevelLimit_)
		{
			functionID = functionID_;
			LevelLimit = LevelLimit_;
		}

		public string GetSaveString()
		{
			return functionID.ToString() + "|" + LevelLimit.ToString(); 
		}
	}

}
