// Stand-in for UnityEngine.Input, Touch, KeyCode and Gyroscope (Unity's player input): nothing is pressed or touched until the player program or a test sets it here.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        Escape = 27,
        E = 101,
        Q = 113,
        W = 119,
        Menu = 319
    }

    public struct Touch
    {
        public Vector2 position { get; set; }

        public Vector2 deltaPosition { get; set; }
    }

    public class Gyroscope
    {
        public bool enabled { get; set; }

        public Quaternion attitude { get; set; } = Quaternion.identity;
    }

    public static class Input
    {
        // For each button or key held: whether it is down and the frame in which that last changed.
        static readonly Dictionary<int, bool> mouseDown = new Dictionary<int, bool>();
        static readonly Dictionary<int, int> mouseFrame = new Dictionary<int, int>();
        static readonly Dictionary<KeyCode, bool> keyDown = new Dictionary<KeyCode, bool>();
        static readonly Dictionary<KeyCode, int> keyFrame = new Dictionary<KeyCode, int>();
        static Touch[] touches = new Touch[0];

        public static Vector3 mousePosition { get; set; }

        public static bool multiTouchEnabled { get; set; } = true;

        public static Gyroscope gyro { get; } = new Gyroscope();

        public static int touchCount
        {
            get { return touches.Length; }
        }

        public static Touch GetTouch(int index)
        {
            return touches[index];
        }

        // Set by the player or a test: the touches on the screen now.
        public static void SetTouches(params Touch[] now)
        {
            touches = now ?? new Touch[0];
        }

        // Set by the player or a test: a press or release takes effect from the next frame.
        public static void SetMouseButton(int button, bool down)
        {
            mouseDown[button] = down;
            mouseFrame[button] = Frames.frameCount + 1;
        }

        public static void SetKey(KeyCode key, bool down)
        {
            keyDown[key] = down;
            keyFrame[key] = Frames.frameCount + 1;
        }

        public static bool GetMouseButton(int button)
        {
            return mouseDown.TryGetValue(button, out bool down) && down;
        }

        public static bool GetMouseButtonDown(int button)
        {
            return GetMouseButton(button) && mouseFrame[button] == Frames.frameCount;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return mouseDown.ContainsKey(button) && !mouseDown[button] && mouseFrame[button] == Frames.frameCount;
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return keyDown.TryGetValue(key, out bool down) && down && keyFrame[key] == Frames.frameCount;
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return keyDown.TryGetValue(key, out bool down) && !down && keyFrame[key] == Frames.frameCount;
        }
    }
}
