// Stand-in for UnityEngine.Object (Unity's base of every engine object): names, destroy, instantiate as a deep copy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int nextId;
        readonly int instanceId = ++nextId;
        internal bool destroyed;

        string nameValue;

        // A component's name is its GameObject's.
        public string name
        {
            get { return this is Component c && c.gameObjectRef != null ? c.gameObjectRef.nameValue : nameValue; }
            set
            {
                if (this is Component c && c.gameObjectRef != null)
                {
                    c.gameObjectRef.nameValue = value;
                }
                else
                {
                    nameValue = value;
                }
            }
        }

        public int GetInstanceID()
        {
            return instanceId;
        }

        // A destroyed object compares equal to null, as in Unity.
        static bool Alive(Object o)
        {
            return !ReferenceEquals(o, null) && !o.destroyed;
        }

        public static implicit operator bool(Object o)
        {
            return Alive(o);
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aa = Alive(a), bb = Alive(b);
            if (!aa || !bb)
            {
                return aa == bb;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other is Object o ? this == o : (other == null && !Alive(this));
        }

        public override int GetHashCode()
        {
            return instanceId;
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        public static void Destroy(Object obj, float t)
        {
            if (Alive(obj))
            {
                Frames.ScheduleDestroy(obj, t);
            }
        }

        public static void DestroyImmediate(Object obj)
        {
            if (Alive(obj))
            {
                obj.DestroyNow();
            }
        }

        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
        {
            DestroyImmediate(obj);
        }

        internal virtual void DestroyNow()
        {
            destroyed = true;
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null)
            {
                go.transform.root.gameObject.keepOnLoad = true;
            }
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        public static Object FindObjectOfType(Type type)
        {
            Object[] all = FindObjectsOfType(type);
            return all.Length > 0 ? all[0] : null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Array.ConvertAll(FindObjectsOfType(typeof(T)), o => (T)o);
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            var found = new List<Object>();
            foreach (GameObject root in GameObject.roots.ToArray())
            {
                if (root.activeSelf)
                {
                    foreach (Component c in root.GetComponentsInChildren(type, false))
                    {
                        found.Add(c);
                    }
                }
            }
            return found.ToArray();
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Instantiate((Object)original);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)Instantiate((Object)original, parent, false);
        }

        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
        {
            return (T)Instantiate((Object)original, parent, worldPositionStays);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Instantiate((Object)original, position, rotation);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            return (T)Instantiate((Object)original, position, rotation, parent);
        }

        public static Object Instantiate(Object original)
        {
            return Clone(original, null, true, null);
        }

        public static Object Instantiate(Object original, Transform parent)
        {
            return Clone(original, parent, false, null);
        }

        public static Object Instantiate(Object original, Transform parent, bool worldPositionStays)
        {
            return Clone(original, parent, worldPositionStays, null);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Instantiate(original, position, rotation, null);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent)
        {
            return Clone(original, parent, true, t =>
            {
                t.position = position;
                t.rotation = rotation;
            });
        }

        // Deep copy: the object tree with its components; references inside the tree point at the copies.
        static Object Clone(Object original, Transform parent, bool worldPositionStays, Action<Transform> place)
        {
            if (!Alive(original))
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject sourceGo = original as GameObject ?? (original as Component)?.gameObject;
            if (sourceGo == null)
            {
                Object asset = (Object)CopyFields(original, new Dictionary<object, object>(ReferenceEqualityComparer.Instance), true);
                asset.name = original.name + "(Clone)";
                return asset;
            }
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject copy = sourceGo.CopyTree(map);
            foreach (KeyValuePair<object, object> pair in new List<KeyValuePair<object, object>>(map))
            {
                if (pair.Key is Component && !(pair.Key is Transform))
                {
                    CopyInto(pair.Key, pair.Value, map);
                }
            }
            copy.name = sourceGo.name + "(Clone)";
            if (parent != null)
            {
                copy.transform.SetParent(parent, worldPositionStays);
            }
            place?.Invoke(copy.transform);
            copy.WakeTree();
            return original is GameObject ? copy : (Object)map[original];
        }

        static readonly HashSet<Type> engineTypes = new HashSet<Type> { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(Transform) };

        static IEnumerable<FieldInfo> CopiedFields(Type t)
        {
            for (; t != null && t != typeof(object); t = t.BaseType)
            {
                if (engineTypes.Contains(t))
                {
                    continue;
                }
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    yield return f;
                }
            }
        }

        static void CopyInto(object from, object to, Dictionary<object, object> map)
        {
            foreach (FieldInfo f in CopiedFields(from.GetType()))
            {
                f.SetValue(to, CloneValue(f.GetValue(from), map, 0));
            }
            if (from is Behaviour b)
            {
                ((Behaviour)to).enabledSelf = b.enabledSelf;
            }
        }

        static object CopyFields(object from, Dictionary<object, object> map, bool isObject)
        {
            object to = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(from.GetType());
            map[from] = to;
            for (Type t = from.GetType(); t != null && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (t == typeof(Object) && f.Name.Contains("instanceId"))
                    {
                        f.SetValue(to, ++nextId);
                        continue;
                    }
                    f.SetValue(to, isObject && t == typeof(Object) ? f.GetValue(from) : CloneValue(f.GetValue(from), map, 1));
                }
            }
            return to;
        }

        // Serialized values are copied; engine objects outside the copied tree stay shared.
        static object CloneValue(object v, Dictionary<object, object> map, int depth)
        {
            if (v == null || v is string || v is Delegate || v.GetType().IsPrimitive || v.GetType().IsEnum)
            {
                return v;
            }
            if (map.TryGetValue(v, out object mapped))
            {
                return mapped;
            }
            if (v is Object || depth > 8)
            {
                return v;
            }
            Type type = v.GetType();
            if (v is Array array)
            {
                Array copy = (Array)array.Clone();
                // a grid (int[,]) holds plain values: its copy is enough
                for (int i = 0; i < copy.Length && copy.Rank == 1; i++)
                {
                    copy.SetValue(CloneValue(array.GetValue(i), map, depth + 1), i);
                }
                return copy;
            }
            // a list (also an ArrayList, which Unity never shares between a prefab and its copies) is copied
            if (v is ArrayList || type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)v)
                {
                    list.Add(CloneValue(item, map, depth + 1));
                }
                return list;
            }
            bool serializable = type.IsValueType || type.Assembly == typeof(Object).Assembly || type.IsSerializable && type.Assembly != typeof(object).Assembly;
            return serializable && !type.IsValueType ? CopyFields(v, map, false) : v;
        }
    }
}
