/*
 * Drives one section of the level-select map, covering the levels from mapRootIndex onward with
 * one slot per entry of the parallel button arrays. On Start it builds guide markers. It then sets
 * buttons to not yet reached, current or passed by comparing each slot's level with the highest
 * open level, capped by the openMaxLevel config. It parks the mapMaruko marker on the current
 * level and moves moveCamera so that level is in view, and Update finishes the remaining slots one
 * per frame. It also sets the scroll limits of the shared TestMapMove, plays the section's music
 * and a click particle, and runs the unlock camera animation, whose callbacks restore the UI and
 * scrolling.
 */
using WelroTro;
using System.Collections;
using UnityEngine;

public class MainMapCell : MonoBehaviour
{
    /// <summary>
    /// Level number of slot 0, so slot i shows level mapRootIndex + i. Every range check below
    /// accepts levels from mapRootIndex to mapRootIndex + mapButtonNormal.Length − 1.
    /// </summary>
    public int mapRootIndex;

    /// <summary>
    /// mapButtonNumbers, mapButtonLocks, mapButtonNormal, mapButtonLockDD and mapButtonStarsParent
    /// share the slot index, so each needs at least mapButtonNormal.Length entries. The parent of
    /// each mapButtonNormal entry is the slot's anchor for the marker, the particle and the guide.
    /// </summary>
    public Transform[] mapButtonNumbers;

    public Transform[] mapButtonLocks;

    public Transform[] mapButtonNormal;

    public Transform[] mapButtonLockDD;

    public Transform[] mapButtonStarsParent;

    /// <summary>
    /// Six entries per slot, laid out by GetStarIndex: for each of three stars, offset 0 is shown
    /// when the star is earned and offset 1 otherwise.
    /// </summary>
    public Transform[] mapButtonStars;

    /// <summary>
    /// Built by InitGuideMapElement with one entry per slot, null where the slot's level has no
    /// guide element.
    /// </summary>
    [HideInInspector]
    public Transform[] mapGuideFunctions;
    //按钮状态设置 需要要设置状态的按钮前几个
    public static int setButtonStatusRoot = 12;
    //最大关卡在屏幕里显示的关卡数 居中
    public static int MaxLevelShowInterval = 40;
    /// <summary>
    /// Local transform applied to mapMaruko after it is reparented under the current level's
    /// button.
    /// </summary>
    public static Vector3 MarukoLoacAngles = new Vector3(0, 180, 0);

    public static Vector3 MarukoLoacPosition = new Vector3(0, 0.112f, 0);

    public static Vector3 MarukoLoacScale = new Vector3(0.6f, 0.6f, 0.6f);

    /// <summary>
    /// Local transform given to clickLevelParticle once it is placed under the clicked level's
    /// button.
    /// </summary>
    public static Vector3 LevelParticleLoacAngles = new Vector3(-90, 0, 0);

    public static Vector3 LevelParticleLoacPosition = new Vector3(0.0f, 0, 0);

    public static Vector3 LevelParticleLoacScale = new Vector3(0.7f, 0.7f, 0.7f);

    /// <summary>
    /// Seconds the click particle is stepped in Update before it is hidden.
    /// </summary>
    public static float particleFullTime = 5.0f;

    public Transform mapMaruko;

    /// <summary>
    /// The z values of beginPos and endPos bound the camera: SetCameraToMaxLevel clamps to them,
    /// and CheckMapLockStatas copies them into TestMapMove.
    /// </summary>
    public Vector3 beginPos;

    public Vector3 endPos;

    public GameObject moveCamera;

    public Transform mapButtonParent;

    public ParticleSystem clickLevelParticle;

    //最小视屏比下的摄像机高度值(16:9)
    private static float cameraFieldOfView_9_16 = 35.0f;
    //最大视屏比下的摄像机高度值(3:4)
    private static float cameraFieldOfView_3_4 = 32.0f;
    //两个视屏比下的摄像机高度值的区间大小
    private static float cameraFieldOfView_IntervalleLenght = cameraFieldOfView_3_4 - cameraFieldOfView_9_16;

    [HideInInspector]
    public Big_Map_Main bigMapMain;
    //所有mapLockList
    public GameObject[] mapLeveLocks;

