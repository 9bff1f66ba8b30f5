/*
 * Resolves a text file's content from bundles. The name before the first dot, with assetPrefix in
 * front, names a bundle file in persistent storage. Without that file, WelrotroCSVFile loads the
 * file by its full name. With it, AssetResources content is tried when the bundle counts as
 * downloaded, and the TextAsset in the local bundle is the fallback.
 */
using UnityEngine;
using WelroTro;

public class TextFileReader : MonoBehaviour {
	
	public static string ReadFile(string _fileName, string assetPrefix) {
		string fileContent = string.Empty;
		// Takes the text before the first dot, e.g. "data.csv" gives "data"; a name with no dot
		// makes Substring throw.
		string assetName = _fileName.Substring(0, _fileName.IndexOf("."));
		byte[] localData = GetLocalCSVData(assetPrefix + assetName);
		if (localData == null) { 
			fileContent = WelrotroCSVFile.GetInstance().LoadFile(_fileName);
		}
		else if (AssetResources.instance.IsDownloaded(assetPrefix + assetName) ) {
			// The asset inside the bundle is looked up by the lower-cased name.
			Object obj = AssetResources.instance.GetContents<Object>(assetPrefix + assetName, assetName.ToLower());
			if(obj != null) {
				fileContent = obj.ToString();
			}
			// An empty result, whether from a null object or an empty ToString, falls back to the
			// local bundle bytes.
			if (fileContent == string.Empty) {
				fileContent = GetLocalString(assetName, _fileName, localData);
			}
		}
		else {
			fileContent = GetLocalString(assetName, _fileName, localData);
		}
		
		return fileContent;
	}
	
	public static string GetLocalString(string assetBundleName, string _fileName, byte[] localData)
	{
		string fileContent = string.Empty;
		// The bundle is built from the bytes in memory; Unload(true) frees it and its loaded
		// assets after the text has been read.
		AssetBundle prefabAsset = AssetBundle.CreateFromMemoryImmediate(localData);
		TextAsset localAsset = prefabAsset.Load(assetBundleName, typeof(TextAsset)) as TextAsset;
		if (localAsset == null) {
			fileContent = WelrotroCSVFile.GetInstance().LoadFile(_fileName);
		}
		else {
			fileContent = localAsset.text;
		}
		prefabAsset.Unload(true);
		return fileContent;
	}
	
	public static bool HasLocalCSVData(string _name)
	{
		bool isSucceed = false;
		string localFile = AssetResources.GetBundlePersistentUrl(_name);
		isSucceed = System.IO.File.Exists(localFile.Replace("file://", string.Empty));
		return isSucceed;
	}

	
	public static byte[] GetLocalCSVData(string _name)
	{
		bool isSucceed = false;
		string localFile = AssetResources.GetBundlePersistentUrl(_name);
		isSucceed = System.IO.File.Exists(localFile.Replace("file://", string.Empty));
		if (!isSucceed) return null;
		// An IOException returns null, so ReadFile uses WelrotroCSVFile instead.
		try {
			byte[] data = System.IO.File.ReadAllBytes(localFile.Replace("file://", string.Empty));
			return data;
		} catch (System.IO.IOException) {
			
		}
		return null;
	}
}
