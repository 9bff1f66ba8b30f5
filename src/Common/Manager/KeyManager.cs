/*
 * Keeps a stack of Android escape handlers with app exit at the bottom. On Android, Escape or Menu
 * calls only the topmost handler, at most once every 0.3 seconds. Presses are ignored while
 * NetLoading reports an active loading object.
 */
using UnityEngine;
using System.Collections.Generic;

public class KeyManager : MonoBehaviour
{
    public delegate void AndroidEscapeAction();

    static KeyManager instance;

    IList<AndroidEscapeAction> androidEscapeList;

    GameObject prefab;

    /// <summary>
    /// Starts at the full interval, so a press in the first 0.3 seconds after creation is ignored.
    /// </summary>
    float nowEscapeCallInterval = escapeCallInterval;

    static float escapeCallInterval = 0.3f;

    public static KeyManager GetInstance()
    {
        return instance;
    }

    void Awake()
    {
        instance = this;
        DontDestroyManager.AddDontDestroy(gameObject);
        androidEscapeList = new List<AndroidEscapeAction>();
        // Pushed first, so exit runs only once every later handler has been popped.
        PushEscapeDelegate(CallExitEscape);
    }

    public void PushEscapeDelegate(AndroidEscapeAction action)
    {
        if (action != null)
        {
            androidEscapeList.Add(action);
        }
    }

    public void PopEscapeDelegate(AndroidEscapeAction action)
    {
        if (action != null)
        {
            // List.Remove takes out only the first matching delegate, so a handler pushed twice
            // needs two pops.
            androidEscapeList.Remove(action);
        }
    }

    void CallExitEscape()
    {
        Debuger.Log("===================ExitGame========================");
        NativeManager.Instance.Exit();
    }

    void CallEscape()
    {
        Debuger.Log("===================CallEscape========================");
        ClearNullEscape();
        if (androidEscapeList.Count > 0)
        {
            // The handler is called but not popped; it must pop itself if it should run only once.
            androidEscapeList[androidEscapeList.Count - 1]();
        }
    }

    void ClearNullEscape()
    {
        // Only nulls at the top are dropped; nulls lower down stay until they reach the top.
        while (androidEscapeList.Count > 0 && androidEscapeList[androidEscapeList.Count - 1] == null)
        {
            androidEscapeList.RemoveAt(androidEscapeList.Count - 1);
        }
    }

	void Update () 
    {
        // The cooldown keeps counting down even while loading blocks input.
        nowEscapeCallInterval -= Time.deltaTime;
        if (NetLoading.GetInstance().GetLoading() != null)
        {
            return;
        }
		if(Application.platform == RuntimePlatform.Android)
        {
            if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Menu))
            {
                if (nowEscapeCallInterval<=0)
                {
                    nowEscapeCallInterval = escapeCallInterval;
                    CallEscape();
                }
            }
        }
	}
}
