/*
 * Holds an attachment's settings and narrows a BlockData's selection flags to match them. By
 * default it is a lock with health 1 that allows linking but stops the block from falling.
 */
using UnityEngine;

public class BlockAttachmentData  {

	public enum AttachmentCategory
	{
		AttachmentMucus,
		AttachmentLock,
		AttachmentCage,
		AttachmentKeyCage,
		AttachmentCageBack
	}


	public AttachmentCategory category;
	public bool blockDropEnable;
	public bool blockLinkEnable;
	public string atlasID;
	public int baseScore;
	public int healthValue = 1;
	public bool firstSelectEnable = true;

	
	public BlockAttachmentData()
	{
		category = AttachmentCategory.AttachmentLock;
		blockDropEnable = false;
		blockLinkEnable = true;
	}

	public void SetBlockDataSelection(BlockData data)
	{
		// Flags are only ever lowered here: an existing false stays false, and shuffle, nearby
		// highlight and reverse match are always turned off.
		data.selectionProperties.selectable = data.selectionProperties.selectable && blockLinkEnable;
		data.selectionProperties.canBeFirstInChain = data.selectionProperties.canBeFirstInChain && blockLinkEnable;
		data.selectionProperties.canFall = data.selectionProperties.canFall && blockDropEnable;
		data.selectionProperties.canShuffle = false;
		data.selectionProperties.highlightedByNearbyChain = false;
		data.selectionProperties.reverseMatch = false;

		if (!firstSelectEnable)
		{
			data.selectionProperties.canBeFirstInChain = false;
		}

	}
}
