// Stand-in for UnityEngine.MonoBehaviour: the script lifecycle (Awake, OnEnable, Start, Update, LateUpdate, OnDisable, OnDestroy), coroutines and Invoke.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;
        internal bool live;
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();

        public bool useGUILayout { get; set; }

        public static void print(object message)
        {
            Debug.Log(message);
        }

        // The object has become active (or this behaviour enabled): Awake once, then OnEnable.
        internal void Activated()
        {
            if (destroyed || !gameObject.activeInHierarchy)
            {
                return;
            }
            if (!awoken)
            {
                awoken = true;
                Frames.Register(this);
                Frames.Message(this, "Awake");
                if (destroyed || !gameObject.activeInHierarchy)
                {
                    return;
                }
            }
            if (enabledSelf && !live)
            {
                live = true;
                Frames.Message(this, "OnEnable");
            }
        }

        internal void Deactivated()
        {
            if (live)
            {
                live = false;
                Frames.Message(this, "OnDisable");
            }
            if (!gameObject.activeInHierarchy || destroyed)
            {
                StopAllCoroutines();
            }
        }

        internal void Destroyed()
        {
            StopAllCoroutines();
            CancelInvoke();
            if (awoken)
            {
                Frames.Message(this, "OnDestroy");
            }
            Frames.Unregister(this);
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine(this, routine);
            coroutines.Add(c);
            c.Advance();
            return c;
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine(methodName, null);
        }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo m = FindMethod(methodName);
            var routine = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
            Coroutine c = StartCoroutine(routine);
            c.methodName = methodName;
            return c;
        }

        public void StopCoroutine(Coroutine routine)
        {
            routine?.Stop();
        }

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.Runs(routine))
                {
                    c.Stop();
                }
            }
        }

        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.methodName == methodName)
                {
                    c.Stop();
                }
            }
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                c.Stop();
            }
        }

        public void Invoke(string methodName, float time)
        {
            Frames.AddInvoke(this, methodName, time, -1f);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Frames.AddInvoke(this, methodName, time, repeatRate);
        }

        public void CancelInvoke()
        {
            Frames.CancelInvoke(this, null);
        }

        public void CancelInvoke(string methodName)
        {
            Frames.CancelInvoke(this, methodName);
        }

        public bool IsInvoking(string methodName)
        {
            return Frames.IsInvoking(this, methodName);
        }

        internal MethodInfo FindMethod(string methodName)
        {
            for (Type t = GetType(); t != null; t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
                if (m != null)
                {
                    return m;
                }
            }
            return null;
        }
    }
}
