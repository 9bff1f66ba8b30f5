/*
 * Sets up and drives the timed-challenge level carousel. Init passes the move, view and rotation
 * points from its child groups to the minor camera, builds the wooden horse effect groups once,
 * resets and hides itself, and lights effects for passed levels. Each frame, Update reads a
 * horizontal mouse swipe and asks the minor camera to move to the previous or next level, bounded
 * by the passed range while that range is ten or less. The remaining methods swap reward icons and
 * play, stop or destroy the fireworks.
 */
using UnityEngine;
using System.Collections.Generic;
using WelroTro.Data.PlayerData;

/// <summary>
/// 遥控老夫子
/// </summary>
public class Whirligig : MonoBehaviour
{

    public GameObject MovePathsObj;
    public GameObject ViewPointsObj;
    public GameObject RotationPathsObj;
    public GameObject WhirligigObj;
    public SpriteRenderer Level5;
    public SpriteRenderer Level10;
    public ParticleSystem Fireworks;
    /// <summary>
    /// 烟花特效
    /// </summary>
    public GameObject EffectGroup;
    /// <summary>
    /// 老夫子特效
    /// </summary>
    public List<WoodenHorseEffect> effects;
    /// <summary>
    /// 音效
    /// </summary>
    public AudioClip sound;


    /// <summary>
    /// StartPosition and isDown track one press from button down to button up for the swipe test in
    /// Update.
    /// </summary>
    private Vector3 StartPosition;
    private Vector3 offset;
    private bool isDown;

    /// <summary>
    /// 初始化
    /// </summary>
    public void Init()
    {
        List<Transform> movePaths = new List<Transform>();
        for (int i = 0; i < MovePathsObj.transform.childCount; i++)
        {
            // Only children whose names contain "path" are kept, so the move array is compacted
            // and follows the children's order.
            if (MovePathsObj.transform.GetChild(i).name.IndexOf("path") != -1)
            {
                movePaths.Add(MovePathsObj.transform.GetChild(i));
            }
        }

        TimedChallengeController.instance().view.MinorCamera.movePaths = movePaths.ToArray();

        Transform[] viewPaths = new Transform[ViewPointsObj.transform.childCount];
        // The view and rotation arrays keep each child's index, so entry i corresponds to child i
        // of its group.
        for (int i = 0; i < ViewPointsObj.transform.childCount; i++)
        {
            if (ViewPointsObj.transform.GetChild(i).name.IndexOf("point") != -1)
            {
                viewPaths[i] = ViewPointsObj.transform.GetChild(i);
            }
        }

        TimedChallengeController.instance().view.MinorCamera.viewPaths = viewPaths;

        Transform[] rotationPaths = new Transform[RotationPathsObj.transform.childCount];
        for (int i = 0; i < RotationPathsObj.transform.childCount; i++)
        {
            if (RotationPathsObj.transform.GetChild(i).name.IndexOf("point") != -1)
            {
                rotationPaths[i] = RotationPathsObj.transform.GetChild(i);
            }
        }

        TimedChallengeController.instance().view.MinorCamera.rotationPaths = rotationPaths;



        // Effects are built only while the list is null, so a repeated Init reuses them. Each "LZ"
        // child becomes one WoodenHorseEffect in child order, and SetEffect indexes the list by
        // level.
        if (effects == null)
        {
            effects = new List<WoodenHorseEffect>();
            for (int i = 0; i < EffectGroup.transform.childCount; i++)
            {
                if (EffectGroup.transform.GetChild(i).name.IndexOf("LZ") != -1)
                {
                    WoodenHorseEffect effect = new WoodenHorseEffect(EffectGroup.transform.GetChild(i));
                    effects.Add(effect);
                }
            }
        }


        transform.localScale = Vector3.one;
        transform.localPosition = Vector3.zero;
        transform.Rotate(Vector3.zero);

        // The carousel starts inactive once initialized.
        gameObject.SetActive (false);
        SetEffect();
    }

