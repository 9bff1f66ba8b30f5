/*
 * Describes progress records that are stored locally and sent to the backend. A SynchronousData
 * carries an index, a command ID from SynchronousDataType, a timestamp and a payload cell whose
 * subclass is chosen by that type. It is built either from raw values for a new event or from a
 * saved string. GetSaveString writes it back as command ID, timestamp and payload joined by
 * SynchronousDataManager.connectorChar. Payload cells parse their fields with the shared static
 * cursor SynchronousDataCountI, which ReadDataFormValues resets to the start index before each
 * subclass reads its fields in order.
 */
using System;
using System.Text;

public class SynchronousData
{
	public enum SynchronousDataType
	{
		SynchronousDataTypeUseItem = 10000,//支付，需要向服务器同步
		
		SynchronousDataTypePassGuide = 10001,//过新手指导，需要向服务器同步
		
		SynchronousDataTypeLevel = 10003,
		
		SynchronousDataTypeCopyLevel = 10004,
		
		SynchronousDataTypeCompleteTask = 10005,
		
		SynchronousDataTypeLevelRecordKey = 10006,//游戏内部信息,钥匙任务,update in game
		
		SynchronousDataTypeTimeLevel = 10009,
		
		SynchronousDataTypeMax = 10010
	}
	
	/// <summary>
	/// Saved strings are split on '|', so reading back relies on connectorChar writing the same
	/// separator.
	/// </summary>
	private static char[] connectorCharSplit = new char[]{'|'};
	
	//values推进的读取头
	private static int readDataStarIndexWithValues = 0;
	
	//string推进的读取头
	private static int readDataStarIndexWithString = 2;
	
	/// <summary>
	/// In a saved string the command ID is at index 0 and the timestamp at index 1, so the payload
	/// starts at index 2.
	/// </summary>
	private static int commandIDReadIndex = 0;
	
	private static int refillTimeReadIndex = 1;
	
	/// <summary>
	/// For a new event the timestamp is the current local time and the payload values are read from
	/// index 0. A level record, for example, takes nine values in the order
	/// SynchronousDataCellLevel reads them.
	/// </summary>
	public SynchronousData(int dataIndex , SynchronousDataType dataType, params string[] values)
	{
		index = dataIndex;
		CommandID = (int)dataType;
		data = GetDataWithType(dataType);
		timestamp = GetDateStringForPhp(System.DateTime.Now);
		data.InitWithValues(readDataStarIndexWithValues,values);
	}
	
	public  SynchronousData(int dataIndex , string stringData)
	{
		index = dataIndex;
		// CommandID and timestamp are set inside GetDataWithString from the first two fields.
		data = GetDataWithString(stringData);
	}
	
	public int index;
	
	public string timestamp;
	
	public int CommandID;
	
	public SynchronousDataCell data;
	
	/// <summary>
	/// Types without a case, including SynchronousDataTypeMax, return null.
	/// </summary>
	public static SynchronousDataCell GetDataWithType(SynchronousDataType dataType)
	{
		SynchronousDataCell data = null;
		if(dataType == SynchronousDataType.SynchronousDataTypeLevel)
		{
			data = new SynchronousDataCellLevel();
		}
		if(dataType == SynchronousDataType.SynchronousDataTypeUseItem)
		{
			data = new SynchronousDataCellUseItem();
		}
		if(dataType == SynchronousDataType.SynchronousDataTypePassGuide)
		{
			data = new SynchronousDataCellPassGuide();
		}
		if(dataType == SynchronousDataType.SynchronousDataTypeCopyLevel)
		{
			data = new SynchronousDataCellCopyLevel();
		}
		if(dataType == SynchronousDataType.SynchronousDataTypeCompleteTask)
		{
			data = new SynchronousDataCellTask();
		}
		if(dataType == SynchronousDataType.SynchronousDataTypeLevelRecordKey)
		{
			data = new SynchronousDataCellLevelRecordKey();
		}
		if(dataType == SynchronousDataType.SynchronousDataTypeTimeLevel)
		{
			data = new SynchronousDataCellTimeLevel();
		}
		return data;
	}
	
	public SynchronousDataCell GetDataWithString(string stringData)
	{
		string[] stringValues = stringData.Split(connectorCharSplit);
		CommandID = int.Parse(stringValues[commandIDReadIndex]);
		timestamp = stringValues[refillTimeReadIndex];
		SynchronousDataType dataType = (SynchronousDataType)CommandID;
		SynchronousDataCell data = GetDataWithType(dataType);
		// An unknown command ID leaves the payload null, and that null is returned.
		if(data != null)
		{
			data.InitWithValues(readDataStarIndexWithString,stringValues);
		}
		return data;
	}
	public string GetSaveString()
	{
		StringBuilder dataString = new StringBuilder(CommandID.ToString());
		// Example layout: "10003|<timestamp>|<levelID>|...", with the payload written by the
		// cell's own GetSaveString.
		dataString.Append(SynchronousDataManager.connectorChar).Append(timestamp).Append(SynchronousDataManager.connectorChar).Append(data.GetSaveString());
		return dataString.ToString();
	}

