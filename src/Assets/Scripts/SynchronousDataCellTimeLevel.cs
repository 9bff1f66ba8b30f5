using System.Text;

// Timed level played
public class SynchronousDataCellTimeLevel : SynchronousDataCell
{
	public int levelID;
	
	public int winStatus;
	
	public string reward = string.Empty;
	
	public SynchronousDataCellTimeLevel(){}
	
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
