/*
 * Drives one overlay on a board block (mucus, lock, cage or key cage): it picks the sprite for its
 * category and remaining health, takes hits through BeAttack, and removes itself from its Block
 * when health runs out. Removal happens either on the next Update or, for a lock hit by its own
 * chain, after an Animator state that ends in AnimationOver. Static helpers walk
 * BlockManager.linkBlocks to preview cage counters while a chain is drawn and to restore them
 * afterwards.
 */
using UnityEngine;
using Spine;
using System.Collections.Generic;

public class BlockAttachment : MonoBehaviour {

	public BlockAttachmentData data;
	public SkeletonAnimation	 _skelenation;
	public Block block;
	public string imageName;

	/// <summary>
	/// Prefab that ChangetSate1 clones to play the mucus Spine animation in place of the sprite.
	/// </summary>
	public OneTimeSpineAni skeletion;

	/// <summary>
	/// When true, mucus setup plays the Spine animation through ChangetSate1; when false, only the
	/// sprite is set.
	/// </summary>
	public bool yesorno;

	public SpriteRenderer spriteRender;
	public SpriteRenderer spriteRender2;
	/// <summary>
	/// Value shown on the counter; for cages, CheckLessHealthValue lowers it by the damage the
	/// current chain would deal, and BeAttack uses it to size the hit.
	/// </summary>
	public int showLessHealth;

	public BlockAttachmentNum num;

	/// <summary>
	/// Set in BeAttack and consumed on the next Update, so the block is notified, and the
	/// attachment destroyed, outside the attack call.
	/// </summary>
	private bool delayAniOver = false;
	private bool delayDestory = false;

	void Start()
	{
		if (data.category == BlockAttachmentData.AttachmentCategory.AttachmentCage)
		{
			num.gameObject.SetActive(true);
			num.ShowNum(data.healthValue);
		}
		else
		{
			num.gameObject.SetActive(false);
		}
    }
	
	void Update () {

		// Notifies the block as if the lock animation had ended, then destroys the attachment only
		// if the hit was lethal.
		if (delayAniOver)
		{
			delayAniOver = false;
			block.AttackAttachmentAniOver("LockDestory");

	        if(delayDestory)
	        	DestroySelf();
		}
	}

	/// <summary>
	/// Unregisters from the block before destroying. A key cage also lowers the level's key-cage
	/// target by one, and a lock spawns a one-shot Spine effect at its own local position under the
	/// same parent.
	/// </summary>
	public void DestroySelf()
	{
		block.RemoveAttachment(this);

		if (data.category == BlockAttachmentData.AttachmentCategory.AttachmentKeyCage)
		{
			block.blockManager.battleLogic.targetManager.SubTargetNum(LevelTarget.TargetType.TargetKeyCage, 1);
		}

		if(data.category == BlockAttachmentData.AttachmentCategory.AttachmentLock)
        {
            OneTimeSpineAni skelenation = Instantiate(block.blockManager.particleManager.Lanzidonghua) as OneTimeSpineAni;
            skelenation.transform.parent = this.gameObject.transform.parent;
            skelenation.transform.localScale = new Vector3(0.55f, 0.55f, 0.55f);
            skelenation.transform.localPosition = transform.localPosition;
            skelenation.PlayerAnimation("lanzixiaochu");
            skelenation.SetAnimationTimeScale(LinesDefine.BATTLE_CHARACTER_TIMESCALE);
        }

		Destroy(gameObject);
	}

	public bool ChangeToBombEnable()
	{
		if(data.category == BlockAttachmentData.AttachmentCategory.AttachmentLock ||
		   data.category == BlockAttachmentData.AttachmentCategory.AttachmentCage ||
			data.category == BlockAttachmentData.AttachmentCategory.AttachmentKeyCage) {
				return false;
		}

		return true;
	}

	public bool BombEnable()
	{
		return false;
	}

	public void SetAttachmentData(BlockAttachmentData data_,bool _yesorno)
	{
		yesorno = _yesorno;
		data = data_;
		ShowAttachmentData();
	}

	public void ShowAttachmentData()
	{
		// Mucus and lock get fixed sorting orders from LinesDefine; other categories keep the
		// renderer's current order.
		if ((int)data.category == (int)BlockAttachmentData.AttachmentCategory.AttachmentMucus)
		{
			spriteRender.sortingOrder = LinesDefine.ATTACHMENT_MUCUS;
        }
		else if (data.category == BlockAttachmentData.AttachmentCategory.AttachmentLock)
        {
            spriteRender.sortingOrder = LinesDefine.ATTACHMENT_LOCK;
        }
		ChangetState();
	}

