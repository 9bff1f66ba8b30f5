// Stand-in for UnityEngine.AssetBundle and AssetBundleCreateRequest (Unity's downloadable asset packs): the packs hold art that is not here, so their assets come back as blank placeholders.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        // Each asset asked for is made once, so that the same name gives the same object.
        readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
        bool unloaded;

        public static AssetBundle CreateFromMemoryImmediate(byte[] binary)
        {
            return new AssetBundle { name = string.Empty };
        }

        public static AssetBundleCreateRequest CreateFromMemory(byte[] binary)
        {
            return new AssetBundleCreateRequest(CreateFromMemoryImmediate(binary));
        }

        // A pack's main asset is its prefab, named after the pack.
        public Object mainAsset
        {
            get { return Load(name.Split('.')[0]); }
        }

        // Without a type, an asset of a pack is taken to be a prefab.
        public Object Load(string name)
        {
            return Load(name, typeof(GameObject));
        }

        // Text files are the game's data, not art: a pack here holds none, so the game reads its own files instead.
        public Object Load(string name, Type type)
        {
            if (unloaded || type == typeof(TextAsset))
            {
                return null;
            }
            string key = type.FullName + ":" + name;
            if (!loaded.TryGetValue(key, out Object asset))
            {
                asset = Resources.Placeholder(type, name);
                loaded[key] = asset;
            }
            return asset;
        }

        // The names in a pack are not known here, so there is nothing to list.
        public Object[] LoadAll()
        {
            return new Object[0];
        }

        public void Unload(bool unloadAllLoadedObjects)
        {
            unloaded = true;
            loaded.Clear();
        }
    }

    public class AssetBundleCreateRequest : AsyncOperation
    {
        internal AssetBundleCreateRequest(AssetBundle bundle)
        {
            assetBundle = bundle;
            isDone = true;
        }

        public AssetBundle assetBundle { get; }
    }
}
