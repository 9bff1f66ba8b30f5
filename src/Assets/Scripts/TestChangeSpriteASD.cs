using UnityEngine;

/// <summary>
/// Turns a point of the UI canvas into a screen point.
/// </summary>
public class TestChangeSpriteASD : MonoBehaviour
{
    public Canvas canvas;

    //canvasPosition: world position of a UI element
    public Vector3 CanvasToScreen(Vector3 canvasPosition)
    {
        Camera uiCamera = canvas.worldCamera;
        if (uiCamera == null)
        {
            //an overlay canvas lies on the screen itself
            return canvasPosition;
        }
        return uiCamera.WorldToScreenPoint(canvasPosition);
    }
}
