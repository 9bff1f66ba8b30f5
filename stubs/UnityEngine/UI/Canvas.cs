// Stand-in for UnityEngine.Canvas: keeps its sorting, scale and camera; its pixel rect is the screen.
namespace UnityEngine
{
    public sealed class Canvas : Behaviour
    {
        public int sortingOrder { get; set; }

        public bool overrideSorting { get; set; }

        public float scaleFactor { get; set; } = 1f;

        public float planeDistance { get; set; } = 100f;

        Camera camera;

        // A scene's canvas draws with the scene's main camera unless another is set.
        public Camera worldCamera
        {
            get { return camera ?? Camera.main; }
            set { camera = value; }
        }

        public Rect pixelRect
        {
            get { return new Rect(0f, 0f, Screen.width, Screen.height); }
        }
    }
}
