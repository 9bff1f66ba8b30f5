using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using WelroTro;
using WelroTro.Data.PlayerData;

/// <summary>
/// The board of a battle: it holds the blocks, lets the player link three or more of one colour,
/// eliminates the chain, and runs the round that follows (pets attack, blocks drop, pet skills,
/// monster skill, block skills, drop again, shuffle when no chain is left).
/// </summary>
public class BlockManager : MonoBehaviour
{
	public delegate void ItemUseCallBack();

	private enum RoundStep
	{
		Idle,
		Attack,
		DropAfterAttack,
		PetAttack,
		PetSkill,
		MonsterSkill,
		BlockSkill,
		DropAfterSkill,
		Shuffle,
		Win,
	}

	public BattleLogic battleLogic;
	public Transform blocksParent;
	public BlockEvent blockEvent;
	public FenceManager fencManager;
	public BlockParticle particleManager;
	public BlockGroundManager groundManager;
	public BattleItemLogic battleItem;
	public BlockSound blockSound;
	public ComboUI comboUI;
	public MapLaoder mapLoader;
	public BlockBlackMask blackMask;

	public BlockSkillManager skillManager;
	public SpecialBlockManager specialBlockManager;
	public BlockShuff blockShuffle;
	public BlockGuide blockGuide = new BlockGuide();

	public Block[] blocks;
	public ArrayList linkBlocks = new ArrayList();
	// colour of the key / key cage in the chain: a key opens only a cage of its colour
	public BlockData.BlockCategory linkKeyCategory = BlockData.BlockCategory.BlockNone;
	public BlockData.BlockCategory linkKeyCageCategory = BlockData.BlockCategory.BlockNone;

	// attack multiplier of the chain (combo) and the attack it adds up to
	public float ATK_COE = 1f;
	public int ATK_SUM = 0;
	// blocks busy attacking
	public int activeBlockNum = 0;
	// one per elimination; a block is hit once per index
	public int attackIndex = 0;
	// moves used
	public int roundIndex = 0;

	public bool hasLink = false;
	public bool isWinState = false;
	public bool isWinBomb = false;
	public bool isCannonBombDrop = false;
	public bool itemFlag = false;
	public bool enablNoticeBlocks = false;
	public bool DropingBlocks = false;
	public bool IsBlockSkillFlying = false;
	public bool PlayerEventEnable = false;
	public bool PlayerEventEnable_UI = true;

	// block the item in use goes on
	public Block itemSelectBlock { get; set; }

	private static BlockManager _instance = null;
	private RoundStep roundStep = RoundStep.Idle;
	private BlockData.BlockCategory linkCategory = BlockData.BlockCategory.BlockNone;
	private int nextAttackLinkIndex = 0;
	private bool linkAttackSent = false;
	private bool itemUsing = false;
	private PropData usingProp;
	private Transform itemFlagTransform;

	public static BlockManager GetBlockManager()
	{
		return _instance;
	}

	/// <summary>
	/// The player may touch the board and the item buttons.
	/// </summary>
	public bool EventEnable
	{
		get { return PlayerEventEnable && PlayerEventEnable_UI; }
	}

	void Awake()
	{
		_instance = this;
		blockEvent.blockManager = this;
		fencManager.blockManager = this;
		groundManager.blockManager = this;
		comboUI.manager = this;
		blackMask.blockmanager = this;
		mapLoader.manager = this;
	}

	void OnDestroy()
	{
		if (_instance == this)
		{
			_instance = null;
		}
	}

	void Start()
	{
		mapLoader.InitBlockEventEnableData();
		fencManager.LoadFenceFormData();
		mapLoader.LoadBlocksFromData(this);
		mapLoader.InitGrasses();
		groundManager.LoadGroundsFormData();

		specialBlockManager = new SpecialBlockManager(this);
		skillManager = new BlockSkillManager(this);
		blockShuffle = new BlockShuff(this);
		battleLogic.battleMoster.InitMosterData();

		roundStep = RoundStep.Shuffle;
		blockShuffle.CheckNeedShuff();
	}

