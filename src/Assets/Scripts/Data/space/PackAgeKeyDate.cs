using System;
using System.Collections.Generic;
using System.Collections;
using System.Xml.Serialization;
using System.IO;
using UnityEngine;

namespace WelroTro
{
    public class PackAgeKeyData
    {
        public string PackAgeName;
        public string PackAgeKey;
        public ArrayList KeyList;
        public PackAgeKeyData()
        {
            KeyList = new ArrayList();
        }


    }
    public class PackAgeKeyDataList
    {

        public ArrayList packAgeKeyDataList = new ArrayList();
        string CSVName = "PackAgeAboutKey.csv";

        List<string> NewList = new List<string>();

        public PackAgeKeyDataList()
        {
            
            InitData(WelrotroCSVFile.GetInstance().LoadFile(CSVName));
        }
        static PackAgeKeyDataList _instance = null;
        public static Dictionary<string, AssetBundle> memoryAssets = new Dictionary<string, AssetBundle>();
        public static PackAgeKeyDataList GetInstance()
        {
            if (_instance == null)
            {
                _instance = new PackAgeKeyDataList();
            }
            return _instance;
        }

        public  void InitData(string data)
        {
            if (data.Equals(string.Empty))
            {
                WelrotroLog.Debug("packAgeKeyDataList InitData : Data initialization failed!");
                return;
            }
            packAgeKeyDataList = new ArrayList();
            data = data.Replace("\r\n", "\r");
            data = data.Replace("\n", "\r");
            string[] strArray = data.Split('\r');


            for (int i = 1; i < strArray.Length; i++)
            {
                PackAgeKeyData packAgeKeyData = new PackAgeKeyData();
                string[] strlist = strArray[i].Split(';');
                if (strlist.Length < 2)
                {
                    continue;
                }
                string[] ketStr = strlist[1].Split(',');

                packAgeKeyData.PackAgeName = strlist[0];
                for (int k = 0; k < ketStr.Length; k++)
                {
                    packAgeKeyData.KeyList.Add(ketStr[k]);
                }

                packAgeKeyDataList.Add(packAgeKeyData);
             
            }
            WelrotroLog.Debug("packAgeKeyDataList InitData Sucess");
        }

        //返回电脑文件路径地址
        public string PathURL()
        {
            string pathUrl = null;
#if UNITY_EDITOR
            pathUrl = Application.persistentDataPath + "/";
#elif UNITY_ANDROID
		    pathUrl ="jar:file://" + Application.dataPath + "!/assets/";
#elif UNITY_IPHONE
		    pathUrl = Application.dataPath + "/Raw/";
#else
      pathUrl = string.Empty;
#endif

            return pathUrl;
        }
        public AssetBundle GetAssetBundle (string  key)
        {
            AssetBundle ab;
            if (memoryAssets.TryGetValue(key, out ab))
            {
                return ab;
            }

            PackAgeKeyData packAgeKeyData = GetPackAgeData(key);
            if (packAgeKeyData == null)
            {
                return null;
            }
                FileInfo file = new FileInfo(PathURL() + packAgeKeyData.PackAgeName + ".unity3d");

                if (file.Exists == true)
                {

                   FileStream fs = file.OpenRead();

                    byte[] bytes = new byte[fs.Length];
                    fs.Read(bytes, 0, int.Parse(fs.Length.ToString()));

                    ab = AssetBundle.CreateFromMemoryImmediate(bytes);
                    memoryAssets.Add(packAgeKeyData.PackAgeName, ab);
                    NewList.Add(packAgeKeyData.PackAgeName);

                    return ab;


                }
            return null;
        }
        public PackAgeKeyData GetPackAgeData(string key)
        {
            for (int i = 0; i < packAgeKeyDataList.Count; i++)
            {
                PackAgeKeyData packData = (PackAgeKeyData)packAgeKeyDataList[i];
                if (packData.PackAgeName == key)
                {
                    return packData;
                }
            }
            return null;
        }

        public void UnloadAssetBundle(AssetBundle packKey , PackAgeKeyData packKeyData)
        {
            AssetBundle ab = packKey;
            if (ab != null)
            {
                ab.Unload(true);
            }

            memoryAssets.Remove(packKeyData.PackAgeName);
        }

        //读取prefab
        public GameObject GetObject(string packKey, string objectKey, string resourcePath = null)
        {
            AssetBundle ab = GetAssetBundle(packKey);
            if (ab == null)
            {
                GameObject gameObject = null;
                if (resourcePath != null)
                {
                    gameObject = Resources.Load(resourcePath + objectKey) as GameObject;
                    return gameObject;
                }

                //通过包名得出people 路径
                string pakath  = PackPathDataList.GetInstance().GetPath(packKey);
                if (pakath == null)
                {
                    return null;
                }
                string path = pakath + objectKey;//People + 1
                gameObject = Resources.Load(path) as GameObject;

                if (gameObject == null)
                {
                    return null;
                }
                return gameObject;
            }
            else
            {
                GameObject gameObject = ab.Load(objectKey) as GameObject;
                return gameObject;
            }
        }

        //读取Prefab
        public GameObject GetGameObject(string key, string resourcePath = null)
        {
            for (int i = 0; i < packAgeKeyDataList.Count; i++)
            {
                PackAgeKeyData packData = (PackAgeKeyData)packAgeKeyDataList[i];
                for (int k = 0; k < packData.KeyList.Count;k++ )
                { 
                    string listkey = packData.KeyList[k].ToString();
                    if (listkey== key)
                    {
                        GameObject getObj = GetObject(packData.PackAgeName, key, resourcePath);

                        return getObj;
                    }  
                }
            }

            
            if (resourcePath != null)
            {
                GameObject getObj =Resources.Load(resourcePath + key) as GameObject;
            
                return getObj;
            }
            
            return null;
        }
        //读取petPrefabs预制
        public GameObject GetPetPrefabsObjet(string objectKey)
        {
            GameObject gameObject = AssetResources.instance.GetContentsByAssetBundle<GameObject>("petPrefabs/PetPrefabs", objectKey);

            return gameObject;
        }
        //读取spite图片
        public Sprite GetSprite(string key, string resourcePath = null)
        {
            for (int i = 0; i < packAgeKeyDataList.Count; i++)
            {
                PackAgeKeyData packData = (PackAgeKeyData)packAgeKeyDataList[i];
                for (int k = 0; k < packData.KeyList.Count; k++)
                {
                    string listkey = packData.KeyList[k].ToString();
                    if (listkey == key)
                    {
                        return Getspite(packData.PackAgeName, key, resourcePath);
                    }
                }
            }
            return null;
        }

        public Sprite GetPetIconSprite(string objectKey)
        {
            return GetSprite(objectKey, "Texture/PetIcon/");
        }
        public Sprite Getspite(string packKey, string objectKey,string resourcePath = null)
        {
            AssetBundle ab = GetAssetBundle(packKey);
            if (ab == null)
            {
                Sprite sprite = null;
                 if (resourcePath != null)
                {
                    sprite = Resources.Load(resourcePath + objectKey, typeof(Sprite)) as Sprite;

                    return sprite;
                }

                //通过包名得出people 路径
                string pakath = PackPathDataList.GetInstance().GetPath(packKey);
                if (pakath == null)
                {
                    return null;
                }
                string path = pakath + objectKey;//People + 1
               sprite = Resources.Load(path,typeof(Sprite)) as Sprite;
              

              
                return sprite;
            }
            else
            {
                Sprite sprite = ab.Load(objectKey, typeof(Sprite)) as Sprite;
                return sprite;
            }
        }
    }
}
