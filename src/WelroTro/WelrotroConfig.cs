/*
 * Loads the key/value configuration table from Config_Data.csv through WelrotroCSVFile.LoadFile
 * and answers lookups by key. The singleton reads and parses the file in its constructor, so the
 * first instance() call does the loading. ReloadData repeats the read and replaces the whole list.
 * Each line is split on ';' into a WelrotroConfigData row.
 */
using System;
using System.Collections;

namespace WelroTro
{
    public class WelrotroConfig
    {
        /// <summary>
        /// 配置表
        /// </summary>
        private ArrayList configList;


        private WelrotroConfig()
        {
            InitConfigData(true, WelrotroCSVFile.GetInstance().LoadFile("Config_Data.csv"), string.Empty);
        }
        /// <summary>
        /// 获得配置表的对象
        /// </summary>
        /// <returns></returns>
        private static WelrotroConfig _instance = null;
        public static WelrotroConfig instance()
        {
            if (_instance == null)
            {
                _instance = new WelrotroConfig();
            }
            return _instance;
        }

        /// <summary>
        /// 重新加载配置表
        /// </summary>
        public void ReloadData()
        {
            // success is passed as true, so the retry branch in InitConfigData runs only if the
            // loaded text is empty.
            InitConfigData(true, WelrotroCSVFile.GetInstance().LoadFile("Config_Data.csv"), string.Empty);
        }

        public void InitConfigData(bool success, string text, string error)
        {
            // On failure or empty text, the file is loaded once more. If that text is also empty,
            // the list is left empty, so lookups return their defaults.
            if (!success || string.IsNullOrEmpty(text))
            {
                WelrotroLog.Debug(string.Empty + error);
                string retryText = WelrotroCSVFile.GetInstance().LoadFile("Config_Data.csv");
                if (string.IsNullOrEmpty(retryText))
                {
                    configList = new ArrayList();
                    return;
                }
                InitTextData(retryText);
                return;
            }
            InitTextData(text);
        }

        /// <summary>
        /// 初始化配置表的数据
        /// </summary>
        /// <param name="text"></param>
        private void InitTextData(string text)
        {
            configList = new ArrayList();
            // CRLF and LF are both turned into CR before splitting, so any line ending works. A
            // trailing newline produces a final row with an empty key.
            text = text.Replace("\r\n", "\r");
            text = text.Replace("\n", "\r");
            WelrotroConfigData configData;
            string[] lines = text.Split('\r');
            for (int i = 0; i < lines.Length; i++)
            {
                // For example, "speed;5;move speed" gives key "speed", value "5" and desc "move
                // speed". Missing fields become empty, and fields after the third are ignored.
                string[] texts = lines[i].Split(';');
                configData = new WelrotroConfigData();
                configData.key = texts[0];
                configData.value = texts.Length > 1 ? texts[1] : string.Empty;
                configData.desc = texts.Length > 2 ? texts[2] : string.Empty;
                configList.Add(configData);
            }
            WelrotroLog.Debug("configList ==== "+configList);
        }

        /// <summary>
        /// 通过key 查找 Value
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public string getConfigValue(string key)
        {
            string configKey;
            // The search starts at index 2, so the first two lines are never matched. When a key
            // appears more than once, the first match wins.
            for (int i = 2; i < configList.Count; i++)
            {
                configKey = ((WelrotroConfigData)configList[i]).key;
                if (key.Equals(configKey))
                {
                    return ((WelrotroConfigData)configList[i]).value;
                }
            }
            WelrotroLog.Debug("Not found with the KEY values corresponding to the Value !!!");
            // An empty string is returned when no row matches or the list is empty.
            return string.Empty;
            
        }

        /// <summary>
        /// 通过key 查找 Value  int类型的返回
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public int getConfigValueInt(string key)
        {
            string configKey;
            for (int i = 2; i < configList.Count; i++)
            {
                configKey = ((WelrotroConfigData)configList[i]).key;
                if (key.Equals(configKey))
                {
                    // int.Parse throws if the value is not numeric. A missing key returns 0, so a
                    // stored 0 and an absent key look the same.
                    return int.Parse(((WelrotroConfigData)configList[i]).value);
                }
            }
            WelrotroLog.Debug("Not found with the KEY values corresponding to the Value !!!");
            return 0;

        }

    }
    

    /// <summary>
    /// One parsed line of the table: the first three ';'-separated fields.
    /// </summary>
    public class WelrotroConfigData
    {
        public string key;
        public string value;
        public string desc;
    }



}
