using UnityEngine;

public class TimedChallengeCanvas : MonoBehaviour {


    //加载遮罩界面
    public GameObject LoadingUI;
    /// <summary>
    /// Switched by the controller's type setter: the mask shows while loading, and the level UI
    /// shows after that.
    /// </summary>
    public TimedChallengeLoadingMaskUI LoadingMaskUI;
    public TimedChallengeLevelUI LevelUI;

    // Use this for initialization
    void Start()
    {
     }

    // Update is called once per frame
    void Update()
    {

    }


	public void Dispose()
	{
		
	}
}
