/*
 * Runs the timed-challenge screen from loading to countdown. Start registers the view with the
 * controller, then LoadWhirligig starts the mask lap and loads or reuses the whirligig, and
 * LoadedWhirligig tells the mask it may zoom. Midway through the zoom, PlayScaleAniOver places the
 * whirligig and camera and resumes the zoom; at its end PlayScaleAniEnd hides the level UI and
 * requests the config. GetConfigCallBack then either plays the first-visit surround or jumps to
 * the player's level, and it starts the countdown that LevelUI keeps going. isLocked starts true
 * and is cleared by the camera's animation callbacks.
 */
using UnityEngine;
using System;
using System.Collections;
using WelroTro;
using WelroTro.Data;
using WelroTro.Data.PlayerData;
using WelroTro.HttpCommand;

public class TimedChallengeView : MonoBehaviour {

	/// <summary>
    /// 资源路径
	/// </summary>
	public const string LOADING_PATH = "Prefabs/TimedChallenge/TimedChallenge";
	/// <summary>
    /// 野球操Canvas
	/// </summary>
	public TimedChallengeCanvas MainCanvas;
	/// <summary>
    /// 野球操Camera
	/// </summary>
	public TimedChallengeCamera MainCamera;
	/// <summary>
    /// 限时挑战Canvas
	/// </summary>
	public TimedChallengeMinorCanvas MinorCanvas;
    /// <summary>
    /// 限时挑战Camera
    /// </summary>
	public TimedChallengeMinorCamera MinorCamera;
	/// <summary>
    /// 风车脚本
	/// </summary>
	public Whirligig WhirligigScr;
	/// <summary>
    /// 倒计时协程
	/// </summary>
	public Coroutine CountDownCor;
	/// <summary>
    /// 是否隐藏
	/// </summary>
	public bool isHide;
	/// <summary>
    /// 是否锁屏
	/// </summary>
	public bool isLocked = true;
	
	// Use this for initialization
    void Start()
    {
        // Init comes first so that the controller's view reference is set before anything reads
        // it.
        Init();
        TimedChallengeController.instance().type = TimedChallengeController.ShowType.Loading_Play;
        LoadWhirligig();
    }
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
    /// 初始化
	/// </summary>
    public void Init()
    {
        // Other scripts reach this view through the controller, and the config callbacks treat a
        // null reference as a closed screen.
        TimedChallengeController.instance().view = this;
	}

    /// <summary>
    /// 加载风车
    /// </summary>
    public void LoadWhirligig()
    {
		// The mask restarts its lap each time and keeps circling until LoadedWhirligig marks
		// loading as done.
		MainCanvas.LoadingMaskUI.Init ();
		MainCanvas.LoadingMaskUI.MoveMask ();
        if (WhirligigScr == null)
        {
            // With no whirligig yet, it is loaded from an asset bundle; an existing one is
            // re-initialised and the callback runs at once.
            StartCoroutine(Load(LoadedWhirligig));
        }
        else
        {
            WhirligigScr.Init();
            LoadedWhirligig();
        }
    }

    /// <summary>
    /// 加载风车
    /// </summary>
    /// <param name="CallBack"></param>
    /// <returns></returns>
	IEnumerator Load (Action CallBack) {
        var bundleName = "timeBattle/TimeBattleWhirligig";
		AssetResources.instance.AddAssetName(bundleName);
		AssetResources.instance.LoadAssetBundleByName(bundleName);
		// Polls once per frame until the bundle request is done, then waits one more frame before
		// reading it.
		while(!AssetResources.instance.IsRequestDone(bundleName)) {
			yield return 0;
		}
		
		yield return 0;

        var go = AssetResources.instance.GetContentsByAssetBundle<GameObject>(bundleName, "TimeBattleWhirligig");
        if (go != null)
        {
            GameObject model = (GameObject)Instantiate(go);
            if (model != null)
            {
                WhirligigScr = model.GetComponent<Whirligig>();
				WhirligigScr.Init();
			}
		}
        // The callback runs whether or not the prefab was found.
        if (CallBack != null)
        {
			CallBack ();
		}
	}

    /// <summary>
    /// 风车加载完毕
    /// </summary>
    public void LoadedWhirligig()
    {
		// The mask calls PlayScaleAniOver after its second zoom stage and PlayScaleAniEnd after
		// the last one; isLoaded makes the current lap the final one.
		MainCanvas.LoadingMaskUI.CallBack = PlayScaleAniOver;
		MainCanvas.LoadingMaskUI.EndCallBack = PlayScaleAniEnd;
		MainCanvas.LoadingMaskUI.isLoaded = true;
    }

    /// <summary>
    /// 播放完中间蒙版缩放
    /// </summary>
	public void PlayScaleAniOver() {
        WhirligigScr.transform.SetParent(MinorCamera.transform.parent);
        WhirligigScr.gameObject.SetActive(true);
		int num = LevelRecordDataList.GetInstance().GetTimePassMaxLevel();
		// On a first visit (max level 1) the camera starts at the head of the surround path.
		// Otherwise it sits at viewPaths[max level - 1], clamped to the array, so 12 with ten
		// points gives index 9.
		if (num == 1) {
            MinorCamera.transform.position = MinorCamera.movePaths[0].position;
            MinorCamera.transform.LookAt(WhirligigScr.transform);
		} else {
			num--;
            if (num >= MinorCamera.viewPaths.Length)
            {
                num = MinorCamera.viewPaths.Length - 1;
            }
            else if (num < 0)
            {
                num = 0;
            }
            MinorCamera.transform.position = MinorCamera.viewPaths[num].position;
            MinorCamera.transform.LookAt(WhirligigScr.transform);
		}
        MinorCanvas.gameObject.SetActive(false);
        if (WhirligigScr != null)
        {
            WhirligigScr.SetProp();
        }
		// Resumes the mask with its last zoom stage, which ends in PlayScaleAniEnd.
		MainCanvas.LoadingMaskUI.PlayScaleAni ();
	}

