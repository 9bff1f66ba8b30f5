using UnityEngine;
using System.Collections.Generic;
using WelroTro;
using WelroTro.Data.Customs;
using WelroTro.Data.PlayerData;

/// <summary>
/// What the battle items do on the board: hammer, rainbow, refresh, pet skill, firecracker, pepper, shield breaker.
/// When an item has done its work the props panel is told (UsePropOver).
/// </summary>
public class BattleItemLogic : MonoBehaviour
{
    // element of the seven colour block the rainbow makes
    public const int RAINBOW_ELEMENT_ID = 33;

    // set when a pet's skill block has landed
    public static bool IsPetFlyAni = false;

    // rounds left with doubled damage
    public int damgeDouble = 0;
    public bool IsUsingFireCracker = false;

    private enum ItemStep
    {
        None,
        Bomb,
        Drop,
        Refresh,
        PetSkill,
    }
    private ItemStep itemStep = ItemStep.None;
    // block the hammer hit: its target is counted when it goes
    private Block cutBlock;
    // item of the old item panel, waiting for the block it goes on
    private PropData chooseItem;

    private static BattleItemLogic _instance = null;

    public static BattleItemLogic GetInstance()
    {
        if (_instance == null)
        {
            _instance = new GameObject("BattleItemLogic").AddComponent<BattleItemLogic>();
        }
        return _instance;
    }

    void Awake()
    {
        _instance = this;
    }

    BlockManager blockManager
    {
        get { return BlockManager.GetBlockManager(); }
    }

    void Update()
    {
        BlockManager manager = blockManager;
        if (manager == null || itemStep == ItemStep.None)
        {
            return;
        }
        if (itemStep == ItemStep.Bomb && manager.activeBlockNum <= 0 && manager.specialBlockManager.specialBombGrid.GridBombOver())
        {
            StartDrop();
        }
        else if (itemStep == ItemStep.Drop && !manager.DropingBlocks)
        {
            ItemOver();
        }
        else if (itemStep == ItemStep.Refresh && !manager.blockShuffle.isShuffBlocks && !manager.IsBlocksMoving())
        {
            ItemOver();
        }
    }

    public void MinusDamageDouble()
    {
        if (damgeDouble > 0)
        {
            damgeDouble--;
        }
    }

    /// <summary>
    /// Pepper: the pets' attacks count double for some rounds.
    /// </summary>
    public void PepperItem(int rounds)
    {
        damgeDouble += Mathf.Max(1, rounds);
    }

    /// <summary>
    /// Hammer: breaks the block (or what covers it).
    /// </summary>
    public void ActiveCutItem(Block block, PropData propData)
    {
        BlockManager manager = blockManager;
        if (block == null)
        {
            ItemOver();
            return;
        }
        manager.attackIndex++;
        manager.particleManager.CreateHammerTransform(block);
        cutBlock = block;
        int power = propData != null ? Mathf.Max(1, propData.Item_Skill_Value) : 1;
        if ((block.attachments != null && block.attachments.Count > 0) || !block.blockData.ColorBlock())
        {
            block.BeItemAttack(power, true, manager.attackIndex);
        }
        else
        {
            block.DestroyByHammer();
        }
        StartDrop();
    }

    /// <summary>
    /// Rainbow: the block becomes a seven colour block, which links with any colour.
    /// </summary>
    public void ConvertToSevenColorBlock(Block block)
    {
        BlockManager manager = blockManager;
        if (block == null)
        {
            ItemOver();
            return;
        }
        ElementDataList elements = ElementDataList.GetInstance();
        BlockData data = elements.GetBlockForElement(elements.GetElementForID(RAINBOW_ELEMENT_ID));
        if (data == null)
        {
            data = new BlockData();
            data.category = block.blockData.category;
            data.elementID = RAINBOW_ELEMENT_ID;
            data.baseScore = block.blockData.baseScore;
        }
        data.changeColor = true;
        block.SetBlockData(data);
        data.CheckData(block, manager);
        block.ShowRootImage();
        block.ShowNormal(true);
        manager.particleManager.CreateColorConvertTransform(block);
        ItemOver();
    }

    /// <summary>
    /// Refresh: shuffles the board.
    /// </summary>
    public void UseRefreshBlocksItem()
    {
        BlockManager manager = blockManager;
        itemStep = ItemStep.Refresh;
        manager.particleManager.CreateRefreshTransform();
        manager.blockShuffle.Shuff(true);
    }