	public void ChangetState()
	{
		if ((int)data.category == (int)BlockAttachmentData.AttachmentCategory.AttachmentMucus)
		{
		    if(yesorno == true)
			{
				imageName = "粘液";
				ChangetSate1(data.healthValue); 
			}
		    else if(yesorno == false)
			{
				imageName = "粘液";
		    }

		}
		else if (data.category == BlockAttachmentData.AttachmentCategory.AttachmentLock)
        {
			imageName = "篮子";
            spriteRender2.gameObject.SetActive(true);
            spriteRender2.sprite = WelroTro.WelrotroSprite.LoadSprite("篮子后", "Blocks");
            
        }
		else if (data.category == BlockAttachmentData.AttachmentCategory.AttachmentKeyCage)
		{
			imageName = "key_cage_attachment";
		}
		else if (data.category == BlockAttachmentData.AttachmentCategory.AttachmentCage)
		{
			imageName = "cage_attachment";
		}

		// Mucus and lock sprites are named by health, so a lock with healthValue 2 loads its base
		// name plus "_2".
		if ((int)data.category == (int)BlockAttachmentData.AttachmentCategory.AttachmentMucus ||
		    data.category == BlockAttachmentData.AttachmentCategory.AttachmentLock)
		{
			imageName = imageName + "_" + data.healthValue;
		}
		
	    spriteRender.sprite = WelroTro.WelrotroSprite.LoadSprite(imageName, "Blocks");	

	}

	/// <summary>
	/// Hides the sprite and plays slime_N under this object for health 1 to 3; other values keep
	/// the prefab's animation name. CompleteDelegate later destroys the clone and shows the sprite
	/// again.
	/// </summary>
	public void ChangetSate1(int i)
	{
		spriteRender.enabled = false;
		OneTimeSpineAni obj = Instantiate(skeletion) as OneTimeSpineAni;
		
		_skelenation = obj.GetComponent<SkeletonAnimation>();

		_skelenation.transform.parent = gameObject.transform;
		_skelenation.transform.localPosition = Vector3.zero;
		_skelenation.transform.localScale = new Vector3(1f, 1f, 1f);
		
		if(i == 1)
		{
			_skelenation.AnimationName = "slime_1";
		}
		if(i == 2)
		{
			_skelenation.AnimationName = "slime_2";
		}
		if(i == 3)
		{
			_skelenation.AnimationName = "slime_3";
		}
		
		_skelenation.state.Complete += CompleteDelegate;
	}
	
	public void CompleteDelegate(Spine.AnimationState state, int trackIndex, int loopCount)
	{
		Destroy(_skelenation.gameObject);
		spriteRender.enabled = true;
	}

	/// <summary>
	/// Always returns false; its effects are on health, score and the destroy flags. Lock and cage
	/// ignore hits that are neither bombs nor from their own chain. A key cage takes only own-chain
	/// hits, and when the key categories differ it delays the block and lowers activeBlockNum
	/// instead.
	/// </summary>
	public bool BeAttack(int attackValue,bool isBomb, bool isSelfAttack)
	{
		if(data.category == BlockAttachmentData.AttachmentCategory.AttachmentLock && !isSelfAttack && !isBomb) {
			return false;
		}

		if(data.category == BlockAttachmentData.AttachmentCategory.AttachmentCage && !isSelfAttack && !isBomb) {
			return false;
		}
			
		if(data.category == BlockAttachmentData.AttachmentCategory.AttachmentKeyCage) {
			if(!isSelfAttack) {
				return false;
			}

			if(block.blockManager.linkKeyCategory != block.blockManager.linkKeyCageCategory) {
				block.delayForNext = true;
				block.blockManager.activeBlockNum -= 1;
				return false;
			}
		}

		// A cage takes its whole previewed damage at once: health 5 shown as 2 loses 3.
		if(data.category == BlockAttachmentData.AttachmentCategory.AttachmentCage)
		{
			attackValue = data.healthValue - showLessHealth;
		}

        if ((int)data.category == (int)BlockAttachmentData.AttachmentCategory.AttachmentMucus)
        {
            block.blockManager.blockSound.PlayBeAttackSound("Match_Mucus");
        }
        else if (data.category == BlockAttachmentData.AttachmentCategory.AttachmentLock)
        {
            block.blockManager.blockSound.PlayBeAttackSound("Match_Clip");
        }

        block.blockManager.particleManager.ShowBeAttackAttachment(this);

		data.healthValue -= attackValue;
		ReSetHealthValue();
		
		// A bomb destroys the attachment whatever health remains. A lock hit by its own chain
		// starts the Animator destroy state, which ends in AnimationOver; every other lethal case
		// is destroyed on the next Update.
		if (data.healthValue <= 0 || isBomb)
		{
			block.blockManager.battleLogic.AddSocre(data.baseScore, 0);

            if (data.category == BlockAttachmentData.AttachmentCategory.AttachmentLock && isSelfAttack)
            {
                this.gameObject.GetComponent<Animator>().SetBool("showDestory", true);
            }
            else
            {
                delayAniOver = true;
                delayDestory = true;
                
            }
            return  false;
		}

		if ((int)data.category == (int)BlockAttachmentData.AttachmentCategory.AttachmentMucus ||
		    data.category == BlockAttachmentData.AttachmentCategory.AttachmentLock)
		{
			// Strips the old _health suffix before appending the new one, so base_3 hit for 1
			// becomes base_2.
			int index = imageName.IndexOf("_");
			if (index >= 0)
			{
				imageName = imageName.Remove(index);
			}
			imageName = imageName + "_" + data.healthValue;
			spriteRender.sprite = WelroTro.WelrotroSprite.LoadSprite(imageName, "Blocks");
		}

		// A surviving attachment hit by its own chain still notifies the block through
		// AttackAttachmentAniOver on the next Update.
		if (isSelfAttack)
		{
			delayAniOver = true;
		}

		return  false;
    }