    // Use this for initialization  
    void Start()
    {
    }
    // Update is called once per frame  
    void Update()
    {
        // While the view is locked, any pending press is dropped, so a release after unlocking
        // does not count as a swipe.
        if (TimedChallengeController.instance().view.isLocked)
        {
            isDown = false;
            return;
        }

        if (Input.GetMouseButtonDown(0) && !isDown)
        {
            isDown = true;
            StartPosition = Input.mousePosition;
        }

        if (Input.GetMouseButtonUp(0) && isDown)
        {
            isDown = false;
            // Only horizontal movement counts, and it must exceed 100 pixels in either direction;
            // shorter drags do nothing.
            offset.x = Input.mousePosition.x - StartPosition.x;

            int passMaxLevel = LevelRecordDataList.GetInstance().GetTimePassMaxLevel();

            // Dragging right goes back a level; dragging left goes forward.
            if (offset.x > 100)
            {
                // With ten or fewer passed levels, moves stay within range: back needs nowLevel
                // above 0, and forward needs nowLevel below passMaxLevel - 1. For example, with
                // passMaxLevel 4, forward works from levels 0 to 2, and at 3 it shows the
                // not-unlocked prompt. Above ten, no bounds are checked here.
                if (passMaxLevel <= 10)
                {
                    if (TimedChallengeController.instance().view.MinorCamera.nowLevel > 0)
                    {
                        TimedChallengeController.instance().view.MinorCamera.MoveToPreviousLevel();
                    }
                    else
                    {
                        SystemPopUpBox.GetInstance().ShowPromptInfoBg("上一关卡未解锁", "PlayerInfoUICanvas");
                    }
                }
                else
                {
                    TimedChallengeController.instance().view.MinorCamera.MoveToPreviousLevel();
                }
            }
            else if (offset.x < -100)
            {
                if (passMaxLevel <= 10)
                {
                    if (TimedChallengeController.instance().view.MinorCamera.nowLevel < passMaxLevel - 1)
                    {
                        TimedChallengeController.instance().view.MinorCamera.MoveToNextLevel(false);
                    }
                    else
                    {
                        SystemPopUpBox.GetInstance().ShowPromptInfoBg("下一关卡未解锁", "PlayerInfoUICanvas");
                    }
                }
                else
                {
                    TimedChallengeController.instance().view.MinorCamera.MoveToNextLevel(false);
                }

            }

        }
    }

    public void SetProp()
    {
        for (int i = 0; i < TimedChallengeController.instance().data.randomReward.Count; i++)
        {
            // Only reward rows for levels 5 and 10 have icons; all other rows are skipped.
            if (TimedChallengeController.instance().data.randomReward[i].levelID == 5)
            {
                UpdateIcon(Level5, TimedChallengeController.instance().data.randomReward[i].propID, TimedChallengeController.instance().data.randomReward[i].propNum);
            }
            else if (TimedChallengeController.instance().data.randomReward[i].levelID == 10)
            {
                UpdateIcon(Level10, TimedChallengeController.instance().data.randomReward[i].propID, TimedChallengeController.instance().data.randomReward[i].propNum);
            }
        }
    }

    /// <summary>
    /// 更新ICON
    /// </summary>
    /// <param name="icon"></param>
    /// <param name="propID"></param>
    /// <param name="propNum"></param>
    void UpdateIcon(SpriteRenderer icon, int propID, int propNum)
    {
        Debuger.Log("更换ICON：icon=" + icon.name + " ,propID=" + propID + " ,propNum=" + propNum);
        // The sprite is loaded by the prop's icon file name, and propNum only appears in the log.
        PropData prop = PropDataList.GetInstance().GetPropdata(propID);
        string path = "Texture/PropIcon/" + prop.Item_IconFileName;
        Sprite sprite = Resources.Load<Sprite>(path);

        icon.sprite = sprite;
    }

    /// <summary>
    /// 播烟花特效
    /// </summary>
    public void PlayFireWork()
    {
        Fireworks.gameObject.SetActive(true);
        Fireworks.Play();
    }

    public void StopFireWork()
    {
        Fireworks.Stop();
        Fireworks.gameObject.SetActive(false);
    }

    public void DisposeFireWork()
    {
        // After this, Fireworks refers to a destroyed object, so PlayFireWork and StopFireWork can
        // no longer use it.
        GameObject.Destroy(Fireworks.gameObject);
    }
    /// <summary>
    /// 播老夫子烟花特效
    /// </summary>
    public void SetEffect()
    {
        int level = LevelRecordDataList.GetInstance().GetTimePassMaxLevel();
        for (int i = 0; i < effects.Count; i++)
        {
            // Effect i plays when i is below level - 1 and stops otherwise. For example, level 3
            // plays effects 0 and 1 and stops the rest.
            if (i < level - 1)
            {
                effects[i].Play();
            }
            else
            {
                effects[i].Stop();
            }
        }
    }

    public void Dispose()
    {

    }
}
