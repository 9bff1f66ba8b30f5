/*
 * Holds the battle prop skill rules, keyed by integer skill id. The prop manager asks SkillEnable
 * before a prop may start, SkillNeedSelect whether a target block must be picked, and
 * SkillOverCheck when a use ends. Refusals show a prompt under the canvas that contains the
 * manager, which the constructor finds once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PropBattleSkill
{
    /// <summary>
    /// These ids are the values of PropData.Item_Skill_ID that the manager stores in itemType and
    /// switches on.
    /// </summary>
    public static int SKILL_Hammer = 1;
    public static int SKILL_Rainbow = 2;
    public static int SKILL_Refresh = 3;
    public static int SKILL_UseCharacterSkill = 4;
    public static int SKILL_Bomb = 5;
    public static int SKILL_Double = 6;
    public static int SKILL_StepAdd = 7;
    //破盾
    public static int SKILL_BorkenShield = 8;

    private PropsBattlesMgr propsBattleMgr;
    private Transform tipParent;

    public PropBattleSkill(PropsBattlesMgr propsBattleMgr_)
    {
        propsBattleMgr = propsBattleMgr_;

        Canvas canvas = ChangeGameObjectShowlayer.GetObjectParentWithCanvas(propsBattleMgr.gameObject);
        // If the manager has no canvas above it, tipParent stays null and ShowTips shows nothing.
        if(canvas != null)
        {
            tipParent = canvas.transform;
        }
        
    }

    public void ShowTips(string tipString)
    {
        if(tipParent != null)
        {
            SystemPopUpBox.GetInstance().ShowPromptInfoBg(tipString, tipParent);
        }
    }

    /// <summary>
    /// Returns false after a prompt in four cases: double damage is already active, no block can
    /// use a character skill, no block can change color for the rainbow, or the monster has no
    /// defense type for the shield breaker. Every other id is allowed.
    /// </summary>
    public bool SkillEnable(int skillID)
    {
        //伤害翻倍，受buff影响
        if (skillID == SKILL_Double)
        {
            if (BattleItemLogic.GetInstance().damgeDouble > 0)
            {
                ShowTips("您当前已有该效果，无法再次使用！");
                return false;
            }
        }
        else if (skillID == SKILL_UseCharacterSkill)
        {
            IList<Block> blocklist = BlockManager.GetBlockManager().GetEnableSkillBlockList();
            if (blocklist == null || blocklist.Count <= 0)
            {
                ShowTips("该道具暂时无法使用");
                return false;
            }
        }
        else if (skillID == SKILL_Rainbow)
        {
            IList<Block> blocklist = BlockManager.GetBlockManager().GetEnableColorChangeBlockList();
            if (blocklist == null || blocklist.Count <= 0)
            {
                ShowTips("该道具暂时无法使用");
                return false;
            }
        }

        //破盾道具, 没有防御怪,不能使用
        else if (skillID == SKILL_BorkenShield)
        {
            if (BlockManager.GetBlockManager().battleLogic.battleMoster.GetDefenseType() == BlockData.BlockCategory.BlockNone)
            {
                // This prompt is placed by canvas name, not under tipParent.
                SystemPopUpBox.GetInstance().ShowPromptInfoBg("没有免疫怪技能,无需使用！","PlayerInfoUICanvas");
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Hammer, rainbow and bomb need a selected block. Every other id returns false.
    /// </summary>
    public bool SkillNeedSelect(int skillID)
    {
        if (skillID == SKILL_Hammer)
        {
            return true;
        }
        else if (skillID == SKILL_Rainbow)
        {
            return true;
        }
        else if (skillID == SKILL_Bomb)
        {
            return true;
        }

        return false;
    }

    public void SkillOverCheck(int skillID)
    {
        // Ending a bomb use calls MinusDamageDouble. This is skipped when no block manager exists.
        if (skillID == SKILL_Bomb)
        {
            if(BlockManager.GetBlockManager() != null)
            {
                BlockManager.GetBlockManager().battleItem.MinusDamageDouble();
            }
        }
    }
}
