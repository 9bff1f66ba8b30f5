using UnityEngine;

/// <summary>
/// Colour gradient effect on an activity tab's name: on while the tab is selected.
/// </summary>
public class Gradient : MonoBehaviour
{
}
