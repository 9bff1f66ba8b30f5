/// <summary>
/// Which look of the game the server chose (clientVersion "A" or else "B"): monsters,
/// block atlas and pet animation names differ between the two.
/// </summary>
public class ViewVersonManager
{
	public enum ViewVersonType
	{
		ViewVersonA,
		ViewVersonB,
		// the A look's atlas set
		SD = ViewVersonA,
	}

	static ViewVersonManager _instance = null;

	public static ViewVersonManager instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new ViewVersonManager();
			}
			return _instance;
		}
	}

	// added to the pet animation names of the current look
	public static string viewVersonAddString = string.Empty;

	public ViewVersonType viewVersonType = ViewVersonType.ViewVersonA;

	public void SetViewType(ViewVersonType type)
	{
		viewVersonType = type;
		viewVersonAddString = type == ViewVersonType.ViewVersonB ? "_B" : string.Empty;
	}
}
