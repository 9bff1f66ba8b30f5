/*
 * Filters the block manager's board into new lists, scanning its blocks array in index order and
 * skipping null slots. One method picks plain colored blocks; the other picks every block whose
 * category is not empty.
 */
using System.Collections.Generic;
using UnityEngine;


public class BattleBlockSelector {

    private BlockManager blockManager;

    public BattleBlockSelector(BlockManager blockManager_)
    {
        blockManager = blockManager_;
    }

    public IList<Block> GetNormalColorBlocks()
    {
        IList<Block> tempBlocks = new List<Block>();
        for (int kk = 0; kk < blockManager.blocks.Length; kk++)
        {
            Block temp = blockManager.blocks[kk];
            // The category must lie in the inclusive color range, and the block must carry no
            // attachments. A null attachment list counts as none.
            if (temp != null && (temp.blockData.category >= BlockData.ColorRoot && temp.blockData.category <= BlockData.ColorEnd))
            {
                if (temp.attachments == null || temp.attachments.Count <= 0)
                {
                    tempBlocks.Add(temp);
                }
            }
        }
        return tempBlocks;
    }

    public IList<Block> GetUnEmptyBlocks()
    {
        IList<Block> tempBlocks = new List<Block>();
        for (int kk = 0; kk < blockManager.blocks.Length; kk++)
        {
            Block temp = blockManager.blocks[kk];
            if (temp != null && temp.blockData.category != BlockData.BlockCategory.BlockEmpty)
            {
                tempBlocks.Add(temp);
            }
        }
        return tempBlocks;
    }
}
