using UnityEngine;

/// <summary>
/// Settings of a spawner (marsh) block, which spreads to a nearby block when left alone for a round.
/// </summary>
public class BlockSpawnerSettings
{
    public bool isSpawner = true;
}
