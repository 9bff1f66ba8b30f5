/*
 * Recolours the blocks inside a converter's area, which comes from
 * SpecialBlockBombGrid.GetBombBlockEffectPos with the block's pending link special. ChangeConvert
 * sets LinkCategory on default blocks as a preview, and only ApplyConverter also writes the real
 * category. Unlinking clears the area to BlockNone and then re-applies every converter still in
 * the link.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SpecialBlockConverter
{
    public BlockManager blockManager;

    public SpecialBlockManager speciaBlockManager;

    public  SpecialBlockConverter (SpecialBlockManager speciaBlockManager_)
    {
        speciaBlockManager = speciaBlockManager_;
    }

    /// <summary>
    /// Previews a linked converter by recolouring its area to the converter's own category and
    /// playing the colour animation on it.
    /// </summary>
    public void LinkNewConverter (Block block)
    {
        IList<Vector3> effectPos =speciaBlockManager.specialBombGrid.GetBombBlockEffectPos(block,block.blockData.LinkStateSpecial,false);
        ChangeConvert (effectPos, block.blockData.category);
        CreateConverAnimation (block.blockData.category, block);
    }

    /// <summary>
    /// Maps the five colour categories to animation names; any other category leaves the name
    /// empty.
    /// </summary>
    private void CreateConverAnimation (BlockData.BlockCategory category, Block _block)
    {
        SkeletonAnimation animation = speciaBlockManager.blockManager.particleManager.ShowColorConvertBomAnimation (_block);
        string aniName = string.Empty;
        switch (category) {
        case BlockData.BlockCategory.BlockPurple:
            aniName = "purple";
            break;
        case BlockData.BlockCategory.BlockRed:
            aniName = "red";
            break;
        case BlockData.BlockCategory.BlockGreen:
            aniName = "green";
            break;
        case BlockData.BlockCategory.BlockBlue:
            aniName = "blue";
            break;
        case BlockData.BlockCategory.BlockYellow:
            aniName = "yello";
            break;
        }
        animation.AnimationName = aniName;
    }

    /// <summary>
    /// Plays the transfer sound on every call, even with a null or empty area. Off-board cells and
    /// blocks failing defaultBlock() are skipped, and setToData also changes the stored category.
    /// </summary>
    public void ChangeConvert (IList<Vector3> effectPos, BlockData.BlockCategory category,bool setToData=false)
    {
      	WelroTro.WelrotroAudioSource.GetInstance().PlaySoundOnName("Match_Skill_Transfer");
        if (effectPos != null && effectPos.Count > 0) {
            for (int i = 0; i < effectPos.Count; i++) {
                Vector3 pos = effectPos [i];
                int x = (int)pos.x;
                int y = (int)pos.y;
                if (x < 0 || y < 0 || x >= BattleLogic.MAP_SIZE_X || y >= BattleLogic.MAP_SIZE_Y) {
                    continue;
                }
                Block currentBlock = speciaBlockManager.blockManager.GetBlockOfPos (x, y);
                if (currentBlock != null && currentBlock.defaultBlock()) {
                    currentBlock.blockData.LinkCategory = category;
                    if (setToData) {
                        currentBlock.blockData.category = category;
                    }             
                    currentBlock.ChangeWithConverter ();
                }
            }
        }
    }

    /// <summary>
    /// The reset must come before the re-check; otherwise cells shared with another linked
    /// converter would stay at BlockNone.
    /// </summary>
    public void UnLinkConverter (Block block)
    {
        IList<Vector3> effectPos =speciaBlockManager.specialBombGrid.GetBombBlockEffectPos(block,block.blockData.LinkStateSpecial,false);
        ChangeConvert (effectPos, BlockData.BlockCategory.BlockNone);
        ReCheckConverterLinkState();
    }


    /// <summary>
    /// Selects blocks by their own special but expands their link special. With no link special the
    /// area is null, and ChangeConvert only plays its sound.
    /// </summary>
    public void ReCheckConverterLinkState(){
 
        for (int i = 0; i < speciaBlockManager.blockManager.linkBlocks.Count; i++) {
            Block block = (Block ) speciaBlockManager.blockManager.linkBlocks [i];
            if (block.blockData.special!=null && block.blockData.special.category == BlockSpecial.BlockSpecialCategory.BlockSpecialBombConverter) {
                LinkNewConverter(block);
            }
        }
        
    }

 
    /// <summary>
    /// Commits the conversion by writing the category into the block data, not just the link
    /// preview.
    /// </summary>
    public void ApplyConverter (Block block)
    {
 
        IList<Vector3> effectPos = speciaBlockManager.specialBombGrid.GetBombBlockEffectPos (block, block.blockData.LinkStateSpecial,false) ;
        ChangeConvert (effectPos, block.blockData.category,true);
    }

}
