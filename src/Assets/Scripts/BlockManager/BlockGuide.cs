using UnityEngine;

/// <summary>
/// Tells the board whether a guide is being played, during which items and the item panel stay shut.
/// </summary>
public class BlockGuide
{
	// a battle's board starts with no guide in play: the flag left by reading the guide save is cleared; the battle's own
	// guides set it while they show
	public BlockGuide()
	{
		GuideDataManager.instance.isInGuide = false;
	}

	public bool isGuide
	{
		get
		{
			return GuideDataManager.instance != null && GuideDataManager.instance.isInGuide;
		}
	}
}
