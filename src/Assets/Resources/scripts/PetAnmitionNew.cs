/*
 * Drives one pet's Spine skeleton through stand, idle, win, pre-attack, attack and throw clips,
 * with every clip name suffixed by the current view version, and attaches effect children around
 * the pet. Awake registers the instance in a static list and checks for an optional Stand1 clip.
 * Start records the resting depth, hooks the Spine Event and Complete callbacks and builds the
 * back and front effects. In Update, a static timer shared by all instances picks one registered
 * pet at random every 5 to 10 seconds to play Stand1. Attack events from the skeleton start the
 * throw through battlePetData, and completed clips fall back to Stand.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PetAnmitionNew : PetAnmition
{
    [HideInInspector]
    public SkeletonAnimation animation;//动画组件

    /// <summary>
    /// Set through AcceptPostionData; Start adds 1.85 to effects_pos_y for the Y of both effect
    /// children, so it must be set before Start runs.
    /// </summary>
    public float effects_pos_y;
    public float effects_scale;
    /// <summary>
    /// Static, so every pet shares one idle schedule: time_time is when the current wait began and
    /// time_a is its length in seconds.
    /// </summary>
    public static float time_time;
    public static float time_a;

    [HideInInspector]
    private SkeletonAnimation backAnimation;
    [HideInInspector]
    public GameObject backAniPrefab;
    [HideInInspector]
    private SkeletonAnimation frontAnimation;
    [HideInInspector]
    public GameObject frontAniPrefab;

    public float animationscale;
    public float pos_z;

    /// <summary>
    /// Bounds for the random wait before the next Stand1; with 5 and 10, a new Stand1 is due
    /// between 5 and 10 seconds after the last pick.
    /// </summary>
    public static float time_min = 5f;
    public static float time_max = 10f;

    /// <summary>
    /// Index into petAnimationNewLst of the pet chosen for the next Stand1; -1, or any value past
    /// the end after pets are destroyed, makes Update pick again.
    /// </summary>
    public static int showStand1Index = -1;
    
    /// <summary>
    /// Every live instance adds itself in Awake and is removed in OnDestroy, so a list index can go
    /// stale when a pet is destroyed.
    /// </summary>
    private static ArrayList petAnimationNewLst = new ArrayList();//记录所有帕帕

    bool animation1 = false;//是否有Stand1动画

    /// <summary>
    /// Effect instances parented to this pet; each one is created only while its field is null,
    /// which keeps at most one of each.
    /// </summary>
    public Transform xuLiIntance;
    public Transform peperIntance;
    public Transform peperIntancein;

    /// <summary>
    /// When set, Update calls AddPepperinTransform every frame to keep the pepper highlight in step
    /// with battleItem.damgeDouble.
    /// </summary>
    public bool yesOrNo;

    private void Awake()
    {
        petAnimationNewLst.Add(this);

        // Awake sets the base time scale; Start later multiplies it by GAME_ANIMATION_SPEED, so
        // that product is the scale the pet plays at.
        animation = transform.GetComponent<SkeletonAnimation>();
        animation.loop = true;
        animation.timeScale = LinesDefine.BATTLE_CHARACTER_TIMESCALE;
        animation.AnimationName = GetPetAnimationNameWithVersion("Stand");

        // Only pets whose skeleton data holds a versioned Stand1 clip take part in the shared idle
        // scheduler.
        SkeletonData skeletonData = animation.skeletonDataAsset.GetSkeletonData(false);
        if (skeletonData.FindAnimation(GetPetAnimationNameWithVersion("Stand1")) != null)
        {
            animation1 = true;
            time_time = 0f;
        }
    }

    void Start()
    {
        // The depth at start is kept so stand and win clips can undo the 0.2 forward shifts that
        // attack-type clips apply.
        pos_z = this.transform.localPosition.z;

        animation.state.Event += EventDelegate;
        animation.state.Complete += CompleteDelegate;
        animation.timeScale = animation.timeScale * LinesDefine.GAME_ANIMATION_SPEED;

        // The two effect children are built only when both prefabs are assigned; otherwise
        // backAnimation and frontAnimation stay null, and ShowEffects skips them.
        if (backAniPrefab == null || frontAniPrefab == null)
        {
            return;
        } 
        GameObject back = Instantiate(backAniPrefab) as GameObject;
        backAnimation = back.GetComponent<SkeletonAnimation>();
        backAnimation.transform.parent = this.transform;
        backAnimation.transform.localPosition = new Vector3(-0.02f, effects_pos_y + 1.85f, 0.72f);
        backAnimation.transform.localScale = new Vector3(2.5f, 2.5f, 3.5f);
        backAnimation.gameObject.SetActive(false);

        GameObject front = Instantiate(frontAniPrefab) as GameObject;
        frontAnimation = front.GetComponent<SkeletonAnimation>();
        frontAnimation.transform.parent = this.transform;
        frontAnimation.transform.localPosition = new Vector3(0f, effects_pos_y + 1.85f, -1.2f);
        frontAnimation.transform.localScale = new Vector3(3f, 3f, 3.5f);
        frontAnimation.gameObject.SetActive(false);

    }

    void Update()
    {
        // Every pet with Stand1 runs this check each frame against the same static state. The
        // first pet to see the timer run out picks the next pet and restarts the timer, so the
        // others see a fresh wait and do nothing.
        if (animation1)
        {
            if (showStand1Index < 0 || showStand1Index >= petAnimationNewLst.Count)
            {
                showStand1Index = UnityEngine.Random.Range(0, petAnimationNewLst.Count);
                time_a = UnityEngine.Random.Range(time_min, time_max);
                time_time = Time.time;
            }

            PetAnmitionNew petAni = (PetAnmitionNew)petAnimationNewLst[showStand1Index];

            // Stand1 fires only on a pet that has the clip and is on Stand. While the chosen pet
            // is attacking, or lacks Stand1, the pick and timer stay as they are.
            if (petAni.animation1 && petAni.animation.AnimationName == GetPetAnimationNameWithVersion("Stand") && Time.time > (time_time + time_a))
            {
                showStand1Index = UnityEngine.Random.Range(0, petAnimationNewLst.Count);
                time_a = UnityEngine.Random.Range(time_min, time_max);
                time_time = Time.time;

                // The next pick is made before the clip starts, so a later call in the same frame
                // sees the new timer.
                petAni.PlayStand1Animation();
            }
        }

        if (yesOrNo)
        {
            //调用换色
            AddPepperinTransform();
        }

    }
    //处理蓄力
    public void HandleXuLiTransform()
    {
        // The charge effect follows battleItem.damgeDouble: it is added while the value is above
        // zero and removed when it is not, or when there is no manager or battle item.
        if (BlockManager.GetBlockManager() != null && BlockManager.GetBlockManager().battleItem != null
            && BlockManager.GetBlockManager().battleItem.damgeDouble > 0)
        {
            if (xuLiIntance == null)
            {
                AddXuLiTransform();
            }
        }
        else
        {
            if (xuLiIntance != null)
            {
                RemoveXuLiTransform();
            }
        }
    }
    public void AddXuLiTransform()
    {
        if (xuLiIntance == null){
            // Position and scale are local to the pet, so the effect follows it.
            xuLiIntance = Instantiate(BlockManager.GetBlockManager().particleManager.xuLiTransform) as Transform;
            xuLiIntance.parent = this.transform;
            xuLiIntance.localPosition = new Vector3(-0.04f, 2.09f, -1.82f);
            xuLiIntance.localScale = new Vector3(1.2f, 1.2f, 1f);
        }
    }
    public void RemoveXuLiTransform()
    {
        if (xuLiIntance != null)
        {
            Destroy(xuLiIntance.gameObject);
            xuLiIntance = null;

        }
    }
    /// <summary>
    /// While damgeDouble is above zero, spawns the intro effect once and plays Pepperlight_in on
    /// it. The Complete handler then adds the lasting highlight. Otherwise, with yesOrNo set, the
    /// highlight is removed.
    /// </summary>
    public void AddPepperinTransform(){
        if (BlockManager.GetBlockManager() != null && BlockManager.GetBlockManager().battleItem != null
            && BlockManager.GetBlockManager().battleItem.damgeDouble > 0) {
            if (peperIntancein == null){
                peperIntancein = Instantiate(BlockManager.GetBlockManager().particleManager.pepperTransformin) as Transform;
                peperIntancein.parent = this.transform;
                peperIntancein.localPosition = new Vector3(0.03f, 0.03f, -1.20f);
                peperIntancein.localScale = new Vector3(2.39f, 2.39f, 1f);
                SkeletonAnimation skeletonAnimation = peperIntancein.GetComponent<SkeletonAnimation>();
                skeletonAnimation.AnimationName = "Pepperlight_in";
                // The subscription is on the intro effect's own Spine state, so the handler runs
                // each time that clip completes.
                skeletonAnimation.state.Complete += HandlePepperTransform;
            }
        }
        else{
            if (yesOrNo){
                if (BlockManager.GetBlockManager() != null && BlockManager.GetBlockManager().battleItem != null && BlockManager.GetBlockManager().battleItem.damgeDouble > 0) {
                    if (peperIntance == null)
                    {
                        AddPepperTransform();
                    }
                }
                else {
                    if (peperIntance != null){
                        RemovePepperTransform();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Adds the lasting highlight after the intro clip finishes, but only if pepper mode and the
    /// damage condition still hold.
    /// </summary>
    public void HandlePepperTransform(Spine.AnimationState _state, int _trackIndex, int _loopCount){
        if (yesOrNo){
            if (BlockManager.GetBlockManager() != null && BlockManager.GetBlockManager().battleItem != null
                && BlockManager.GetBlockManager().battleItem.damgeDouble > 0) {
                if (peperIntance == null){
                    AddPepperTransform();
                }
            }
        }
    }


    //全部帕帕 红色高亮
    public void AddPepperTransform(){
        if (peperIntance == null){
            peperIntance = Instantiate(BlockManager.GetBlockManager().particleManager.pepperTransform) as Transform;
            peperIntance.parent = this.transform;
            peperIntance.localPosition = new Vector3(0.03f, 0.03f, 1.0f);
            peperIntance.localScale = new Vector3(2.39f, 2.39f, 1f);
        }
    }   

    public void RemovePepperTransform()
    {
        // The intro effect is destroyed together with the highlight but not reassigned. After the
        // destroy takes effect, Unity's overloaded null comparison makes it compare equal to null,
        // so AddPepperinTransform can spawn it again.
        if (peperIntance != null)
        {
            Destroy(peperIntance.gameObject);
            peperIntance = null;
            Destroy(peperIntancein.gameObject);
        }
    }

    public void AcceptPostionData(float y, float scale)
    {
        effects_pos_y = y;
        effects_scale = scale;
    }

    /// <summary>
    /// Toggles both effect children; pets built without the prefabs skip this, since the references
    /// stay null.
    /// </summary>
    public void ShowEffects(bool show)
    {
        if (backAnimation != null)
        {
            backAnimation.gameObject.SetActive(show);
        }
        if (frontAnimation != null)
        {
            frontAnimation.gameObject.SetActive(show);
        }
    }

    /// <summary>
    /// 播放无聊动画
    /// </summary>
    public override void PlayStandAnimation()
    {
        // Besides switching clip, leaving to Stand drops the charge effect and puts depth back to
        // pos_z.
        animation.AnimationName = GetPetAnimationNameWithVersion("Stand");
        state = PET_STATE.STAND;
        ShowEffects(false);
        RemoveXuLiTransform();
        // Undoes any forward shifts: for example, pos_z 0, PREAttack to -0.2, Attack to -0.4, then
        // Stand back to 0.
        transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, pos_z);
    }

    public void PlayStand1Animation()
    {
        animation.AnimationName = GetPetAnimationNameWithVersion("Stand1");
        state = PET_STATE.STAND;
        ShowEffects(false);
        transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, pos_z);
    }

    /// <summary>
    /// 播放胜利动画
    /// </summary>
    public override void PlayWinAnimation()
    {
        Debuger.Log("show win is "+gameObject.name);
        animation.AnimationName = GetPetAnimationNameWithVersion("WinCirculation");
        state = PET_STATE.WIN;
        ShowEffects(false);
        transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, pos_z);
    }

    public override void PlayCharacterUpLevelAnimation()
    {
        Debuger.Log("show win is " + gameObject.name);
        animation.AnimationName = GetPetAnimationNameWithVersion("Win");
        state = PET_STATE.WIN;
        ShowEffects(false);
        transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, pos_z);
    }

    /// <summary>
    /// 播放攻击动画
    /// </summary>
    public override void PlayAttackAnimation()
    {
        RemoveXuLiTransform();
        animation.AnimationName = GetPetAnimationNameWithVersion("Attack");
        state = PET_STATE.ATTACK;
        ShowEffects(false);
        // The shift is relative to the current depth, so consecutive attack-type clips add up
        // until a stand or win clip resets it.
        transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z - 0.2f);
    }

    /// <summary>
    /// 播放预备攻击动画
    /// </summary>
    public override void PlayPREAttackAnimation()
    {
        animation.AnimationName = GetPetAnimationNameWithVersion("PREAttack");
        state = PET_STATE.PREATTACK;
        // Pre-attack is the only clip that shows the back and front effects; every other Play
        // method hides them.
        ShowEffects(true);
        transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z - 0.2f);
    }

    /// <summary>
    /// 播放投掷动画(为了兼容，目前只留攻击动作和投掷动作)
    /// </summary>
    public override void PlayThrowAnimation()
    {
        animation.AnimationName = GetPetAnimationNameWithVersion("Throw");
        state = PET_STATE.THROW;
        transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z - 0.2f);
        ShowEffects(false);
    }

    /// <summary>
    /// 获取动画状态
    /// </summary>
    /// <returns></returns>
    public override PET_STATE GetPetState()
    {
        return state;
    }

    /// <summary>
    /// 某些状态执行完成需要的操作(debug:通过玩家动作状态触发)
    /// </summary>
    public override void AttackCallBack()
    {
        PlayStandAnimation();
    }

    /// <summary>
    /// 投球动作完成后的回调
    /// </summary>
    public override void ThrowCallBack()
    {
        PlayStandAnimation();
    }

    public override void StartThrowBlock(float throwTime)
    {
        // Passes the monster's defense type and the event's float value, used as the throw time,
        // to battlePetData.StartAttack.
        battlePetData.StartAttack(battlePetData.battleMosterData.GetDefenseType(), throwTime);
    }

    public void AttackEffectCompleteDelegate(Spine.AnimationState state, int trackIndex, int loopCount)
    {
        if (state.ToString().Equals("T_attack"))
        {
        }
    }

    public void CompleteDelegate(Spine.AnimationState state, int trackIndex, int loopCount)
    {
        // Compares the Spine state's string form with each versioned name. Attack, Stand1 and
        // Throw go back to Stand when they complete, while Win, Stand and PREAttack are left as
        // they are.
        if (state.ToString().Equals(GetPetAnimationNameWithVersion("Attack")))
        {
            PlayStandAnimation();

        }
        if (state.ToString().Equals(GetPetAnimationNameWithVersion("Win")))
        {

        }
        if (state.ToString().Equals(GetPetAnimationNameWithVersion("Stand")))
        {
        }
        if (state.ToString().Equals(GetPetAnimationNameWithVersion("PREAttack")))
        {

        }
        if (state.ToString().Equals(GetPetAnimationNameWithVersion("Stand1")))
        {
            PlayStandAnimation();
        }
        if (state.ToString().Equals(GetPetAnimationNameWithVersion("Throw")))
        {
            PlayStandAnimation();
        }
    }

    public void EventDelegate(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
        // An event with no string is logged but still starts the throw with its float value.
        if (e.String==null)
        {
            WelrotroLog.error("EventDelegate e.String == null !!!");
            StartThrowBlock(e.Float);
            return;
        }

        // Accepts the attack event in any letter case, also with a trailing newline or space.
        if (e.String.ToLower().Equals("attack") || e.String.ToLower().Equals("attack\n") || e.String.ToLower().Equals("attack "))
        {
            StartThrowBlock(e.Float);
        }
    }

    private void OnDestroy()
    {
        // May leave showStand1Index past the end; Update then picks a new index before reading the
        // list.
        petAnimationNewLst.Remove(this);
    }

    public static string GetPetAnimationNameWithVersion(string animatioName){
        // Every clip lookup goes through this, so a skeleton must name its clips with the same
        // suffix, for example Stand plus the suffix.
        return animatioName + ViewVersonManager.viewVersonAddString;
    }
}
