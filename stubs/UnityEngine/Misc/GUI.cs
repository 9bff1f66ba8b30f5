// Stand-in for UnityEngine.GUI, GUILayout, GUIStyle and GUIStyleState (Unity's immediate-mode debug GUI): keeps the colours; there is no screen to draw labels on.
namespace UnityEngine
{
    public static class GUI
    {
        public static Color color { get; set; } = new Color(1f, 1f, 1f, 1f);

        public static Color backgroundColor { get; set; } = new Color(1f, 1f, 1f, 1f);
    }

    public static class GUILayout
    {
        public static void Label(string text)
        {
        }
    }

    public class GUIStyle
    {
    }

    public class GUIStyleState
    {
    }
}
