using UnityEngine;

/// <summary>
/// Screen sizes in UI units. The UI is laid out for 1080x1920 and its canvas scales to the
/// screen's height, so the height is always 1920 units and the width follows the aspect ratio.
/// </summary>
public class ScreenManager
{
	public const float DesignWidth = 1080.0f;

	public const float DesignHeight = 1920.0f;

	//narrowest screen the game is laid out for (9:16)
	public const float ScreenAspectRatio_9_16 = 9.0f / 16.0f;

	//widest screen the game is laid out for (3:4)
	public const float ScreenAspectRatio_3_4 = 3.0f / 4.0f;

	public const float ScreenAspectRatio_IntervalleLenght = ScreenAspectRatio_3_4 - ScreenAspectRatio_9_16;

	//width / height of the screen
	public static float ScreenAspectRatio
	{
		get { return (float)Screen.width / Screen.height; }
	}

	public static float ScreenHeight
	{
		get { return DesignHeight; }
	}

	public static float ScreenWidth
	{
		get { return DesignHeight * ScreenAspectRatio; }
	}

	//how much wider the screen is than the layout
	public static float ScreenWidthScale
	{
		get { return ScreenWidth / DesignWidth; }
	}
}