    /// <summary>
    /// Scroll start position for each entry of mapLeveLocks, using the same index. The name of each
    /// mapLeveLocks object is parsed as a level number by CheckMapLockStatas and
    /// AddUnLockAnimation.
    /// </summary>
    public Vector3[] mapLeveLockMovePos;

    private float nowParticleTime;

    private bool isPlayingParticle = false;

    private Camera camera;

    /// <summary>
    /// -1 means ShowButtonWithMaxLevelForTest has not run yet and must read the saved max level.
    /// </summary>
    private int lastMaxLevel = -1;

    /// <summary>
    /// Next slot for Update to set up; RefreshButtonStatus resets it to setButtonStatusRoot.
    /// </summary>
    private int addButtonNumberIndex;

    /// <summary>
    /// Index into mapButtonStars, with 6 entries per level and 2 per star. Example: level slot 2,
    /// star 1, getIndex 1 gives 1 + 2 + 12 = 15.
    /// </summary>
    public static int GetStarIndex(int levelIndex, int starIndex, int getIndex)
    {
        return getIndex + starIndex * 2 + levelIndex * 6;
    }

    public static MainMapCell instance;

    public bool movetoNewLevel;

    private void Awake()
    {
        // Overwritten by every MainMapCell that wakes, so with several in a scene it points to the
        // last one.
        instance = this;
        // camera must be set before SetCameraStatus runs; it is later moved by the unlock
        // animation.
        camera = moveCamera.GetComponent<Camera> ();
        SetCameraStatus ();

        if(GuideViewManager.instance != null)
        {
            // 设置mainCanvas的一个引导目标
            GuideViewManager.instance.SetMainCanvasGuideObject();
        }
    }

    //设置摄像机状态（和屏幕比例挂钩）
    private void SetCameraStatus()
    {
        //计算插值
        float coe = (ScreenManager.ScreenAspectRatio -  ScreenManager.ScreenAspectRatio_9_16) / ScreenManager.ScreenAspectRatio_IntervalleLenght;
        // Linear blend of field of view: coe 0 gives 35 and coe 1 gives 32, since the interval is
        // 32 − 35 = −3. coe is not clamped here, so aspect ratios outside the two reference ratios
        // extrapolate.
        camera.fieldOfView = cameraFieldOfView_9_16 + coe * cameraFieldOfView_IntervalleLenght;
    }

    private void Start()
    {
        // Guide markers must exist before RefreshButtonStatus, which shows or hides them per slot.
        InitGuideMapElement();

        RefreshButtonStatus();

        // Keeps the click particle hidden until ShowClickLevelParticle steps it by hand.
        if (clickLevelParticle && clickLevelParticle.gameObject.activeSelf)
        {
            clickLevelParticle.gameObject.SetActive(false);
            clickLevelParticle.playOnAwake = false;
        }

        int maxLevel = LevelRecordDataList.GetInstance().GetMaxOpenLevel();

        // If the highest open level belongs to another section, only the first setButtonStatusRoot
        // slots are set now and Update sets the rest. The camera and guide setup below is then
        // skipped.
        if (maxLevel < mapRootIndex
            || maxLevel >= mapRootIndex + mapButtonNormal.Length)
            return;

        //让下一关会是关卡选择最内的一个 不超过计算出的范围
        //按钮范围设置
        int index = maxLevel - mapRootIndex;

        // Sets up slots within 39 of the current one on both sides at once, so the visible area is
        // right on the first frame. SetButtonStatus ignores indexes outside the array.
        for (int i = 1; i < MaxLevelShowInterval; i ++)
        {
            SetButtonStatus(index + i);
            SetButtonStatus(index - i);
        }

        // Sets the current slot itself, which the loop never reaches because it starts at i = 1.
        CheckMaxLevelStatus();
        SetCameraToMaxLevel();

        // Registers the marker's parent as world target 1 of the main guide; OnDestroy removes it.
        GuideViewManager.SetGuideObject(GuideSelectObject.GuideSelectObjectType.WorldObject,
            mapMaruko.parent.gameObject,
            GuideDataManager.GuideType.MainGuide,
            1);
    }

