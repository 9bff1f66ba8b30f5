/*
 * Holds one pet's battle state: its scene transforms, character data, counts of collected blocks,
 * and the flying block transforms queued to carry its attack to the bound enemy. Blocks join the
 * queue through AddAttackList. StartAttack then relaunches every queued block from the pet toward
 * the monster, staggered across the throw time. It also hands ClearAttackList to the last block as
 * a callback, so the queue is reset when that block is destroyed. ShowPetSkillNumber turns the
 * counts into progress fractions for the skill indicator, and AttackMoster records that the pet
 * has acted.
 */
using UnityEngine;
using System.Collections.Generic;
using WelroTro;
using WelroTro.Data.CharacterData;
using WelroTro.Data.PlayerData;

//宠物战斗数据
public class BattlePetData
{

    public Transform petTrans;
    public Transform skillTrans;
    public CharacterAllData characterAllData; //宠物的数据
    /// <summary>
    /// Compared with curShowNeedNum in GetPetSkill; the skill counts as ready once this reaches
    /// that value.
    /// </summary>
    public int petColorNum;//宠物已经建的数量
	public int colorInt;
    public BlockData.BlockCategory petType;
    /// <summary>
    /// While this is nonzero the skill indicator stays visible; at zero ShowPetSkillNumber hides
    /// it.
    /// </summary>
    public int readyColorNum; //宠物消除但是没有飞到宠物身上的方块
    public List<Transform> attackList; //用于存储需要传递给宠物的技能

    public BattleMosterData battleMosterData; //绑定敌人的信息

    public enum PETBATTLE_STATE { ALREADYATTACK, READYSTARTATTACK, NOTATTACK }
    /// <summary>
    /// StartAttack moves this to ALREADYATTACK, after which BlockFlyRotate destroys arriving WAIT
    /// blocks instead of hiding them.
    /// </summary>
    public PETBATTLE_STATE petState = PETBATTLE_STATE.NOTATTACK; //宠物的状态
    public bool isAttack = false; //宠物是否已经出手
    /// <summary>
    /// AttackMoster clears this when blocks were queued; PetFlyAni.FlyOver sets it back to true.
    /// </summary>
    public bool isThrow = true; //宠物是否整回合都不释放
    /// <summary>
    /// The list is created here so AddAttackList works before any ClearAttackList call.
    /// </summary>
    public BattlePetData(PlayerCharacterData playerCharacterData)
    {
        attackList = new List<Transform>();
        characterAllData = new CharacterAllData(playerCharacterData);
    }

    public bool GetPetSkill()
    {
        CharacterBasicData cbd = CharacterBasicList.instance.getOneById(characterAllData.playerCharacterData.id); //获取宠物的数据
        // Ready means at least the needed count: with curShowNeedNum 10, a petColorNum of 10
        // returns true and 9 returns false.
        if (petColorNum >= characterAllData.playerCharacterData.curShowNeedNum)
        {
            return true;
        }
        else
        {
            return false;
        }

    }


    //传递方块60帧 0.5H  时间
    public void StartAttack(BlockData.BlockCategory category, float throwTime)
    {
        // Sets the static flag on BattlePet and marks this pet as already attacking before any
        // block is launched.
        BattlePet.startAttack = true;
        petState = PETBATTLE_STATE.ALREADYATTACK;
        WelrotroAudioSource.GetInstance().PlaySoundOnName("Match_Flyout");

        {
            Transform trans; 
            BlockFlyAni blockFlyAni; 
            for (int i = 0; i < attackList.Count; i++)
            {
                trans = attackList[i];
                blockFlyAni = trans.GetComponent<BlockFlyAni>();
                // Each queued block restarts 0.3 units above the pet, whatever its current
                // position.
                trans.localPosition = new Vector3(petTrans.localPosition.x, petTrans.localPosition.y + 0.3f, 0);
                trans.GetComponent<BlockFlyScale>().StartAttackFromRoleToMonster();
                UGUI3DTo2D u3d = new UGUI3DTo2D();
                // The monster's world position goes through UGUI3DTo2D and then into the block's
                // parent space, because BlockFlyAni moves in local coordinates.
                Vector3 pos = u3d.WorldGet2DWorldPos(battleMosterData.mosterTrans.position);
                Vector3 tt = blockFlyAni.transform.parent.InverseTransformPoint(pos);
                tt = new Vector3(tt.x,tt.y,tt.z);
                blockFlyAni.targetPos = tt;
                // Stops any running iTween on the block so it cannot keep moving it alongside the
                // new flight.
                iTween.Stop(blockFlyAni.gameObject);
                blockFlyAni.speed = LinesDefine.BLOCK_FLYTIME_TOCHARACTER;

                // InitMove reads targetPos, speed and the current position, so it has to come
                // after the three assignments above.
                blockFlyAni.InitMove();
                // Launch delays are evenly spaced: throwTime 0.6 with 3 blocks gives 0, 0.2 and
                // 0.4 seconds.
                blockFlyAni.StartIEnumerator((throwTime / (float)attackList.Count) * i);
                // Only the last block, which is launched last, gets the callback that resets the
                // queue when it is destroyed.
                if (i == attackList.Count - 1)
                {
                    blockFlyAni.clearAttacListCallBack = ClearAttackList;
                }
                // Random.Range with int bounds excludes the upper bound, so this picks 0 or 1 and
                // the flip side is chosen evenly.
                int positive = UnityEngine.Random.Range(0, 2);
                if (positive == 0)
                {
                    blockFlyAni.flyState = BlockFlyAni.FLY_STATE.RIGHT;
                }
                else
                {
                    blockFlyAni.flyState = BlockFlyAni.FLY_STATE.LEFT;
                }
                // A block whose category differs from the attacking category still flies to the
                // monster but takes the DELE arrival path instead of a side flip.
                if (category != blockFlyAni.category)
                {
                    blockFlyAni.flyState = BlockFlyAni.FLY_STATE.DELE;
                }
                
            }
        }
        delayTime = throwTime;
    }





