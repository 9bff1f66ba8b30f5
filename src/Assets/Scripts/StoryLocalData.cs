/*
 * Remembers which story IDs have been completed, saving them under the save key as a '|'-joined
 * list such as "3|7|12". The singleton loads the list on first use. Each new completion is saved
 * at once, server data is merged in, and GetStoryData packages the same joined string for upload.
 */
using System.Collections;

public class StoryLocalData
{
	private static StoryLocalData _instance = null;
	
	private ArrayList dataList;
	
	private static string saveDataKey = "StoryLocalData";
	
	private static char[] connectorChar = new char[]{'|'}; 
	
	private static string connectorString = "|";
	
	public StoryLocalData()
	{
		InitStoryData();
	}
	
	public static StoryLocalData GetInstance()
	{
		if(_instance == null)
		{
			_instance = new StoryLocalData();
		}
		return _instance;
	}
	
	public void InitStoryData()
	{
		dataList = new ArrayList();
		string dataString = WelroTro.WelrotroSave.GetString(saveDataKey);
		// A missing or empty save leaves the list empty.
		if(dataString == null || dataString.Equals(string.Empty))
		{
			return;
		}
		string[] stringValues = dataString.Split(connectorChar);
		for(int i =0; i < stringValues.Length; i++)
		{
			// A non-numeric entry makes int.Parse throw.
			int storyID = int.Parse(stringValues[i]);
			dataList.Add(storyID);
		}
	}
	
	public bool HasCompleteStory(int storyID)
	{
		if(dataList.Contains(storyID))
		{
			return true;
		}
		return false;
	}
	
	public void AddCompleteStory(int storyID)
	{
		// A duplicate ID is ignored and triggers no save.
		if(!dataList.Contains(storyID))
		{
			dataList.Add(storyID);
			SaveStoryDatas();
		}
	}
	
	public void SaveStoryDatas()
	{
		string saveString = string.Empty;
		for(int i = 0; i < dataList.Count;i++)
		{
			int storyID = (int)dataList[i];
			saveString += storyID;
			// The separator goes between entries only, with none at the end.
			if(i != dataList.Count -1)
			{
				saveString += connectorString;
			}
		}
		WelroTro.WelrotroSave.SetString(saveDataKey,saveString,true);
	}
	
	public ArrayList GetStoryData()
	{
		string saveString = string.Empty;
		for(int i = 0; i < dataList.Count;i++)
		{
			int storyID = (int)dataList[i];
			saveString += storyID;
			if(i != dataList.Count -1)
			{
				saveString += connectorString;
			}
		}
		ArrayList storyDatas = new ArrayList();
		// The whole joined list goes into a single HttpStoryData.
		storyDatas.Add(new HttpStoryData(saveString));
		return storyDatas;
	}
	
	public class HttpStoryData
	{
		public string StoryData;
		
		public HttpStoryData(string Data_)
		{
			StoryData = Data_;
		}
		
	}
	
	public void ReceiveServerData(string serverStoryData)
	{
		// An empty server string is ignored. Each ID that is new goes through AddCompleteStory and
		// is saved on its own.
		if(serverStoryData == string.Empty)
		{
			return;
		}
		string[] stringValues = serverStoryData.Split(connectorChar);
		for(int i =0; i < stringValues.Length; i++)
		{
			int storyID = int.Parse(stringValues[i]);
			AddCompleteStory(storyID);
		}
	}
	
	public void ClearSaveData()
	{
		dataList = new ArrayList();
		WelroTro.WelrotroSave.SetString(saveDataKey, string.Empty,true);
	}
}