    public IEnumerator PlayMusicIEnumerator()
    {
        // Integer division picks one track per 60 levels: mapRootIndex 1 to 60 gives 0, and 61
        // gives 1.
        string soundName = "sound/MainMap_Background_" + (mapRootIndex - 1) / 60;
        AssetResources.instance.currentMainMapMusicName = soundName;
        AssetResources.instance.AddAssetName(soundName);
        AssetResources.instance.LoadAssetBundleByName(soundName);
        // Polls once per frame until the bundle request is done, then plays the track by its name
        // without the folder prefix.
        while (!AssetResources.instance.IsRequestDone(soundName))
            yield return 0;

        WelrotroAudioSource.GetInstance().PlayMusicOnName("MainMap_Background_" + (mapRootIndex-1)/60);
    }

    //初始化引导按钮 并获得所有的引导物体gameobject
    public void InitGuideMapElement()
    {
        // elementList is scanned with one cursor, mapIndex, that is not reset between slots, so
        // guides are found only if the list is sorted by levelID ascending. With duplicate
        // levelIDs, only the first entry matches. Example: slots for levels 1 to 3 and levelIDs
        // [2, 3]: level 1 meets 2 and stops with null, level 2 matches entry 0, and level 3 skips
        // entry 0 and matches entry 1.
        mapGuideFunctions = new Transform[mapButtonNormal.Length];
        int guideIndex = 0;
        int mapIndex = 0;
        int mapLevelIndex = mapRootIndex;
        for (; guideIndex < mapButtonNormal.Length; guideIndex ++)
        {
            mapGuideFunctions [guideIndex] = null;
            for (; mapIndex < GuideMapElementDataList.GetInstance().elementList.Length; mapIndex ++)
            {
                GuideMapElementData data = GuideMapElementDataList.GetInstance ().elementList [mapIndex];
                if (data.levelID < mapLevelIndex)
                {
                    continue;
                } else if (data.levelID > mapLevelIndex)
                {
                    mapGuideFunctions [guideIndex] = null;
                    break;
                } else if (data.levelID == mapLevelIndex)
                {
                    // The guide is placed under the slot's button parent, and the head info for
                    // that level is refreshed.
                    mapGuideFunctions [guideIndex] = CreateMapElementGuide (data, mapButtonNormal[guideIndex].transform.parent);
                    HeadInfoManager.Instance.UpdateHeadInfo(mapLevelIndex);
                    break;
                }
            }

            mapLevelIndex ++;
        }
    }

    //创建一个引导物件
    public Transform CreateMapElementGuide(GuideMapElementData data, Transform guideParent)
    {
        // A new instance is loaded and created for each guided level; MapElementGuide.Init
        // attaches it to the slot.
        GameObject guidePrefab = Resources.Load("Prefabs/Map_Prefabs/MapElementGuide") as GameObject;
        GameObject guideElement = GameObject.Instantiate(guidePrefab) as GameObject;
        guideElement.GetComponent<MapElementGuide>().Init(data, guideParent);

        return guideElement.transform;
    }

    private void OnDestroy()
    {
        // Undoes the guide registration made in Start.
        GuideViewManager.RemoveGuideObject(GuideDataManager.GuideType.MainGuide, 1);

        HeadInfoManager.Instance.ClearList();
    }

    //设置摄像机到最大关卡的位置
    private void SetCameraToMaxLevel()
    {
        int maxlevel = LevelRecordDataList.GetInstance().GetMaxOpenLevel();
        // openMaxLevel caps how far the map counts as open. The value 0 means no cap: the cap is
        // then set one above the saved level, so it never applies. SetButtonStatus,
        // CheckMapLockStatas and GetShowGuideFunctionLevels repeat the same rule.
        int maxOpenLevel = GameConfig.instance().getConfigValueInt("openMaxLevel");
        if(maxOpenLevel == 0)
        {
            maxOpenLevel = maxlevel + 1;
        }
        if(maxlevel >= maxOpenLevel)
        {
            maxlevel = maxOpenLevel;
        }
        if (maxlevel < mapRootIndex
            || maxlevel >= mapRootIndex + mapButtonNormal.Length)
            return;

		int mapLevel = maxlevel - mapRootIndex;
        Transform buttonTransfrom = mapButtonNormal[mapLevel].parent;

        // Places the camera behind the button along z so the button is in view. The offset is 0.9
        // × (camera height above the button) × tan(90° − pitch). Example: pitch 45°, height
        // difference 10 and button z 50 give 50 − 9 = 41.
        float buttonZ = buttonTransfrom.position.z - 0.9f * Mathf.Tan ((90 - moveCamera.transform.localEulerAngles.x) / 180 * Mathf.PI)
            * (moveCamera.transform.position.y - buttonTransfrom.transform.position.y);

        float maxZ = Mathf.Max (beginPos.z, endPos.z);
        float minZ = Mathf.Min (beginPos.z, endPos.z);

        // Clamped into the beginPos/endPos z range so the position agrees with the scroll limits.
        buttonZ = Mathf.Max (Mathf.Min (buttonZ, maxZ), minZ);

        moveCamera.transform.position = new Vector3 (moveCamera.transform.position.x,
            moveCamera.transform.position.y,
            buttonZ);
    }

