/*
 * Drives a boss health display made of two segmented bars (readyHP and HP), a heal effect built
 * from several Spine skeletons, a shield-hit animation and a short face expression. Callers pass
 * the fraction of health lost, and it is flipped to the fraction left before MosterHpShowCell
 * draws it. Most effects follow one pattern: reset the skeleton, activate its object, set an
 * animation name, then subscribe a Complete handler that hides the object or puts it back to STOP.
 * Awake turns looping off on the heal skeletons so those handlers run once, when the effect ends.
 */
using UnityEngine;
using UnityEngine.UI;

public class MosterHpShow : MonoBehaviour {

    // 下血条
    public MosterHpShowCell readyHP;
    // 上血条
    public MosterHpShowCell HP;
    // 瓶子
    public GameObject HPPart;
    // 加血动效血条粒子
    public SkeletonAnimation HPHeart;
    // 加血动效爱心
    public SkeletonAnimation HPHeartAdd;
    // 加血动效瓶子特效
    public SkeletonAnimation HPBarEffectDown;
    // 加血动效瓶子特效
    public SkeletonAnimation HPBarEffectUp;
    // 打击动画
    public SkeletonAnimation missanimation;
    // 怪物表情
    public SkeletonAnimation mosterFace;
    // mob运动Obj
    [HideInInspector]
    public GameObject _missobj;
    // 应该宽
    public float readyWidth;
    // 耐久度宽
    public float HPWidth;
    public static Vector3 MosterHPPositionHeight = new Vector3(0, 30, 0);
    public Image BOSSTittle;
    public void SetFacePosition(Vector3 facePosition)
    {
        mosterFace.transform.position = facePosition;
        mosterFace.renderer.sortingOrder = 3; 
    }
    /// <summary>
    /// Last remaining-health fraction given to HP. It stays 0 until ShowHP runs, and Start checks
    /// that value.
    /// </summary>
    private float nowShowPercent = 0;
    /// <summary>
    /// Set once a happy face has played. Nothing here clears it, so the happy face appears at most
    /// once per instance.
    /// </summary>
    private bool hasShowHappyFace = false;
	void Awake () {
	    // In view version B the bottle part is hidden, but the effect skeletons below are still
	    // set up.
	    if(ViewVersonManager.instance.viewVersonType == ViewVersonManager.ViewVersonType.ViewVersonB)
	    {
            HPPart.SetActive(false);
	    }
        // Looping is turned off so each heal effect completes once and its Complete handler can
        // hide or stop it.
        HPHeartAdd.loop = false;
        HPBarEffectDown.loop = false;
        HPBarEffectUp.loop = false;
        HPHeart.loop = false;
        HPBarEffectDown.gameObject.SetActive(false);
        HPBarEffectUp.gameObject.SetActive(false);

        HPHeart.AnimationName = "STOP";
        HPHeartAdd.gameObject.SetActive(false);
        HPBarEffectDown.gameObject.SetActive(false);
        HPBarEffectUp.gameObject.SetActive(false);
        HPHeart.AnimationName = "STOP";
	}

    public void Start()
    {
        // Plays the angry face when remaining health is below 20%. If ShowHP has not run yet the
        // value is still 0, so the face plays.
        if (nowShowPercent < 0.2f)
        {
            PlayFaceAnger();
        }
    }

	/// <summary>
	/// num is the lost fraction, so 0.25 lost shows 0.75 on the lower bar. attack is not read.
	/// </summary>
	public void ShowreadyHP (float num, int attack) {
        readyHP.ShowPersent(1 - num);
    }
    public void ShowHP(float num)
    {
        // Example: num 0.4 gives 0.6 remaining. num 0 means full health and also starts the
        // full-heal effects.
        nowShowPercent = 1 - num;
        HP.ShowPersent(nowShowPercent);
        if (num == 0)
        {
            ShowFullHpStatue();
        }
        if (nowShowPercent >= 0.5f && nowShowPercent <= 1f)
        {
            if (!hasShowHappyFace)
            {
                // Random.Range with ints excludes 100, so the values 0 to 30 pass. That gives a
                // 31% chance on each call while health is at least half, until one call succeeds.
                int haveFace = Random.Range(0, 100);
                if (haveFace <= 30)
                {
                    hasShowHappyFace = true;
                    PlayFaceHappy();
                }
            }
        }
    }

    public void Miss(BlockData.BlockCategory category)
    {
        missanimation.gameObject.SetActive(true);
        missanimation.enabled = true;

        // Each block colour picks its own shield animation. A category not listed keeps the
        // previous animation name.
        if (category == BlockData.BlockCategory.BlockNone)
        {
            missanimation.AnimationName = "shield_zi";
        }
        if (category == BlockData.BlockCategory.BlockRed)
        {
            missanimation.AnimationName = "shield_hong";
        }
        if (category == BlockData.BlockCategory.BlockGreen)
        {
            missanimation.AnimationName = "shield_lv";
        }
        if (category == BlockData.BlockCategory.BlockBlue)
        {
            missanimation.AnimationName = "shield_lan";
        }
        if (category == BlockData.BlockCategory.BlockYellow)
        {
            missanimation.AnimationName = "shield_huang";
        }
        missanimation.loop = true;
        // Because this loops, CompleteDelegate runs at the end of the first cycle and hides it, so
        // the shield plays one full pass.
        missanimation.state.Complete += CompleteDelegate;
    }

