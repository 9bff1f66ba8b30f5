// Stand-in for UnityEngine.Events.UnityEvent and UnityEvent<T0>: listener lists that Invoke calls in order.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine.Events
{
    public abstract class UnityEventBase
    {
        // Listeners added at run time are not serialized, so a copy made by Instantiate starts without them:
        // they are kept outside the event object, keyed by it.
        static readonly ConditionalWeakTable<UnityEventBase, List<Delegate>> table = new ConditionalWeakTable<UnityEventBase, List<Delegate>>();

        internal List<Delegate> Listeners
        {
            get { return table.GetValue(this, e => new List<Delegate>()); }
        }

        public void RemoveAllListeners()
        {
            Listeners.Clear();
        }

        // The listeners as they are when the call starts; one added during the call waits for the next.
        internal Delegate[] Snapshot()
        {
            return Listeners.ToArray();
        }

        // A call that a scene or prefab sets (Unity's persistent call): an object, the class on it, its method and a fixed
        // argument or none. It is serialized, so a copy made by Instantiate has it, pointing at the copy's object.
        [Serializable]
        class PersistentCall
        {
            public GameObject target;
            public string type;
            public string method;
            public string argument;
        }

        List<PersistentCall> persistentCalls = new List<PersistentCall>();

        // Set by the player's scene and prefab tables.
        public void AddPersistentListener(GameObject target, string type, string method, string argument = null)
        {
            persistentCalls.Add(new PersistentCall { target = target, type = type, method = method, argument = argument });
        }

        // The persistent calls run first, with the event's own argument where the method takes one and none is fixed.
        protected void InvokePersistent(object dynamicArgument)
        {
            foreach (PersistentCall call in persistentCalls.ToArray())
            {
                Component c = call.target ? call.target.GetComponent(GameObject.TypeNamed(call.type)) : null;
                MethodInfo m = c == null ? null : c.GetType().GetMethod(call.method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (m == null)
                {
                    Debug.LogError("no method " + call.type + "." + call.method);
                    continue;
                }
                object[] args = null;
                if (m.GetParameters().Length == 1)
                {
                    Type pt = m.GetParameters()[0].ParameterType;
                    // an object argument is a part of the target, by its path
                    args = new[] { call.argument == null ? dynamicArgument : pt == typeof(GameObject) ? call.target.transform.Find(call.argument).gameObject : pt.IsEnum ? Enum.Parse(pt, call.argument) : Convert.ChangeType(call.argument, pt, System.Globalization.CultureInfo.InvariantCulture) };
                }
                Frames.Call(c, m, args);
            }
        }
    }

    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call)
        {
            Listeners.Add(call);
        }

        public void RemoveListener(UnityAction call)
        {
            Listeners.Remove(call);
        }

        public void Invoke()
        {
            InvokePersistent(null);
            foreach (Delegate d in Snapshot())
            {
                ((UnityAction)d)();
            }
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call)
        {
            Listeners.Add(call);
        }

        public void RemoveListener(UnityAction<T0> call)
        {
            Listeners.Remove(call);
        }

        public void Invoke(T0 arg0)
        {
            InvokePersistent(arg0);
            foreach (Delegate d in Snapshot())
            {
                ((UnityAction<T0>)d)(arg0);
            }
        }
    }
}
