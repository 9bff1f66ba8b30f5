// Stand-in for UnityEngine.Events.UnityEvent and UnityEvent<T0>: listener lists that Invoke calls in order.
using System;
using System.Collections.Generic;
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
            foreach (Delegate d in Snapshot())
            {
                ((UnityAction<T0>)d)(arg0);
            }
        }
    }
}
