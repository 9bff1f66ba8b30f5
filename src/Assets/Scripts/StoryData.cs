/*
 * Plays scripted story sequences triggered by game events. StoryDataList loads GameStory.csv once
 * and groups its rows by story ID into StoryData objects. StoryDataManager, a scene object
 * registered in Awake, finds the story for an event, skips it if StoryLocalData already marks it
 * complete, and spawns a story board from the prefab. When the board finishes, StoryOver records
 * completion and runs the story's optional game function. StoryOverWithFunctionOver then logs a
 * TalkingData event, clears the showing flag and calls the registered callback.
 */
using System.Collections;
using System.Collections.Generic;
using System;

public class StoryDataManager : UnityEngine.MonoBehaviour {
	
	public delegate void StoryOverCallback();
	
	private static StoryDataManager _instance = null;
	
	public UnityEngine.GameObject StoryBoardPrefab;
	
	public StoryOverCallback storyOverCallBack;
	
	private bool isShowStory;
	
	private StoryData nowStoryData;
	
	/// <summary>
	/// Returns null until an instance has run Awake; the most recent Awake wins.
	/// </summary>
	public static StoryDataManager GetInstance()
	{
		return _instance;
	}
	
	void Awake()
	{
		_instance = this;
	}
	
	public bool isShowStoryNow()
	{
		return isShowStory;
	}
	
	/// <summary>
	/// Holds a single callback; a new one replaces the previous one.
	/// </summary>
	public void AddStoryOverCallBack(StoryOverCallback storyOverCallBack_)
	{
		storyOverCallBack = storyOverCallBack_;
	}
	
	public void OnEvent(int gameEventType, string gameEventValue)
	{
		StoryData storyData = StoryDataList.GetInstance().GetData(gameEventType, gameEventValue);
		if(storyData == null)
		{
			Debuger.LogWarning("Could not find story en eventType = " + gameEventType + "  eventValue = " + gameEventValue);
			return;
		}
		if(StoryLocalData.GetInstance().HasCompleteStory(storyData.storyID))
		{
			return;
		}
		// The showing flag and the current story are set before the board is spawned, so StoryOver
		// can read nowStoryData.
		isShowStory = true; 
		nowStoryData = storyData;
		AddStoryBoard(storyData);
	}
	
	public void StoryOverWithFunctionOver()
	{
		// The analytics event is logged first because it reads nowStoryData, which is cleared at
		// the end of this method.
		StoryOverAddTalkingDataEvent();
		isShowStory = false;
		if(storyOverCallBack != null)
		{
			storyOverCallBack();
		}
		nowStoryData = null;
	}
	
	public void StoryOverAddTalkingDataEvent()
	{
		TalkingDataGA.OnEvent("剧情结束" + nowStoryData.storyID, null);
	}
	
	public UnityEngine.GameObject GetStoryBoardGameObject()
	{
		UnityEngine.GameObject storyBoardObject = UnityEngine.Object.Instantiate(StoryBoardPrefab) as UnityEngine.GameObject;
		return storyBoardObject;
	}
	
	public void AddStoryBoard(StoryData storyData)
	{
		if(storyData == null)
		{
			Debuger.LogWarning("AddStoryBoard storyData = null");
			// A null story ends at once, so the over callback still fires.
			StoryOverWithFunctionOver();
			return;
		}
		UnityEngine.GameObject storyBoardObject = GetStoryBoardGameObject();
		// StoryOver is handed to the board as its completion callback.
		storyBoardObject.GetComponent<StoryBoard>().InitWithData(storyData,StoryOver);
	}
	
	public void StoryOver(StoryData storyData)
	{
		// Completion is recorded from nowStoryData and saved before any game function runs, so
		// HasCompleteStory blocks a replay even if that function never reports back.
		StoryLocalData.GetInstance().AddCompleteStory(nowStoryData.storyID);
		if(storyData.functionType == GameFunctionInternalCall.GameFunctionType.GameFunctionNone)
		{
			StoryOverWithFunctionOver();
			return;
		}
		// The function reports back through StoryOverFunctionCallOver, which ignores its status
		// value.
		GameFunctionInternalCall.CallFunction(storyData.functionType, storyData.functionValue, StoryOverFunctionCallOver);
	}
	
	public void StoryOverFunctionCallOver(int functionCallStatue)
	{
		StoryOverWithFunctionOver();
	}
}



public class StoryData
{
	public int storyID = 0;
	
	public int gameEventType = 0;
	public string gameEventValue;
	
	public IList<StoryDataCell> dataCells;
	
	public GameFunctionInternalCall.GameFunctionType functionType = GameFunctionInternalCall.GameFunctionType.GameFunctionNone;
	public string functionValue = null;
	
	/// <summary>
	/// The story's ID, event and function are copied from its first cell. A null cell only logs,
	/// leaving the defaults and a null dataCells.
	/// </summary>
	public StoryData(StoryDataCell dataCell)
	{
		if(dataCell == null)
		{
			Debuger.LogWarning("StoryData init fail , StoryDataCell == null!");
			return;
		}
		storyID = dataCell.storyID;
		gameEventType = dataCell.gameEventType;
		gameEventValue = dataCell.gameEventValue;
		functionType = dataCell.functionType;
		functionValue = dataCell.functionValue;
		dataCells = new List<StoryDataCell>();
		dataCells.Add(dataCell);
	}
	public void AddDataCell(StoryDataCell dataCell)
	{
		if(dataCell == null)
		{
			Debuger.LogWarning("StoryData AddDataCell fail , StoryDataCell == null!");
			return;
		}
		// Cells from another story are logged and rejected.
		if(dataCell.storyID != storyID)
		{
			Debuger.LogWarning("StoryData AddDataCell fail , StoryDataCell.storyID is not the same with StoryData.storyID");
			return;
		}
		dataCells.Add(dataCell);
	}
}

