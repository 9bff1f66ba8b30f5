// Stand-in for UnityEngine.AssetBundle and AssetBundleCreateRequest (Unity's downloadable asset packs): the packs hold art that is not here, so their assets come back as blank placeholders.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        // Each asset asked for is made once, so that the same name gives the same object.
        readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
        bool unloaded;

        // The bytes of a pack file that is not here, each standing for its file's name.
        static readonly ConditionalWeakTable<byte[], string> blanks = new ConditionalWeakTable<byte[], string>();

        internal static byte[] Blank(string fileName)
        {
            var bytes = new byte[0];
            blanks.Add(bytes, fileName);
            return bytes;
        }

        public static AssetBundle CreateFromMemoryImmediate(byte[] binary)
        {
            return new AssetBundle { name = blanks.TryGetValue(binary, out string fileName) ? fileName : string.Empty };
        }

        public static AssetBundleCreateRequest CreateFromMemory(byte[] binary)
        {
            return new AssetBundleCreateRequest(CreateFromMemoryImmediate(binary));
        }

        // The pack's file name without its platform and extension ("EnergyBoard.Android.unity3d" -> "EnergyBoard").
        string Stem
        {
            get { return name.Split('.')[0]; }
        }

        // A pack's main asset is named after the pack: the game's data file of that name where it ships one, else its prefab.
        public Object mainAsset
        {
            get { return (Object)Resources.DataFile(Stem) ?? Load(Stem); }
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

        // The sprites of a pack of art, by the pack's file-name stem, as the player's table of the art gives them.
        public static readonly Dictionary<string, string[]> PackSprites = new Dictionary<string, string[]>();

        // The names of a pack's art are not known here: it lists the game's data file of its name, where one ships, and the
        // sprites the player's table names for it.
        public Object[] LoadAll()
        {
            var all = new List<Object>();
            TextAsset data = Resources.DataFile(Stem);
            if (data != null) all.Add(data);
            foreach (string sprite in PackSprites.TryGetValue(Stem, out string[] sprites) ? sprites : new string[0]) all.Add(Load(sprite, typeof(Sprite)));
            return all.ToArray();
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
