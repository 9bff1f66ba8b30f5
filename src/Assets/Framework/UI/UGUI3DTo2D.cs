/*
 * Converts positions between three cameras found by name: the UI canvas's camera, a 3D world
 * camera and a 2D world camera. Each method projects the input to screen pixels with the source
 * camera's WorldToScreenPoint, then turns those pixels back into a position with the target
 * camera's ScreenToWorldPoint. Conversions into UI space use canvas.planeDistance as the depth, so
 * the result lies on the canvas plane. Conversions into a world camera use depth 0. Every method
 * overwrites the same scratch position fields.
 */
using UnityEngine;

public class UGUI3DTo2D 
{

    public bool IsUpdate;
    public string UICanvasName = "PlayerInfoUICanvas";
    public string WorldCameraName = "CameraNew";
    public string TwoDWorldCameraName = "DownCamera";

    Vector3 WorldPos;
    Vector3 TwoDWorldPos;
    Vector3 UIPos;
    Camera WorldCamera;
    Camera UICamera;
    Camera TwoDWorldCamera;
    Canvas canvas;
    RectTransform rectTransform;

    public UGUI3DTo2D()
    {
		// All three objects are resolved once, here. GameObject.Find returns null for a missing or
		// inactive object, and GetComponent on that null throws. The UI camera is read from the
		// canvas rather than found by name.
		canvas = GameObject.Find(UICanvasName).GetComponent<Canvas>();
		UICamera = canvas .worldCamera;
		WorldCamera = GameObject.Find(WorldCameraName).GetComponent<Camera>();
        TwoDWorldCamera = GameObject.Find(TwoDWorldCameraName).GetComponent<Camera>();

    }

	/// <summary>
	/// UI坐标转3D世界坐标（2D客户端使用）
	/// </summary>
	/// <returns>The world position.</returns>
	public Vector3 UIGetWorldPos(Vector3 uiPos)
	{
		UIPos = UICamera.WorldToScreenPoint(uiPos);
		WorldPos = WorldCamera.ScreenToWorldPoint(new Vector3(UIPos.x, UIPos.y, 0));
		return WorldPos;
	}

	/// <summary>
	/// 3D的世界坐标转UI的世界坐标（2D客户端使用）
	/// </summary>
	/// <returns>The ui position.</returns>
	/// <param name="worldPos">World position.</param>
	public Vector3 WorldGetUIPos(Vector3 worldPos)
	{
		WorldPos = WorldCamera.WorldToScreenPoint(worldPos);
		UIPos = UICamera.ScreenToWorldPoint(new Vector3(WorldPos.x, WorldPos.y, canvas.planeDistance));
		return UIPos;
	}

    /// <summary>
    /// 3D的世界坐标转UI的世界坐标（2D客户端使用）
    /// </summary>
    /// <returns>The ui position.</returns>
    /// <param name="twoDWorldPos">World position.</param>
    public Vector3 TwoDWorldGetUIPos(Vector3 twoDWorldPos)
    {
        TwoDWorldPos = TwoDWorldCamera.WorldToScreenPoint(twoDWorldPos);
        UIPos = UICamera.ScreenToWorldPoint(new Vector3(TwoDWorldPos.x, TwoDWorldPos.y, canvas.planeDistance));
        return UIPos;
    }

    /// <summary>
    /// 3D的世界坐标转2D的世界坐标（2D客户端使用）
    /// </summary>
    /// <returns>The world position.</returns>
    /// <param name="uiPos">World position.</param>
    public Vector3 WorldGet2DWorldPos(Vector3 uiPos)
    {
        TwoDWorldPos = WorldCamera.WorldToScreenPoint(uiPos);
        WorldPos = TwoDWorldCamera.ScreenToWorldPoint(new Vector3(TwoDWorldPos.x, TwoDWorldPos.y, 0));
        return WorldPos;
    }

    /// <summary>
    /// UI坐标转3D世界2D坐标（2D客户端的prop使用）
    /// </summary>
    /// <returns>The world position.</returns>
    public Vector3 UiTo2DWorldPos(Vector3 uiPos)
    {
        UIPos = UICamera.WorldToScreenPoint(uiPos);
        WorldPos = TwoDWorldCamera.ScreenToWorldPoint(new Vector3(UIPos.x, UIPos.y, 0));
        return WorldPos;
    }
    /// <summary>
    /// 2D世界坐标转UI坐标（2D客户端的prop使用）
    /// </summary>
    /// <returns>The ui position.</returns>
    public Vector3 DownCamerWorldPosToUICamerPos(Vector3 twoDWorldPos)
    {
        TwoDWorldPos = TwoDWorldCamera.WorldToScreenPoint(twoDWorldPos);
        // The full screen point is passed on, including its z distance from the 2D camera. The UI
        // result therefore lies at that distance from the UI camera, not at canvas.planeDistance.
        return UICamera.ScreenToWorldPoint(TwoDWorldPos );
    }

}
