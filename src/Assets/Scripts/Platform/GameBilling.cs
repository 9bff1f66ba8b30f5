/*
 * Holds payment hooks for the platform layer: a static instance set in Awake, an iOS native
 * billing entry point, two result handlers that only log their message, and an Android call into
 * the current activity.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class GameBilling : MonoBehaviour
{
    public static GameBilling _instance;

    public static bool isOpenPlatform = true;//是否开启平台支付

    // Use this for initialization
    void Start() { }

    // Update is called once per frame
    void Update() { }  


    void Awake()
    {
        _instance = this;
    }

    public static GameBilling GetInstance()
    {
        if (_instance == null)
        {
            _instance = new GameBilling();
        }
        return _instance;
    }

    /// <summary>
    /// With isOpenPlatform set, this only writes a debug log; no purchase is started.
    /// </summary>
    public static void BuyWithiOS(string appleItemkey, string gameItemKey, string playerID, long amount)
    {
        if (isOpenPlatform)
        {
            WelrotroLog.Debug("这里是Android设备!!!");
        }
    }
	[DllImport("__Internal")]
	private static extern void BillingIOS(string appleItemkey, string gameItemKey, string playerID, long amount, string serverAddress1, string serverAddress2);
	void PlatformsResult(string msg)
	{
        WelrotroLog.Debug("PlatformsResult:" + msg);
	}

    void BillingIOSResult(string result)
    {
        WelrotroLog.Debug("BillingIOSResult:" + result);
    }

    /// <summary>
    /// Uses JNI to call the Java method GetPlatform on Unity's current activity, so it works only
    /// on Android.
    /// </summary>
    public static void GetPlatform()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

        jo.Call("GetPlatform");
    }

}
