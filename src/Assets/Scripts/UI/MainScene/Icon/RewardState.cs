/// <summary>
/// State of a reward (CumulativeData.CurState): 0 not reached, 1 can be picked, 2 picked
/// </summary>
public enum RewardState
{
    NotReach = 0,
    CanPick = 1,
    Pick = 2,
}
