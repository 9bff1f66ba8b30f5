using UnityEngine;

/// <summary>
/// Tells the board whether a guide is being played, during which items and the item panel stay shut.
/// </summary>
public class BlockGuide
{
	public bool isGuide
	{
		get
		{
			return GuideDataManager.instance != null && GuideDataManager.instance.isInGuide;
		}
	}
}
