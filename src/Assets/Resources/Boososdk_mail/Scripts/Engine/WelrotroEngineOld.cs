/*
 * Bootstraps persistent engine objects once per process and drives the HTTP queue each frame.
 * Awake lets only the first instance through, using a static flag, and later copies, such as the
 * one a reloaded scene brings, destroy themselves. The surviving instance spawns its prefabs and
 * keeps the audio, billing, SNG and load-asset clones, plus itself, across scene loads. It also
 * stops screen sleep and asks for 60 frames per second. Update forwards to WelrotroHttp so queued
 * requests get their callbacks.
 */
using UnityEngine;

using WelroTro;

/// <summary>
/// WelrotroEngine
/// </summary>
[AddComponentMenu("WelroTro/WelrotroEngine")]
public class WelrotroEngineOld : MonoBehaviour
{

    /// <summary>
    /// 挂的Logo
    /// </summary>
    public Transform m_welrotroLog;

    /// <summary>
    /// 挂的FPS
    /// </summary>
    public Transform m_welrotroFPS;

    public Transform m_welrotroVersion;


    public Transform m_Billing;
    public Transform m_SNG;
    public Transform m_LoadAsset;

    public Transform m_welrotroAudioSource;

    private static Transform welrotroAudioSource = null;

    private static Transform billing;
    private static Transform sng;
    private static Transform loadAsset;

    public static WelrotroEngineOld instancer;
    private static bool Trans;
    void Awake()
    {
        Debuger.EnableLog = false;
          
        if (!Trans)
        {
            Trans = true;
        }
        else {
            
            Destroy(transform.gameObject);
            // Destroy only takes effect at the end of the frame, so this return is what stops a
            // duplicate from spawning a second set of prefabs.
            return ;
        }

        instancer = this;

        if (GameObject.Find("GarnotorDebug"))
        {
            Instantiate(m_welrotroLog);
        }

        Instantiate(m_welrotroFPS);
        Instantiate(m_welrotroVersion);

        if (welrotroAudioSource == null)
        {
            welrotroAudioSource = (Transform)Instantiate(m_welrotroAudioSource);
            DontDestroyOnLoad(welrotroAudioSource.gameObject);
        }

        if (billing == null)
        {
            billing = (Transform)Instantiate(m_Billing);
            DontDestroyOnLoad(billing.gameObject);
        }

        if (sng== null)
        {
            sng = (Transform)Instantiate(m_SNG);
            DontDestroyOnLoad(sng.gameObject);
            sng.gameObject.name = "WelrotroSNG";
        }

        if (loadAsset == null)
        {
            loadAsset = (Transform)Instantiate(m_LoadAsset);
            DontDestroyOnLoad(loadAsset.gameObject);
            loadAsset.gameObject.name = "WelrotroLoadAsset";
        }
        DontDestroyOnLoad(transform.gameObject);

        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        Application.targetFrameRate = 60;
    }

    void Update()
    {
        WelrotroHttp.instance().Update();
    }
}
