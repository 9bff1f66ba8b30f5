/*
 * Base view component for a monster: it plays Animator states by name and records whether the
 * monster is attacking, standing or under attack, so PlayUnderAttackOver returns to stand only
 * when needed. MonsterAnimationNew overrides the play methods for a Spine skeleton. The love-heart
 * method spawns three one-shot effects as children of this object from prefabs held by the
 * particle manager reached through BlockManager. Per-colour flags on the battle logic's monster
 * let each colour's heart start only while its flag is false. battleMoster and battleMosterData
 * must be assigned before StartCreateAttackBlock or MosterDel runs.
 */
using UnityEngine;

public class MonsterShow : MonoBehaviour
{
    public enum MONSTER_ANI_STATE
    {
        ATTACK,
        STAND,
        UNDER
    }  
    public SpriteRenderer[] sprites;
    /// <summary>
    /// Layer index: each sprite's sortingOrder rises by 100 per step, e.g. index 2 lifts order 5 to
    /// 205; a second call adds again.
    /// </summary>
    public int indexSpr = 0;
    [HideInInspector]
    public Animator animator;
    [HideInInspector]
    public bool del = false;
    [HideInInspector]
    public Transform particleTrans;
    [HideInInspector]
    public ParticleSystem particleBeAttack;
    [HideInInspector]
    public Transform particleDelTrans;
    [HideInInspector]
    public ParticleSystem particleDel;
    [HideInInspector]
    public BattleMoster battleMoster;
    [HideInInspector]
    public Transform SkillVec3Trans;
    public BattleMosterData battleMosterData;
    public Transform flySprTransform;
    public MONSTER_ANI_STATE monsterState = MONSTER_ANI_STATE.STAND;
 
    void Start()
    {
    }
    void Awake()
    {
        // Fetched in Awake, so an Animator must sit on the same object for the base play methods.
        animator = transform.GetComponent<Animator>();
    }

    public virtual void InitSpriteRender()
    {
        for (int i = 0; i < sprites.Length; i++)
        {
            sprites[i].sortingOrder += 100 * indexSpr;
        }
    }
    public virtual void PlayStandBaseLayer()
    {
        WelrotroLog.Debug("PlayStandBaseLayer");
        animator.Play("standbaselayer");
        monsterState = MONSTER_ANI_STATE.STAND;
    }

    public virtual void PlayUnderAttackBaseLayer()
    {
        animator.Play("underAttackbaselayer");
        monsterState = MONSTER_ANI_STATE.UNDER;
    }

    public virtual void PlayAttackBaseLayer()
    {

        WelrotroLog.Debug("PlayAttackBaseLayer");
        animator.Play("attackbaselayer");
        monsterState = MONSTER_ANI_STATE.ATTACK;
    }

    public virtual void PlayUnderAttackOver()
    {
        // Stand is replayed only from ATTACK or UNDER, so a standing monster is not restarted.
        if (monsterState != MONSTER_ANI_STATE.STAND)
        {
            PlayStandBaseLayer();
        }
      
       
    }

