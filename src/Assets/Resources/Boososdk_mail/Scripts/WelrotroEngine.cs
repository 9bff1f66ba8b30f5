/*
 * Start runs for every instance and spawns the log, FPS and version prefabs each time, while the
 * audio clone is made only once and kept across scenes through a static field. Update pumps the
 * WelrotroHttp queue each frame.
 */
using UnityEngine;
using WelroTro;

/// <summary>
/// WelrotroEngine
/// </summary>
[AddComponentMenu("WelroTro/WelrotroEngine")]
public class WelrotroEngine : MonoBehaviour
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

    public Transform m_welrotroAudioSource;

    private static Transform welrotroAudioSource;
    
    void Start()
    {
        Instantiate(m_welrotroLog);
        Instantiate(m_welrotroFPS);
        Instantiate(m_welrotroVersion);

        if(welrotroAudioSource == null){
			welrotroAudioSource = (Transform)Instantiate(m_welrotroAudioSource);
			DontDestroyOnLoad(welrotroAudioSource.gameObject);
        }
		
		WelrotroTextList.instance();
    }

    void Update()
    {
        WelrotroHttp.instance().Update();
    }
}
