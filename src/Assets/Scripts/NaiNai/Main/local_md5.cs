/*
 * Keeps a string-to-string table in memory, loaded once from local_md5.json in persistent storage,
 * and writes it back as JSON when it is marked dirty. The field setters set isDirty.
 * StartWatchWriteToFile runs a coroutine on AssetResources.instance that calls WriteToFile at once
 * and then every WRITE_DELAY_SEC seconds.
 */
using UnityEngine;
using System.Collections;
using System.Text;
using System.IO;
using System.Collections.Generic;
using System;

public class LocalRecodMd5 {
	const string LOCAL_MD5_FILE = "local_md5.json";

	public static float WRITE_DELAY_SEC = 1f;
	public static int WRITE_FAILED_RETRY_TIMES = 2;

	public Dictionary<string,string> dict = new Dictionary<string, string>();

	protected bool isDirty = false;
	protected int retryTimes = 0;
	protected bool isInitialize = false;
	
	private bool isInWatch = false;

	/// <summary>
	/// Appends keys and values as they are, then swaps the trailing comma for a closing brace;
	/// {a:1,b:2} becomes {"a":"1","b":"2"}, and an empty table gives {}.
	/// </summary>
	private string DictToJsonString(Dictionary<string, string> _dict) {
		StringBuilder sb = new StringBuilder();
		sb.Append("{");
		foreach(KeyValuePair<string, string> item in _dict){
			sb.Append("\"").Append(item.Key).Append("\"").Append(":")
				.Append("\"").Append(item.Value).Append("\"").Append(",");
		}
		if (sb.Length > 0 && sb[sb.Length - 1] == ','){
			sb.Replace(",", "}", sb.Length - 1, 1);
		}else{
			sb.Append("}");
		}

		return sb.ToString();
	}

	public void LoadLocalMd5AndInitialize()
	{
		if (isInitialize)
		{
			return;
		}

		isInitialize = true;

		string filePath = Path.Combine(Application.persistentDataPath, LOCAL_MD5_FILE);

		if (File.Exists(filePath))
		{
			JSONObject jsonobject = new JSONObject(File.ReadAllText(filePath));
			dict = jsonobject.ToDictionary();
		}

		if (dict == null)
		{
			dict = new Dictionary<string,string>();
		}
	}

	public void StartWatchWriteToFile()
	{
		AssetResources.instance.StartCoroutine(WatchWriteLocalMd5(true));
	}

	private IEnumerator WatchWriteLocalMd5(bool _immediately = false)
	{
		// Only one watch loop runs per instance, and once started it never exits.
		if (isInWatch)
		{
			yield break;
		}

		isInWatch = true;

		if (!_immediately)
		{
			yield return new WaitForSeconds(WRITE_DELAY_SEC);
		}

		while (true)
		{
			WriteToFile();
			yield return new WaitForSeconds(WRITE_DELAY_SEC);
		}
	}

	public void WriteToFile()
	{
		bool retryed = false;

		// Every call increments retryTimes. With WRITE_FAILED_RETRY_TIMES at 2, a first failure
		// (count 1) keeps isDirty for the next tick. A second failure (count 2), or any
		// non-failing call, resets the count and clears the flag.
		retryTimes ++;
		try
		{
			if (isDirty)
			{
				string filePath = Path.Combine(Application.persistentDataPath, LOCAL_MD5_FILE);
				File.WriteAllText(filePath, DictToJsonString(dict));
				FileUtils.SetNoBackupFlag(filePath);
			}
		}
		catch(Exception ex)
		{
			isDirty = true;
			retryed = true;
		}
		finally
		{
			if (retryed && retryTimes < WRITE_FAILED_RETRY_TIMES)
			{
				isDirty = true;
			}
			else
			{
				retryTimes = 0;
				isDirty = false;
			}
		}
	}


	public bool HasField(string _key)
	{
		return dict.ContainsKey(_key);
	}

	public void AddField(string _key, string _v)
	{
		dict.Add(_key, _v);
		isDirty = true;
	}

	public void SetField(string _key, string _v)
	{
		dict[_key] = _v;
		isDirty = true;
	}

	public string GetField(string _key)
	{
		// The indexer throws for a missing key, so check HasField first.
		return dict[_key];
	}

	public void DeleteAllLocalAssets()
	{
		// Empties the table and writes it at once rather than waiting for the watch loop.
		dict = new Dictionary<string, string>();
		isDirty = true;
		WriteToFile();
	}

	private bool CheckNeedUpdateLocalMd5()
	{
		string filePath = Path.Combine(Application.persistentDataPath, LOCAL_MD5_FILE);
		return File.Exists(filePath);
	}

	private void DeleteOldLocalMd5File()
	{
		string filePath = Path.Combine(Application.persistentDataPath, LOCAL_MD5_FILE);
		if (File.Exists(filePath))
		{
			File.Delete(filePath);
        }

        UnityEngine.Caching.CleanCache();
    }
}
