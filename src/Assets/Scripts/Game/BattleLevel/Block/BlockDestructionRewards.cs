using UnityEngine;

/// <summary>
/// What a block hands out when it is destroyed.
/// </summary>
public class BlockDestructionRewards
{
    public int rewardDiamonds;
    public int rewardGerms;
    public int rewardKeys;
    public int rewardMoves;
    public int rewardVirus;
}
