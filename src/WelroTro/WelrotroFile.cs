/*
 * Turns a resource name into the path it should be loaded from. FindFileFullName looks the name up
 * in the old-version list and prefixes any version other than "1.0.0", so "a.png" at version
 * "1.2.0" becomes "1.2.0_a.png". FindFileFullPath prefers that file under persistentDataPath. If
 * it is not there, it uses streamingAssetsPath when the entry has a localPath other than empty or
 * "x", and otherwise returns the bare versioned name.
 */
using System;
using System.Collections;
using System.IO;
using UnityEngine;
using WelroTro;

namespace WelroTro
{
    /// <summary>
    /// 查找文件 根据name返回文件路径
    /// </summary>
    public class WelrotroFile
    {
        public WelrotroFile()
        {
        }



        /// <summary>
        /// 查找文件 根据name返回文件路径
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static string FindFileFullPath(string name)
        {
            WelrotroVersionData versionData_find;
            string newFileName = FindFileFullName(name, out versionData_find);

            string path = PathURL();
            string fileName = path + newFileName;

            FileInfo t = new FileInfo(fileName);
            if (!t.Exists)
            {
                // With no usable localPath, or no matching entry at all, the result is the bare
                // name below, with no directory in front.
                if (versionData_find != null && !string.IsNullOrEmpty(versionData_find.localPath) &&
                    !versionData_find.localPath.Equals(string.Empty) && 
                    !versionData_find.localPath.Equals("x"))
                {
                    string strPath = Application.streamingAssetsPath + "/" + newFileName;
                    return strPath;
                }
                else
                {
                    return newFileName;
                }
            }
            else {
                return fileName;
            }
        }

        /// <summary>
        /// 查找文件 根据name返回文件全名  versionData_find表示找到的老版本信息
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static string FindFileFullName(string name, out WelrotroVersionData versionData_find)
        {
            WelrotroVersionDataList.GetInstance().oldVersion();
            ArrayList arrayList = WelrotroVersionDataList.GetInstance().oldVersionData;
            WelrotroVersionData versionData = null;
            versionData_find = null;
            // The first entry whose fileName matches wins, and a later duplicate is ignored; name
            // must not be null once the list has entries.
            for (int i = 0; i < arrayList.Count; i++)
            {
                versionData = ((WelrotroVersionData)arrayList[i]);
                if (name.Equals(versionData.fileName))
                {
                    //找到的版本信息
                    versionData_find = versionData;
                    // This is an exact string match, so "1.0" or "1.0.0 " still get a prefix.
                    if (!versionData.version.Equals("1.0.0"))
                    {
                        return versionData.version + "_" + versionData.fileName;
                    }
                    else
                    {
                        return name;
                    }
                }
            }
            return name;
        }


        /// <summary>
        /// 获得文件的完整路径
        /// </summary>
        /// <returns></returns>
        public static string PathURL()
        {
            string path = null;
            // The path ends with a slash so callers can append a file name directly.
            path = Application.persistentDataPath + "/";
            return path;
        }
    }
}
