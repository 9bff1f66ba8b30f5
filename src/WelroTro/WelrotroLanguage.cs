namespace WelroTro
{
    /// <summary>
    /// The player's language (saved) and the game's texts in it.
    /// </summary>
    public class WelrotroLanguage
    {
        /// <summary>
        /// save key of the chosen language
        /// </summary>
        public const string LanguageSaveKey = "CUR_LANGUAGE_TYPE";

        /// <summary>
        /// language used until the player chooses one
        /// </summary>
        public const string DefaultLanguageType = "CN";

        private static string curLanguageType = null;

        private static WelrotroLanguage _instance = null;
        public static WelrotroLanguage GetInstance()
        {
            if (_instance == null)
            {
                _instance = new WelrotroLanguage();
            }
            return _instance;
        }

        /// <summary>
        /// The current language: the name of its folder under Text_Data
        /// </summary>
        public static string GetCurLanguageType()
        {
            if (curLanguageType == null)
            {
                curLanguageType = WelrotroSave.GetString(LanguageSaveKey);
                if (string.IsNullOrEmpty(curLanguageType))
                {
                    curLanguageType = DefaultLanguageType;
                }
            }
            return curLanguageType;
        }

        public static void SetCurLanguageType(string languageType)
        {
            curLanguageType = languageType;
            WelrotroSave.SetString(LanguageSaveKey, languageType);
        }

        /// <summary>
        /// Reads the texts again, after the language changed
        /// </summary>
        public void ReLoadData()
        {
            WelrotroTextList.instance().ReloadData();
        }

        public string GetText(string key)
        {
            return WelrotroTextList.instance().GetText(key);
        }
    }
}
