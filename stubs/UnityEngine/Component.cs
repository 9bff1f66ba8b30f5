// Stand-in for UnityEngine.Component and UnityEngine.Behaviour: what is attached to a GameObject.
using System;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject gameObjectRef;

        public GameObject gameObject
        {
            get { return gameObjectRef; }
        }

        public Transform transform
        {
            get { return gameObjectRef.transform; }
        }

        public string tag
        {
            get { return gameObject.tag; }
            set { gameObject.tag = value; }
        }

        // Unity's old Component.active: the GameObject's active state.
        public bool active
        {
            get { return gameObject.activeSelf; }
            set { gameObject.SetActive(value); }
        }

        // Unity's old shortcut to the AudioSource beside this component.
        public AudioSource audio
        {
            get { return GetComponent<AudioSource>(); }
        }

        // Unity's old shortcut to the Renderer beside this component; skeletons and particles always have one.
        public Renderer renderer
        {
            get { return GetComponent<Renderer>() ?? gameObject.AddComponent<Renderer>(); }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public Component GetComponent(Type type)
        {
            return gameObject.GetComponent(type);
        }

        public Component GetComponent(string type)
        {
            return gameObject.GetComponent(type);
        }

        public T[] GetComponents<T>()
        {
            return gameObject.GetComponents<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return gameObject.GetComponentInChildren<T>();
        }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            return gameObject.GetComponentInChildren<T>(includeInactive);
        }

        public T[] GetComponentsInChildren<T>()
        {
            return gameObject.GetComponentsInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return gameObject.GetComponentsInChildren<T>(includeInactive);
        }

        public T GetComponentInParent<T>()
        {
            return gameObject.GetComponentInParent<T>();
        }

        public bool CompareTag(string tag)
        {
            return gameObject.CompareTag(tag);
        }

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            gameObject.SendMessage(methodName, value, options);
        }

        public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            gameObject.BroadcastMessage(methodName, value, options);
        }

        internal override void DestroyNow()
        {
            if (destroyed || this is Transform && !gameObjectRef.destroyed)
            {
                return;
            }
            if (this is MonoBehaviour b)
            {
                b.Deactivated();
                b.Destroyed();
            }
            gameObjectRef.components.Remove(this);
            destroyed = true;
        }
    }

    public class Behaviour : Component
    {
        internal bool enabledSelf = true;

        public bool enabled
        {
            get { return enabledSelf; }
            set
            {
                if (value == enabledSelf)
                {
                    return;
                }
                var b = this as MonoBehaviour;
                if (!value)
                {
                    b?.Deactivated();
                }
                enabledSelf = value;
                if (value && gameObject.activeInHierarchy)
                {
                    b?.Activated();
                }
            }
        }

        public bool isActiveAndEnabled
        {
            get { return enabledSelf && gameObject.activeInHierarchy; }
        }
    }
}
