/*
 * A lazily created singleton component that loads every TextAsset under a Resources folder. It
 * splits each asset into rows of tab-separated cells, wraps them in FileData keyed by asset name,
 * and serves lookups by file name or by file name plus ID. It also wraps Resources loading for
 * prefabs and asset arrays.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ResourceManager : MonoBehaviour {

    private static ResourceManager instance;

    public static ResourceManager Instance {
        get {
            // Unity's overloaded == also treats a destroyed instance as null, so a new GameObject
            // and component are created in that case too.
            if (null == instance) {
                GameObject go = new GameObject();
                go.name = "ResourceManager";
                instance = go.AddComponent<ResourceManager>();
            }
            return instance;
        }
    }

    #region ConfigFileRead
    /// <summary>
    /// 配置表分割文件夹
    /// </summary>
    private string configPath = string.Empty;

    /// <summary>
    /// ConfigName, FileData
    /// </summary>
    private Dictionary<string, FileData> fileDataDic = new Dictionary<string, FileData>();

    /// <summary>
    /// 不要调RM的ReadFiles方法
    /// </summary>
    /// <param name="path"></param>
    public void SetConfigPath(string path) {
        configPath = path;
        // Loads right away; ReadFiles explains how a second path merges with data already loaded.
        ReadFiles();
    }

    public void ClearConfigData() {
        fileDataDic.Clear();
    }
    /// <summary>
    /// 读取所有Files文件夹内的数据
    /// </summary>
    private void ReadFiles() {
        TextAsset[] textAssets = LoadAll<TextAsset>(configPath);
        foreach (TextAsset textAsset in textAssets) {
            // Names already loaded are skipped, so a same-named asset from any path keeps the old
            // data until ClearConfigData is called.
            if (!fileDataDic.ContainsKey(textAsset.name)) {
                string[][] str1 = ReadFile(textAsset);
                FileData fileData = new FileData(str1);
                fileDataDic.Add(textAsset.name, fileData);
            }
        }
    }

    private string[][] ReadFile(TextAsset file) {
        string[][] str1;
        // CRLF is listed before LF so the pair is consumed as one separator; blank lines are
        // dropped, but empty cells between tabs are kept.
        string[] str2 = file.text.Split(new string[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);
        str1 = new string[str2.Length][];
        for (int j = 0; j < str2.Length; j++) {
            str1[j] = str2[j].Split('\t');
        }
        return str1;
    }

    public FileData GetFileData(string fileName) {
        if (fileDataDic.ContainsKey(fileName)) {
            return fileDataDic[fileName];
        }
        // Returns null for a name that was not loaded; GetFileRowData does the same.
        return null;
    }

    public FileRowData GetFileRowData(string fileName, int id) {
        if (fileDataDic.ContainsKey(fileName)) {
            return fileDataDic[fileName].GetFileRowDataByID(id);
        }
        return null;
    }
    #endregion

    /// <summary>
    /// 加载预制体
    /// </summary>
    /// <param name="prefabPath"></param>
    /// <returns></returns>
    public GameObject LoadPrefab(string prefabPath) {
        // The as cast yields null when nothing is found at the path or when the asset is not a
        // GameObject.
        GameObject canvas = Resources.Load(prefabPath) as GameObject;
        return canvas;
    }

    public T[] LoadAll<T>(string path) where T : UnityEngine.Object {
        T[] aa = Resources.LoadAll<T>(path);
        return aa;
    }
}
