/*
 * Builds a WWWForm while keeping a parallel key=value list of the fields that take part in the
 * signature. AddSignatureParam turns that list into an MD5 signature field. HasParamKey lets
 * callers check which fields are already present. All signed fields must be added before signing.
 */
using System.Collections.Generic;
using UnityEngine;

public class HttpFormData
{
	/// <summary>
	/// 签名验证
	/// </summary>
	public static string signatureValue = "YOUR_SIGNATURE_KEY";

	public WWWForm form;
	/// <summary>
	/// Holds each signed field as key=value. Fields added with isEncode false are absent here, so
	/// they are neither signed nor seen by HasParamKey.
	/// </summary>
	public List<string> dataList;

	public HttpFormData()
	{
		form = new WWWForm ();
		dataList = new List<string> ();
	}

	public void AddField(string key, string value)
	{
		dataList.Add (key + "=" + value);
		form.AddField (key, value);
	}

	public void AddField(string key, long value)
	{
		dataList.Add (key + "=" + value);
		form.AddField (key, value.ToString ());
	}

	public void AddField(string key, int value)
	{
		dataList.Add (key + "=" + value);
		form.AddField (key, value);
	}

	public void AddField(string key, string value, bool isEncode)
	{
		if(isEncode)
		{
			AddField(key,value);
		}
		else
		{
			form.AddField(key,value);
		}
	}

	/// <summary>
	/// Sorts the list, joins it with '&amp;', appends '|' and the shared key, strips every space
	/// and hashes the result. For example, fields b=2 then a=1 give "a=1&amp;b=2|" followed by the
	/// key. The signature field is not put in the list.
	/// </summary>
	public void AddSignatureParam()
	{
		dataList.Sort ();
		string signature = string.Empty;
		for(int i = 0; i < dataList.Count; i++)
		{
			if(i != 0)
				signature += "&";
			signature += dataList[i];
		}
		signature = signature + "|" + signatureValue;
		signature = signature.Replace (" ", string.Empty);
		signature = Md5Sum (signature);
		form.AddField ("signature", signature);
	}

	public static string Md5Sum(string input)
	{
		MD5_Encoding md5 = new MD5_Encoding ();
		return md5.getMD5ofStr (input).ToLower();
	}

	/// <summary>
	/// Matches on the "key=" prefix, so a key that is only the start of another one is not reported
	/// as present; for example, "ver" does not match "version=1.1.3".
	/// </summary>
	public bool HasParamKey(string key)
	{
		for(int i = 0; i < dataList.Count;i++)
		{
			if(dataList[i].StartsWith(key + "="))
			{
				return true;
			}
		}
		return false;
	}

	

}
