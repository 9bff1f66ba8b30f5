using UnityEngine;
using System;
using System.Collections;

namespace WelroTro{

	public class WelrotroAssetBundleData{
		public string bundleName;
		public string bundleType;
		public string bundlePath;
		public int bundleNumber;
	}

	/// <summary>
	/// Resolves a bundle name to a catalog entry, downloads that bundle by URL and version through
	/// Unity's cache, and instantiates the named prefab from it. FindRightObject queues a
	/// WelrotroAssetBundleResultData per request in returnList. DownloadResource, or the not-found
	/// path, marks that entry ready, and ReturnGameObject calls back and removes ready entries.
	/// AnalysisData parses catalog text into bundleList. Start must run first because it creates
	/// the lists and sets the instance.
	/// </summary>
	public class WelrotroAssetBundleDataList : MonoBehaviour {

		public ArrayList bundleList;
		public GameObject obj;
	
		private ArrayList returnList;
		private ArrayList resultList;
	
		public static WelrotroAssetBundleDataList _instance;
	
		// Use this for initialization
		void Start () {
			// Set in Start, so GetInstance returns null before this component's first frame.
			_instance = this;
			bundleList = new ArrayList();
			returnList = new ArrayList();
			resultList = new ArrayList();
		}
	
		// Update is called once per frame
		void Update () {
		
		}


		public static WelrotroAssetBundleDataList GetInstance(){
			return _instance;
		}

		public void ReadBundleData(){
		}
		private void AnalysisData(string analysisData){
			// Replaces the list, dropping entries from any earlier parse.
			bundleList = new ArrayList();
			// Turns CRLF and LF into CR so one split handles any line ending.
			analysisData = analysisData.Replace ("\r\n", "\r");
			analysisData = analysisData.Replace ("\n", "\r");

			string[] values = analysisData.Split ('\r');
	        // Starts at 1 to skip a header row. Each later row needs four semicolon-separated
	        // fields (name, type, path, version), and int.Parse throws on a non-numeric version.
	        for (int j = 1; j < values.Length; j++)
	        {
	            string[] charList = values[j].Split(';');
				WelrotroAssetBundleData bundleData = new WelrotroAssetBundleData();
				bundleData.bundleName = charList[0];
				bundleData.bundleType = charList[1];
				bundleData.bundlePath = charList[2];
				bundleData.bundleNumber = int.Parse(charList[3]);
				bundleList.Add(bundleData);
			}
		}

		private WelrotroAssetBundleData FindRightName(string findName){
			ReadBundleData ();
			WelrotroAssetBundleData bundleData;
			for(int i = 0; i < bundleList.Count; i++){
				bundleData = (WelrotroAssetBundleData)bundleList[i];
				// Linear search where the first matching name wins; null when none matches.
				if(findName.Equals(bundleData.bundleName)){
					return bundleData;
				}
			}
			WelrotroLog.Debug("FindRightName : file does not exist, please check whether the name is correct!!");
			return null;
		}
		public void FindRightObject(string findName, WelrotroAssetBundleDelegate fun){

			WelrotroAssetBundleData bundleData = FindRightName(findName);

			WelrotroAssetBundleResultData bundleResultData = new WelrotroAssetBundleResultData();
			bundleResultData.isReturn = false;
			bundleResultData.resultDelegate = fun;
			bundleResultData.resultName = findName;
			// Queued before the null check, so a missing name still reaches the caller through the
			// same callback path.
			returnList.Add(bundleResultData);

			if(bundleData == null){
				bundleResultData.resultOBJ = null;
				bundleResultData.isReturn = true;
				ReturnGameObject();
				return;
			}
	
			// Results are matched back by name, so with two pending requests for one name the
			// first queued entry takes the first finished download.
			StartCoroutine(DownloadResource(bundleData.bundlePath, bundleData.bundleNumber, bundleData.bundleName));
		}
		public void ReturnGameObject (){

			WelrotroAssetBundleResultData resultData;
			for(int i = 0; i < returnList.Count; i++){
				resultData = (WelrotroAssetBundleResultData)returnList[i];
				if(resultData.isReturn) {
					bool isBackGameObject = true;
					if(resultData.resultOBJ == null){
						isBackGameObject = false;
					}
					// The flag is false and the object null when nothing was instantiated.
					resultData.resultDelegate(isBackGameObject, resultData.resultOBJ, "file does not exist, please check whether the name is correct!!");
					resultData.resultOBJ = null;
					returnList.RemoveAt(i);
					resultData = null;
				}
			}

		}
	
	
		
		private IEnumerator DownloadResource(string pathURL, int versionNumber, string findName) {
			float startTime = Time.time;
			// Waits about three seconds at most for the cache, then continues anyway.
			while (!Caching.ready) {
				if (Time.time - startTime > 3.0f) {
					WelrotroLog.Debug("Caching Not ready");
					break;
				}
				yield return null;
			}
			
			WWW www = WWW.LoadFromCacheOrDownload(pathURL, versionNumber);
			yield return www;
			
			if (www.error != null) {
				WelrotroLog.Debug("WWW download had an errow:" + www.error);
				for(int i = 0; i < returnList.Count; i++){
					WelrotroAssetBundleResultData resultData = (WelrotroAssetBundleResultData)returnList[i];
					if(resultData.resultName.Equals(findName)) {
						resultData.resultOBJ = null;
						resultData.isReturn = true;
						break;
					}
				}
				ReturnGameObject();
				yield break;
			}
			
			AssetBundle bundle = www.assetBundle;
			for(int i = 0; i < returnList.Count; i++){
				WelrotroAssetBundleResultData resultData = (WelrotroAssetBundleResultData)returnList[i];

				if(resultData.resultName.Equals(findName)) {
				
					// The cast throws if the named asset is not a GameObject.
					resultData.resultOBJ = (GameObject)GameObject.Instantiate(bundle.Load(findName));
					
					resultData.isReturn = true;
					obj = null;
					resultData = null;
					break;
				}
			}
			ReturnGameObject();
			// Unload(false) frees the bundle but keeps the instance already handed to the
			// callback.
			bundle.Unload(false);
			Resources.UnloadUnusedAssets();
			GC.Collect();
		}
	}
}