    //获得某关卡的transfrom位置
    public Transform GetLevelTransfrom(int level)
    {
        // Returns null for levels not on this section.
        if (level < mapRootIndex
            || level >= mapRootIndex + mapButtonNormal.Length)
            return null;
		
        int mapLevel = level - mapRootIndex;
        Transform buttonTransfrom = mapButtonNormal[mapLevel].parent;

        return buttonTransfrom;
    }

    //获得所有应该显示引导功能的关卡
    public ArrayList GetShowGuideFunctionLevels()
    {
        // Collects the levels whose guides should show. It adds the capped level when the player
        // is exactly one past the cap, plus every guided slot above the highest open level.
        // Example: cap 30 and highest open 31 add 30. With config 0 the cap becomes max + 1, so
        // the first case never fires.
        int maxOpenLevel = LevelRecordDataList.GetInstance ().GetMaxOpenLevel ();
        int maxUseOpenLevel = GameConfig.instance().getConfigValueInt("openMaxLevel");
        if (maxUseOpenLevel == 0)
        {
            maxUseOpenLevel = maxOpenLevel + 1;
        }

        ArrayList arrayList = new ArrayList ();

        if (maxUseOpenLevel + 1 == maxOpenLevel)
        {

            arrayList.Add (maxUseOpenLevel);

        }
        for (int i = 0; i < mapGuideFunctions.Length; i ++)
        {
            Transform mapGuideFunction = mapGuideFunctions [i];
            if (mapGuideFunction != null)
            {
                int mapLevelIndex = i + mapRootIndex;
                if (mapLevelIndex > maxOpenLevel)
                {
                    arrayList.Add (mapLevelIndex);
                }
            }
        }

        return arrayList;
    }

    private void Update()
    {
        // Spreads button setup over frames, one slot per frame, continuing after the slots
        // RefreshButtonStatus already set.
        if(addButtonNumberIndex < mapButtonNumbers.Length)
        {
            SetButtonStatus(addButtonNumberIndex);
            addButtonNumberIndex ++;
        }

        if (isPlayingParticle)
        {
            nowParticleTime += Time.deltaTime;
            // The particle is stepped manually each frame without restarting, and is hidden once
            // particleFullTime has passed.
            clickLevelParticle.Simulate (Time.deltaTime, true, false);//使用parstem模拟器
            if (nowParticleTime >= particleFullTime)
            {
                isPlayingParticle = false;
                clickLevelParticle.gameObject.SetActive (false);
            }
        }
    }

    public void RefreshButtonStatus()
    {
        // Hidden first; ShowButtonWithMaxLevel shows it again only if the current level is among
        // the slots being set.
        mapMaruko.gameObject.SetActive (false);
        for (int i = 0; i < setButtonStatusRoot; i ++)
        {
            SetButtonStatus(i);
        }

        addButtonNumberIndex = setButtonStatusRoot;
    }

    //这个物理板上显示特效
    public void ShowClickLevelParticle(int level)
    {
        if (level < mapRootIndex
            || level >= mapRootIndex + mapButtonNormal.Length)
            return;

        if (clickLevelParticle == null)
        {
            return;
        }

        int mapLevel = level - mapRootIndex;
        // A single reused particle: it is moved under the clicked level's button and restarted
        // from time 0.
        clickLevelParticle.transform.SetParent (mapButtonNormal [mapLevel].parent);
        clickLevelParticle.transform.localEulerAngles = LevelParticleLoacAngles;
        clickLevelParticle.transform.localPosition = LevelParticleLoacPosition;
        clickLevelParticle.transform.localScale = LevelParticleLoacScale;

        isPlayingParticle = true;
        nowParticleTime = 0;
        clickLevelParticle.gameObject.SetActive (true);
        clickLevelParticle.Simulate (nowParticleTime, true, true);//使用parstem模拟器
    }

