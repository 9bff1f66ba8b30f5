using UnityEngine;

/// <summary>
/// Settings of a muncher block, which eats a nearby block each round.
/// </summary>
public class BlockMuncherSettings
{
    public bool isMuncher;
    // a muncher made this round does not eat until the next one
    public bool isNewCreate;
    public int minNum;
    public int maxNum;
    public int attackTurnCount;
}