	void Update()
	{
		if (specialBlockManager == null)
		{
			return;
		}
		specialBlockManager.specialBombGrid.UpDataBombTime();
		if (DropingBlocks)
		{
			BlockMoveLogic.UpDateMoveLogic(this);
		}
		if (enablNoticeBlocks && EventEnable && linkBlocks.Count == 0)
		{
			blockShuffle.UpDate();
		}
		if (roundStep == RoundStep.Attack && linkAttackSent && activeBlockNum <= 0 && specialBlockManager.specialBombGrid.GridBombOver())
		{
			AttackOver();
		}
		if (roundStep == RoundStep.Win && isWinBomb && !DropingBlocks && specialBlockManager.specialBombGrid.GridBombOver())
		{
			isWinBomb = false;
			DropBlocks();
		}
	}

	#region map
	public int GetIndex(int x, int y)
	{
		if (x < 0 || y < 0 || x >= BattleLogic.MAP_SIZE_X || y >= BattleLogic.MAP_SIZE_Y)
		{
			return -1;
		}
		return y * BattleLogic.MAP_SIZE_X + x;
	}

	public Block GetBlockOfPos(int x, int y)
	{
		int index = GetIndex(x, y);
		if (index < 0 || blocks == null || index >= blocks.Length)
		{
			return null;
		}
		return blocks[index];
	}

	public void SetBlockToMap(int x, int y, Block block)
	{
		int index = GetIndex(x, y);
		if (index < 0 || index >= blocks.Length)
		{
			return;
		}
		blocks[index] = block;
	}

	public void RemoveBlockFormMap(int x, int y)
	{
		int index = GetIndex(x, y);
		if (index < 0 || index >= blocks.Length)
		{
			return;
		}
		blocks[index] = null;
	}

	/// <summary>
	/// Blocks still on their way to their cell (dropping or shuffling).
	/// </summary>
	public bool IsBlocksMoving()
	{
		for (int i = 0; i < blocks.Length; i++)
		{
			if (blocks[i] != null && blocks[i].blockMovement != null && blocks[i].blockMovement.isMoveing)
			{
				return true;
			}
		}
		return false;
	}
	#endregion

	#region touch and link
	/// <summary>
	/// The player touches cell (x, y): picks a block for an item, or starts a chain. True when the touch is taken.
	/// </summary>
	public bool TouchBlockBegin(int x, int y)
	{
		if (!EventEnable)
		{
			return false;
		}
		Block block = GetBlockOfPos(x, y);
		if (block == null)
		{
			return false;
		}
		if (itemUsing)
		{
			if (!battleItem.UseChooseItem(block) && ItemNeedSelectBlock())
			{
				SelectItemBlock(block);
			}
			return false;
		}
		if (roundStep != RoundStep.Idle || battleLogic.targetComplete || !block.FirstSelectEnable)
		{
			return false;
		}
		linkBlocks.Clear();
		linkKeyCategory = BlockData.BlockCategory.BlockNone;
		linkKeyCageCategory = BlockData.BlockCategory.BlockNone;
		linkCategory = BlockData.BlockCategory.BlockNone;
		ATK_SUM = 0;
		specialBlockManager.specialBombGrid.ClearPetColorStatistics();
		enablNoticeBlocks = false;
		blockShuffle.isNotice = false;

		linkBlocks.Add(block);
		block.BeLink(null, false);
		specialBlockManager.LinkToNewBlock(block, null);
		SetLinkCategory(block);
		UpdateLinkShow();
		return true;
	}

	/// <summary>
	/// The touch moves to cell (x, y): the block there joins the chain, or the chain steps back.
	/// </summary>
	public void TouchBlockMove(int x, int y)
	{
		if (linkBlocks.Count == 0)
		{
			return;
		}
		Block block = GetBlockOfPos(x, y);
		Block lastBlock = (Block)linkBlocks[linkBlocks.Count - 1];
		if (block == null || block == lastBlock)
		{
			return;
		}
		if (linkBlocks.Count >= 2 && block == (Block)linkBlocks[linkBlocks.Count - 2])
		{
			UnLinkLastBlock();
			return;
		}
		if (!CanLink(lastBlock, block))
		{
			return;
		}
		linkBlocks.Add(block);
		block.BeLink(lastBlock, true);
		specialBlockManager.LinkToNewBlock(block, lastBlock);
		SetLinkCategory(block);
		UpdateLinkShow();
	}