    public void BrokenShield(BlockData.BlockCategory category)
    {
        missanimation.gameObject.SetActive(true);
        missanimation.enabled = true;

        if (category == BlockData.BlockCategory.BlockNone)
        {
            missanimation.AnimationName = "beiding_zi";
        }
        if (category == BlockData.BlockCategory.BlockRed)
        {
            missanimation.AnimationName = "beiding_hong";
        }
        if (category == BlockData.BlockCategory.BlockGreen)
        {
            missanimation.AnimationName = "beiding_lv";
        }
        if (category == BlockData.BlockCategory.BlockBlue)
        {
            missanimation.AnimationName = "beiding_lan";
        }
        if (category == BlockData.BlockCategory.BlockYellow)
        {
            missanimation.AnimationName = "beiding_huang";
        }
        missanimation.loop = false;
        missanimation.state.Complete += CompleteDelegate;
    }

    /// <summary>
    /// Hides both the hit animation and _missobj, which must already be set by then. It then leaves
    /// the skeleton on the name Animations.
    /// </summary>
    public void CompleteDelegate(Spine.AnimationState state, int trackIndex, int loopCount)
    {
        missanimation.gameObject.SetActive(false);
        _missobj.SetActive(false);
        missanimation.AnimationName = "Animations";
    }

    /// <summary>
    /// A normal heal plays only the particle heart and the small heart. The bottle effects stay
    /// hidden.
    /// </summary>
    public void ShowNormalHpAdd()
    {
        HPHeart.Reset();
        HPHeart.AnimationName = "jiaxue";
        HPHeartAdd.gameObject.SetActive(true);
        HPHeartAdd.Reset();
        HPHeartAdd.AnimationName = "aixin_putong";

        HPHeart.state.Complete += CompleteHeartAnimation;
        HPHeartAdd.state.Complete += CompleteHeartAddAnimation;
    }

    /// <summary>
    /// A full heal adds both bottle effects to the heart animations. Each effect has its own
    /// handler that hides it when done.
    /// </summary>
    public void ShowFullHpStatue()
    {
        HPHeart.Reset();
        HPHeart.AnimationName = "jiaxue";
        HPHeartAdd.Reset();
        HPHeartAdd.gameObject.SetActive(true);
        HPHeartAdd.AnimationName = "aixin_xueman";

        HPBarEffectDown.Reset();
        HPBarEffectDown.gameObject.SetActive(true);
        HPBarEffectDown.AnimationName = "animation";

        HPBarEffectUp.Reset();
        HPBarEffectUp.gameObject.SetActive(true);
        HPBarEffectUp.AnimationName = "animation";

        HPHeart.state.Complete += CompleteHeartAnimation;
        HPHeartAdd.state.Complete += CompleteHeartAddAnimation;
        HPBarEffectDown.state.Complete += CompleteBarDownAnimation;
        HPBarEffectUp.state.Complete += CompleteBarUpAnimation;
    }

    public void CompleteHeartAnimation(Spine.AnimationState state, int trackIndex, int loopCount)
    {
        // The particle heart object stays active. It is set back to STOP instead of being hidden.
        HPHeart.AnimationName = "STOP";
    }    

    public void CompleteHeartAddAnimation(Spine.AnimationState state, int trackIndex, int loopCount)
    {
        HPHeartAdd.gameObject.SetActive(false);
    }

    public void CompleteBarDownAnimation(Spine.AnimationState state, int trackIndex, int loopCount)
    {
        HPBarEffectDown.gameObject.SetActive(false);
    }

    public void CompleteBarUpAnimation(Spine.AnimationState state, int trackIndex, int loopCount)
    {
        HPBarEffectUp.gameObject.SetActive(false);
    }

    /// <summary>
    /// Both faces share the mosterFace skeleton, so starting one replaces whichever face was
    /// playing. CompleteFaceAnimation hides it afterwards.
    /// </summary>
    public void PlayFaceAnger()
    {
        mosterFace.Reset();
        mosterFace.gameObject.SetActive(true);
        mosterFace.AnimationName = "biaoqing_nu";

        mosterFace.state.Complete += CompleteFaceAnimation;
    }

    public void PlayFaceHappy()
    {
        mosterFace.Reset();
        mosterFace.gameObject.SetActive(true);
        mosterFace.AnimationName = "biaoqing_xiao";

        mosterFace.state.Complete += CompleteFaceAnimation;
    }

    public void CompleteFaceAnimation(Spine.AnimationState state, int trackIndex, int loopCount)
    {
        mosterFace.gameObject.SetActive(false);
    }
}
