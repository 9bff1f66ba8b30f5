using UnityEngine;

namespace WelroTro
{
    /// <summary>
    /// The game's local save, kept in PlayerPrefs.
    /// isSave: write the save to disk at once (for data that must not be lost if the game is killed).
    /// </summary>
    public class WelrotroSave
    {
        public static bool HasKey(string key)
        {
            return PlayerPrefs.HasKey(key);
        }

        public static void DeleteKey(string key)
        {
            PlayerPrefs.DeleteKey(key);
            PlayerPrefs.Save();
        }

        public static int GetInt(string key)
        {
            return PlayerPrefs.GetInt(key, 0);
        }

        public static void SetInt(string key, int value, bool isSave = false)
        {
            PlayerPrefs.SetInt(key, value);
            if (isSave)
            {
                PlayerPrefs.Save();
            }
        }

        /// <summary>
        /// The saved string, or an empty string when there is none.
        /// </summary>
        public static string GetString(string key)
        {
            return PlayerPrefs.GetString(key, string.Empty);
        }

        public static void SetString(string key, string value, bool isSave = false)
        {
            PlayerPrefs.SetString(key, value);
            if (isSave)
            {
                PlayerPrefs.Save();
            }
        }
    }
}
