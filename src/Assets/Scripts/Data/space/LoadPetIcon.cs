/*
 * Parses the PetIcon config value into pet icon names paired with levels, once per singleton, and
 * lists the icon names unlocked at or below a given level.
 */
using System;
using System.Collections;

namespace WelroTro
{
    public class LoadPetIconData
    {
        public string PetName;
        public int Level;

        public LoadPetIconData() { }
    }
    public class LoadPetIconDataList
    {
        public ArrayList LoadPeticonlist;
        public LoadPetIconDataList() { }
        static LoadPetIconDataList _instance = null;
        public static LoadPetIconDataList GetInstance()
        {
            if (_instance == null)
            {
                _instance = new LoadPetIconDataList();
                _instance.GetLoadPetIcon();
            }
            return _instance;
        }
        public void GetLoadPetIcon()
        {
            LoadPeticonlist = new ArrayList();
            string value = WelrotroConfig.instance().getConfigValue("PetIcon");
            // Each '&'-separated entry is split on commas; field 0 is the name and field 1 must
            // parse as an integer.
            string[] list = value.Split('&');
            for (int i = 0; i < list.Length; i++)
            {
                string[] s = list[i].Split(',');
                LoadPetIconData loadBigMapData = new LoadPetIconData();
                loadBigMapData.PetName = s[0];
                loadBigMapData.Level = int.Parse(s[1]);
                LoadPeticonlist.Add(loadBigMapData);
            }
        }
        /// <summary>
        /// The bound is inclusive: for "P1,1&amp;P2,3", level 0 returns an empty list and level 3
        /// returns both names, in config order.
        /// </summary>
        public ArrayList GetLoadLevel(int level)
        {
            ArrayList arraylist = new ArrayList();
            for (int i = 0; i < LoadPeticonlist.Count; i++)
            {
                LoadPetIconData loadBigMapData = (LoadPetIconData)LoadPeticonlist[i];
                if (loadBigMapData.Level <= level)
                {
                    arraylist.Add(loadBigMapData.PetName);
                }
            }
            return arraylist;
        }
    }
}
