/*
 * Singleton that looks up battle pets by colour in petList and tracks each pet's accumulated
 * colour count toward its skill. AddSkillColorNum and GetSkillColorNum take the colour as a string
 * and compare it with colorInt.ToString(); the other methods take it as an int. Null entries are
 * skipped throughout. petList is not assigned in this class, so it must be set before use; only
 * GetBattlePetForColor checks it for null.
 */
using System;
using System.Collections.Generic;
using WelroTro.Data.CharacterData;
using LitJson;
using UnityEngine;
using WelroTro;
public class PetSkill 
{
    public List<BattlePetData> petList;
    /// <summary>
    /// All five slots read the same NonePetAttack config value, parsed once in the static
    /// initializer. A missing or non-numeric value makes int.Parse throw there, which fails the
    /// type's first use.
    /// </summary>
    public static int[] attackForce = new int[] { int.Parse( WelrotroConfig.instance().getConfigValue( "NonePetAttack" ) ), int.Parse( WelrotroConfig.instance().getConfigValue( "NonePetAttack" ) ),
        int.Parse( WelrotroConfig.instance().getConfigValue( "NonePetAttack" ) ),int.Parse( WelrotroConfig.instance().getConfigValue( "NonePetAttack" ) ),int.Parse( WelrotroConfig.instance().getConfigValue( "NonePetAttack" ) ) };
    public static int[] attackSpeed = new int[] { 1,1,1,1,1 };
    public PetSkill()
    {
        InitData();
    }

    static PetSkill _instance = null;
    public static PetSkill GetInstance()
    {
        if(_instance == null)
        {
            _instance = new PetSkill();
        }
        return _instance;
    }

    public void InitData()
    {
    }

    

    /// <summary>
    /// Adds to every pet whose colour matches, not just the first; for example, two pets with
    /// colorInt 3 and color "3" both gain number.
    /// </summary>
    public void AddSkillColorNum(string color,int number)
    {
        for (int i = 0; i < petList.Count; i++)
        {
            if (petList[i] == null)
            {
                continue;
            }
            if (petList[i].colorInt.ToString().Equals(color))
            {
                petList[i].petColorNum += number;
            }
        }
    }

    public int GetSkillColorNum(string color)
    {
        for (int i = 0; i < petList.Count; i++)
        {
            if ( petList[i] == null )
            {
                continue;
            }
            if ( petList[i].colorInt.ToString().Equals( color ) )
            {
                return petList[i].petColorNum;
            }
        }
        // -1 signals that no pet has that colour. When several pets match, only the first match's
        // count is returned.
        return -1;
    }

    public BlockData GetSkillBlockData(int color)
    {
        for (int i = 0; i < petList.Count; i++)
        {
            if (petList[i] == null)
            {
                continue;
            }
            if (petList[i].colorInt == color)
            {
                // Uses the first matching pet's current skill ID to look up its skill and returns
                // that skill's block data. A null return means no pet of this colour.
                CharacterSkillData skillData = CharacterSkillList.GetInstance().GetPetSkill(petList[i].characterAllData.playerCharacterData.curSkillID);
                return skillData.GetBlockData();
            }
        }
        return null;
    }



    public void ReloadData(int color)
    {
        for (int i = 0; i < petList.Count; i++)
        {
            if (petList[i] == null)
            {
                continue;
            }
            if (petList[i].colorInt == color)
            {
                petList[i].petColorNum = 0;
            }
           
        }
    }

    public BattlePetData GetBattlePetForColor(BlockColorType blockColorType)
    {
        if (petList == null || blockColorType == null)
        {
            return null;
        }
        for (int i = 0; i < petList.Count; i++)
        {
            if (petList[i] == null)
            {
                continue;
            }
            if (petList[i].colorInt == (int)blockColorType.color)
            {
                return petList[i];
            }
        }
        return null;
    }
    public class PetColorTypeNum
    {
        public BlockColorType colorType;
        public int colorNum;
        public PetColorTypeNum(BlockColorType.BLOCK_COLOR color)
        {
            colorType = new BlockColorType(color);
        }
    }
}