    /// <summary>
    /// 播放一遍缩放完毕
    /// </summary>
	public void PlayScaleAniEnd() {
        // The type set here is set again in GetConfigCallBack once the server replies.
        if (LevelRecordDataList.GetInstance().GetTimePassMaxLevel() == 1) {
			TimedChallengeController.instance().type = TimedChallengeController.ShowType.Whirligig_Surround;
		} else {
			TimedChallengeController.instance().type = TimedChallengeController.ShowType.Whirligig_ShowLevel;
		}
		TimedChallengeController.instance ().view.MainCanvas.LevelUI.ShowDownUI (false);
		TimedChallengeController.instance ().view.MainCanvas.LevelUI.ShowUpUI (false);
		TimedChallengeController.instance ().view.MainCanvas.LevelUI.ShowRightUI (false);

		// The level UI stays hidden until the config reply arrives.
		RPQrderTimedChallengeGetConfig rpCommand = new RPQrderTimedChallengeGetConfig();
		HttpManager.GetInstance().SendPost(rpCommand, new RPOrderTimedChallengeGetConfig(GetConfigCallBack), false);
	}

    /// <summary>
    /// 获取配置回调
    /// </summary>
    /// <param name="isSuc"></param>
    /// <param name="objs"></param>
    public void GetConfigCallBack(bool isSuc, object[] objs)
    {
        if (isSuc)
        {
            if (TimedChallengeController.instance().view == null)
            {
                return;
            }
            // A max level of 1 means no level has been challenged yet, so only the bottom UI shows
            // and the camera flies around. Otherwise all the UI shows and the camera jumps to the
            // current level.
            int num = LevelRecordDataList.GetInstance().GetTimePassMaxLevel();
            if (num == 1)
            {
                TimedChallengeController.instance().type = TimedChallengeController.ShowType.Whirligig_Surround;
                TimedChallengeController.instance().view.MainCanvas.LevelUI.ShowDownUI(true);
                TimedChallengeController.instance().view.MainCanvas.LevelUI.ShowUpUI(false);
                TimedChallengeController.instance().view.MainCanvas.LevelUI.ShowRightUI(false);
                MinorCamera.Surround();
            }
            else
            {
                TimedChallengeController.instance().type = TimedChallengeController.ShowType.Whirligig_ShowLevel;
                TimedChallengeController.instance().view.MainCanvas.LevelUI.ShowAllUI(true);
                TimedChallengeController.instance().view.MinorCamera.nowLevel = LevelRecordDataList.GetInstance().GetTimePassMaxLevel();
                MinorCamera.MoveToNowLevel();
            }

            // With time left, the countdown runs that many seconds; at zero or below, a 5-second
            // countdown shows the syncing text and then asks again.
            if (TimedChallengeController.instance().data.countdown > 0)
            {
                TimedChallengeController.instance().view.CountDown(TimedChallengeController.instance().data.countdown, MainCanvas.LevelUI.TimeUpdate, MainCanvas.LevelUI.TimeOver);
            }
            else if (TimedChallengeController.instance().data.countdown <= 0)
            {
                TimedChallengeController.instance().view.CountDown(5, MainCanvas.LevelUI.TimeErrorUpdate, MainCanvas.LevelUI.TimeOver);
            }
            // A server-flagged reset waits while a camera animation holds the lock, because
            // MoveAniEnd and MoveToNowLevel check isReset themselves.
            if (TimedChallengeController.instance().data.isReset && !TimedChallengeController.instance().view.isLocked)
            {
                PlayerInfo.instance.Synchronous(TimedChallengeController.instance().ResetLevel);
            }
        }
        else
        {
            // A failed config request closes the challenge.
            TimedChallengeController.instance().Dispose();
        }
    }


	/// <summary>
    /// 开始倒计时
	/// </summary>
	public void CountDown(int num, Action TimeUpdate, Action TimeOver){
		// Stopping the previous one first keeps at most one countdown coroutine running.
		StopCountDown ();
		CountDownCor = StartCoroutine(WaitSameTime(num, TimeUpdate, TimeOver));
	}
	
	/// <summary>
    /// 停止倒计时
	/// </summary>
	public void StopCountDown(){
		if(CountDownCor != null){
			StopCoroutine(CountDownCor);
		}
	}
	
	/// <summary>
    /// 倒计时协程
	/// </summary>
	public IEnumerator WaitSameTime(int num, Action once, Action end)
	{
		// Waits one second per tick: with num 3, once runs after 1, 2 and 3 s and end runs right
		// after the third. A num of 0 or less calls end at once.
		while (num > 0) {
			yield return new WaitForSeconds(1);
			num--;
			if(once!=null){
				once();
			}
		}
		if(end!=null){
			end();
		}
	}
	
	/// <summary>
    /// 隐藏
	/// </summary>
	public void Hide(){
		isHide = true;
		// Hides all four parts and the whirligig if one exists, and isHide records this.
		MainCamera.gameObject.SetActive (false);
        MainCanvas.gameObject.SetActive(false);
        MinorCamera.gameObject.SetActive(false);
        MinorCanvas.gameObject.SetActive(false);
        if (WhirligigScr != null)
        {
            WhirligigScr.gameObject.SetActive(false);
        }
	}

	
	/// <summary>
    /// 释放
	/// </summary>
	public void Dispose () {
		// Passes Dispose on to each part in turn.
		MainCamera.Dispose ();
		MainCanvas.Dispose ();
        MinorCamera.Dispose();
        MinorCanvas.Dispose();
		WhirligigScr.Dispose ();
	}
}
