/*
 * Moves the whirligig camera for the timed challenge. Surround flies it along movePaths in Update
 * while it faces the world origin, then gives a punch shake and shows the top and right UI. Level
 * moves go from a rotationPaths point to a viewPaths point over 0.5 s with iTween and wrap around
 * ten stops, 0 to 9. Each move sets the view's isLocked, and the callbacks clear it before writing
 * nowLevel, because the setter drops writes while locked. After a move the level resets if the
 * server flagged a reset; otherwise a smaller shake plays.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using WelroTro;
using WelroTro.Data;
using WelroTro.Data.PlayerData;
using WelroTro.HttpCommand;

public class TimedChallengeMinorCamera : MonoBehaviour {
    /// <summary>
    /// 相机是否在转动转盘
    /// </summary>
    public bool isRunning;
    /// <summary>
    /// 下标
    /// </summary>
    private int index;
    /// <summary>
    /// 相机动画第一阶段运动路径点（路径点也可以传递相机的姿态，可以直接拿野球操相机的路径点）
    /// </summary>
    public Transform[] movePaths;
    /// <summary>
    /// 相机动画第二阶段运动路径点（相机的姿态，停留的位置）
    /// </summary>
    public Transform[] viewPaths;
    /// <summary>
    /// 相机动画第二阶段运动路径点（转盘转动的位置）
    /// </summary>
    public Transform[] rotationPaths;
    /// <summary>
    /// 现相机对应关卡
    /// </summary>
	public int _nowLevel = 0;
    public int nowLevel
    {
        get
        { return _nowLevel; }
        // Writes are ignored while the view is locked, when the value is unchanged, or when it
        // lies outside 0 to 9, so values accepted here index the ten-stop path arrays.
        set
        {
            if (TimedChallengeController.instance().view.isLocked)
            {
                return;
            }
            if (nowLevel == value)
            {
                return;
            }
            if (value < 0 || value >= 10)
            {
                return;
            }
			_nowLevel = value;
        }
    }

	// Use this for initialization
    void Start()
    {

	}
	
	// Update is called once per frame
	void Update () {
        if (isRunning)
        {
            // MoveTowards lands exactly on the target once it is within one step, so a distance of
            // zero marks arrival and moves on to the next waypoint.
            if (Vector3.Distance(transform.position,movePaths[index].position) <= 0)
            {
                index++;
            }
            // After the last waypoint the fly stops and the long shake begins; the check comes
            // before MoveTowards so that movePaths is not indexed past its end.
            if (index == movePaths.Length)
            {
                isRunning = false;
                PunchRotation(true);
                return;
            }
            // Moves 20 units per second and keeps facing the origin.
            transform.position = Vector3.MoveTowards(transform.position, movePaths[index].position, 20 * Time.deltaTime);
            transform.LookAt(Vector3.zero);
        }
	}

    /// <summary>
    /// 相机环绕动画
    /// </summary>
    public void Surround()
    {
        // Update does the moving, and the view stays locked until PunchRotationEnd.
        isRunning = true;
        WelrotroAudioSource.GetInstance().PlaySoundOnClip(TimedChallengeController.instance().view.WhirligigScr.sound);
        TimedChallengeController.instance().view.isLocked = true;
        TimedChallengeController.instance().view.WhirligigScr.PlayFireWork();
    }

    /// <summary>
    /// Punch相机震动
    /// </summary>
    /// <param name="isSurround"></param>
    private void PunchRotation(bool isSurround)
    {
        TimedChallengeController.instance().view.isLocked = true;
        Hashtable ht = new Hashtable();
        if (isSurround)
        {
            // The surround ending shakes 5 around Y for 0.75 s, while a level move shakes 3 for
            // 0.5 s.
            ht.Add("amount", new Vector3(0, 5f, 0));
            ht.Add("time", 0.75f);
        }
        else
        {
            ht.Add("amount", new Vector3(0, 3f, 0));
            ht.Add("time", 0.5f);
        }
        ht.Add("loopType", iTween.LoopType.none);
        // The flag is passed back to PunchRotationEnd so it knows which kind of shake ended.
        ht.Add("oncompleteparams", isSurround);
        ht.Add("oncomplete", "PunchRotationEnd");
        iTween.PunchRotation(gameObject, ht);
    }

    /// <summary>
    /// Punch相机震动回调
    /// </summary>
    /// <param name="isSurround"></param>
    private void PunchRotationEnd(bool isSurround)
    {
        if (isSurround)
        {
            // Unlocking comes before nowLevel = 0 so that the setter accepts the value.
            TimedChallengeController.instance().view.isLocked = false;
            TimedChallengeController.instance().view.MainCanvas.LevelUI.ShowUpUI(true);
            TimedChallengeController.instance().view.MainCanvas.LevelUI.ShowRightUI(true);
            TimedChallengeController.instance().view.WhirligigScr.StopFireWork();
            nowLevel = 0;
        }
        else
        {
            TimedChallengeController.instance().view.isLocked = false;
        }
    }

    /// <summary>
    /// 切换到上一关卡
    /// </summary>
    public void MoveToPreviousLevel()
    {
        TimedChallengeController.instance().view.isLocked = true;
        TimedChallengeController.instance().view.WhirligigScr.StopFireWork();
        TimedChallengeController.instance().view.WhirligigScr.SetEffect();
        Hashtable ht = new Hashtable();
        int i = 0;
        Transform[] arry = new Transform[2];
        // From level 0 the previous stop wraps to 9; otherwise it is nowLevel - 1, so 3 goes to 2.
        // The camera passes that stop's rotation point, then its view point.
        if (nowLevel == 0)
        {
            i = 9;
            arry[0] = rotationPaths[i];
            arry[1] = viewPaths[i];
        }
        else
        {
            i = nowLevel - 1;
            arry[0] = rotationPaths[i];
            arry[1] = viewPaths[i];
        }
        ht.Add("path", arry);
        ht.Add("movetopath", true);
        ht.Add("easeType", iTween.EaseType.linear);
        ht.Add("time", 0.5f);
        ht.Add("looktarget", Vector3.zero);
        ht.Add("loopType", iTween.LoopType.none);
        // The target index reaches MoveAniEnd, which stores it as the new level.
        ht.Add("oncompleteparams", i);
        ht.Add("oncomplete", "MoveAniEnd");
        iTween.MoveTo(gameObject, ht);
    }

    /// <summary>
    /// 切换到当前关卡
    /// </summary>
    public void MoveToNowLevel()
    {
        TimedChallengeController.instance().view.isLocked = true;
        TimedChallengeController.instance().view.WhirligigScr.StopFireWork();
        TimedChallengeController.instance().view.WhirligigScr.SetEffect();
        int num = LevelRecordDataList.GetInstance().GetTimePassMaxLevel();
        // Max level 1 maps to stop 0 and 10 maps to stop 9; anything above 10 also stays at 9.
        if (num > 10)
        {
            num = 9;
        }
        else
        {
            num--;
        }
        // Unlike the other moves, this one jumps straight to the stop with no tween or shake.
        transform.position = viewPaths[num].position;
        transform.LookAt(Vector3.zero);
        // Unlocked before nowLevel is set so that the setter accepts the value.
        TimedChallengeController.instance().view.isLocked = false;

        nowLevel = num;
        if (TimedChallengeController.instance().data.isReset)
        {
            PlayerInfo.instance.Synchronous(TimedChallengeController.instance().ResetLevel);
        }
    }

    /// <summary>
    /// 切换到下一关卡
    /// </summary>
    public void MoveToNextLevel(bool isFromBattle=false)
    {
        TimedChallengeController.instance().view.isLocked = true;
        TimedChallengeController.instance().view.WhirligigScr.StopFireWork();
        TimedChallengeController.instance().view.WhirligigScr.SetEffect();
        Hashtable ht = new Hashtable();
        Transform[] arry = new Transform[2];
        arry[0] = rotationPaths[nowLevel];
        // From stop 9 the next stop wraps to 0; otherwise it is nowLevel + 1. The path starts at
        // the current stop's rotation point.
        if (nowLevel == 9)
        {
            arry[1] = viewPaths[0];
            ht.Add("oncompleteparams", 0);
        }
        else
        {
            arry[1] = viewPaths[nowLevel + 1];
            ht.Add("oncompleteparams", nowLevel + 1);
        }
        //从战斗界面回到主界面跳转延迟1秒，因为战斗界面起飞的速度不同，就会产生视觉错位
        if(isFromBattle){
            ht.Add("delay", 1f);
        }

        ht.Add("path", arry);
        ht.Add("movetopath", true);
        ht.Add("easeType", iTween.EaseType.linear);
        ht.Add("time", 0.5f);
        ht.Add("looktarget", Vector3.zero);
        ht.Add("loopType", iTween.LoopType.none);
        ht.Add("oncomplete", "MoveAniEnd");
        iTween.MoveTo(gameObject, ht);
    }

    /// <summary>
    /// 相机跳转回调
    /// </summary>
    private void MoveAniEnd(int value)
    {
        // Unlock first, because the nowLevel setter ignores writes while locked.
        TimedChallengeController.instance().view.isLocked = false;
        nowLevel = value;
        if (TimedChallengeController.instance().data.isReset)
        {
            PlayerInfo.instance.Synchronous(TimedChallengeController.instance().ResetLevel);
        }
        else
        {
            // The short shake locks the view again until PunchRotationEnd(false).
            PunchRotation(false);
        }
    }
	
	public void Dispose(){

	}
}
