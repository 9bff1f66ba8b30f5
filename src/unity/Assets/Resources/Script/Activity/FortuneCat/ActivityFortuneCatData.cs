using System.Collections.Generic;

/// <summary>
/// Fortune cat lottery activity
/// </summary>
public class ActivityFortuneCatData : ActivityData
{
    public int sysFreeNum;
    public int alreadyFreeNum;
    public int playerFreePropNum;
    public int countdown;
    public int singlePayDiamondsNum;
    public int manyPayDiamondsNum;
    public List<int> reward = new List<int>(); //prop IDs of the prizes
}
