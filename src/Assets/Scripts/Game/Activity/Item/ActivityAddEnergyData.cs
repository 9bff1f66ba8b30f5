using System.Collections.Generic;

/// <summary>
/// Energy bonus activity: its title and time ranges
/// </summary>
public class ActivityAddEnergyData : ActivityData
{
    public string title;
    public List<EnergyItemData> ItemDtaList = new List<EnergyItemData>();
}
