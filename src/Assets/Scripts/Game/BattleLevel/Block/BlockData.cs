using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The data of one block on the board: its colour, how it is eliminated, what it drops and what it may do.
/// </summary>
public class BlockData
{
    public enum BlockCategory
    {
        BlockPurple = 0,
        BlockRed = 1,
        BlockGreen = 2,
        BlockBlue = 3,
        BlockYellow = 4,
        BlockOther,
        BlockEmpty,
        BlockCannonball,
        BlockDevour,
        BlockMarsh,
        BlockDropObstacle,
        BlockChange,
        BlockNone,
    }

    // how a block goes: by linking it, by a chain next to it, by a bomb only; NONE never
    public enum BLOCK_ELIMINATE
    {
        NORMAL = 0,
        SIDE = 1,
        SKILL = 2,
        NONE = 3,
    }

    public static class SpecialCategory
    {
        public const BlockSpecial.BlockSpecialCategory ColorBomb = BlockSpecial.BlockSpecialCategory.BlockSpecialBombColor;
    }

    public class SelectionProperties
    {
        public bool selectable;
        public bool canBeFirstInChain;
        public bool canFall;
        public bool canShuffle;
        public bool highlightedByNearbyChain;
        public bool reverseMatch;
        // values from the table, before attachments change them
        public bool canFallRoot = true;
        public bool highlightedByNearbyChainRoot;
    }

    public class DamagePattern
    {
        public bool isBeAttackEnable = true;
    }

    public const BlockCategory ColorRoot = BlockCategory.BlockPurple;
    public const BlockCategory ColorEnd = BlockCategory.BlockYellow;
    // sprite of a plain block of each colour, by category (and by target type 0..4)
    public static string[] ImageNames = new string[] { "Purple", "Red", "Green", "Blue", "Yellow" };
    public static string string_select = "_Sel";

    public BlockCategory category = BlockCategory.BlockNone;
    // colour the block links with while a converter covers it
    public BlockCategory LinkCategory = BlockCategory.BlockNone;
    public BLOCK_ELIMINATE eliminate = BLOCK_ELIMINATE.NORMAL;
    public BlockSpecial special;
    // the special the block carries while linked (a bomb moves along the chain)
    public BlockSpecial LinkStateSpecial;
    public BlockCannonball cannonball;
    public BlockMuncherSettings muncherSettings;
    public BlockSpawnerSettings spawnerSettings;
    public BlockDestructionRewards destructionRewards;
    public SelectionProperties selectionProperties = new SelectionProperties();
    public DamagePattern damagePattern = new DamagePattern();

    public string imageName = string.Empty;
    public string specialImageName = "null";
    public string matchSound = string.Empty;
    public int atlasID;
    public int baseScore;
    public int health = 1;
    public int elementID;
    public int needBackgroundFlag;
    public bool destroy = true;
    public bool drop = true;
    public bool isColorKey;
    public bool changeColor;
    public bool isStepConvertToBomb;

    private BlockSpecial useSpecial;

    public BlockSpecial CurrentUseSpecial
    {
        get { return useSpecial; }
    }

    public bool IsBomb
    {
        get { return special != null && special.IsGirdBomb(); }
    }

    public bool IsBlockSpecialCategory
    {
        get { return special != null; }
    }

    public bool IsColorConvertCategory
    {
        get { return special != null && special.category == BlockSpecial.BlockSpecialCategory.BlockSpecialBombConverter; }
    }

    public static int GetIndex(BlockColorType.BLOCK_COLOR color)
    {
        return (int)new BlockColorType(color).toBlockCategory();
    }

    public static BlockData GetRandomFoodBlock()
    {
        BlockData data = new BlockData();
        data.category = (BlockCategory)Random.Range((int)ColorRoot, (int)ColorEnd + 1);
        data.baseScore = LinesDefine.Level_Item_BaseScore;
        return data;
    }

    public bool ColorBlock()
    {
        return category >= ColorRoot && category <= ColorEnd;
    }

    /// <summary>
    /// Works out the sprite names for the block; true when the block is shown by its own animation, not a sprite.
    /// </summary>
    public bool GetBlockImageName(bool isLinked)
    {
        useSpecial = isLinked ? LinkStateSpecial : special;
        if (category == BlockCategory.BlockDevour || category == BlockCategory.BlockMarsh || category == BlockCategory.BlockCannonball)
        {
            return true;
        }
        if (ColorBlock() && (imageName == null || imageName.Equals(string.Empty) || IsPlainColorImage(imageName)))
        {
            imageName = ImageNames[(int)category];
        }
        if (useSpecial == null || !ColorBlock())
        {
            specialImageName = "null";
        }
        else if (useSpecial.category == BlockSpecial.BlockSpecialCategory.BlockSpecialBombConverter)
        {
            specialImageName = ImageNames[(int)category] + "_Transfer";
        }
        else if (useSpecial.GridBombDirection() == 1)
        {
            specialImageName = ImageNames[(int)category] + "_Row";
        }
        else if (useSpecial.GridBombDirection() == 2)
        {
            specialImageName = ImageNames[(int)category] + "_Column";
        }
        else
        {
            specialImageName = ImageNames[(int)category] + "_Bomb";
        }
        return false;
    }

