// Stand-in for UnityEngine.SystemInfo (Unity's device facts): this machine's id, kept in a file so that it stays the same; no gyroscope.
using System;
using System.IO;

namespace UnityEngine
{
    public static class SystemInfo
    {
        static string deviceId;

        public static bool supportsGyroscope
        {
            get { return false; }
        }

        // Made once and kept in the game's data folder, as a device's id stays the same.
        public static string deviceUniqueIdentifier
        {
            get
            {
                if (deviceId == null)
                {
                    string file = Path.Combine(Application.persistentDataPath, "deviceUniqueIdentifier.txt");
                    deviceId = File.Exists(file) ? File.ReadAllText(file).Trim() : string.Empty;
                    if (deviceId.Length == 0)
                    {
                        deviceId = Guid.NewGuid().ToString("N");
                        Directory.CreateDirectory(Application.persistentDataPath);
                        File.WriteAllText(file, deviceId);
                    }
                }
                return deviceId;
            }
        }
    }
}
