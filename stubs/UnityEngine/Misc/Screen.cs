// Stand-in for UnityEngine.Screen and SleepTimeout (Unity's device screen): a 720x1280 portrait phone screen.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width
        {
            get { return 720; }
        }

        public static int height
        {
            get { return 1280; }
        }

        // -2: the device's own setting, as Unity starts.
        public static int sleepTimeout { get; set; } = -2;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }
}
