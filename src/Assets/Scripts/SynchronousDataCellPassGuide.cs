using System.Text;

// Guide step passed, with its WelroTro.Define.EventGuildStatus
public class SynchronousDataCellPassGuide : SynchronousDataCell
{
	public int guideStep;
	
	public int guideStatus;
	
	public SynchronousDataCellPassGuide(){}
	
	public override void ReadDataFormValues(string[] values, int starReadIndex)
	{
		base.ReadDataFormValues(values, starReadIndex);
		guideStep = int.Parse(values[SynchronousDataCountI++]);
		guideStatus = int.Parse(values[SynchronousDataCountI++]);
	}
	
	public override string GetSaveString()
	{
		StringBuilder dataString = new StringBuilder(guideStep.ToString());
		dataString.Append(SynchronousDataManager.connectorChar).Append(guideStatus);
		return dataString.ToString();
	}
}
