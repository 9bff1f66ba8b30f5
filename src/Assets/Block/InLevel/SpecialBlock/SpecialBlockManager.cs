
/// <summary>
/// Routes block link, unlink and activation events to the grid bomb and converter handlers it
/// creates. It also keeps the per-color link counts and BlockManager.ATK_SUM in step: linking a
/// plain block adds its color's attack force, and unlinking subtracts it. Grid bomb links trigger a
/// recheck of bomb link state instead. ClearSpecials ends a link, turning tips into bombs on
/// success and clearing them otherwise.
/// </summary>
public class SpecialBlockManager
{
	public	BlockManager	blockManager;

	public	SpecialBlockBombGrid	specialBombGrid;
	public	SpecialBlockBombColor	specialBombColor;

	public	SpecialBlockConverter	specialConverter;

	public	SpecialBlockManager(BlockManager blockManager_)
	{
		blockManager = blockManager_;
		specialBombGrid = new SpecialBlockBombGrid(this);
		specialBombColor = new SpecialBlockBombColor(this);
		specialConverter = new SpecialBlockConverter(this);
	}

	public	void	LinkToNewBlock(Block newBlock,Block beforeBlock)
	{
		bool isLink = false;

		// A plain block linked after a grid bomb may be taken in by that bomb. When
		// LinkToNewNormalBlock returns true, the block adds no color count and no attack.
		if (beforeBlock != null && beforeBlock.blockData.LinkStateSpecial != null && newBlock.blockData.LinkStateSpecial == null) {
			if(beforeBlock.blockData.LinkStateSpecial.IsGirdBomb())
			{
				isLink = specialBombGrid.LinkToNewNormalBlock(newBlock,beforeBlock);
			}
		} else if (newBlock.blockData.LinkStateSpecial != null) {
			if(newBlock.blockData.LinkStateSpecial.IsGirdBomb())
			{
				isLink = true;
			}else if(newBlock.blockData.LinkStateSpecial.category == BlockSpecial.BlockSpecialCategory.BlockSpecialBombConverter){
				// A converter is registered here and still counted by color below, because isLink
				// stays false.
				specialConverter.LinkNewConverter(newBlock);
			}
		}


		//调入联动方块是否有色彩炸弹
		if(isLink)
		{
			specialBombGrid.ReCheckBombGridLinkState();
		}
		else{
			// The color index is the link category when set, else the block's own category. A
			// block with LinkCategory BlockNone and category 2 counts toward color 2 and adds
			// attackForce[2].
			int index = (int)newBlock.blockData.LinkCategory ;
			if(newBlock.blockData.LinkCategory == BlockData.BlockCategory.BlockNone)
			{
				index = (int)newBlock.blockData.category;
			}
			specialBombGrid.petColorList[index].colorNum ++;
			blockManager.ATK_SUM =blockManager.ATK_SUM+PetSkill.attackForce[index];
			newBlock.AttackValue = PetSkill.attackForce[index];
		}
	}
	
	public	void	UnLinkBlock(Block block,Block lastBlock)
	{
		// Times the unlink and writes the elapsed time to the debug log.
		System.DateTime dtser = System.DateTime.Now;
		bool isLink = false;
		if(block != null && block.blockData.LinkStateSpecial != null){
			if(block.blockData.LinkStateSpecial.IsGirdBomb())
			{
				isLink = true;
				specialBombGrid.UnLinkGridBombBloc(block,lastBlock);
			}else if(block.blockData.LinkStateSpecial.category == BlockSpecial.BlockSpecialCategory.BlockSpecialBombConverter){
				specialConverter.UnLinkConverter(block);
			}
		}


		if(isLink)
		{
			specialBombGrid.ReCheckBombGridLinkState();
		}
		else
		{
			// Reverses LinkToNewBlock's increment so counts and ATK_SUM return to their earlier
			// values. This path reads block, so block must be non-null here.
			int index = (int)block.blockData.LinkCategory ; 
			if(block.blockData.LinkCategory == BlockData.BlockCategory.BlockNone)
			{
				index = (int)block.blockData.category; 
			}
			
			specialBombGrid.petColorList[index].colorNum --;
			blockManager.ATK_SUM -= PetSkill.attackForce[index];
		}

		System.DateTime dtNow = System.DateTime.Now;
		WelrotroLog.Debug((dtNow-dtser).ToString());
	}

	public	void	ActiviteSpeciaBlock(Block block)
	{
		if(block != null && block.blockData.LinkStateSpecial != null){
			if(block.blockData.LinkStateSpecial.IsGirdBomb())
			{
				specialBombGrid.ActivateGridBomb(block, null);
			}else if(block.blockData.LinkStateSpecial.category == BlockSpecial.BlockSpecialCategory.BlockSpecialBombConverter){
				specialConverter.ApplyConverter(block);
			}

		}
	}

	public	void ClearSpecials(bool linkSucess)
	{
		if (linkSucess) {
			specialBombGrid.HiddenShowTipsAndCreateBomb ();
		} else {
			specialBombGrid.ClearSpecials();
		}

		// Color bomb specials are cleared whether or not the link succeeded.
		specialBombColor.ClearSpecials ();
	}

}
