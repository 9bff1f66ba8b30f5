/*
 * Reads the Battlemap config value into a list of map name and level pairs on the first
 * Getinstance call, and returns the names of maps whose level is at or below a given level.
 */
using System;
using System.Collections;

namespace WelroTro
{
    public class LoadBattleMapData
    {
        public string MapName;
        public int Level;

        public LoadBattleMapData() { }
    }
    public class LoadBattlMapDataList
    {
        public ArrayList LoadBigMaplist;

        public LoadBattlMapDataList() { }
        static LoadBattlMapDataList _instance = null;
        public static LoadBattlMapDataList Getinstance()
        {
            if (_instance == null)
            {
                _instance = new LoadBattlMapDataList();
                _instance.GetLoadBigMapData();
            }
            return _instance;
        }

        public void GetLoadBigMapData()
        {
            LoadBigMaplist = new ArrayList();
            string value = WelrotroConfig.instance().getConfigValue("Battlemap");
            // Entries are separated by '&' and each is "name,level"; every entry needs both parts
            // and an integer level.
            string[] list = value.Split('&');
            for (int i = 0; i < list.Length; i++)
            {
                string[] s = list[i].Split(',');
                LoadBattleMapData loadBigMapData = new LoadBattleMapData();
                loadBigMapData.MapName = s[0];
                loadBigMapData.Level = int.Parse(s[1]);
                LoadBigMaplist.Add(loadBigMapData);
            }
        }

        /// <summary>
        /// Example: with "A,1&amp;B,5", level 3 returns only A and level 5 returns A and B; the
        /// result keeps config order and is a new list each call.
        /// </summary>
        public ArrayList GetLoadLevels(int level)
        {
            ArrayList arraylist = new ArrayList();
            for (int i = 0; i < LoadBigMaplist.Count; i++)
            {
                LoadBattleMapData loadBigMapData = (LoadBattleMapData)LoadBigMaplist[i];
                if (loadBigMapData.Level <= level)
                {
                    arraylist.Add(loadBigMapData.MapName);
                }
            }
            return arraylist;
        }
    }
}
