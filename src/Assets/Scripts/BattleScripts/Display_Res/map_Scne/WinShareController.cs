/// <summary>
/// Decides whether the board offering to share a win may open.
/// </summary>
public class WinShareController
{
	// the win is shared on Weibo, so only a player signed in with (or bound to) Weibo gets the board
	public static bool WinShareBoardOpenEnable()
	{
		return NativeManager.Instance.canShareMessage;
	}
}