	/// <summary>
	/// The touch ends: a long enough chain is eliminated, a short one is let go.
	/// </summary>
	public void TouchBlockEnd()
	{
		if (linkBlocks.Count == 0)
		{
			return;
		}
		if (linkBlocks.Count >= LinesDefine.LINE_MIN_NUM && linkCategory != BlockData.BlockCategory.BlockNone)
		{
			LinkSuccess();
		}
		else
		{
			CancelLink();
		}
	}

	bool CanLink(Block lastBlock, Block block)
	{
		if (linkBlocks.Contains(block) || !block.LinkEnable)
		{
			return false;
		}
		if (Mathf.Abs(block.blockPosition_X - lastBlock.blockPosition_X) > 1 || Mathf.Abs(block.blockPosition_Y - lastBlock.blockPosition_Y) > 1)
		{
			return false;
		}
		if (!fencManager.LinkEnable(lastBlock, block))
		{
			return false;
		}
		if (block.blockData.changeColor || linkCategory == BlockData.BlockCategory.BlockNone)
		{
			return true;
		}
		return GetLinkCategory(block) == linkCategory;
	}

	static BlockData.BlockCategory GetLinkCategory(Block block)
	{
		if (block.blockData.LinkCategory != BlockData.BlockCategory.BlockNone)
		{
			return block.blockData.LinkCategory;
		}
		return block.blockData.category;
	}

	// the chain takes the colour of its first block that is not a seven colour block
	void SetLinkCategory(Block block)
	{
		if (linkCategory != BlockData.BlockCategory.BlockNone || block.blockData.changeColor)
		{
			return;
		}
		linkCategory = GetLinkCategory(block);
		for (int i = 0; i < blocks.Length; i++)
		{
			Block other = blocks[i];
			if (other != null && !linkBlocks.Contains(other) && !other.blockData.changeColor && GetLinkCategory(other) != linkCategory)
			{
				other.ShowUnableSelect();
			}
		}
	}

	void UnLinkLastBlock()
	{
		Block block = (Block)linkBlocks[linkBlocks.Count - 1];
		linkBlocks.RemoveAt(linkBlocks.Count - 1);
		Block lastBlock = (Block)linkBlocks[linkBlocks.Count - 1];
		specialBlockManager.UnLinkBlock(block, lastBlock);
		block.UnLink();
		if (block.blockData.isColorKey)
		{
			linkKeyCategory = BlockData.BlockCategory.BlockNone;
		}
		if (block.blockData.IsKeyCage(block.attachments))
		{
			linkKeyCageCategory = BlockData.BlockCategory.BlockNone;
		}
		BlockAttachment.ResetBlockCageAttackmentHP(block);
		if (block.blockData.changeColor || !OnlySevenColorLinked())
		{
			UpdateLinkShow();
			return;
		}
		// the block that gave the chain its colour is gone: any colour may follow again
		linkCategory = BlockData.BlockCategory.BlockNone;
		for (int i = 0; i < blocks.Length; i++)
		{
			if (blocks[i] != null && blocks[i].state == Block.BlockState.BlockStateUnableSelect)
			{
				blocks[i].ShowNormal(true);
			}
		}
		UpdateLinkShow();
	}

	bool OnlySevenColorLinked()
	{
		for (int i = 0; i < linkBlocks.Count; i++)
		{
			if (!((Block)linkBlocks[i]).blockData.changeColor)
			{
				return false;
			}
		}
		return true;
	}

	// combo, cage numbers and the attack the pets get ready to make
	void UpdateLinkShow()
	{
		ATK_COE = comboUI.GetATK_COE(linkBlocks.Count);
		BlockAttachment.CheckCageAttackmentHP(this);
		BlockColorType colorType = BlockColorType.blockCategoryToBlockColorType(linkCategory);
		if (colorType != null)
		{
			battleLogic.battlePet.SetPetPREAttack(colorType, specialBlockManager.specialBombGrid.petColorList, (int)(ATK_SUM * ATK_COE));
		}
	}

