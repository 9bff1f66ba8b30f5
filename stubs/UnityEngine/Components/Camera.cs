// Stand-in for UnityEngine.Camera (Unity's view onto the scene): an orthographic view with no rotation, for the point conversions the game does.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        // Half the view's height in world units; the conversions below rest on it.
        public float orthographicSize { get; set; } = 5f;

        public float fieldOfView { get; set; } = 60f;

        // The first enabled camera tagged "MainCamera", as in Unity; null when there is none.
        public static Camera main
        {
            get
            {
                foreach (Object o in FindObjectsOfType(typeof(Camera)))
                {
                    var camera = (Camera)o;
                    if (camera.enabled && camera.CompareTag("MainCamera"))
                    {
                        return camera;
                    }
                }
                return null;
            }
        }

        // World units per screen pixel.
        float UnitsPerPixel
        {
            get { return 2f * orthographicSize / Screen.height; }
        }

        // Screen pixels (z: distance in front of the camera) to a world point.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 eye = transform.position;
            float unit = UnitsPerPixel;
            return new Vector3(
                eye.x + (position.x - Screen.width / 2f) * unit,
                eye.y + (position.y - Screen.height / 2f) * unit,
                eye.z + position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 eye = transform.position;
            float unit = UnitsPerPixel;
            return new Vector3(
                (position.x - eye.x) / unit + Screen.width / 2f,
                (position.y - eye.y) / unit + Screen.height / 2f,
                position.z - eye.z);
        }

        // The ray from the camera's plane through a screen point, looking along +z.
        public Ray ScreenPointToRay(Vector3 position)
        {
            return new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0f)), new Vector3(0f, 0f, 1f));
        }
    }
}
