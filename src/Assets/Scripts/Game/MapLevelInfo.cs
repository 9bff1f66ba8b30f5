/// <summary>
/// What the map must do around the next level, set by the guide.
/// </summary>
public class MapLevelInfo
{
	static MapLevelInfo _instance = null;

	public static MapLevelInfo instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new MapLevelInfo();
			}
			return _instance;
		}
	}

	// a guide step waits before the next level's dialog opens
	public bool needOpenNewCanvas;

	// the map does not move on to the next level yet
	public bool IsLockNoNext;
}
