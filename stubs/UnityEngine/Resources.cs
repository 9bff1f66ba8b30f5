// Stand-in for UnityEngine.Resources: text files come from the folders named Resources under src/; art that is not here comes back as a blank placeholder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public static class Resources
    {
        static Dictionary<string, string> files;
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        // The folder that holds src/; found above the working folder or the program's folder unless set.
        public static string SourceRoot { get; set; }

        static Dictionary<string, string> Files
        {
            get
            {
                if (files == null)
                {
                    files = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                    string src = Path.Combine(SourceRoot ?? FindRoot(), "src");
                    foreach (string dir in Directory.GetDirectories(src, "Resources", SearchOption.AllDirectories))
                    {
                        foreach (string file in Directory.GetFiles(dir, "*", SearchOption.AllDirectories))
                        {
                            if (Path.GetExtension(file) == ".cs")
                            {
                                continue;
                            }
                            string key = Path.ChangeExtension(Path.GetRelativePath(dir, file), null).Replace('\\', '/');
                            files.TryAdd(key, file);
                        }
                    }
                }
                return files;
            }
        }

        static string FindRoot()
        {
            foreach (string start in new[] { Environment.CurrentDirectory, AppContext.BaseDirectory })
            {
                for (string d = start; d != null; d = Path.GetDirectoryName(d))
                {
                    if (Directory.Exists(Path.Combine(d, "src")) && Directory.Exists(Path.Combine(d, "stubs")))
                    {
                        return d;
                    }
                }
            }
            throw new DirectoryNotFoundException("src/ not found; set Resources.SourceRoot");
        }

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static T Load<T>(string path) where T : Object
        {
            return (T)Load(path, typeof(T));
        }

        public static Object Load(string path, Type type)
        {
            string key = path + "|" + type.FullName;
            if (loaded.TryGetValue(key, out Object o) && o)
            {
                return o;
            }
            if ((type == typeof(Object) || type == typeof(TextAsset)) && Files.TryGetValue(path, out string file))
            {
                o = new TextAsset(File.ReadAllText(file)) { name = Path.GetFileNameWithoutExtension(file) };
            }
            else if (type == typeof(TextAsset))
            {
                return null;
            }
            else
            {
                o = Placeholder(type == typeof(Object) ? typeof(GameObject) : type, path);
            }
            loaded[key] = o;
            return o;
        }

        public static Object[] LoadAll(string path)
        {
            var found = new List<Object>();
            foreach (string key in Files.Keys)
            {
                if (key.StartsWith(path.TrimEnd('/') + "/", StringComparison.OrdinalIgnoreCase))
                {
                    found.Add(Load(key));
                }
            }
            return found.ToArray();
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            return Array.ConvertAll(Array.FindAll(LoadAll(path), o => o is T), o => (T)o);
        }

        // The data file of that file name in any Resources folder, or null.
        internal static TextAsset DataFile(string fileName)
        {
            foreach (KeyValuePair<string, string> f in Files)
            {
                if (Path.GetFileNameWithoutExtension(f.Value) == fileName)
                {
                    return Load<TextAsset>(f.Key);
                }
            }
            return null;
        }

        // A blank object of the asked type standing for art that is not here; a GameObject or component comes on a placeholder prefab.
        public static Object Placeholder(Type type, string name)
        {
            string shortName = name == null ? type.Name : name.Substring(name.LastIndexOf('/') + 1);
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                GameObject go = BlankPrefab(shortName).Shaped();
                return type == typeof(GameObject) ? go : (Object)go.GetComponent(type);
            }
            Object o;
            try
            {
                o = (Object)Activator.CreateInstance(type, true);
            }
            catch (MissingMethodException)
            {
                o = (Object)RuntimeHelpers.GetUninitializedObject(type);
            }
            o.name = shortName;
            return o;
        }

        // A blank prefab asset (out of the scene), before its shape is made.
        internal static GameObject BlankPrefab(string name)
        {
            var go = new GameObject(name) { placeholder = true, asset = true };
            GameObject.roots.Remove(go);
            return go;
        }

        public static Object[] FindObjectsOfTypeAll(Type type)
        {
            var found = new List<Object>();
            foreach (GameObject root in GameObject.roots.ToArray())
            {
                found.AddRange(root.GetComponentsInChildren(type, true));
            }
            return found.ToArray();
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            return new AsyncOperation { isDone = true };
        }

        public static void UnloadAsset(Object assetToUnload)
        {
        }
    }
}