	void CancelLink()
	{
		blockSound.PlayLinkFail();
		BlockColorType colorType = BlockColorType.blockCategoryToBlockColorType(linkCategory);
		if (colorType != null)
		{
			battleLogic.battlePet.SetPetStand(colorType);
		}
		BlockAttachment.ResetLinkCageAttackmentHP(this);
		linkBlocks.Clear();
		specialBlockManager.ClearSpecials(false);
		ClearLinkState();
		comboUI.HiddenShowCombo();
		enablNoticeBlocks = true;
	}

	void ClearLinkState()
	{
		linkKeyCategory = BlockData.BlockCategory.BlockNone;
		linkKeyCageCategory = BlockData.BlockCategory.BlockNone;
		linkCategory = BlockData.BlockCategory.BlockNone;
		ATK_SUM = 0;
		specialBlockManager.specialBombGrid.ClearPetColorStatistics();
		for (int i = 0; i < blocks.Length; i++)
		{
			Block block = blocks[i];
			if (block == null)
			{
				continue;
			}
			block.blockData.LinkCategory = BlockData.BlockCategory.BlockNone;
			block.blockData.LinkStateSpecial = null;
			block.ShowNormal(true);
		}
	}
	#endregion

	#region elimination round
	void LinkSuccess()
	{
		PlayerEventEnable = false;
		enablNoticeBlocks = false;
		blockShuffle.isNotice = false;
		hasLink = true;
		roundIndex++;
		attackIndex++;
		activeBlockNum = 0;
		nextAttackLinkIndex = 0;
		linkAttackSent = false;
		roundStep = RoundStep.Attack;

		battleLogic.battleMoster.ResetMosterState();
		battleLogic.CaculateComboCount(linkBlocks.Count);
		comboUI.ShowLinkSucessComboWord();
		comboUI.SkeletionAttack();
		blockSound.PlayLinkSucess();
		mapLoader.ChangeBlockGroupWithNewRound(roundIndex);
		specialBlockManager.ClearSpecials(true);
		for (int i = 0; i < blocks.Length; i++)
		{
			Block block = blocks[i];
			if (block != null && !linkBlocks.Contains(block))
			{
				block.ShowNormal(true);
			}
		}
		NextBlockAttack();
	}

	/// <summary>
	/// The next block of the chain attacks; called when the one before it is done.
	/// </summary>
	public void NextBlockAttack()
	{
		if (roundStep != RoundStep.Attack)
		{
			return;
		}
		while (nextAttackLinkIndex < linkBlocks.Count)
		{
			Block block = (Block)linkBlocks[nextAttackLinkIndex++];
			if (block != null)
			{
				block.Attack(attackIndex);
				return;
			}
		}
		linkAttackSent = true;
	}

	// the whole chain and its bombs are done
	void AttackOver()
	{
		roundStep = RoundStep.DropAfterAttack;
		linkBlocks.Clear();
		ClearLinkState();
		comboUI.HiddenShowCombo();
		DropBlocks();
	}

	public void DropBlocks()
	{
		DropingBlocks = true;
		BlockMoveLogic.nextCheckTime = 0;
	}

	/// <summary>
	/// Nothing moved any more: the board is full again.
	/// </summary>
	public void DropBlocksOver()
	{
		DropingBlocks = false;
		switch (roundStep)
		{
			case RoundStep.DropAfterAttack:
				roundStep = RoundStep.PetAttack;
				battleLogic.battlePet.SetPetAttack();
				// the pets attack: each throws what its blocks gave it, or is done at once
				foreach (BattlePetData pet in PetSkill.GetInstance().petList)
				{
					if (pet != null)
					{
						pet.AttackMoster();
					}
				}
				break;
			case RoundStep.BlockSkill:
				if (isCannonBombDrop)
				{
					// the cannons left after a bomb cannon fire now
					isCannonBombDrop = false;
					skillManager.GetSkillBlocks(true);
					skillManager.skillCannon.StartSkill(skillManager.cannonBlocks, skillManager.enableTargetBlocks);
				}
				else
				{
					skillManager.StartCheckBlockSkills(roundIndex);
				}
				break;
			case RoundStep.DropAfterSkill:
				RoundEnd();
				break;
			case RoundStep.Win:
				specialBlockManager.specialBombGrid.WinActivateBomb();
				break;
		}
	}

