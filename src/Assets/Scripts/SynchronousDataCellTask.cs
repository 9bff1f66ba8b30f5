using System.Text;

// Level task progress (as LevelTaskData)
public class SynchronousDataCellTask : SynchronousDataCell
{
	public int taskID;
	
	public int taskNum;
	
	public SynchronousDataCellTask(){}
	
	public override void ReadDataFormValues(string[] values, int starReadIndex)
	{
		base.ReadDataFormValues(values, starReadIndex);
		taskID = int.Parse(values[SynchronousDataCountI++]);
		taskNum = int.Parse(values[SynchronousDataCountI++]);
	}
	
	public override string GetSaveString()
	{
		StringBuilder dataString = new StringBuilder(taskID.ToString());
		dataString.Append(SynchronousDataManager.connectorChar).Append(taskNum);
		return dataString.ToString();
	}
}