       float delayTime;
       /// <summary>
       /// 添加需要传递方块
       /// </summary>
       /// <param name="_transform"></param>
    public void AddAttackList(Transform _transform)
    {
        attackList.Add(_transform);
    }


    //清空攻击队列
    public void ClearAttackList()
    {
        // Called through clearAttacListCallBack from the last launched block's destroy path; it
        // installs a fresh empty list.
        attackList = new List<Transform>();
    }

    //宠物动画控制
    public PetAnmition GetPetAnmitionr()
    {
        // The PetAnmition component is looked up on the pet transform first, then on its first
        // child.
        PetAnmition petanmition = petTrans.GetComponent<PetAnmition>();
        if (petanmition == null)
        {
            petanmition = petTrans.GetChild(0).GetComponent<PetAnmition>();
        }
        return petanmition;

    }



    public void ShowPetSkillNumber()
    {
        // With no pending blocks the indicator is hidden and the progress values are not
        // recomputed.
        if (readyColorNum == 0)
        {
            if (skillTrans.gameObject.activeSelf)
            {
                skillTrans.gameObject.SetActive(false);
            }
            return;
        }
        else
        {
            if (!skillTrans.gameObject.activeSelf)
            {
                skillTrans.gameObject.SetActive(true);
            }
        }
        // num covers collected plus pending blocks and num2 only collected ones: need 10,
        // petColorNum 4, readyColorNum 3 gives num 0.3 and num2 0.6.
        float num = 1 - (readyColorNum + petColorNum) / (float)characterAllData.playerCharacterData.curShowNeedNum;
        float num2=1-petColorNum/(float)characterAllData.playerCharacterData.curShowNeedNum;
        skillTrans.GetComponent<PetSkillNumber>().InitShow(num,num2);
    }

    public PetSkillNumber GetPetSkillNumber()
    {
        return skillTrans.GetComponent<PetSkillNumber>();
    }







    /// <summary>
    /// 宠物攻击
    /// </summary>
    public void AttackMoster()
    {
        // With queued blocks it plays the attack animation and marks the pet as having acted this
        // turn; with an empty queue it only sets BattlePet.startAttack.
        if (attackList.Count > 0)
        {
            //播放动画
            GetPetAnmitionr().PlayAttackAnimation();
            //修改状态
            isAttack = true;
            isThrow = false;
        }
        else
        {
            BattlePet.startAttack = true;
        }
    }



    public void ReloadPetBGLight(Transform trans)
    {
        // Reparents the light under the animation's parentTrans, records it as lightTrans, resets
        // its scale and puts it at local z 2, then leaves it hidden.
        PetAnmition petanmition = GetPetAnmitionr();
        trans.parent = petanmition.parentTrans;
        petanmition.lightTrans = trans;
        trans.localScale = new Vector3(1, 1, 1);
        trans.localPosition = new Vector3(0, 0, 2);
        if (trans.gameObject.activeSelf)
        {
            trans.gameObject.SetActive(false);
        }
    }
}
