// Stand-in for UnityEngine.Application: the host's platform, data folders and scene loading.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        static string dataFolder;

        // The host is the editor on a desktop, so the game takes its editor paths and skips device SDKs;
        // the player's device mode makes it Android, where the game calls the Java bridge.
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.WindowsEditor;

        public static string persistentDataPath
        {
            get
            {
                if (dataFolder == null)
                {
                    persistentDataPath = Path.Combine(Environment.CurrentDirectory, "PersistentData");
                }
                return dataFolder;
            }
            set
            {
                dataFolder = value;
                Directory.CreateDirectory(value);
            }
        }

        public static string dataPath
        {
            get { return Path.Combine(persistentDataPath, "Data"); }
        }

        public static string streamingAssetsPath
        {
            get { return Path.Combine(dataPath, "StreamingAssets"); }
        }

        public static int targetFrameRate { get; set; } = -1;

        public static NetworkReachability internetReachability
        {
            get { return NetworkReachability.ReachableViaLocalAreaNetwork; }
        }

        public static string loadedLevelName { get; internal set; }

        public static bool isQuitting { get; private set; }

        public static string lastOpenedURL { get; private set; }

        // The scene is changed at the end of the frame, as Unity does.
        public static void LoadLevel(string name)
        {
            Frames.RequestScene(name);
        }

        public static AsyncOperation LoadLevelAsync(string name)
        {
            var op = new AsyncOperation();
            Frames.RequestScene(name, op);
            return op;
        }

        public static void Quit()
        {
            isQuitting = true;
        }

        public static void OpenURL(string url)
        {
            lastOpenedURL = url;
        }
    }
}
