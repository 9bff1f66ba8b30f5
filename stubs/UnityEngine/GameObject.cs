// Stand-in for UnityEngine.GameObject: the object tree, active state and components; placeholders stand for prefabs that are not here.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();

        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfValue = true;
        internal bool keepOnLoad;

        // A blank stand-in for a prefab or scene object that is not here: it gives any component asked of it.
        internal bool placeholder;

        // A loaded prefab: outside the scene, never awake; Instantiate makes scene objects of it.
        internal bool asset;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            var t = new RectTransform();
            t.gameObjectRef = this;
            components.Add(t);
            roots.Add(this);
        }

        public GameObject(string name, params Type[] components) : this(name)
        {
            foreach (Type type in components)
            {
                AddComponent(type);
            }
        }

        public Transform transform
        {
            get { return (Transform)components[0]; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public string tag { get; set; } = "Untagged";

        public int layer { get; set; }

        public bool activeSelf
        {
            get { return activeSelfValue; }
        }

        public bool activeInHierarchy
        {
            get { return activeSelfValue && !asset && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public bool active
        {
            get { return activeSelf; }
            set { SetActive(value); }
        }

        public bool CompareTag(string tag)
        {
            return this.tag == tag;
        }

        public void SetActive(bool value)
        {
            if (value == activeSelfValue || destroyed)
            {
                return;
            }
            bool parentActive = transform.parent == null || transform.parent.gameObject.activeInHierarchy;
            if (!value && parentActive)
            {
                foreach (MonoBehaviour b in GetComponentsInChildren<MonoBehaviour>(false))
                {
                    b.Deactivated();
                }
            }
            activeSelfValue = value;
            if (value && parentActive)
            {
                WakeTree();
            }
        }

        // Awake and OnEnable for what has just become active.
        internal void WakeTree()
        {
            if (!activeInHierarchy)
            {
                return;
            }
            foreach (MonoBehaviour b in GetComponentsInChildren<MonoBehaviour>(false))
            {
                b.Activated();
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            if (componentType == typeof(Transform) || componentType == typeof(RectTransform))
            {
                return transform;
            }
            var c = (Component)Activator.CreateInstance(componentType, true);
            c.gameObjectRef = this;
            components.Add(c);
            if (placeholder)
            {
                FillReferences(c);
            }
            if (c is MonoBehaviour b && activeInHierarchy)
            {
                b.Activated();
            }
            return c;
        }

        // How many blank entries a placeholder's serialized array gets (enough for the digits 0-9).
        public const int BlankArrayLength = 10;

        // A prefab whose list holds another number of entries: "Class.field" -> how many (set by the scene table).
        public static readonly Dictionary<string, int> BlankArrayLengths = new Dictionary<string, int>();

        // A reference that is a prefab, not a part ("Class.field", set by the player's table): its blank stays out of the scene.
        public static readonly HashSet<string> PrefabFields = new HashSet<string>();
        // A reference to an object that the game sets itself ("Class.field", set by the player's table): left empty.
        public static readonly HashSet<string> CodeFields = new HashSet<string>();
        static readonly Dictionary<string, GameObject> prefabAssets = new Dictionary<string, GameObject>();

        // A prefab's own children and classes where the game finds them by name or asks the prefab for a base class
        // ("prefab name" -> "[!]child/path #Tag @x,y,z: Class, Class"; an empty path is the prefab itself, ! a part switched off,
        // @ its place in its parent),
        // set by the player's table.
        public static readonly Dictionary<string, string[]> PrefabShapes = new Dictionary<string, string[]>();

        // The buttons a prefab wires to a method ("prefab name" -> "button/path -> target/path:Class.Method", paths from the
        // prefab's root, an empty target path the root itself), set by the player's table.
        public static readonly Dictionary<string, string[]> PrefabWiring = new Dictionary<string, string[]>();

        // Prefabs that hold only the game's classes their shapes name, the game asking them for others to tell them apart
        // (set by the player's table).
        public static readonly HashSet<string> ClosedShapes = new HashSet<string>();

        internal GameObject Shaped()
        {
            foreach (string entry in PrefabShapes.TryGetValue(name, out string[] entries) ? entries : new string[0])
            {
                string[] parts = entry.Split(':');
                // "path @x,y,z": the part's place in its parent
                string[] placed = parts[0].Split('@');
                // "path #Tag": the part's tag
                string[] tagged = placed[0].Split('#');
                string path = tagged[0].Trim();
                // "!path": a part that the prefab holds switched off until the game shows it
                bool off = path.StartsWith("!");
                path = path.TrimStart('!');
                GameObject target = path.Length == 0 ? this : transform.Find(path).gameObject;
                if (off)
                {
                    target.SetActive(false);
                }
                if (tagged.Length > 1)
                {
                    target.tag = tagged[1].Trim();
                }
                if (placed.Length > 1)
                {
                    float[] xyz = Array.ConvertAll(placed[1].Split(','), v => float.Parse(v, System.Globalization.CultureInfo.InvariantCulture));
                    target.transform.localPosition = new Vector3(xyz[0], xyz[1], xyz[2]);
                }
                for (int i = 1; i < parts.Length; i++)
                {
                    foreach (string cls in parts[i].Split(',', StringSplitOptions.RemoveEmptyEntries))
                    {
                        // "Class{field=value; ...}": the prefab's serialized values (a part of the prefab by its path, the prefab itself by
                        // an empty one, or @another prefab)
                        string[] spec = cls.Trim().TrimEnd('}').Split('{');
                        SetValues(target.AddComponent(TypeNamed(spec[0].Trim())), spec.Length > 1 ? spec[1] : "",
                            value => value.StartsWith("@") ? (GameObject)Resources.Load(value.Substring(1), typeof(GameObject)) : value.Length == 0 ? this : transform.Find(value).gameObject);
                    }
                }
            }
            foreach (string wire in PrefabWiring.TryGetValue(name, out string[] wires) ? wires : new string[0])
            {
                string[] ends = wire.Split("->");
                string[] target = ends[1].Split(':');
                string targetPath = target[0].Trim();
                Wire(transform.Find(ends[0].Trim()).gameObject, targetPath.Length == 0 ? this : transform.Find(targetPath).gameObject, target[1].Trim());
            }
            return this;
        }

        // A component's serialized values ("field=value; ..."): a number, a text, texts split by |, a reference to the object
        // that part finds by its path (or to a component of it), or a list of objects by their paths, or of named values, split by |.
        public static void SetValues(Component c, string values, Func<string, GameObject> part)
        {
            foreach (string pair in values.Split(';', StringSplitOptions.RemoveEmptyEntries))
            {
                string[] kv = pair.Split('=');
                FieldInfo f = c.GetType().GetField(kv[0].Trim(), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                string value = kv[1].Trim();
                Type et = f.FieldType.GetElementType();
                if (et == typeof(GameObject) || et != null && et.IsEnum)
                {
                    string[] items = value.Split('|');
                    Array list = Array.CreateInstance(et, items.Length);
                    for (int i = 0; i < items.Length; i++)
                    {
                        list.SetValue(et.IsEnum ? Enum.Parse(et, items[i].Trim()) : part(items[i].Trim()), i);
                    }
                    f.SetValue(c, list);
                }
                else if (typeof(Component).IsAssignableFrom(f.FieldType) || f.FieldType == typeof(GameObject))
                {
                    GameObject found = part(value);
                    f.SetValue(c, f.FieldType == typeof(GameObject) ? found : (object)found.GetComponent(f.FieldType));
                }
                else
                {
                    f.SetValue(c, f.FieldType.IsEnum ? Enum.Parse(f.FieldType, value) : f.FieldType == typeof(string[]) ? value.Split('|') : Convert.ChangeType(value, f.FieldType, System.Globalization.CultureInfo.InvariantCulture));
                }
            }
        }

        // A button's click calls "Class.Method" or "Class.Method(argument)" on the target object, as a scene or prefab wires it.
        public static void Wire(GameObject button, GameObject target, string call)
        {
            string[] named = call.TrimEnd(')').Split('(');
            int dot = named[0].LastIndexOf('.');
            // a slider's call is on its value's change
            UI.Slider slider = (UI.Slider)button.Lookup(typeof(UI.Slider));
            (slider != null ? slider.onValueChanged : (Events.UnityEventBase)button.GetComponent<UI.Button>().onClick).AddPersistentListener(target, named[0].Substring(0, dot), named[0].Substring(dot + 1), named.Length > 1 ? named[1] : null);
        }

        internal static Type TypeNamed(string name)
        {
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type t = a.GetType(name, false);
                if (t != null)
                {
                    return t;
                }
            }
            throw new ArgumentException("no class " + name);
        }

        // A behaviour with no blank constructor is one the game makes itself with new, never a part of a prefab.
        static bool MadeByCode(Type t)
        {
            return typeof(MonoBehaviour).IsAssignableFrom(t) && t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null;
        }

        // A behaviour of the game's own (not of the engine or its libraries).
        static bool GameClass(Type t)
        {
            return typeof(MonoBehaviour).IsAssignableFrom(t) && t.Assembly != typeof(MonoBehaviour).Assembly;
        }

        // A listed reference, or a game's class behind a hidden one, is one the game hands over itself, never a part of the prefab.
        static bool SetByCode(FieldInfo f)
        {
            return CodeFields.Contains(f.DeclaringType.Name + "." + f.Name) || f.GetCustomAttribute<HideInInspector>() != null && GameClass(f.FieldType);
        }

        // A placeholder's component gets blank children for its serialized references, as the prefab's children would.
        void FillReferences(Component c)
        {
            for (Type t = c.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null || f.IsNotSerialized || f.GetValue(c) != null)
                    {
                        continue;
                    }
                    Type ft = f.FieldType;
                    if (typeof(MonoBehaviour).IsAssignableFrom(ft) && !ft.IsAbstract && InChain(ft) != null)
                    {
                        // A reference to a component of this object or one above it: the prefab's own, not a new one.
                        f.SetValue(c, InChain(ft));
                    }
                    else if ((ft == typeof(GameObject) || typeof(Component).IsAssignableFrom(ft) && !ft.IsAbstract && !MadeByCode(ft)) && !SetByCode(f))
                    {
                        // the prefab's part of that name when its shape holds one (anywhere in a shaped prefab), else a blank child
                        Transform[] parts = ShapedParts();
                        GameObject child = parts != null ? ShapedPart(parts, f.Name) : transform.children.Find(x => x.name == f.Name)?.gameObject;
                        string key = t.Name + "." + f.Name;
                        if (child == null && PrefabFields.Contains(key))
                        {
                            // one prefab asset per field, as Unity has (prefabs that refer to each other end there: an asset is
                            // known before its shape is made)
                            if (!prefabAssets.TryGetValue(key, out child))
                            {
                                prefabAssets[key] = child = Resources.BlankPrefab(f.Name);
                                child.Shaped();
                            }
                        }
                        else if (child == null)
                        {
                            child = new GameObject(f.Name) { placeholder = true };
                            child.transform.SetParent(transform, false);
                        }
                        f.SetValue(c, ft == typeof(GameObject) ? child : (object)child.GetComponent(ft));
                    }
                    else if (ft == typeof(string))
                    {
                        // Unity's serialized texts are never null: a blank prefab's are empty.
                        f.SetValue(c, "");
                    }
                    else if (ft == typeof(Font))
                    {
                        // A serialized font (art that is not here): a blank font.
                        f.SetValue(c, Resources.Placeholder(ft, f.Name));
                    }
                    else if (ft.IsArray && (ft.GetElementType() == typeof(string) || typeof(Object).IsAssignableFrom(ft.GetElementType()) && !ft.GetElementType().IsAbstract))
                    {
                        // A prefab's lists of texts, art and children (one per state, digit, day ...): blank entries.
                        Type et = ft.GetElementType();
                        Array entries = Array.CreateInstance(et, BlankArrayLengths.TryGetValue(t.Name + "." + f.Name, out int length) ? length : BlankArrayLength);
                        Transform[] parts = ShapedParts();
                        for (int i = 0; i < entries.Length; i++)
                        {
                            if (et == typeof(string))
                            {
                                entries.SetValue("", i);
                            }
                            else if (et == typeof(GameObject) || typeof(Component).IsAssignableFrom(et))
                            {
                                // the shaped prefab's part of that name (a pet's place under its button), else a blank child
                                GameObject child = ShapedPart(parts, f.Name + i);
                                if (child == null)
                                {
                                    child = new GameObject(f.Name + i) { placeholder = true };
                                    child.transform.SetParent(transform, false);
                                }
                                entries.SetValue(et == typeof(GameObject) ? child : (object)child.GetComponent(et), i);
                            }
                            else
                            {
                                entries.SetValue(Resources.Placeholder(et, f.Name + i), i);
                            }
                        }
                        f.SetValue(c, entries);
                    }
                    else if (ft.IsArray && ft.GetElementType().IsValueType && ft.GetElementType().Assembly == typeof(Color).Assembly)
                    {
                        // A prefab's list of the engine's values (colours, points): set, never null.
                        f.SetValue(c, Array.CreateInstance(ft.GetElementType(), BlankArrayLengths.TryGetValue(t.Name + "." + f.Name, out int n) ? n : BlankArrayLength));
                    }
                    else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>) && typeof(Object).IsAssignableFrom(ft.GetGenericArguments()[0]))
                    {
                        // A prefab's serialized list of its parts is never null: a blank prefab's is empty.
                        f.SetValue(c, Activator.CreateInstance(ft));
                    }
                    else if (ft.IsClass && ft.IsSerializable && !typeof(Object).IsAssignableFrom(ft) && ft.Assembly != typeof(object).Assembly && ft.GetConstructor(Type.EmptyTypes) != null)
                    {
                        // Nor is a serialized plain class of the game's: a blank prefab's holds its defaults.
                        f.SetValue(c, Activator.CreateInstance(ft));
                    }
                }
            }
        }

        // In a prefab whose shape the table holds, the parts below this object (for the game's parts by name); else null.
        Transform[] ShapedParts()
        {
            return PrefabShapes.ContainsKey(name.Replace("(Clone)", "")) ? GetComponentsInChildren<Transform>(true) : null;
        }

        GameObject ShapedPart(Transform[] parts, string partName)
        {
            return parts == null ? null : Array.Find(parts, x => x != transform && x.name == partName)?.gameObject;
        }

        Component InChain(Type type)
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                Component found = t.gameObject.Lookup(type);
                if (found != null)
                {
                    return found;
                }
            }
            // in a shaped prefab, the game's own behaviour that the prefab holds elsewhere (a sibling's) is that one
            Transform root = transform.root;
            bool gameType = type.Namespace == null || !type.Namespace.StartsWith("UnityEngine");
            if (gameType && root != transform && PrefabShapes.ContainsKey(root.name.Replace("(Clone)", "")))
            {
                return Array.Find(root.gameObject.GetComponentsInChildren(type, true), x => x.gameObject.placeholder);
            }
            return null;
        }

        internal Component Lookup(Type type)
        {
            foreach (Component c in components)
            {
                if (!c.destroyed && type.IsInstanceOfType(c))
                {
                    return c;
                }
            }
            return null;
        }

        // What a placeholder lacks, it is given.
        internal Component LookupOrGive(Type type)
        {
            Component c = Lookup(type);
            if (c == null && placeholder && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && !type.IsInterface && !(GameClass(type) && ClosedShapes.Contains(name.Replace("(Clone)", ""))))
            {
                c = AddComponent(type);
            }
            return c;
        }

        public T GetComponent<T>()
        {
            return (T)(object)LookupOrGive(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            return LookupOrGive(type);
        }

        public Component GetComponent(string type)
        {
            foreach (Component c in components)
            {
                if (!c.destroyed && c.GetType().Name == type)
                {
                    return c;
                }
            }
            return null;
        }

        public T[] GetComponents<T>()
        {
            return Array.ConvertAll(GetComponents(typeof(T)), c => (T)(object)c);
        }

        public Component[] GetComponents(Type type)
        {
            return components.FindAll(c => !c.destroyed && type.IsInstanceOfType(c)).ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentInChildren<T>(false);
        }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            return (T)(object)GetComponentInChildren(typeof(T), includeInactive);
        }

        public Component GetComponentInChildren(Type type, bool includeInactive = false)
        {
            Component[] all = GetComponentsInChildren(type, includeInactive);
            return all.Length > 0 ? all[0] : LookupOrGive(type);
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return Array.ConvertAll(GetComponentsInChildren(typeof(T), includeInactive), c => (T)(object)c);
        }

        public Component[] GetComponentsInChildren(Type type, bool includeInactive)
        {
            var found = new List<Component>();
            Collect(type, includeInactive, found);
            return found.ToArray();
        }

        void Collect(Type type, bool includeInactive, List<Component> found)
        {
            if (!includeInactive && !activeSelfValue)
            {
                return;
            }
            found.AddRange(GetComponents(type));
            foreach (Transform child in transform.children.ToArray())
            {
                child.gameObject.Collect(type, includeInactive, found);
            }
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                Component c = t.gameObject.Lookup(typeof(T));
                if (c != null)
                {
                    return (T)(object)c;
                }
            }
            return default(T);
        }

        public void SendMessage(string methodName)
        {
            SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, object value)
        {
            SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            foreach (MonoBehaviour b in GetComponents<MonoBehaviour>())
            {
                MethodInfo m = b.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (m != null)
                {
                    Frames.Call(b, m, m.GetParameters().Length == 0 ? null : new[] { value });
                }
            }
        }

        public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            foreach (Transform t in transform.children.ToArray())
            {
                t.gameObject.BroadcastMessage(methodName, value, options);
            }
            SendMessage(methodName, value, options);
        }

        // Active objects by name anywhere, or by path from a root.
        public static GameObject Find(string name)
        {
            string first = name.TrimStart('/').Split('/')[0];
            foreach (GameObject root in roots.ToArray())
            {
                if (!root.activeSelf || root.destroyed)
                {
                    continue;
                }
                if (name.Contains("/"))
                {
                    if (root.name == first)
                    {
                        Transform t = name.IndexOf('/', 1) < 0 ? root.transform : root.transform.Find(name.TrimStart('/').Substring(first.Length + 1));
                        if (t != null && t.gameObject.activeInHierarchy)
                        {
                            return t.gameObject;
                        }
                    }
                    continue;
                }
                GameObject found = root.FindActive(name);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        GameObject FindActive(string name)
        {
            if (!activeSelfValue)
            {
                return null;
            }
            if (this.name == name)
            {
                return this;
            }
            foreach (Transform child in transform.children)
            {
                GameObject found = child.gameObject.FindActive(name);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        public static GameObject FindWithTag(string tag)
        {
            return FindGameObjectWithTag(tag);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            GameObject[] all = FindGameObjectsWithTag(tag);
            return all.Length > 0 ? all[0] : null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            var found = new List<GameObject>();
            foreach (Transform t in FindObjectsOfType<Transform>())
            {
                if (t.gameObject.tag == tag)
                {
                    found.Add(t.gameObject);
                }
            }
            return found.ToArray();
        }

        internal GameObject CopyTree(Dictionary<object, object> map)
        {
            var copy = new GameObject(name) { activeSelfValue = activeSelfValue, tag = tag, layer = layer, placeholder = placeholder };
            map[this] = copy;
            map[transform] = copy.transform;
            transform.CopyValuesTo(copy.transform);
            foreach (Component c in components)
            {
                if (c is Transform || c.destroyed)
                {
                    continue;
                }
                var cc = (Component)Activator.CreateInstance(c.GetType(), true);
                cc.gameObjectRef = copy;
                copy.components.Add(cc);
                map[c] = cc;
            }
            foreach (Transform child in transform.children)
            {
                GameObject childCopy = child.gameObject.CopyTree(map);
                childCopy.transform.SetParent(copy.transform, false);
            }
            return copy;
        }

        internal override void DestroyNow()
        {
            if (destroyed)
            {
                return;
            }
            if (activeInHierarchy)
            {
                foreach (MonoBehaviour b in GetComponentsInChildren<MonoBehaviour>(false))
                {
                    b.Deactivated();
                }
            }
            foreach (Transform child in transform.children.ToArray())
            {
                child.gameObject.DestroyNow();
            }
            foreach (Component c in components.ToArray())
            {
                c.DestroyNow();
            }
            transform.SetParent(null, false);
            roots.Remove(this);
            destroyed = true;
        }
    }

    public enum SendMessageOptions
    {
        RequireReceiver,
        DontRequireReceiver
    }
}
