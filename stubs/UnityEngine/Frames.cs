// Stand-in for Unity's player loop: the frame step that the player program and tests call.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Frames
    {
        class Pending
        {
            public MonoBehaviour target;
            public string method;
            public float due;
            public float repeat;
        }

        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Pending> invokes = new List<Pending>();
        static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<string, MethodInfo> messages = new Dictionary<string, MethodInfo>();
        static readonly List<Action> later = new List<Action>();

        public static int frameCount { get; private set; }

        // Seconds each frame lasts (before Time.timeScale).
        public static float frameTime = 1f / 30f;

        // Exceptions the game's code threw; Unity logs them and goes on.
        public static readonly List<Exception> Errors = new List<Exception>();

        internal static void Register(MonoBehaviour b)
        {
            behaviours.Add(b);
        }

        internal static void Unregister(MonoBehaviour b)
        {
            behaviours.Remove(b);
        }

        internal static void Message(MonoBehaviour b, string name)
        {
            string key = b.GetType().FullName + ":" + name;
            if (!messages.TryGetValue(key, out MethodInfo m))
            {
                m = b.FindMethod(name);
                messages[key] = m = m != null && m.GetParameters().Length == 0 ? m : null;
            }
            if (m != null)
            {
                object result = Call(b, m, null);
                if (result is System.Collections.IEnumerator routine && !b.destroyed)
                {
                    b.StartCoroutine(routine);
                }
            }
        }

        internal static object Call(object target, MethodInfo m, object[] args)
        {
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        // What answers the game from outside (a device's Java side) on the next frame.
        internal static void Later(Action answer)
        {
            later.Add(answer);
        }

        internal static void AddInvoke(MonoBehaviour b, string method, float time, float repeat)
        {
            invokes.Add(new Pending { target = b, method = method, due = Time.time + time, repeat = repeat });
        }

        internal static void CancelInvoke(MonoBehaviour b, string method)
        {
            invokes.RemoveAll(p => p.target == (object)b && (method == null || p.method == method));
        }

        internal static bool IsInvoking(MonoBehaviour b, string method)
        {
            return invokes.Exists(p => p.target == (object)b && p.method == method);
        }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        // One frame: Start, Update, coroutines, Invoke, LateUpdate, end of frame, then the destroys that are due.
        public static void Step()
        {
            frameCount++;
            Time.Advance(frameTime);
            Action[] answers = later.ToArray();
            later.Clear();
            foreach (Action answer in answers)
            {
                answer();
            }
            MonoBehaviour[] snapshot = behaviours.ToArray();
            foreach (MonoBehaviour b in snapshot)
            {
                if (b.live && !b.started && !b.destroyed)
                {
                    b.started = true;
                    Message(b, "Start");
                }
            }
            Each(snapshot, "Update");
            foreach (MonoBehaviour b in snapshot)
            {
                foreach (Coroutine c in b.coroutines.ToArray())
                {
                    if (!c.WaitsForEndOfFrame)
                    {
                        c.Advance();
                    }
                }
            }
            foreach (Pending p in invokes.ToArray())
            {
                if (p.due <= Time.time && invokes.Contains(p))
                {
                    if (p.repeat > 0f)
                    {
                        p.due += p.repeat;
                    }
                    else
                    {
                        invokes.Remove(p);
                    }
                    if (!p.target.destroyed)
                    {
                        MethodInfo m = p.target.FindMethod(p.method);
                        if (m != null)
                        {
                            Call(p.target, m, null);
                        }
                    }
                }
            }
            Each(snapshot, "LateUpdate");
            foreach (MonoBehaviour b in snapshot)
            {
                foreach (Coroutine c in b.coroutines.ToArray())
                {
                    if (c.WaitsForEndOfFrame)
                    {
                        c.Advance(true);
                    }
                }
            }
            if (pendingScene != null)
            {
                string scene = pendingScene;
                AsyncOperation op = pendingOperation;
                pendingScene = null;
                LoadScene(scene);
                if (op != null)
                {
                    op.isDone = true;
                }
            }
            foreach (KeyValuePair<Object, float> d in destroys.ToArray())
            {
                if (d.Value <= Time.time)
                {
                    destroys.Remove(d);
                    d.Key.DestroyNow();
                }
            }
        }

        public static void Run(int frames)
        {
            for (int i = 0; i < frames; i++)
            {
                Step();
            }
        }

        static void Each(MonoBehaviour[] snapshot, string name)
        {
            foreach (MonoBehaviour b in snapshot)
            {
                if (b.live && b.started && !b.destroyed)
                {
                    Message(b, name);
                }
            }
        }

        // Application.LoadLevel: every root not kept by DontDestroyOnLoad goes, then the player builds the scene.
        public static Action<string> SceneLoader;

        static string pendingScene;
        static AsyncOperation pendingOperation;

        internal static void RequestScene(string scene, AsyncOperation op = null)
        {
            pendingScene = scene;
            pendingOperation = op;
        }

        public static void LoadScene(string scene)
        {
            foreach (GameObject root in GameObject.roots.ToArray())
            {
                if (!root.keepOnLoad)
                {
                    root.DestroyNow();
                }
            }
            Application.loadedLevelName = scene;
            SceneLoader?.Invoke(scene);
        }

        // A scene object standing for one that Unity's scene would hold: it gives what it is asked for.
        public static GameObject Placeholder(string name, Transform parent = null)
        {
            var go = new GameObject(name) { placeholder = true };
            go.transform.SetParent(parent, false);
            return go.Shaped();
        }

        public static GameObject[] Roots
        {
            get { return GameObject.roots.ToArray(); }
        }
    }
}
