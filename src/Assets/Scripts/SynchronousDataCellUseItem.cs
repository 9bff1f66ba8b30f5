using System.Text;

// Prop used in play
public class SynchronousDataCellUseItem : SynchronousDataCell
{
	public int itemID;
	
	public int itemNum;
	
	public SynchronousDataCellUseItem(){}
	
	public override void ReadDataFormValues(string[] values, int starReadIndex)
	{
		base.ReadDataFormValues(values, starReadIndex);
		itemID = int.Parse(values[SynchronousDataCountI++]);
		itemNum = int.Parse(values[SynchronousDataCountI++]);
	}
	
	public override string GetSaveString()
	{
		StringBuilder dataString = new StringBuilder(itemID.ToString());
		dataString.Append(SynchronousDataManager.connectorChar).Append(itemNum);
		return dataString.ToString();
	}
}
