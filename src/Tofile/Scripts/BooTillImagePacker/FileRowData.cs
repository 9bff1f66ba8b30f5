/*
 * Turns one row of a tab-separated config table into typed values. Each cell string is parsed by
 * the type name at the same index in a parallel types array and stored boxed in an object array.
 * Column 0 is expected to hold the int ID that GetID reads. The typed getters only cast the stored
 * object at an index, so callers must use the getter that matches the column's declared type.
 * Clone gives a shallow copy that shares the value array.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class FileRowData : ICloneable {
    /// <summary>
    /// One boxed value per cell, in column order; a cell whose type name matches none of the cases
    /// below stays null.
    /// </summary>
    private object[] datas;
    //types:id string int float boolean
    //str:1 player 30 5 false 
    public FileRowData(string[] types, string[] str) {
        // Only logs and keeps parsing, so a row whose first column is not int makes the cast in
        // GetID fail later instead.
        if (types[0] != "int") Debuger.LogError("FileData first value is not ID");
        datas = new object[str.Length];
        // types must be at least as long as str, because types[i] is read for each cell; extra
        // type names are ignored. Example: types {"int","string","intList"} with str
        // {"1","player","3,4"} gives {1, "player", List{3,4}}.
        for (int i = 0; i < str.Length; i++) {
            switch (types[i]) {
                case "bool":
                    // bool.Parse accepts True or False in any letter case and throws on anything
                    // else, as int.Parse and float.Parse do on bad text.
                    datas[i] = bool.Parse(str[i]);
                    break;
                case "string":
                    datas[i] = str[i];
                    break;
                case "int":
                    datas[i] = int.Parse(str[i]);
                    break;
                case "float":
                    datas[i] = float.Parse(str[i]);
                    break;
                case "intList":
                    List<int> intList = new List<int>();
                    // An empty cell splits into one empty string, so int.Parse throws here; the
                    // stringList case instead yields a list holding one empty string.
                    string[] strA = str[i].Split(',');
                    for (int j = 0; j < strA.Length; j++) {
                        intList.Add(int.Parse(strA[j]));
                    }
                    datas[i] = intList;
                    break;
                case "floatList":
                    List<float> floatList = new List<float>();
                    string[] strB = str[i].Split(',');
                    for (int j = 0; j < strB.Length; j++) {
                        floatList.Add(float.Parse(strB[j]));
                    }
                    datas[i] = floatList;
                    break;
                case "stringList":
                    List<string> stringList = new List<string>();
                    string[] strC = str[i].Split(',');
                    for (int j = 0; j < strC.Length; j++) {
                        stringList.Add(strC[j]);
                    }
                    datas[i] = stringList;
                    break;
                case "int2DList":
                    List<List<int>> int2DList = new List<List<int>>();
                    // 2D cells put '|' between inner lists and ',' inside each, so "1,2|3" becomes
                    // [[1,2],[3]].
                    string[] str3H = str[i].Split('|');
                    for (int j = 0; j < str3H.Length; j++) {
                        string[] str2H = str3H[j].Split(',');
                        List<int> newList = new List<int>();
                        for (int doubleJ = 0; doubleJ < str2H.Length; doubleJ++) {
                            newList.Add(int.Parse(str2H[doubleJ]));
                        }
                        int2DList.Add(newList);
                    }
                    datas[i] = int2DList;
                    break;
                case "float2DList":
                    List<List<float>> float2DList = new List<List<float>>();
                    string[] str4F = str[i].Split('|');
                    for (int j = 0; j < str4F.Length; j++) {
                        string[] str5F = str4F[j].Split(',');
                        List<float> newList = new List<float>();
                        for (int doubleJ = 0; doubleJ < str5F.Length; doubleJ++) {
                            // Unlike every other case, a bad float here is logged and skipped, so
                            // that inner list just comes out shorter.
                            try {
                                newList.Add(float.Parse(str5F[doubleJ]));
                            }
                            catch (Exception e) {
                                Debuger.LogError(e);
                            }
                        }
                        float2DList.Add(newList);
                    }
                    datas[i] = float2DList;
                    break;
                case "string2DList":
                    List<List<string>> string2DList = new List<List<string>>();
                    string[] str1G = str[i].Split('|');
                    for (int j = 0; j < str1G.Length; j++) {
                        string[] str2G = str1G[j].Split(',');
                        List<string> newList = new List<string>();
                        for (int doubleJ = 0; doubleJ < str2G.Length; doubleJ++) {
                            newList.Add(str2G[doubleJ]);
                        }
                        string2DList.Add(newList);
                    }
                    datas[i] = string2DList;
                    break;
            }
        }
    }

    public int GetID() {
        return (int)datas[0];
    }

    public int GetFileDataSize() {
        return datas.Length;
    }

    /// <summary>
    /// Each getter casts the stored object, so asking with the wrong type throws
    /// InvalidCastException.
    /// </summary>
    public int GetInt(int index) {
        return (int)datas[index];
    }

    public float GetFloat(int index) {
        return (float)datas[index];
    }

    public string GetString(int index) {
        return (string)datas[index];
    }

    public bool GetBool(int index) {
        return (bool)datas[index];
    }

    public List<int> GetIntList(int index) {
        return (List<int>)datas[index];
    }

    public List<float> GetFloatList(int index) {
        return (List<float>)datas[index];
    }

    public List<string> GetStringList(int index) {
        return (List<string>)datas[index];
    }

    public List<List<int>> GetInt2DList(int index) {
        return (List<List<int>>)datas[index];
    }

    public List<List<float>> GetFloat2DList(int index) {
        return (List<List<float>>)datas[index];
    }

    public List<List<string>> GetString2DList(int index) {
        return (List<List<string>>)datas[index];
    }

    public object Clone() {
        // Shallow copy: the clone holds the same datas array and the same list objects.
        return this.MemberwiseClone();
    }

}