    //检测最高关卡状态
    public void CheckMaxLevelStatus()
    {
        // The marker is hidden when the highest open level is not on this section.
        int maxLevel = LevelRecordDataList.GetInstance().GetMaxOpenLevel();
        if (maxLevel < mapRootIndex
            || maxLevel >= mapRootIndex + mapButtonNormal.Length)
        {
            mapMaruko.gameObject.SetActive (false);
            return;
        }

        int mapLevel = maxLevel - mapRootIndex;

        SetButtonStatus(mapLevel);
    }

    /// <summary>
    /// Out-of-range indexes are ignored. Against the capped maximum, a higher level is drawn as not
    /// yet reached, an equal one as current and a lower one as passed. Example: with mapRootIndex
    /// 61, index 4 is level 65, and a capped max of 65 puts the marker there.
    /// </summary>
    public void SetButtonStatus(int index)
    {
        if (index < 0 || index >= mapButtonNormal.Length)
            return;

        int maxLevel = LevelRecordDataList.GetInstance().GetMaxOpenLevel();
        int maxOpenLevel = GameConfig.instance().getConfigValueInt("openMaxLevel");
        if(maxOpenLevel == 0)
        {
            maxOpenLevel = maxLevel + 1;
        }
        if(maxLevel >= maxOpenLevel)
        {
            maxLevel = maxOpenLevel;
        }

        if (mapRootIndex + index > maxLevel)
        {
            ShowButtonWithUnLockLevel(index);

        } else if (mapRootIndex + index== maxLevel)
        {
            ShowButtonWithMaxLevel(index, maxLevel);

        } else 
        {
            ShowButtonWithPassLevel(index);

        }
    }
    //	 手动修改最大关卡 显示关卡状态 传入新的最后一关
    public void ShowButtonWithMaxLevelForTest(int newMaxLevel)
    {
        // Asking for the same level again does nothing.
        if (newMaxLevel == lastMaxLevel)
        {
            return;
        }

        if (lastMaxLevel == -1)
        {
            lastMaxLevel = LevelRecordDataList.GetInstance ().GetMaxOpenLevel ();
        }

        // The previous current slot is redrawn as passed only if it lies on this section; the new
        // slot goes straight to ShowButtonWithMaxLevel.
        int lastMapLevel = lastMaxLevel - mapRootIndex;
        int newMapLevel = newMaxLevel - mapRootIndex;

        if (lastMapLevel < 0
            || lastMapLevel >= mapButtonNormal.Length)
        {
        } else
        {
            ShowButtonWithPassLevel (lastMapLevel);
        }
		
        ShowButtonWithMaxLevel(newMapLevel, newMapLevel + mapRootIndex);

        lastMaxLevel = newMaxLevel;
    }
    // 显示一个未通过的关卡（解锁未通关状态的关卡） 这个关卡最大关卡的下一关
    public void ShowButtonWithUnLockLevel(int index)
    {
        mapButtonStarsParent[index].gameObject.SetActive (false);
        mapButtonNormal[index].gameObject.SetActive (false);
        mapButtonLocks[index].gameObject.SetActive (false);

        mapButtonLockDD[index].gameObject.SetActive (true);
        mapButtonNumbers[index].gameObject.SetActive (true);
        if (mapGuideFunctions [index] != null)
            mapGuideFunctions [index].gameObject.SetActive (true);
    }

    public void ShowButtonWithMaxLevel(int index, int maxLevel)
    {
        mapButtonNumbers[index].gameObject.SetActive (false);
        mapButtonStarsParent[index].gameObject.SetActive (false);
        mapButtonLocks[index].gameObject.SetActive (false);
        mapButtonLockDD[index].gameObject.SetActive (false);
        if (mapGuideFunctions [index] != null)
            mapGuideFunctions [index].gameObject.SetActive (false);

        // The marker object is renamed to the current level number.
        mapMaruko.gameObject.name = "" + maxLevel;
        mapMaruko.gameObject.SetActive (true);
        mapMaruko.SetParent(mapButtonNormal[index].parent);
        mapMaruko.localEulerAngles = MarukoLoacAngles;
        mapMaruko.localPosition = MarukoLoacPosition;
        mapMaruko.localScale = MarukoLoacScale;

        mapButtonNormal[index].gameObject.SetActive (true);
        // A change of current level may open lock gates, so the scroll range is recalculated.
        CheckMapLockStatas ();

        int maxOpenLevel = LevelRecordDataList.GetInstance ().GetMaxOpenLevel ();

        // True only when the real highest open level is above the capped one, meaning the capped
        // level was already passed, so its stars are shown too.
        if (maxOpenLevel > maxLevel)
        {
            mapButtonStarsParent[index].gameObject.SetActive (true);
            SetButtonStarts(index);
        }
    }

