using System.Collections.Generic;

namespace WelroTro
{
    /// <summary>
    /// The game's texts in the player's language, read at start from
    /// Text_Data/&lt;language&gt;/Language.csv (columns: Key;Text).
    /// </summary>
    public class WelrotroTextList
    {
        public const string CSVName = "Language.csv";

        /// <summary>
        /// key -> text
        /// </summary>
        private Dictionary<string, string> textList;

        private WelrotroTextList()
        {
            ReloadData();
        }

        private static WelrotroTextList _instance = null;
        public static WelrotroTextList instance()
        {
            if (_instance == null)
            {
                _instance = new WelrotroTextList();
            }
            return _instance;
        }

        /// <summary>
        /// Reads the table of the current language again
        /// </summary>
        public void ReloadData()
        {
            textList = new Dictionary<string, string>();
            string text = WelrotroCSVFile.GetInstance().LoadFile(CSVName);
            text = text.Replace("\r\n", "\r");
            text = text.Replace("\n", "\r");
            string[] rows = text.Split('\r');
            for (int i = 1; i < rows.Length; i++)
            {
                int split = rows[i].IndexOf(';');
                if (split <= 0)
                {
                    continue;
                }
                textList[rows[i].Substring(0, split)] = rows[i].Substring(split + 1).Replace("\\n", "\n");
            }
            WelrotroLog.Debug("textList ==== " + textList.Count);
        }

        /// <summary>
        /// The text of the key; the key itself when the table has none
        /// </summary>
        public string GetText(string key)
        {
            string text;
            if (key != null && textList.TryGetValue(key, out text))
            {
                return text;
            }
            return key;
        }
    }
}
