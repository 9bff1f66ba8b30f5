// Stand-in for UnityEngine.AndroidJavaObject and AndroidJavaClass (Unity's bridge to Android's Java code): a device whose
// platform SDK has no account signed in. The Java side answers a call by a message to the game's bridge object, as
// UnityPlayer.UnitySendMessage does, on a later frame; nothing is answered as a success.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        // The object the Java side sends its answers to (the name the game gives its bridge object).
        const string Receiver = "NativeManager";

        // Java method -> the game's callback and its answer.
        static readonly Dictionary<string, string[]> answers = new Dictionary<string, string[]>
        {
            ["Login"] = new[] { "LoginCancel", "cancel" },
            ["GotoWBAuth"] = new[] { "OnAuthFail", "not signed in" },
            ["Pay"] = new[] { "PayCancel", "cancel" },
            ["shareToWeiXin"] = new[] { "WeixinShareCallBack", "分享已取消" },
            ["GetEncryStr"] = new[] { "SetNativeEncry", "YOUR_SIGNATURE_KEY" },
            ["logout"] = new[] { "OnLogout", "" },
        };

        internal readonly string className;

        public AndroidJavaObject(string className)
        {
            this.className = className;
        }

        public void Call(string methodName, params object[] args)
        {
            if (answers.TryGetValue(methodName, out string[] answer))
            {
                Frames.Later(() => GameObject.Find(Receiver)?.SendMessage(answer[0], answer[1]));
            }
        }

        // A Java object asked for (the package manager, an app's launch intent) is there; other values are Java's defaults.
        public T Call<T>(string methodName, params object[] args)
        {
            return Handle<T>(className + "." + methodName);
        }

        internal static T Handle<T>(string name)
        {
            if (typeof(AndroidJavaObject).IsAssignableFrom(typeof(T)))
            {
                return (T)(object)new AndroidJavaObject(name);
            }
            return default(T);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }

        // The app's channel id is "0".
        public T CallStatic<T>(string methodName, params object[] args)
        {
            return methodName == "GetChannelID" ? (T)(object)"0" : default(T);
        }

        // A static Java object (such as the player's current activity) is always there on a device.
        public T GetStatic<T>(string fieldName)
        {
            return Handle<T>(className + "." + fieldName);
        }
    }
}
