/*
 * Holds the battle state of one monster and links its configuration data to its scene objects. The
 * skill string in mosterData drives three choices: GetDefenseType needs an exact "Def_<Color>"
 * value to pick a block colour, CreateSkillType picks a skill kind by substring, and the Clear
 * methods blank the string so both then report none. The HP bar, HP text and shield are reached
 * through showHPTrans or its named children, so that object must be set before any Get or Reload
 * call.
 */
using UnityEngine;
using WelroTro.Data.Level;

public class BattleMosterData  {
    public MosterData mosterData;
    public MosterShowData mosterShowData;
    public Transform mosterTrans;
    public Transform showHPTrans;
    public int mosterHP;
    public int readyHP;
    public float mosterHeight;
    /// <summary>
    /// Starts as SURVIVAL; nothing in this class changes it.
    /// </summary>
    public MOSTER_TYPE mosterSurv = MOSTER_TYPE.SURVIVAL;
    public MOSTERSKILL_TYPE skillType;
    /// <summary>
    /// Countdown of moves set by ReloadSkillMove; -1 marks a monster with no interval.
    /// </summary>
    public int skillMove = 0;
    public enum MOSTERSKILL_TYPE
    {
        TOOTH,
        MUCUS,
        PAKAN,
        NONE,
        HEAL
    }
    public enum MOSTER_TYPE
    {
        SURVIVAL,
        DIE
    }
    public BlockData.BlockCategory GetDefenseType()
    {
        // Matches are exact and case-sensitive; any other value, including the empty string left
        // by the Clear methods, yields BlockNone.
        string skillString = this.mosterData.skillType;
        if (skillString.Equals("Def_Purple"))
        {
            return BlockData.BlockCategory.BlockPurple;
        }
        else  if (skillString.Equals("Def_Red"))
        {
            return BlockData.BlockCategory.BlockRed;
        }
        else if (skillString.Equals("Def_Blue"))
        {
            return BlockData.BlockCategory.BlockBlue;
        }
        else if (skillString.Equals("Def_Green"))
        {
            return BlockData.BlockCategory.BlockGreen;
        }
        else if (skillString.Equals("Def_Yellow"))
        {
            return BlockData.BlockCategory.BlockYellow; 
        }
        else
        {
            return BlockData.BlockCategory.BlockNone;
        }
    }
    public void ReloadSkillMove()
    {
        // An interval of 0 is stored as -1 rather than 0, e.g. interval 3 gives skillMove 3 but
        // interval 0 gives -1.
        if (mosterData.interval != 0)
        {
            skillMove = mosterData.interval;
        }
        else
        {
            skillMove = -1;
        }
    }
    public void CreateSkillType()
    {
        // The first substring found wins, so a value containing both Tooth and Mucus becomes
        // TOOTH; HEAL is never chosen here.
        if (mosterData.skillType.Contains("Tooth"))
        {
            skillType = MOSTERSKILL_TYPE.TOOTH;
        }
        else if (mosterData.skillType.Contains("Mucus"))
        {
            skillType = MOSTERSKILL_TYPE.MUCUS;
        }
        else if(mosterData.skillType.Contains("Pakman"))
        {
            // Matches the text "Pakman" but stores the PAKAN member.
            skillType = MOSTERSKILL_TYPE.PAKAN;
        }
        else
        {
            skillType = MOSTERSKILL_TYPE.NONE;
        }
    }
    public BlockData GetSkillNewBlockData()
    {
        // GetSkillID returning -1 means no skill and gives null; otherwise the ID picks an element
        // whose block form is returned.
        if (this.mosterData.GetSkillID() != -1)
        {
            WelroTro.Data.Customs.ElementData _elementData = WelroTro.Data.Customs.ElementDataList.GetInstance().GetElementForID(this.mosterData.GetSkillID());
            return WelroTro.Data.Customs.ElementDataList.GetInstance().GetBlockForElement(_elementData,string.Empty);
        }
         
            return null;
        
    }

    public BlockAttachmentData GetSkillNewAttachmentData()
    {
        // The same skill ID is read here as an attachment ID.
        if (this.mosterData.GetSkillID() != -1)
        {
            WelroTro.Data.Customs.AttachmentData attachData = WelroTro.Data.Customs.AttachmentDataList.GetInstance().GetAttachForID(this.mosterData.GetSkillID());
            return WelroTro.Data.Customs.AttachmentDataList.GetInstance().GetBlockAttachForAttach(attachData);
        }
        else
        {
            return null;
        }
    }
    public MosterHpShow GetMosterHPShow()
    {
        return showHPTrans.GetComponent<MosterHpShow>();
    }
    public MosterTextHp GetMosterTextHp()
    {
        // Expects a child named TextHP carrying a MosterTextHp component.
        return showHPTrans.FindChild("TextHP").GetComponent<MosterTextHp>();
    }
    public void ReloadMosterText()
    {
        MosterTextHp textHp = GetMosterTextHp();
        if (textHp.gameObject.activeSelf)
        {
            textHp.gameObject.SetActive(false);
        }
        // The attack value is zeroed whether or not the text was visible.
        textHp.lastAttackValue = 0;
    }
    public void ReloadMosterHP()
    {
        
        MosterHpShow hpShow = GetMosterHPShow();
        // Both bars get the fraction of configured HP left, e.g. 30 of 120 gives 0.25; readyHP is
        // shown with the same fraction.
        hpShow.ShowHP((float)this.mosterHP / (float)this.mosterData.HP);
        hpShow.ShowreadyHP((float)this.mosterHP / (float)this.mosterData.HP, 0);
    }
    public MosterShield GetMosterShield()
    {
        return showHPTrans.FindChild("MosterShield").GetComponent<MosterShield>();
    }
    public void ReloadMosterShield()
    {
        BlockData.BlockCategory category = GetDefenseType();
        // Only switches the shield on; with no defense colour the shield's current state is left
        // as it is.
        if (category != BlockData.BlockCategory.BlockNone)
        {
            showHPTrans.FindChild("MosterShield").gameObject.SetActive(true);
            MosterShield shield = GetMosterShield();
            BlockColorType colorType = BlockColorType.blockCategoryToBlockColorType(category);
            shield.InitShowShield("Shields", colorType);
        }
    } 
    public MonsterShow GetMosterShow()
    {
        // Expects a MonsterAnimationNew on the monster transform and returns it as its MonsterShow
        // base.
        return mosterTrans.GetComponent<MonsterAnimationNew>();
    }
    public Vector3 GetMosterSkillVec3()
    {
        // Adds the show data's x and y offsets to the monster's world position, keeping its z.
        return mosterTrans.position + new Vector3(mosterShowData.x, mosterShowData.y , 0);
    }

    public void ClearMonsterSkill()
    {
        if (this.mosterData != null)
        {
            this.mosterData.skillType = string.Empty;
        }
    }
    public void ClearMonsterDefSkill()
    {
        if(this.mosterData != null)
        {
            // Only a defense skill is cleared; other skill strings stay in place.
            if(this.GetDefenseType() != BlockData.BlockCategory.BlockNone)
            {
                this.mosterData.skillType = string.Empty;
            }
        }
    }
}