	public void PetAttackOver()
	{
		if (roundStep != RoundStep.PetAttack)
		{
			return;
		}
		roundStep = RoundStep.PetSkill;
		battleLogic.battlePet.PlayThrowSkill();
	}

	public void PetSkillOver()
	{
		if (roundStep == RoundStep.PetSkill)
		{
			roundStep = RoundStep.MonsterSkill;
			battleLogic.battleMoster.BattleMosterSkill();
		}
		else
		{
			battleItem.PetSkillItemOver();
		}
	}

	public void MonsterSkillOver()
	{
		if (roundStep != RoundStep.MonsterSkill)
		{
			return;
		}
		roundStep = RoundStep.BlockSkill;
		skillManager.StartCheckBlockSkills(roundIndex);
	}

	public void SkillOver()
	{
		if (roundStep != RoundStep.BlockSkill)
		{
			return;
		}
		roundStep = RoundStep.DropAfterSkill;
		DropBlocks();
	}

	void RoundEnd()
	{
		roundStep = RoundStep.Shuffle;
		battleItem.MinusDamageDouble();
		skillManager.NewRound();
		battleLogic.RoundOver();
		if (battleLogic.targetComplete || battleLogic.levelMoves <= roundIndex)
		{
			roundStep = RoundStep.Idle;
			return;
		}
		blockShuffle.CheckNeedShuff();
	}

	public void ShuffMove(Block block, BlockManager blockManager)
	{
		BlockMoveLogic.BlockMovement movement = new BlockMoveLogic.BlockMovement(block, LinesDefine.BATTLE_BLOCK_DROPTIME + block.shuffFlyDelay, block.GetGridCoordinates(), blockManager);
		movement.moveOverCallBack = blockShuffle.MoveOver;
		block.ShuffScale();
		block.SetNewMovement(movement);
	}

	/// <summary>
	/// The board has a chain again (after a check or a shuffle): the player's turn.
	/// </summary>
	public void ShuffOver()
	{
		if (IsBlocksMoving() || roundStep != RoundStep.Shuffle)
		{
			return;
		}
		roundStep = RoundStep.Idle;
		if (battleLogic.targetComplete)
		{
			return;
		}
		PlayerEventEnable = true;
		enablNoticeBlocks = true;
		blockShuffle.noticeDelay = 0;
	}
	#endregion

	#region win
	/// <summary>
	/// Level won: the bombs left on the board go off one after another.
	/// </summary>
	public void WinBom2()
	{
		isWinState = true;
		PlayerEventEnable = false;
		enablNoticeBlocks = false;
		roundStep = RoundStep.Win;
		specialBlockManager.specialBombGrid.WinActivateBomb();
	}

	public void WinBombOver()
	{
		if (roundStep != RoundStep.Win)
		{
			return;
		}
		roundStep = RoundStep.Idle;
		battleLogic.CreateWinFlyReward();
	}
	#endregion

	#region items
	/// <summary>
	/// An item is being used (or no longer): while it is, a touch picks the block it goes on.
	/// </summary>
	public void CheckItemUsing(bool isUsing, ItemUseCallBack callBack, PropData propData)
	{
		itemUsing = isUsing;
		usingProp = isUsing ? propData : null;
		if (!isUsing)
		{
			itemSelectBlock = null;
			DelegeFlagTOUseItemBlock();
		}
		if (PlayerInfo.instance.playerData.playerLightProtect == 2)
		{
			blackMask.ChangeShowHidden(isUsing);
		}
	}

