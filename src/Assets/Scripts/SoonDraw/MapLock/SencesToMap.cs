using UnityEngine;

/// <summary>
/// The passage from the scenes back to the world map, placed by MainMap_Change.Tomap.
/// </summary>
public class SencesToMap : MonoBehaviour
{
	// the screen that opened it
	public MainMap_Change mainmap;
}
