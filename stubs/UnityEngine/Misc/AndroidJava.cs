// Stand-in for UnityEngine.AndroidJavaObject and AndroidJavaClass (Unity's bridge to Android's Java code): there is no device here, so calls do nothing and give default values.
namespace UnityEngine
{
    public class AndroidJavaObject
    {
        internal readonly string className;

        public AndroidJavaObject(string className)
        {
            this.className = className;
        }

        public void Call(string methodName, params object[] args)
        {
        }

        public T Call<T>(string methodName, params object[] args)
        {
            return default(T);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            return default(T);
        }

        // A static Java object (such as the player's current activity) is always there on a device:
        // its handle is given, and calls through it do nothing.
        public T GetStatic<T>(string fieldName)
        {
            if (typeof(AndroidJavaObject).IsAssignableFrom(typeof(T)))
            {
                return (T)(object)new AndroidJavaObject(className + "." + fieldName);
            }
            return default(T);
        }
    }
}
