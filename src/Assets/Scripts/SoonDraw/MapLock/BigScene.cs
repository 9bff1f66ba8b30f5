using UnityEngine;

/// <summary>
/// The root of the 3D world map scene (MainMap_Change.Sences3D).
/// </summary>
public class BigScene : MonoBehaviour
{
	// the screen that shows this scene
	public MainMap_Change mainmap;
}
