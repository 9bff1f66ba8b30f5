/*
 * Reads and writes the game's text data files. CreateFile encodes text with
 * WelrotroTestSymmetricCrypt.Encode and writes it to disk. LoadFile reads a file from
 * Application.persistentDataPath and decodes it. A file is read from disk only when it is the
 * version file, or when the version list names a version other than "1.0.0"; otherwise LoadFile
 * falls back to a Resources text asset through ReadPlaceData. ReadPlaceData hands its text back to
 * LoadFile through the shared static resultData. The class is a lazily created singleton.
 */
using System;
using System.Collections;
using System.IO;
using UnityEngine;

namespace WelroTro
{
    /// <summary>
    /// 读取Resources目录下csv的工具类
    /// </summary>
    public class WelrotroCSVFile
    {
        /// <summary>
        /// Created on the first GetInstance call and reused after that.
        /// </summary>
        public static WelrotroCSVFile _instance = null;
        /// <summary>
        /// Holds the text most recently loaded by ReadPlaceData. LoadFile returns this field right
        /// after calling ReadPlaceData, so the two steps must stay in that order.
        /// </summary>
        public static String resultData = null;
        /// <summary>
        /// 读取Resources目录下csv的工具类 构造
        /// </summary>
        private WelrotroCSVFile()
        {
            resultData = "nullValue";
            CreateDirectory();
        }

        public static WelrotroCSVFile GetInstance()
        {
            if (_instance == null)
            {
                _instance = new WelrotroCSVFile();
            }
            return _instance;
        }

        private void CreateDirectory()
        {

        }

        /// <summary>
        /// 创建文件
        /// </summary>
        /// <param name="name"></param>
        /// <param name="info"></param>
        /// <param name="filePath"></param>
        public void CreateFile(string name, string info, string filePath = "")
        {
            StreamWriter sw;
            string path = filePath;
            // The path is plain string concatenation, so filePath needs a trailing separator. For
            // example, "dir/" + "a.csv" gives "dir/a.csv", but "dir" + "a.csv" gives "dira.csv".
            FileInfo t = new FileInfo(path + name);
            if (!string.IsNullOrEmpty(filePath) && !Directory.Exists(filePath))
            {
                Directory.CreateDirectory(filePath);
            }
            if (!t.Exists)
            {
                sw = t.CreateText();
            }
            else
            {
                // An existing file is deleted and created again, so the new content replaces the
                // old content completely instead of being appended.
                t.Delete();
                sw = t.CreateText();
            }
            //加密 
            info = WelrotroTestSymmetricCrypt.Encode(info);
            // The text written here is the encoded form, which LoadFile decodes when it reads the
            // file back.
            sw.Write(info);
            sw.Close();
            sw.Dispose();
        }
        
        /// <summary>
        /// 读取地图数据
        /// </summary>
        public void ReadPlaceData(string name)
        {
            TextAsset textAsset = null;
            
            // The extension is removed by length and chooses the folder: "map1.csv" loads
            // Text_Data/map1, and "map1.json" loads MapData/map1. Contains is used, not EndsWith,
            // so the last 4 or 5 characters are cut off wherever the extension appears.
            if (name.Contains(".csv"))
            {
                name = name.Substring(0, name.Length - 4);
                textAsset = Resources.Load("Text_Data/" + name, typeof(TextAsset)) as TextAsset;
            }
            else if (name.Contains(".json"))
            {
                name = name.Substring(0, name.Length - 5);
                textAsset = Resources.Load("MapData/" + name, typeof(TextAsset)) as TextAsset;
            }

            // This also covers names with neither extension. The lookup retries under
            // Text_Data/<current language>/ using the name, with any extension already removed.
            if (textAsset == null)
            {
                string curType = WelrotroLanguage.GetCurLanguageType();
                textAsset = Resources.Load("Text_Data/" + curType + "/" + name, typeof(TextAsset)) as TextAsset;
            }
            // The text ends up in resultData through InitPlaceData, not as a return value.
            InitPlaceData(textAsset.ToString());
        }

        /// <summary>
        /// 初始化读取地图的数据
        /// </summary>
        /// <param name="text"></param>
        private void InitPlaceData(string text)
        {
            // A null text is stored as an empty string.
            if (text == null)
            {
                text = string.Empty;
            }
            resultData = text;
        }

        /// <summary>
        /// 返回txt文件内的字符串
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public String LoadFile(string name)
        {
            string path = string.Empty;
            string fileAllName = string.Empty;
            StreamReader r = null;


            try
            {
                //拼接URL的路径
                path = PathURL(name);
                //获得版本文件
                fileAllName = name;
                // The version file is opened under its own name. Every other file name is first
                // resolved through the version list.
                if (!name.Equals("welrotroVersion.csv"))
                {
                    fileAllName = FindFileAllName(name);
                    // A null result means no newer copy exists on disk, so the bundled resource is
                    // used instead.
                    if (fileAllName == null)
                    {
                        ReadPlaceData(name);
                        return resultData;
                    }
                }
                
                r = System.IO.File.OpenText(path + fileAllName);
            }
            catch (Exception)
            {
                // A failure in this block, including one from ReadPlaceData, returns a message
                // string instead of throwing. Callers therefore receive non-empty text even when
                // the read failed.
                return "文件读取异常" + path + fileAllName;
            }
            // Reading happens outside the try, so an exception from ReadToEnd reaches the caller.
            string _info = r.ReadToEnd();
            r.Close();
            //解密
            _info = WelrotroTestSymmetricCrypt.Decode(_info);
            return _info;
        }

        /// <summary>
        /// 删除旧版本的文件
        /// </summary>
        /// <param name="name"></param>
        public void DeleteOldFile(string name)
        {
            string path = PathURL(name);
            FileInfo t = new FileInfo(path + name);
            if (t.Exists)
            {
                // The existence check comes first, so deleting a missing file is a no-op.
                DeleteFile(name);
            }
        }

        /// <summary>
        /// 删除文件
        /// </summary>
        /// <param name="name"></param>
        public void DeleteFile(string name)
        {
            string path = PathURL(name);
            File.Delete(path + name);
        }

        /// <summary>
        /// 找文件的版本
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        private String FindFileAllName(string name)
        {
            // Searches oldVersionData in order, and the first entry whose fileName matches decides
            // the result.
            ArrayList arrayList = WelrotroVersionDataList.GetInstance().oldVersionData;
            foreach (WelrotroVersionData data in arrayList)
            {
                if (name.Equals(data.fileName))
                {
                    // Version "1.0.0" returns null, which sends LoadFile to the bundled resource.
                    // Any other version returns a prefixed name, for example "1.0.2" and
                    // "Config_Data.csv" give "1.0.2_Config_Data.csv".
                    if (!data.version.Equals("1.0.0"))
                    {
                        return data.version + "_" + data.fileName;
                    }
                    return null;
                }
            }
            return null;
        }

        /// <summary>
        /// 获得文件的完整路径 - 外部存储器路径 + 文件名
        /// </summary>
        /// <returns></returns>
        public string PathURL(string fileName)
        {
            string path = null;
            // fileName is not used. The result is always the persistent data path with a trailing
            // "/", and callers append the file name to it.
            path = Application.persistentDataPath + "/";
            return path;
        }
    }
}