    public void ShowButtonWithPassLevel(int index)
    {
        mapButtonLocks[index].gameObject.SetActive (false);
        mapButtonLockDD[index].gameObject.SetActive (false);
        if (mapGuideFunctions [index] != null)
            mapGuideFunctions [index].gameObject.SetActive (false);
        mapButtonNumbers[index].gameObject.SetActive (true);
        mapButtonStarsParent[index].gameObject.SetActive (true);
        mapButtonNormal[index].gameObject.SetActive (true);
        SetButtonStarts(index);
    }

    public void SetButtonStarts(int index)
    {
        // A null record means no result yet, and all three stars show offset 1. Otherwise stars
        // below LevelStar show offset 0. Example: LevelStar 2 lights stars 0 and 1 and leaves star
        // 2 at offset 1.
        LevelRecordData recordData = LevelRecordDataList.GetInstance().GetBestRecordDataByLevelID(mapRootIndex + index);
        for (int i = 0; i < 3; i ++)
        {
            if (recordData == null)
            {
                mapButtonStars[GetStarIndex(index, i, 0)].gameObject.SetActive(false);
                mapButtonStars[GetStarIndex(index, i, 1)].gameObject.SetActive(true);
            }else if (i < recordData.LevelStar)
            {
                mapButtonStars[GetStarIndex(index, i, 0)].gameObject.SetActive(true);
                mapButtonStars[GetStarIndex(index, i, 1)].gameObject.SetActive(false);
            } else
            {
                mapButtonStars[GetStarIndex(index, i, 0)].gameObject.SetActive(false);
                mapButtonStars[GetStarIndex(index, i, 1)].gameObject.SetActive(true);
            }
        }
    }

    public void CheckMapLockStatas()
    {
        // Sets TestMapMove's scroll range. Without gates it uses the full beginPos to endPos
        // range; with gates, the begin end is moved to the first gate still closed.
        TestMapMove mapMove = ChangeScene.GetMapMove ();
        if (mapMove == null)
        {
            return;
        }
		
        if (mapLeveLocks == null || mapLeveLocks.Length == 0)
        {
            mapMove.beginPos = beginPos;
            mapMove.endPos = endPos;
            return;
        }

        int maxLevel = LevelRecordDataList.GetInstance().GetMaxOpenLevel();
        int maxOpenLevel = GameConfig.instance().getConfigValueInt("openMaxLevel");
        if(maxOpenLevel == 0)
        {
            maxOpenLevel = maxLevel + 1;
        }
        if(maxLevel > maxOpenLevel)
        {
            maxLevel = maxOpenLevel;
        }
        int currenIndex = 0;
        // Gate names are parsed as level numbers (int.Parse throws on any other name) and must be
        // in ascending order. The scan hides gates up to the capped max and stops at the first
        // gate above it. Example: gates 20, 40 and 60 with max 45 hide 20 and 40, leaving
        // currenIndex at 2.
        for (int i = 0; i < mapLeveLocks.Length; i ++)
        {
            GameObject levelLock = mapLeveLocks [i];
            if (int.Parse (levelLock.name) <= maxLevel)
            {
                levelLock.SetActive (false);
            } else
            {
                break;
            }

            currenIndex ++;
        }

        // When every gate is open the full range is used; otherwise beginPos comes from
        // mapLeveLockMovePos of the first closed gate.
        if (currenIndex <= mapLeveLocks.Length - 1)
        {
            mapMove.beginPos = mapLeveLockMovePos [currenIndex];
            mapMove.endPos = endPos;
        } else
        {
            mapMove.beginPos = beginPos;
            mapMove.endPos = endPos;
        }
    }

    private void OnEnable()
    {
        // Runs on every enable, so the music, head info and star check refresh each time the map
        // is shown.
        StartCoroutine(PlayMusicIEnumerator());
        //每次重新进入场景都重新定位到最高关卡
        SetCameraToMaxLevel();

        int maxOpenLevel = LevelRecordDataList.GetInstance().GetMaxOpenLevel();
        HeadInfoManager.Instance.UpdateHeadInfo(maxOpenLevel);
        MapBoxRewardPlayerDataManager.GetInstance().CheckPlayerStarNumber();
        
    }