	public void ReSetHealthValue()
	{
		showLessHealth = data.healthValue;
		num.ShowNum(showLessHealth);
	}

	/// <summary>
	/// Each other linked block of this block's category adds ATTACHMENT_COLORC_CAGE_NORMAL, or
	/// ATTACHMENT_COLORC_CAGE_Bomb if it is a grid or color bomb. The shown value is health minus
	/// that sum, floored at 0: health 5 with two normal links worth 1 each shows 3.
	/// </summary>
	public void CheckLessHealthValue()
	{
		if (data.category != BlockAttachmentData.AttachmentCategory.AttachmentCage)
		{
			return;
		}

		int otherAttachHealth = 0;
		for (int i = 0; i < block.blockManager.linkBlocks.Count; i++)
		{
			Block checkBlock = (Block)block.blockManager.linkBlocks[i];
			if (checkBlock == block)
			{
				continue;
			}

			if (block.blockData.category == checkBlock.blockData.category)
			{
				if (checkBlock.blockData.LinkStateSpecial != null)
				{
					if (checkBlock.blockData.LinkStateSpecial.IsGirdBomb() || checkBlock.blockData.LinkStateSpecial.isColorBomb)
					{
						otherAttachHealth += LinesDefine.ATTACHMENT_COLORC_CAGE_Bomb;
						continue;
					}
                }
				otherAttachHealth += LinesDefine.ATTACHMENT_COLORC_CAGE_NORMAL;
			}
		}
		showLessHealth = data.healthValue - otherAttachHealth;
        showLessHealth = Mathf.Max(0, showLessHealth);
		num.ShowNum(showLessHealth);
	}

	public void AnimationOver(string value)
	{
		if (value == null || value.Equals(string.Empty))
		{
			return;
		}

		// Unregisters and destroys first, then passes the same string on to the block.
		if (value.Equals("LockDestory") && block != null)
		{
			DestroySelf();
			block.AttackAttachmentAniOver(value);
		}
	}

    public void SetAttachmentSortingOrder(int newOrder)
	{
	
		spriteRender.sortingOrder = newOrder;
		num.SetSortingOrder(newOrder + 1);
	}

	public static void ResetBlockCageAttackmentHP(Block block)
	{
		if (block.attachments != null)
		{
			for (int i = 0; i < block.attachments.Count; i++)
			{
				BlockAttachment attachment = block.attachments[i];
				attachment.ReSetHealthValue();
			}
		}
	}

	/// <summary>
	/// Refreshes every cage preview in the current chain; ResetLinkCageAttackmentHP undoes this by
	/// setting each shown value back to the real health.
	/// </summary>
	public static void CheckCageAttackmentHP(BlockManager blockManager)
	{
		for (int i = 0; i < blockManager.linkBlocks.Count; i++)
		{
			Block block = (Block)blockManager.linkBlocks[i];
			if (block.attachments != null)
			{
				for (int j = 0; j < block.attachments.Count; j++)
				{
					BlockAttachment attachment = block.attachments[j];
					attachment.CheckLessHealthValue();
				}
			}
		}
	}

	public static void ResetLinkCageAttackmentHP(BlockManager blockManager)
	{
		for (int i = 0; i < blockManager.linkBlocks.Count; i++)
		{
			Block block = (Block)blockManager.linkBlocks[i];
			if (block.attachments != null)
			{
				for (int j = 0; j < block.attachments.Count; j++)
				{
					BlockAttachment attachment = block.attachments[j];
					attachment.ReSetHealthValue();
				}
			}
		}
	}

	/// <summary>
	/// Returns the first attachment of that category, or null; the block's attachments list must
	/// not be null.
	/// </summary>
	public static BlockAttachment GetBlockAttachment(Block block, BlockAttachmentData.AttachmentCategory attachmentCategory)
	{
		for (int i = 0; i < block.attachments.Count; i++)
		{
			BlockAttachment attachment = block.attachments[i];
			if (attachment.data.category == attachmentCategory)
			{
				return attachment;
			}
		}
		return null;
	}
}