    public virtual void PlayUnderAttackParticle()
    {
    }
    public void PlayBlockLoveHearAnimation(BlockData.BlockCategory blockCategory)
    {
        string  aniName = string.Empty;
        // This local, fetched from the battle logic, shadows the battleMoster field; the colour
        // flags are read and set on it.
        BattleMoster battleMoster = BlockManager.GetBlockManager().battleLogic.battleMoster;
        // A category outside the five colours sets no flag and keeps an empty animation name, yet
        // the effects below still spawn.
        switch (blockCategory)
        {
            case BlockData.BlockCategory.BlockPurple:
                aniName = "aixingbeiji_zi";
                if( battleMoster.isPlayPurple)
                {
                    return;
                }
                battleMoster.isPlayPurple = true;
                break;
            case BlockData.BlockCategory.BlockRed:
                 aniName = "aixingbeiji_hong";
                 if (battleMoster.isPlayRed)
                {
                    return;
                }
                battleMoster.isPlayRed = true;
                break;
             case BlockData.BlockCategory.BlockGreen:
                 aniName = "aixingbeiji_lv";
                 if (battleMoster.isPlayGreen)
                {
                    return;
                }
                battleMoster.isPlayGreen = true;
                break;
             case BlockData.BlockCategory.BlockBlue:
                aniName = "aixingbeiji_lan";
                if (battleMoster.isPlayBlue)
                {
                    return;
                }
                battleMoster.isPlayBlue = true;
                break;
             case BlockData.BlockCategory.BlockYellow:
                 aniName = "aixingbeiji_huang";
                 if (battleMoster.isPlayYellow)
                {
                    return;
                }
                battleMoster.isPlayYellow = true;
                break;
        }
        Transform loveHeartTrans = BlockManager.GetBlockManager().particleManager.loveHeartTransform;
        // flySprTransform is reassigned by each of the three spawns, so afterwards it refers to
        // the last effect created.
        flySprTransform = Instantiate(loveHeartTrans)as Transform;
        flySprTransform.parent = gameObject.transform;
        flySprTransform.localPosition = new Vector3(0.17f, 0.36f, 0);
        flySprTransform.localScale = new Vector3(1f, 1f, 3f);
        OneTimeSpineAni loveAni = flySprTransform.GetComponent<OneTimeSpineAni>();
        // The component is added when the prefab lacks it, so PlayerAnimation can always be
        // called.
        if(loveAni == null)
        {
            loveAni = flySprTransform.gameObject.AddComponent<OneTimeSpineAni>();
        }
        loveAni.PlayerAnimation(aniName);
        // A new UIDepth with isUI false and order 3 is added on every spawn.
        UIDepth depth = flySprTransform.gameObject.AddComponent<UIDepth>();
        depth.isUI = false;
        depth.order = 3;
       // The hit and add-HP effects follow only when the heart was not skipped by its colour flag.
       PlayBlockLoveHearHitEffectAnimation();
       PlayBlockLoveHearAddHp();
    }
    public void PlayBlockLoveHearHitEffectAnimation()
    {
        Transform loveHeartTrans = BlockManager.GetBlockManager().particleManager.loveHeartHitEffectTransform;
        // Same spawn steps as the heart, at offset (0, 0.6) and unit scale, playing the clip named
        // animation.
        flySprTransform = Instantiate(loveHeartTrans) as Transform;
        flySprTransform.parent = gameObject.transform;
        flySprTransform.localPosition = new Vector3(0f, 0.6f, 0);
        flySprTransform.localScale = new Vector3(1f, 1f, 1f);
        OneTimeSpineAni loveAni = flySprTransform.GetComponent<OneTimeSpineAni>();
        if (loveAni == null)
        {
            loveAni = flySprTransform.gameObject.AddComponent<OneTimeSpineAni>();
        }
        loveAni.PlayerAnimation("animation");
        UIDepth depth = flySprTransform.gameObject.AddComponent<UIDepth>();
        depth.isUI = false;
        depth.order = 3;
    }
    
     public void PlayBlockLoveHearAddHp()
     {
          Transform loveHeartTrans = BlockManager.GetBlockManager().particleManager.loveHeartAddHp;
          // Same spawn steps again, using the particle manager's add-HP prefab.
          flySprTransform = Instantiate(loveHeartTrans) as Transform;
          flySprTransform.parent = gameObject.transform;
          flySprTransform.localPosition = new Vector3(0f, 0.6f, 0);
          flySprTransform.localScale = new Vector3(1f, 1f, 1f);
          OneTimeSpineAni loveAni = flySprTransform.GetComponent<OneTimeSpineAni>();
          if (loveAni == null)
          {
              loveAni = flySprTransform.gameObject.AddComponent<OneTimeSpineAni>();
          }
          loveAni.PlayerAnimation("animation");
          UIDepth depth = flySprTransform.gameObject.AddComponent<UIDepth>();
          depth.isUI = false;
          depth.order = 3;
     }
    
    public virtual void StartCreateAttackBlock()
    {
        // Hands this monster's data to the battle monster to begin its skill.
        battleMoster.MosterStartSkill(battleMosterData);
    }
    public virtual void MosterDel()
    {
        if (del)
        {
            battleMoster.ShowDieSmoke();
            HidMyself();
        }
    }
    public virtual void HidMyself()
    {
        // Hides the parent, so the whole monster root goes inactive with this view.
        transform.parent.gameObject.SetActive(false);
    }
}
