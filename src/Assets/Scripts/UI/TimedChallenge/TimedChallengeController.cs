/*
 * Holds timed-challenge state in a lazily created singleton: the shared TimedChallengeData, a view
 * instantiated from a Resources prefab on first access, and the current display phase. Setting the
 * phase reactivates the view's cameras and main canvas, then toggles the loading mask, level UI,
 * minor canvas and whirligig for that phase. NowLevel, ResetLevel and NextLevel set the
 * level-display phase and then ask the minor camera to move. Entry and Dispose switch between the
 * main map and the challenge scene.
 */
using System;
using UnityEngine;

public class TimedChallengeController
{
        public enum ShowType : byte
        {
            /// <summary>
            /// 空
            /// </summary>
            Null,
            /// <summary>
            /// 场景加载阶段
            /// </summary>
            Loading_Play,
            /// <summary>
            /// 摄像机围绕时光房旋转阶段
            /// </summary>
            Whirligig_Surround,
            /// <summary>
            /// 显示当前关卡和解锁下一关阶段
            /// </summary>
            Whirligig_ShowLevel

        }

        private TimedChallengeView _view;
        private ShowType _type;

        private static TimedChallengeController _instance;

        ///<summary>
        ///场景名称
        ///</summary>
        private string SceneName = "TimedChallengeScene";
        /// <summary>
        /// 时光房数据
        /// </summary>
        public TimedChallengeData data = new TimedChallengeData();
        /// <summary>
        /// 时光房视图
        /// </summary>
        public TimedChallengeView view
        {
            get
            {
                // The view is created on first access, so reading view or setting type
                // instantiates the prefab. If the prefab is missing, the getter returns null and
                // tries again on the next access.
                if (_view == null)
                {
                    GameObject prefab = Resources.Load("Prefabs/TimedChallenge/TimedChallenge") as GameObject;
                    if (prefab != null)
                    {
                        GameObject obj = GameObject.Instantiate(prefab) as GameObject;

                        // The new instance's scale is set to one and its local position to zero.
                        obj.transform.localScale = Vector3.one;
                        obj.transform.localPosition = Vector3.zero;
                        obj.transform.Rotate(Vector3.zero);

                        if (obj != null)
                        {
                            _view = obj.GetComponent<TimedChallengeView>();
                        }
                    }
                }
                return _view;
            }
            set
            {
                _view = value;
            }
        }

        /// <summary>
        /// 视图显示类型
        /// </summary>
        public ShowType type
        {
            get
            {
                return _type;
            }
            set
            {
                _type = value;
                // Every assignment, even of the same phase, unhides the view and switches both
                // cameras and the main canvas on before the phase-specific toggles.
                view.isHide = false;
                view.MinorCamera.gameObject.SetActive(true);
                view.MainCamera.gameObject.SetActive(true);                
                view.MainCanvas.gameObject.SetActive(true);
                // Null matches no case, so it only does the common activation above.
                // Whirligig_Surround and Whirligig_ShowLevel set the same panels.
                switch (_type)
                {
                    case ShowType.Loading_Play:
                        view.MainCanvas.LoadingMaskUI.gameObject.SetActive(true);
                        view.MainCanvas.LevelUI.gameObject.SetActive(false);
                        view.MinorCanvas.gameObject.SetActive(true);
                        // The whirligig is toggled only when the view has one.
                        if (view.WhirligigScr != null)
                            view.WhirligigScr.gameObject.SetActive(false);
                        break;
                    case ShowType.Whirligig_Surround:
                        view.MainCanvas.LoadingMaskUI.gameObject.SetActive(false);
                        view.MainCanvas.LevelUI.gameObject.SetActive(true);
                        view.MinorCanvas.gameObject.SetActive(false);
                        if (view.WhirligigScr != null)
                            view.WhirligigScr.gameObject.SetActive(true);
                        break;
                    case ShowType.Whirligig_ShowLevel:
                        view.MainCanvas.LoadingMaskUI.gameObject.SetActive(false);
                        view.MainCanvas.LevelUI.gameObject.SetActive(true);
                        view.MinorCanvas.gameObject.SetActive(false);
                        if (view.WhirligigScr != null)
                            view.WhirligigScr.gameObject.SetActive(true);
                        break;
                }
            }
        }
    
    
        /// <summary>
        /// Creates the controller on the first call and returns the same instance afterwards, so
        /// data persists for the whole run.
        /// </summary>
        public static TimedChallengeController instance()
        {   
            if (_instance == null)
            {

                _instance = new TimedChallengeController();

            }

            return _instance;
        }

        /// <summary>
        /// 摄像机定位到当前关卡
        /// </summary>
        public void NowLevel()
        {
            type = ShowType.Whirligig_ShowLevel;
            view.MinorCamera.MoveToNowLevel();
        }
        /// <summary>
        /// 重置老夫子位置
        /// </summary>
        public void ResetLevel(bool b)
        {
        // Clears the reset flag and switches to the level display only while the view is not
        // hidden. It then replays the wooden horse effects for the current pass level and moves
        // the camera to the current level.
        data.isReset = false;
        if (!view.isHide)
        {
            type = ShowType.Whirligig_ShowLevel;
        }
        view.WhirligigScr.SetEffect();
        view.MinorCamera.MoveToNowLevel();
    }
        /// <summary>
        /// 解锁下一关
        /// </summary>
        public void NextLevel()
        {
        type = ShowType.Whirligig_ShowLevel;
            // This passes true to MoveToNextLevel, whereas swipes in Whirligig pass false.
            view.MinorCamera.MoveToNextLevel(true);
    }
        /// <summary>
        /// 进入
        /// </summary>
        public void Entry()
        {
        // The main map is marked hidden and its static content removed before the challenge scene
        // loads. Dispose reverses both and returns to Map1.
        MainMap_Change.changeInstance.SetMapNeedHide();
        ChangeScene.RemoveNowMainMapStatic();
        Application.LoadLevel(SceneName);
    }
        /// <summary>
        /// 离开
        /// </summary>
        public void Exit()
        {
            Debuger.Log("退出");
            // Exit only asks the view to hide, and the instance stays in _view for reuse.
            view.Hide();
        }
        /// <summary>
        /// 销毁
        /// </summary>
        public void Dispose()
        {
        MainMap_Change.changeInstance.SetMapNeedShow();
        ChangeScene.LoadNowMainMapStatic();
        MainMap_Change.changeInstance.Map1();
    }
        /// <summary>
        ///根据timestamp 获取Data
        /// </summary>
        /// <param name="time"></param>
        /// <returns></returns>
        private DateTime GetTime(string timeStamp)
        {
            DateTime dtStart = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
            // Appending seven zeros multiplies the seconds by 10,000,000, the number of TimeSpan
            // ticks per second. For example, "60" becomes 600000000 ticks, one minute after the
            // local-time Unix epoch.
            long lTime = long.Parse(timeStamp + "0000000");
            TimeSpan toNow = new TimeSpan(lTime);
            return dtStart.Add(toNow);
        }
        /// <summary>
        ///获取时间戳 Timestamp
        /// </summary>
        /// <param name="time"></param>
        /// <returns></returns>
        private int ConvertDateTimeInt(System.DateTime time)
        {
            System.DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
            // This is the inverse of GetTime: whole seconds between time and the Unix epoch in
            // local time, truncated toward zero by the int cast.
            return (int)(time - startTime).TotalSeconds;
        }
}