public class StoryDataCell
{
	public enum StoryImageSide
	{
		StoryImageSideLeft = -1,
		StoryImageSideRight = 1
	}
	public int storyID = 0;
	
	public int gameEventType = 0;
	public string gameEventValue = null;
	
	public int storyCellIndex = 0;
	
	public string storyImage = null;
	
	public int imageScaleX = 1;
	
	public float storyImageFixPositionX = 0f;
	
	public StoryImageSide imageSide;
	
	public string storyText = null;
	
	public float storyTextFixPositionX = 0f;
	
	public GameFunctionInternalCall.GameFunctionType functionType = GameFunctionInternalCall.GameFunctionType.GameFunctionNone;
	public string functionValue = null;
	
	private static char[] connectorCharSplit = new char[]{';'};
	
	/// <summary>
	/// A shared static read cursor, reset to 0 at the start of each row.
	/// </summary>
	private static int readDataIndex = 0;
	
	public StoryDataCell(string stringData)
	{
		readDataIndex = 0;
		// A row has twelve ';'-separated fields in the order read below. A short row throws
		// IndexOutOfRangeException, which StoryDataList catches and logs.
		string[] csvValues = stringData.Split(connectorCharSplit);
		storyID = GetIntValue(csvValues, readDataIndex++);
		gameEventType = GetIntValue(csvValues, readDataIndex++);
		gameEventValue = csvValues[readDataIndex++];
		storyCellIndex = GetIntValue(csvValues, readDataIndex++);
		storyImage = csvValues[readDataIndex++];
		// This field is parsed directly rather than through GetIntValue, so an empty value throws
		// instead of becoming 0.
		imageSide = (StoryImageSide)int.Parse(csvValues[readDataIndex++]);
		storyText = csvValues[readDataIndex++];
		storyTextFixPositionX = GetFloatValue(csvValues, readDataIndex++);
		storyImageFixPositionX = GetFloatValue(csvValues, readDataIndex++);
		imageScaleX = GetIntValue(csvValues, readDataIndex++);
		// An empty or zero scale field reads as 0 and is replaced with 1.
		if(imageScaleX == 0)
		{
			imageScaleX = 1;
		}
        functionType = (GameFunctionInternalCall.GameFunctionType)GetIntValue(csvValues, readDataIndex++);
		functionValue = csvValues[readDataIndex++];
	}
	/// <summary>
	/// An empty field gives 0; any other non-numeric text throws.
	/// </summary>
	public static int GetIntValue(string[] stringValues, int index)
	{
		string stringValue = stringValues[index];
		if(stringValue == string.Empty)
		{
			return 0;
		}
		return int.Parse(stringValue);
	}
	
	public static float GetFloatValue(string[] stringValues, int index)
	{
		string stringValue = stringValues[index];
		if(stringValue == string.Empty)
		{
			return 0f;
		}
		return float.Parse(stringValue);
	}
}
	
public class StoryDataList
{
	
	private IList<StoryData> dataList;
	
	private string fileName = "GameStory.csv";
	
	public StoryDataList()
	{
		_instance = this;
		LoadData(fileName);
	}
	
	private static StoryDataList _instance = null;
	public static StoryDataList GetInstance()
	{
		if(_instance == null)
		{
			_instance = new StoryDataList();
		}
		return _instance;
	}
	
	private void LoadData(string _fileName)
	{
		InitData(TextFileReader.ReadFile(_fileName, "common/"));
	}
	
	private void InitData(string dataString)
	{
		dataString = dataString.Replace("\r\n", "\r");
		dataString = dataString.Replace("\n", "\r");
		string [] csvValues = dataString.Split(new char[]{'\r'});

        dataList = new List<StoryData>();
		
		
		StoryDataCell dataCell;
		
		StoryData data = null;
		
        // Starts at 1 to skip the header row; empty rows are skipped too.
        for (int i = 1; i < csvValues.Length; i++)
		{
			if(csvValues[i] == string.Empty)
			{
				continue;
			}
			try
			{
				dataCell = new StoryDataCell(csvValues[i]);
			}
			catch(Exception e)
			{
				Debuger.LogError("=======Init StoryData error ========= "+e.ToString());
				continue;
			}
			// Rows are grouped by story ID. For row IDs 1, 1, 2, 1, story 1 gets three cells (the
			// last one found again through GetData) and story 2 gets one.
			if(data == null || data.storyID != dataCell.storyID)
			{
				data = GetData(dataCell.storyID);
				if(data == null)
				{
					data = new StoryData(dataCell);
					dataList.Add(data);
				}
				else
				{
					data.AddDataCell(dataCell);
				}
			}
			else
			{
				data.AddDataCell(dataCell);
			}
		}
	}
	
	public StoryData GetData(int LevelID)
	{
		for(int i = 0; i < dataList.Count; i++)
		{
			if(dataList[i].storyID == LevelID)
			{
				return dataList[i];
			}
		}
		return null;
	}
	
	/// <summary>
	/// Returns the first story whose event type and value both match, or null.
	/// </summary>
	public StoryData GetData(int gameEventType , string gameEventValue)
	{
		for(int i = 0; i < dataList.Count; i++)
		{
			if(dataList[i].gameEventType == gameEventType && dataList[i].gameEventValue == gameEventValue)
			{
				return dataList[i];
			}
		}
		return null;
	}
}
