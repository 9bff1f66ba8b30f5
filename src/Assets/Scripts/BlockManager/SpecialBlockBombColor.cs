/*
 * Stores the special-block manager passed to its constructor and checks a block for color bomb
 * activation. It returns early when the block has no special data, is of another category, or has
 * a color size of zero or less.
 */
using UnityEngine;
using LitJson;

public class SpecialBlockBombColor {
	
    public BlockManager blockManager;
	
    public SpecialBlockManager speciaBlockManager;
	
    public SpecialBlockBombColor(SpecialBlockManager speciaBlockManager_){
		
		this.speciaBlockManager = speciaBlockManager_;
		
	}
    public void ActivateColorBomb(Block b) {
        BlockData data = b.blockData;
        if (data.special == null) {
            return;
        }
        if (data.special.category != BlockData.SpecialCategory.ColorBomb || data.special.color_size <= 0) {
            return;
        }
    }
    public void ClearSpecials (){
        
    }
}