    /// <summary>
    /// Finds the gate named after level. It pans from the next gate's position, or from beginPos
    /// for the last gate, to this gate's position moved 2 further along z. Nothing plays if no gate
    /// matches.
    /// </summary>
    public void AddUnLockAnimation (int level)
    {
        bool find = false;
        Vector3 startPoint = Vector3.zero;
        Vector3 endPoint = Vector3.zero;

        for (int i = 0; i < mapLeveLocks.Length; i ++)
        {
            GameObject levelLock = mapLeveLocks [i];
            if (int.Parse (levelLock.name) == level)
            {
                find = true;
                if (i == mapLeveLocks.Length - 1)
                {
                    startPoint = beginPos;
                    endPoint = mapLeveLockMovePos [i];
                } else
                {
                    startPoint = mapLeveLockMovePos [i + 1];
                    endPoint = mapLeveLockMovePos [i];
                }
            }
        }

        endPoint = endPoint + new Vector3 (0, 0, 2);

        if (find)
            StartUnLockAnimation (startPoint, endPoint);
    }
		
    public void StartUnLockAnimation(Vector3 positionStart, Vector3 positionEnd)
    {
        //关闭按钮
        GuideViewManager.instance.mainMap.gameObject.SetActive (false);

        //关闭摄像机坐标点设置
        TestMapMove mapMove = ChangeScene.GetMapMove();
        // Disabled so its Update does not move the camera during the animation;
        // UnLockMarukoAniOver enables it again.
        if (mapMove != null)
        {
            mapMove.enabled = false;
        }

        //将摄像机移动到开始位置
        camera.transform.localPosition = GetCameraMovePosition(
            camera.transform, positionStart);

        // The animation object moves camera.transform between the two z positions, receiving 4 as
        // its fourth argument, and calls UnLockAnimationCameraMoveOver when done.
        GameObject totalPath = Resources.Load("Prefabs/Map_Prefabs/MapUnLockMoveAnimation") as GameObject;
        GameObject animation = GameObject.Instantiate(totalPath) as GameObject;
        animation.transform.SetParent(this.transform);
        animation.GetComponent<UnlockLevelAnimation>().StartAnimation(camera.transform, 
            GetCameraMovePosition(camera.transform, positionStart), 
            GetCameraMovePosition(camera.transform, positionEnd),
            4,
            UnLockAnimationCameraMoveOver);


    }

    //通过传进来的up,down, 得到合适的移动位置
    private static Vector3 GetCameraMovePosition(Transform camera, Vector3 position)
    {
        // Only z changes; the camera keeps its local x and y.
        return new Vector3(
            camera.localPosition.x,
            camera.localPosition.y,
            position.z);
    }
		
    /// <summary>
    /// Second step of the unlock sequence: a cheer effect on the marker, then the marker's happy
    /// animation, whose completion calls UnLockMarukoAniOver.
    /// </summary>
    private void UnLockAnimationCameraMoveOver()
    {
        //创建气泡特效
        GameObject buf = Resources.Load("Prefabs/Map_Prefabs/MapUnLockCheerSpine") as GameObject;
        GameObject effect = GameObject.Instantiate(buf) as GameObject;
        effect.transform.SetParent(mapMaruko);
        effect.GetComponent<OneTimeSpineAni>().PlayerAnimation("levelup_effect");
        effect.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        effect.transform.localPosition = new Vector3(0.0f  , 0.258f  , 0.0f);

        //播放幸福动画
        mapMaruko.GetComponent<MarukoAnimation>().StartMarukoHappy(UnLockMarukoAniOver);

        Debuger.Log("!!!!!====UnLockAnimationCameraMoveOver====!!!!!!");
    }

    /// <summary>
    /// Last step: restores the UI and the camera dragging that StartUnLockAnimation turned off.
    /// </summary>
    public void UnLockMarukoAniOver()
    {
        //打开按钮
        GuideViewManager.instance.mainMap.gameObject.SetActive (true);
        //打开摄像机控制
        TestMapMove mapMove = ChangeScene.GetMapMove();
        if (mapMove != null)
        {
            mapMove.enabled = true;
        }
    }
}