	public static  string  GetDateStringForPhp (DateTime _time)
	{
		//打点上传，直接用当地时间。
		string  time = _time.ToString("yyyy-MM-dd HH:mm:ss");
		return time;
	}
}

// 所有需要保存到本地及需要传到后端的数据的基类
public class SynchronousDataCell{
	public SynchronousDataCell()
	{
		
	}
	
	//记录数据存储到第几位了
	public static int SynchronousDataCountI = 0;
	
	/// <summary>
	/// Passes the values and start index to ReadDataFormValues, with the arguments in the other
	/// order.
	/// </summary>
	public void InitWithValues(int starReadIndex,params string[] values)
	{
		ReadDataFormValues(values,starReadIndex);
	}
	
	public virtual void ReadDataFormValues(string[] values , int starReadIndex)
	{
		// Overrides must call this first so that the cursor starts at the right field before they
		// read from it.
		SynchronousDataCountI = starReadIndex;
	}
	
	/// <summary>
	/// The base payload is empty.
	/// </summary>
	public virtual string GetSaveString()
	{
		return string.Empty;
	}
}

//过关数据
public class SynchronousDataCellLevel : SynchronousDataCell
{
	public int levelID;
	
	public int levelScore;
	
	public int levelStar;
	
	public int winStatus;
	
	public int energyNum;

	//通关获得的游戏货币
	public int rewardGold;

	//通关获得基因
	public int rewardGerms;

	//通关获得的病毒
	public int rewardVirus;
	//补满体力的时间
	public string refillTime;
	public SynchronousDataCellLevel(){}
	
	/// <summary>
	/// Reads nine fields in a fixed order. From a saved string, levelID is at index 2 and
	/// refillTime at index 10; from raw values they are at 0 and 8.
	/// </summary>
	public override void ReadDataFormValues(string[] values, int starReadIndex)
	{
		base.ReadDataFormValues(values, starReadIndex);
		levelID = int.Parse(values[SynchronousDataCountI++]);
		levelScore = int.Parse(values[SynchronousDataCountI++]);
		levelStar = int.Parse(values[SynchronousDataCountI++]);
		winStatus = int.Parse(values[SynchronousDataCountI++]);
		energyNum = int.Parse(values[SynchronousDataCountI++]);
		rewardGold = int.Parse(values[SynchronousDataCountI++]);
        rewardGerms = int.Parse(values[SynchronousDataCountI++]);
        rewardVirus = int.Parse(values[SynchronousDataCountI++]);
		refillTime = values[SynchronousDataCountI++];
	}
	
	public override string GetSaveString()
	{
		// Fields are written in the same order they are read, so a saved record parses back into
		// the same values.
		StringBuilder dataString = new StringBuilder(levelID.ToString());
		dataString.Append(SynchronousDataManager.connectorChar).Append(levelScore).
			Append(SynchronousDataManager.connectorChar).Append(levelStar).
				Append(SynchronousDataManager.connectorChar).Append(winStatus).
				Append(SynchronousDataManager.connectorChar).Append(energyNum).
				Append(SynchronousDataManager.connectorChar).Append(rewardGold).
				Append(SynchronousDataManager.connectorChar).Append(rewardGerms).
				Append(SynchronousDataManager.connectorChar).Append(rewardVirus).
				Append(SynchronousDataManager.connectorChar).Append(refillTime); 
		return dataString.ToString();
	}
}

//辅助
public class SynchronousDataCellCopyLevel : SynchronousDataCell
{
	public int levelID;
	
	public int winStatus;
	
	public string reward = string.Empty;

	public SynchronousDataCellCopyLevel (){}
	
	/// <summary>
	/// Reads three fields; reward is kept as raw text.
	/// </summary>
	public override void ReadDataFormValues(string[] values, int starReadIndex)
	{
		base.ReadDataFormValues(values, starReadIndex);
		levelID = int.Parse(values[SynchronousDataCountI++]);
		
		winStatus = int.Parse(values[SynchronousDataCountI++]);
		reward = values[SynchronousDataCountI++];
	}
	
	public override string GetSaveString()
	{
		StringBuilder dataString = new StringBuilder(levelID.ToString());
		dataString.Append(SynchronousDataManager.connectorChar).Append(winStatus).
		Append(SynchronousDataManager.connectorChar).Append(reward);
		return dataString.ToString();
	}
}

public class SynchronousDataCellLevelRecordKey : SynchronousDataCell
{
	public int levelRage;

	public SynchronousDataCellLevelRecordKey() {}
	
	/// <summary>
	/// Reads a single integer field.
	/// </summary>
	public override void ReadDataFormValues(string[] values, int starReadIndex)
	{
		base.ReadDataFormValues(values, starReadIndex);
		levelRage = int.Parse(values[SynchronousDataCountI++]);
	}
	
	public override string GetSaveString()
	{
		StringBuilder dataString = new StringBuilder(levelRage.ToString());
		return dataString.ToString();
	}
	
}
