/*
 * Turns the Bigmap config value into name and level records, built once when the singleton is
 * first requested, and filters map names by a maximum level.
 */
using System;
using System.Collections;

namespace WelroTro
{
    public class LoadBigMapData
    {
        public string MapName;
        public int Level;

        public LoadBigMapData() { }
    }

    public class LoadBigMapDataList
    {
        public ArrayList LoadBigMaplist;

        public LoadBigMapDataList() { }
        static LoadBigMapDataList _instance = null;
        public static LoadBigMapDataList Getinstance()
        {
            if (_instance == null)
            {
                _instance = new LoadBigMapDataList();
                _instance.GetLoadBigMapData();
            }
            return _instance;
        }

        public void GetLoadBigMapData()
        {
            LoadBigMaplist = new ArrayList();
            string value = WelrotroConfig.instance().getConfigValue("Bigmap");
            // '&' separates entries; within an entry the name comes before a comma and an integer
            // level after it.
            string[] list = value.Split('&');
            for (int i = 0; i < list.Length; i++)
            {
                string[] s = list[i].Split(',');
                LoadBigMapData loadBigMapData = new LoadBigMapData();
                loadBigMapData.MapName = s[0];
                loadBigMapData.Level = int.Parse(s[1]);
                LoadBigMaplist.Add(loadBigMapData);
            }
        }

        /// <summary>
        /// A map is included when its level is less than or equal to the argument, so "X,2&amp;Y,4"
        /// with level 2 yields X only; the returned list is freshly built in config order.
        /// </summary>
        public ArrayList GetLoadLevels(int level)
        {
            ArrayList arraylist = new ArrayList();
            for (int i = 0; i < LoadBigMaplist.Count; i++)
            {
                LoadBigMapData loadBigMapData = (LoadBigMapData)LoadBigMaplist[i];
                if (loadBigMapData.Level <= level)
                {
                    arraylist.Add(loadBigMapData.MapName);
                }
            }
            return arraylist;
        }

    }
}