	bool ItemNeedSelectBlock()
	{
		if (usingProp == null)
		{
			return false;
		}
		int skillID = usingProp.Item_Skill_ID;
		return skillID == PropBattleSkill.SKILL_Hammer || skillID == PropBattleSkill.SKILL_Rainbow || skillID == PropBattleSkill.SKILL_Bomb;
	}

	void SelectItemBlock(Block block)
	{
		itemSelectBlock = block;
		DelegeFlagTOUseItemBlock();
		itemFlagTransform = particleManager.CreateBlockUseItemFlag(block, usingProp != null ? usingProp.Item_ID : 0);
	}

	/// <summary>
	/// Removes the mark on the block an item will go on.
	/// </summary>
	public void DelegeFlagTOUseItemBlock()
	{
		if (itemFlagTransform != null)
		{
			Destroy(itemFlagTransform.gameObject);
			itemFlagTransform = null;
		}
	}

	public void RandomSelectBlockToUseItem()
	{
		IList<Block> list;
		if (usingProp != null && usingProp.Item_Skill_ID == PropBattleSkill.SKILL_Rainbow)
		{
			list = GetEnableColorChangeBlockList();
		}
		else
		{
			list = new List<Block>();
			for (int i = 0; i < blocks.Length; i++)
			{
				if (blocks[i] != null && blocks[i].blockData.category != BlockData.BlockCategory.BlockEmpty)
				{
					list.Add(blocks[i]);
				}
			}
		}
		if (list.Count <= 0)
		{
			return;
		}
		SelectItemBlock(list[Random.Range(0, list.Count)]);
	}

	/// <summary>
	/// Blocks a pet skill may turn into a skill block.
	/// </summary>
	public IList<Block> GetEnableSkillBlockList()
	{
		IList<Block> list = new List<Block>();
		for (int i = 0; i < blocks.Length; i++)
		{
			Block block = blocks[i];
			if (block != null && block.blockData.EnableSkillBlock(block))
			{
				list.Add(block);
			}
		}
		return list;
	}

	/// <summary>
	/// Blocks the rainbow item may turn into a seven colour block.
	/// </summary>
	public IList<Block> GetEnableColorChangeBlockList()
	{
		IList<Block> list = new List<Block>();
		for (int i = 0; i < blocks.Length; i++)
		{
			Block block = blocks[i];
			if (block != null && block.blockData.EnableSkillBlock(block) && !block.blockData.changeColor)
			{
				list.Add(block);
			}
		}
		return list;
	}

	public Block GetRandomSkillBlock()
	{
		IList<Block> list = GetEnableSkillBlockList();
		if (list.Count <= 0)
		{
			return null;
		}
		return list[Random.Range(0, list.Count)];
	}
	#endregion

	#region showing while the camera moves
	// greyed while the camera moves to the next monster
	public void ResetBlockShowcolos1()
	{
		for (int i = 0; i < blocks.Length; i++)
		{
			if (blocks[i] != null)
			{
				blocks[i].ColorUnable();
			}
		}
	}

	public void ResetBlockShowcolos()
	{
		for (int i = 0; i < blocks.Length; i++)
		{
			if (blocks[i] != null)
			{
				blocks[i].ColorNormal();
			}
		}
	}

	public void SetDataWithCamereMoveOver()
	{
		blackMask.ChangeShowHidden(false);
		ResetBlockShowcolos();
	}

	// the spine animations on blocks are not covered by the black mask, so they are hidden under it
	public void HiddenBlockSpineAnimation()
	{
		SetBlockSpineAnimationActive(false);
	}

	public void ShowBlockSpineAnimation()
	{
		SetBlockSpineAnimationActive(true);
	}

	void SetBlockSpineAnimationActive(bool active)
	{
		for (int i = 0; i < blocks.Length; i++)
		{
			Block block = blocks[i];
			if (block == null)
			{
				continue;
			}
			if (block.muncherAni != null)
			{
				block.muncherAni.gameObject.SetActive(active);
			}
			if (block.spawnerAni != null)
			{
				block.spawnerAni.SetActive(active);
			}
			if (block.blockCannon != null)
			{
				block.blockCannon.gameObject.SetActive(active);
			}
		}
	}
	#endregion
}