    /// <summary>
    /// Pet skill: every pet's skill is full and each throws its skill block.
    /// </summary>
    public void UseRandomSkillItem()
    {
        BlockManager manager = blockManager;
        itemStep = ItemStep.PetSkill;
        IsPetFlyAni = false;
        List<BattlePetData> petList = PetSkill.GetInstance().petList;
        for (int i = 0; i < petList.Count; i++)
        {
            if (petList[i] != null)
            {
                petList[i].petColorNum = petList[i].characterAllData.playerCharacterData.curShowNeedNum;
            }
        }
        manager.battleLogic.battlePet.PropAttack();
        manager.battleLogic.battlePet.PlayThrowSkillByItem();
    }

    /// <summary>
    /// The pets have thrown the skills of the pet skill item.
    /// </summary>
    public void PetSkillItemOver()
    {
        if (itemStep != ItemStep.PetSkill)
        {
            return;
        }
        blockManager.battleLogic.battlePet.PropAttackOver();
        ItemOver();
    }

    /// <summary>
    /// Firecracker: a bomb goes off on the block; what it destroys hits twice as hard.
    /// </summary>
    public void FireCrackerBlock(Block block, PropData propData)
    {
        BlockManager manager = blockManager;
        if (block == null)
        {
            ItemOver();
            return;
        }
        BlockSpecial special = null;
        if (propData != null && propData.Item_Skill_SpecialData != null)
        {
            special = BlockSpecial.Copy(propData.Item_Skill_SpecialData);
        }
        else
        {
            special = new BlockSpecial(BlockSpecial.BlockSpecialCategory.BlockSpecialBombGrid);
            special.Grid_rows = 3;
            special.Grid_columns = 3;
            special.hasVertex = true;
        }
        if (propData != null && propData.Item_Skill_ID == LinesDefine.ITEM_SKILL_BOMB_PLUS)
        {
            special.isPlusBomb = true;
        }
        else if (propData != null && propData.Item_Skill_ID == LinesDefine.ITEM_SKILL_BOMB_X)
        {
            special.isXBomb = true;
        }
        IsUsingFireCracker = true;
        damgeDouble++;
        manager.itemFlag = true;
        manager.attackIndex++;
        manager.activeBlockNum = 0;
        manager.particleManager.CreateBombCenterTransform(block);
        SpecialBlockBombGrid bombGrid = manager.specialBlockManager.specialBombGrid;
        bombGrid.CreateBombTipOnBlock(block, special, true);
        bombGrid.ActivateBombOnBlock(block, special);
        itemStep = ItemStep.Bomb;
    }

    /// <summary>
    /// Shield breaker: the monster loses its immunity.
    /// </summary>
    public void ActiveCutItemForBrokeDefeneSkill()
    {
        BlockManager manager = blockManager;
        manager.particleManager.CreateBreakShieldTransform();
        manager.battleLogic.battleMoster.ClearMonsterDefSkill();
        ItemOver();
    }

    /// <summary>
    /// A box or diamond the hammer broke still counts for the level's targets.
    /// </summary>
    public void SubTargetNum(Block block)
    {
        if (block != null && block == cutBlock)
        {
            blockManager.battleLogic.targetManager.destoryBlock(block);
            cutBlock = null;
        }
    }

    /// <summary>
    /// Old item panel: items used at once.
    /// </summary>
    public void UseItemsNormal(PropData propData)
    {
        if (propData.Item_Skill_ID == LinesDefine.ITEM_SKILL_SHUFFLE)
        {
            blockManager.PlayerEventEnable = false;
            UseRefreshBlocksItem();
        }
    }

    /// <summary>
    /// Old item panel: items that wait for the player to touch a block.
    /// </summary>
    public void UseingItemNeedChooseBlock(PropData propData)
    {
        chooseItem = propData;
        blockManager.CheckItemUsing(true, null, propData);
    }

    /// <summary>
    /// The player touched a block while an item of the old panel waits for one; false when none waits.
    /// </summary>
    public bool UseChooseItem(Block block)
    {
        if (chooseItem == null)
        {
            return false;
        }
        PropData propData = chooseItem;
        chooseItem = null;
        BlockManager manager = blockManager;
        manager.itemSelectBlock = block;
        manager.PlayerEventEnable = false;
        int skillID = propData.Item_Skill_ID;
        if (skillID == LinesDefine.ITEM_SKILL_CUT)
        {
            ActiveCutItem(block, propData);
        }
        else if (skillID == LinesDefine.ITEM_SKILL_FULL_PET_SKILL)
        {
            UseRandomSkillItem();
        }
        else
        {
            FireCrackerBlock(block, propData);
        }
        return true;
    }

    void StartDrop()
    {
        itemStep = ItemStep.Drop;
        blockManager.DropBlocks();
    }

    void ItemOver()
    {
        BlockManager manager = blockManager;
        itemStep = ItemStep.None;
        cutBlock = null;
        IsUsingFireCracker = false;
        manager.battleLogic.propsBattlesMgr.UsePropOver();
    }
}
