using UnityEngine;

/// <summary>
/// The rolling strip of the big map, set on Big_Map_Main in the scene.
/// </summary>
public class MapRoller : MonoBehaviour
{
}
