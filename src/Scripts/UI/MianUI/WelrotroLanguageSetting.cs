using System.Collections.Generic;

namespace WelroTro
{
    /// <summary>
    /// The languages the game offers, from Language_Setting.csv
    /// (columns: ID;LanguageType;Name;Open, Open is "√" when the language can be chosen).
    /// </summary>
    public class WelrotroLanguageSetting
    {
        public const string CSVName = "Language_Setting.csv";

        private List<List<string>> dataList;

        private WelrotroLanguageSetting()
        {
            InitData(WelrotroCSVFile.GetInstance().LoadFile(CSVName));
        }

        private static WelrotroLanguageSetting _instance = null;
        public static WelrotroLanguageSetting GetInstance()
        {
            if (_instance == null)
            {
                _instance = new WelrotroLanguageSetting();
            }
            return _instance;
        }

        void InitData(string text)
        {
            dataList = new List<List<string>>();
            text = text.Replace("\r\n", "\r");
            text = text.Replace("\n", "\r");
            string[] rows = text.Split('\r');
            for (int i = 1; i < rows.Length; i++)
            {
                if (rows[i] == string.Empty)
                    continue;
                dataList.Add(new List<string>(rows[i].Split(';')));
            }
        }

        /// <summary>
        /// One row per language, its columns in table order
        /// </summary>
        public List<List<string>> GetData()
        {
            return dataList;
        }
    }
}
