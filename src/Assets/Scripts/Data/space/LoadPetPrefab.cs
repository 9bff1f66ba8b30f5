/*
 * Loads pet prefab names with their levels from the PetPrefab config value the first time the
 * singleton is requested, then answers which names are available up to a level.
 */
using System;
using System.Collections;

namespace WelroTro
{
    public class LoadPetPrefabData
    {
        public string PetName;
        public int Level;

        public LoadPetPrefabData() { }
    }
    public class LoadPetPrefabDataList
    {
        public ArrayList LoadPetprefablist;
        public LoadPetPrefabDataList() { }
        static LoadPetPrefabDataList _instance = null;
        public static LoadPetPrefabDataList GetInstance()
        {
            if (_instance == null)
            {
                _instance = new LoadPetPrefabDataList();
                _instance.GetLoadData();
            }
            return _instance;
        }

        /// <summary>
        /// Replaces any previous list, so calling this again reloads from config.
        /// </summary>
        public void GetLoadData()
        {
            LoadPetprefablist = new ArrayList();
            string value = WelrotroConfig.instance().getConfigValue("PetPrefab");
            // Entries split on '&', then on ','; the first field is the name and the second an
            // integer level.
            string[] list = value.Split('&');
            for (int i = 0; i < list.Length; i++)
            {
                LoadPetPrefabData loadPetData = new LoadPetPrefabData();
                string[] s = list[i].Split(',');
                loadPetData.PetName = s[0];
                loadPetData.Level = int.Parse(s[1]);
                LoadPetprefablist.Add(loadPetData);
            }
        }
        /// <summary>
        /// Returns names whose level is at most the argument, in config order; an entry at level 10
        /// appears only from level 10 upward.
        /// </summary>
        public ArrayList GetLoadLevel(int level)
        {
            ArrayList arraylist = new ArrayList();
            for (int i = 0; i < LoadPetprefablist.Count; i++)
            {
                LoadPetPrefabData loadBigMapData = (LoadPetPrefabData)LoadPetprefablist[i];
                if (loadBigMapData.Level <= level)
                {
                    arraylist.Add(loadBigMapData.PetName);
                }
            }
            return arraylist;
        }
    }
}
