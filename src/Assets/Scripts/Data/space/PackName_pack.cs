/*
 * Reads the AssetBundleManager_save config value into package name and resource path pairs on
 * first request, and maps a package name to its path.
 */
using System;
using System.Collections;
using System.Xml.Serialization;

namespace WelroTro
{
    public class PackPathData
    {
       
        public string PackName;
        public string PackPath;

        public PackPathData() { }
    }
    public class PackPathDataList
    {
        public ArrayList Pathlist;
        public PackPathDataList() { }
        static PackPathDataList _instance = null;
        public static PackPathDataList GetInstance()
        {
            if (_instance == null)
            {
                _instance = new PackPathDataList();
                _instance.GetPackPath();
            }
            return _instance;
        }

        public void GetPackPath()
        {
            Pathlist = new ArrayList();
            string value = WelrotroConfig.instance().getConfigValue("AssetBundleManager_save");
            // Entries here are separated by ':' rather than '&', each as "name,path", and only the
            // first two comma fields are kept.
            string[] list = value.Split(':');
            for (int i = 0; i < list.Length; i++)
            {
                string[] s = list[i].Split(',');
                PackPathData packPath = new PackPathData();
                packPath.PackName = s[0];
                packPath.PackPath = s[1];
                Pathlist.Add(packPath);
            }

        }

        /// <summary>
        /// PackAgeKeyDataList appends an object key to the returned path with no separator added
        /// before calling Resources.Load; an unknown name returns null.
        /// </summary>
        public string GetPath(string pakeName)
        {
            for (int i = 0; i < Pathlist.Count; i++)
            {
                PackPathData pack = (PackPathData)Pathlist[i];
                if (pack.PackName.Equals(pakeName))
                {
                    return pack.PackPath;
                }

            }
            return null;
        }
    }
}
