/*
 * Plays the monster view through a Spine skeleton, overriding MonsterShow's Animator playback with
 * named Spine animations. Awake wires Spine's event and completion callbacks and starts the
 * looping Stand animation. When a one-shot Attack completes the monster returns to Stand; when
 * UnderAttack completes it replays while any pet still holds a non-null entry in its attackList,
 * up to a repeat cap, then settles to Stand. A createblock event from the animation starts the
 * monster's skill through the shared battleMoster reference.
 */
using UnityEngine;
using System.Collections.Generic;
using WelroTro.Data.Level;

public class MonsterAnimationNew : MonsterShow
{
    [HideInInspector]
    public SkeletonAnimation animation;
    /// <summary>
    /// Counts UnderAttack replays in a row; reset to 0 when the monster settles.
    /// </summary>
    private int underAttackAniamtionCount = 0;
    private void Awake() {
        animation = transform.GetComponent<SkeletonAnimation>();
        animation.timeScale = animation.timeScale * LinesDefine.GAME_ANIMATION_SPEED;
        animation.loop = true;
        animation.timeScale = LinesDefine.BATTLE_CHARACTER_TIMESCALE;
        // Subscribed once in Awake, so the callbacks fire for every animation this skeleton plays.
        animation.state.Event += EventDelegate;
        animation.state.Complete += CompleteDelegate;
        PlayStandBaseLayer();
    }

    public override void PlayStandBaseLayer()
    {
        animation.loop = true;
        WelrotroLog.Debug("PlayStandBaseLayer");
        animation.AnimationName = "Stand";
        monsterState = MONSTER_ANI_STATE.STAND;
    }

    public override void PlayUnderAttackBaseLayer()
    {
        // Returns when called before Awake has found the skeleton.
        if (animation == null)
        {
            return;
        }
        animation.loop = false;
        animation.AnimationName = "UnderAttack";
        monsterState = MONSTER_ANI_STATE.UNDER;
    }

    public override void PlayAttackBaseLayer()
    {

        animation.loop = false;
        WelrotroLog.Debug("PlayAttackBaseLayer");
        animation.AnimationName = "Attack";
        monsterState = MONSTER_ANI_STATE.ATTACK;
    }
    public void PlayUnderDie()
    {
        WelrotroLog.Debug("PlayAttackBaseLayer");
        animation.AnimationName = "UnderDie";
    }
    public override void PlayUnderAttackOver()
    {
        if (monsterState != MONSTER_ANI_STATE.STAND)
        {
            PlayStandBaseLayer();
        }
       
    }

    public override void PlayUnderAttackParticle()
    {
    }
    public override void StartCreateAttackBlock()
    {
      battleMoster.MosterStartSkill(battleMosterData);
    }
    public override void MosterDel()
    {
        if (del)
        {
            battleMoster.ShowDieSmoke();
            HidMyself();
        }
    }
    public override void HidMyself()
    {
        // Hides this object itself, whereas the base class hides the parent.
        transform.gameObject.SetActive(false);
    }

    public void CompleteDelegate(Spine.AnimationState state, int trackIndex, int loopCount)
    {
        // The state's string form is compared with animation names to tell which one finished.
        if (state.ToString().Equals("Attack"))
        {
           PlayStandBaseLayer();
           
        }
        if (state.ToString().Equals("UnderAttack"))
        {
            bool playStand = true;
            List<BattlePetData> list = PetSkill.GetInstance().petList;
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i] == null)
                {
                    continue;
                }
                int toothNum = 0;
                // A pet counts as still attacking when its attackList holds at least one non-null
                // transform; the first such pet ends the search.
                if (list[i].attackList.Count > 0)
                {
                    foreach (Transform tra in list[i].attackList)
                    {
                        if (tra != null)
                        {
                            toothNum++;
                        }
                    }
                }
                if (toothNum > 0)
                {
                    playStand = false;
                    break;
                }
            }
            // After four replays in a row the count is 4, above 3, so the next completion settles
            // even while pets still attack.
            if (underAttackAniamtionCount > 3)
            {
                playStand = true;
            }
            if (playStand)
            {
                PlayUnderAttackOver();
                underAttackAniamtionCount = 0;
            }
            else
            {
                // Stand is set and then UnderAttack again, leaving the state UNDER with looping
                // off for the replay.
                PlayStandBaseLayer();
                PlayUnderAttackBaseLayer();
                underAttackAniamtionCount++;
            }
        }
    }
    public void EventDelegate(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
    
        // Event names are lower-cased first, so any casing of createblock or underattackover
        // matches.
        if (e.String.ToLower().Equals("createblock") )
        {
            StartCreateAttackBlock();
        }
        if (e.String.ToLower().Equals("underattackover") )
        {
            PlayUnderAttackParticle();
        }
    }
}
