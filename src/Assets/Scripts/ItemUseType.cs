/// <summary>
/// Prop ids of what the server gives straight to the player (same ids as PropData.PropID).
/// </summary>
public enum ItemUseType
{
    Diamond = 12,
    Energry = 13,
}
