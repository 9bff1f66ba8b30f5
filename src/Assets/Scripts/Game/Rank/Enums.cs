/// <summary>
/// Enums of the friend and rank data.
/// </summary>
public class Enums
{
	// What a FriendData entry of a list stands for.
	public enum FriendPackageType
	{
		friend = 0,
	}
}
