/*
 * A lazily created singleton that parses text of key;value lines into a dictionary and serves
 * typed lookups. InitConfigData must run before any getter, because configList stays null until
 * then. A missing key logs a warning and returns null, 0, 0f or false.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameConfig {
	private GameConfig ()	{	}

	private static GameConfig _instance = null;

	Dictionary<string, string> configList;

	public static GameConfig instance() {
		if(_instance == null) {
			_instance = new GameConfig();
		}

		return _instance;
	}

	public void InitConfigData(string text) {
		configList = new Dictionary<string, string>();

		// CRLF and LF are both turned into CR first, so one Split handles either line ending;
		// "a;1\r\nb;2\n" yields a;1 and b;2.
		text = text.Replace("\r\n","\r");
		text = text.Replace("\n", "\r");

		string[] split = text.Split( '\r' );
		for( int i = 0; i < split.Length; i ++) {
			if(split[i] == null || split[i] == "") {
				continue;
			}

			// Only the parts before and after the first semicolon are used; a line with no
			// semicolon, or a key that appears twice, throws.
			string[] subSplit = split[i].Split(';');
			configList.Add(subSplit [0], subSplit [1]);
		}

	}

	public string getConfigValue(string key) {

		string value;
		if (configList.TryGetValue (key, out value))
		{ 
			return value;
		}

		Debuger.LogWarning ("Not found with the KEY values corresponding to the Value !!!");

		return null;
	}

    public int getConfigValueInt(string key)
    {

        string value = getConfigValue(key);

        if (value == null)
        {
            Debuger.LogWarning("Not found with the KEY values corresponding to the Value !!!");

            return 0;
        }

        // A missing key logs twice (once in getConfigValue and once here); a value that is present
        // but malformed makes Parse throw instead of returning the default.
        return int.Parse(value);
    }


    public float getConfigValueFloat(string key)
    {

        string value = getConfigValue(key);

        if (value == null)
        {
            Debuger.LogWarning("Not found with the KEY values corresponding to the Value !!!");

            return 0f;
        }

        return float.Parse(value);
    }


    public long getConfigValueLong(string key)
    {

        string value = getConfigValue(key);

        if (value == null)
        {
            Debuger.LogWarning("Not found with the KEY values corresponding to the Value !!!");

            return 0;
        }

        return long.Parse(value);
    }

    public bool getConfigValueBool(string key)
    {
        string value = getConfigValue(key);

        if (value == null)
        {
            Debuger.LogWarning("Not found with the KEY values corresponding to the Value !!!");

            return false;
        }

        return bool.Parse(value);
    }
}
