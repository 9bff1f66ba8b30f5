using System;
using System.Collections;
using System.Text;
using WelroTro;
using WelroTro.HttpCommand;

/// <summary>
/// Gathers the played data (levels, copy and timed levels, props used) with the time it was played,
/// keeps it in the local save until the server has it, and uploads it through SynchroDataAction.
/// </summary>
public class SynchronousDataManager
{
	// Splits the values of one saved SynchronousData.
	public static char connectorChar = '|';

	// Splits the SynchronousData in the save.
	private static char dataSplitChar = ';';

	private const string SaveKey = "SYNCHRONOUS_DATA_SAVED";

	// Index of the newest data handed to an upload (every upload carries all played data).
	public int lastSynchronousIndex = -1;

	private ArrayList synchronousList = new ArrayList();

	private int nextIndex = 0;

	private static SynchronousDataManager _instance = null;
	public static SynchronousDataManager GetInstance()
	{
		if (_instance == null)
		{
			_instance = new SynchronousDataManager();
		}
		return _instance;
	}

	private SynchronousDataManager()
	{
		ReadLocalData();
	}

	private void ReadLocalData()
	{
		string saveString = WelrotroSave.GetString(SaveKey);
		if (saveString.Equals(string.Empty))
			return;

		string[] lines = saveString.Split(dataSplitChar);
		for (int i = 0; i < lines.Length; i++)
		{
			if (lines[i].Equals(string.Empty))
				continue;
			try
			{
				SynchronousData data = new SynchronousData(nextIndex, lines[i]);
				if (data.data == null)
				{
					Debuger.LogWarning("SynchronousDataManager unknown data: " + lines[i]);
					continue;
				}
				synchronousList.Add(data);
				nextIndex++;
			}
			catch (Exception e)
			{
				Debuger.LogWarning("SynchronousDataManager bad data: " + lines[i] + " " + e.Message);
			}
		}
	}

	private void SaveLocalData()
	{
		StringBuilder saveString = new StringBuilder();
		for (int i = 0; i < synchronousList.Count; i++)
		{
			if (i > 0)
				saveString.Append(dataSplitChar);
			saveString.Append(((SynchronousData)synchronousList[i]).GetSaveString());
		}
		WelrotroSave.SetString(SaveKey, saveString.ToString(), true);
	}

	private void AddData(SynchronousData.SynchronousDataType dataType, params string[] values)
	{
		SynchronousData data = new SynchronousData(nextIndex++, dataType, values);
		synchronousList.Add(data);
		lastSynchronousIndex = data.index;
		SaveLocalData();
	}

	/// <summary>
	/// A main level played.
	/// </summary>
	public void AddLevelRecordData(int levelID, int score, int star, int winStatus, int reduce, int rewardGold, int rewardGerms, int rewardVirus, DateTime time)
	{
		AddData(SynchronousData.SynchronousDataType.SynchronousDataTypeLevel,
			levelID.ToString(), score.ToString(), star.ToString(), winStatus.ToString(), reduce.ToString(),
			rewardGold.ToString(), rewardGerms.ToString(), rewardVirus.ToString(), SynchronousData.GetDateStringForPhp(time));
	}

	/// <summary>
	/// A copy level played.
	/// </summary>
	public void AddCopyLevelRecordData(int levelID, int winStatus, string reward)
	{
		AddData(SynchronousData.SynchronousDataType.SynchronousDataTypeCopyLevel,
			levelID.ToString(), winStatus.ToString(), reward);
	}

	/// <summary>
	/// A timed level played.
	/// </summary>
	public void AddTimeLevelRecordData(int levelID, int winStatus, string reward)
	{
		AddData(SynchronousData.SynchronousDataType.SynchronousDataTypeTimeLevel,
			levelID.ToString(), winStatus.ToString(), reward);
	}

	/// <summary>
	/// A prop used.
	/// </summary>
	public void AddUseItemData(int itemID, int itemNum)
	{
		AddData(SynchronousData.SynchronousDataType.SynchronousDataTypeUseItem,
			itemID.ToString(), itemNum.ToString());
	}

	/// <summary>
	/// After login: uploads the data not yet on the server; the answer brings the player's data.
	/// </summary>
	public void GetPlayerDataForLogin(CommandDelegateGameCallBack gameEventCallBack)
	{
		ArrayList httpDataList = new ArrayList();
		for (int i = 0; i < synchronousList.Count; i++)
		{
			SynchronousData data = (SynchronousData)synchronousList[i];
			HttpSynchronousData httpData = new HttpSynchronousData();
			httpData.CommandID = data.CommandID;
			httpData.data = data.GetSaveString();
			httpDataList.Add(httpData);
			lastSynchronousIndex = data.index;
		}
		LinesGameHttpByPhp.GetInstance().SynchronousByPHP(gameEventCallBack, httpDataList);
	}

	/// <summary>
	/// The server answered an upload: when it took it, the data up to lastIndex is dropped.
	/// </summary>
	public void SynchronousOver(int status, int lastIndex)
	{
		if (status != (int)LinesDefine.ResponseCode.OPERATE_AUCTEEE)
			return;

		for (int i = synchronousList.Count - 1; i >= 0; i--)
		{
			if (((SynchronousData)synchronousList[i]).index <= lastIndex)
			{
				synchronousList.RemoveAt(i);
			}
		}
		SaveLocalData();
	}
}