    static bool IsPlainColorImage(string name)
    {
        for (int i = 0; i < ImageNames.Length; i++)
        {
            if (name.Equals(ImageNames[i]))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Sets what the block may do from its category and table values, then lets its attachments restrict it.
    /// </summary>
    public void CheckData(Block block, BlockManager blockManager)
    {
        bool linkable = ColorBlock() || changeColor;
        selectionProperties.selectable = linkable;
        selectionProperties.canBeFirstInChain = linkable;
        selectionProperties.canFall = selectionProperties.canFallRoot && category != BlockCategory.BlockEmpty;
        selectionProperties.canShuffle = ColorBlock() && selectionProperties.canFall;
        selectionProperties.highlightedByNearbyChain = selectionProperties.highlightedByNearbyChainRoot;
        selectionProperties.reverseMatch = false;

        if (block != null && block.attachments != null)
        {
            for (int i = 0; i < block.attachments.Count; i++)
            {
                block.attachments[i].data.SetBlockDataSelection(this);
            }
        }
        GetBlockImageName(block != null && block.state == Block.BlockState.BlockStateLinked);
    }

    public bool defaultBlock(IList<BlockAttachment> attachments)
    {
        return ColorBlock() && special == null && !isColorKey && (attachments == null || attachments.Count == 0);
    }

    public bool BombEnable(IList<BlockAttachment> attachments)
    {
        if (special == null)
        {
            return false;
        }
        if (attachments != null)
        {
            for (int i = 0; i < attachments.Count; i++)
            {
                if (!attachments[i].BombEnable())
                {
                    return false;
                }
            }
        }
        return true;
    }

    public bool ChangeToBombEnable(IList<BlockAttachment> attachments)
    {
        if (!ColorBlock() || special != null || isColorKey)
        {
            return false;
        }
        if (attachments != null)
        {
            for (int i = 0; i < attachments.Count; i++)
            {
                if (!attachments[i].ChangeToBombEnable())
                {
                    return false;
                }
            }
        }
        return true;
    }

    public bool IsKeyCage(IList<BlockAttachment> attachments)
    {
        if (attachments == null)
        {
            return false;
        }
        for (int i = 0; i < attachments.Count; i++)
        {
            if (attachments[i].data.category == BlockAttachmentData.AttachmentCategory.AttachmentKeyCage)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Whether a skill (cannon, pet) may put a new block on this one.
    /// </summary>
    public bool EnableSkillBlock(Block block)
    {
        if (block == null)
        {
            return false;
        }
        BlockData data = block.blockData;
        return data.ColorBlock() && data.special == null && !data.isColorKey
            && (block.attachments == null || block.attachments.Count == 0);
    }

    /// <summary>
    /// A block that was hit but not destroyed: a cannon is stunned for a round.
    /// </summary>
    public void BeAttackCheckStun(Block block, bool isBomb)
    {
        if (category == BlockCategory.BlockCannonball && cannonball != null)
        {
            cannonball.StunNum = 1;
            return;
        }
        block.ChangeShow();
    }

    public void CannonRecover(Block block)
    {
        if (cannonball == null || cannonball.StunNum <= 0)
        {
            return;
        }
        cannonball.StunNum--;
        if (cannonball.StunNum == 0 && block.blockCannon != null)
        {
            block.blockCannon.ShowNormaState();
        }
    }

    /// <summary>
    /// Hands out what the block holds (diamonds, germs, virus, keys, moves) when it is destroyed.
    /// </summary>
    public void CheckDestructionRewards(Block block, BlockManager blockManager)
    {
        if (destructionRewards == null)
        {
            return;
        }
        BattleLogic battleLogic = blockManager.battleLogic;
        if (destructionRewards.rewardDiamonds > 0)
        {
            battleLogic.battleRewardDiamonds += destructionRewards.rewardDiamonds;
            blockManager.mapLoader.CreateRewardFly(blockManager, block, RewardFly.RewardType.RewardDiamonds, destructionRewards.rewardDiamonds);
        }
        if (destructionRewards.rewardGerms > 0)
        {
            battleLogic.battleRewardGerms += destructionRewards.rewardGerms;
            blockManager.mapLoader.CreateRewardFly(blockManager, block, RewardFly.RewardType.RewardGerms, destructionRewards.rewardGerms);
        }
        if (destructionRewards.rewardVirus > 0)
        {
            battleLogic.battleRewardVirus += destructionRewards.rewardVirus;
            blockManager.mapLoader.CreateRewardFly(blockManager, block, RewardFly.RewardType.RewardVirus, destructionRewards.rewardVirus);
        }
        if (destructionRewards.rewardKeys > 0)
        {
            battleLogic.battleRewardKeys += destructionRewards.rewardKeys;
            blockManager.mapLoader.CreateRewardFly(blockManager, block, RewardFly.RewardType.RewardKeys, destructionRewards.rewardKeys);
        }
        if (destructionRewards.rewardMoves > 0)
        {
            battleLogic.ChangeLeveMoves(destructionRewards.rewardMoves);
            blockManager.mapLoader.CreateRewardFly(blockManager, block, RewardFly.RewardType.RewardMoves, destructionRewards.rewardMoves);
        }
        // each reward is handed out once
        destructionRewards = null;
    }
}
