/*
 * Parses newline-separated player values into a key-to-value dictionary, then reads typed values
 * back out of it. Callers run analyzeData first. Each typed getter then looks up one key through
 * getStringFromAnalyzedData. A missing key or an unparsable value gives null, 0, false or the
 * caller's default time instead of an exception.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace WelroTro.Data.PlayerData
{
    public class PlayerDataSaveTools
    {
        public PlayerDataSaveTools()
        {

        }

        //解析玩家数据 返回一个For字典。
        public static Dictionary<string, string> analyzeData(string str)
        {
            // Turns Windows and lone-LF line endings into CR, so one Split handles text written
            // either way; "a\r\nb\nc" becomes three lines.
            str = str.Replace("\r\n", "\r");
            str = str.Replace("\n", "\r");
            string[] parmArray = str.Split('\r');
            Dictionary<string, string> playerParamList = new Dictionary<string, string>();
            for (int i = 0; i < parmArray.Length; ++i)
            {
                string parmOneLine = parmArray[i];
                // A line must have exactly three semicolon-separated fields: the first is ignored,
                // the second is the key and the third the value, so "x;gold;50" maps gold to "50".
                // A blank line splits into one field, so it is skipped with a warning.
                string[] parmOneLineSplit = parmOneLine.Split(';');
                if (parmOneLineSplit.Length != 3)
                {
                    WelrotroLog.warn("Read PlayerData Has Error! Data Is " + parmOneLine);
                    continue;
                }
                // Dictionary.Add throws ArgumentException on a key that is already present, so a
                // repeated key ends the whole parse instead of overwriting.
                playerParamList.Add(parmOneLineSplit[1], parmOneLineSplit[2]);
            }
            return playerParamList;
        }

        //获得一个字符串
        public static string getStringFromAnalyzedData(Dictionary<string, string> playerParamList, string key)
        {
            string result = null;
            bool boolValue = playerParamList.TryGetValue(key, out result);
            if (boolValue == false)
            {
                WelrotroLog.info("Read PlayerData Has Not Found! Not Found Key[" + key + "]'s Value.");
                return null;
            }
            return result;
        }

        //获取一个整型
        public static int getIntFromAnalyzedData(Dictionary<string, string> playerParamList, string key){
           string result = getStringFromAnalyzedData(playerParamList, key);
            if(result==null)
                return 0;
            try{
                // A format or overflow error from int.Parse is swallowed, so "abc" and
                // "99999999999" both come back as 0, the same as a stored "0" or a missing key.
                return int.Parse(result);
            }catch{}
            return 0;
        }

        //获取一个长整型
        public static long getInt64FromAnalyzedData(Dictionary<string, string> playerParamList, string key){
            string result = getStringFromAnalyzedData(playerParamList, key);
            if(result==null)
                return 0;
            try{
                return long.Parse(result);
            }catch{}
            return 0;
        }

        //获得一个BOOL
        public static bool getBoolFromAnalyzedData(Dictionary<string, string> playerParamList, string key){
            string result = getStringFromAnalyzedData(playerParamList, key);
            // The match is exact and case-sensitive: only "true" gives true, while "True", "1" or
            // a missing key give false.
            if(result!=null && result.Equals("true"))
                return true;
            return false;
        }

        //获得一个时间Code
        public static System.DateTime getDateTimeFromAnalyzedData(Dictionary<string, string> playerParamList, string key, System.DateTime defaultTime){
            string result = getStringFromAnalyzedData(playerParamList, key);
            if(result == null)
                return defaultTime;
            DateTime ret;
            try{
                // DateTime.Parse reads the text with the current culture, and any parse failure
                // returns defaultTime, the same as a missing key.
                ret = System.DateTime.Parse(result);
            }catch{
                ret = defaultTime;
            }
            return ret;
        }
    }
}
