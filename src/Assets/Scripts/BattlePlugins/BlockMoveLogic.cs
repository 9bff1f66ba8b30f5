/*
 * Runs the gravity step of a block grid. UpDateMoveLogic counts down a timer and, whenever it runs
 * out, calls CheckBlocksDrop. That pass scans every cell, asks GetBlockDropPos where each
 * droppable block should go, and gives the block a BlockMovement that animates it there.
 * GetBlockDropPos tries straight down first, then a diagonal slide through DropLeft or DropRight,
 * and the side tried first alternates per column. Empty top-row cells get new blocks, and a pass
 * that moves nothing tells the manager dropping is over.
 */
using UnityEngine;

public class BlockMoveLogic
{
	/// <summary>
	/// Subtracted from the drop period to get each movement's duration, so with zero the slide
	/// lasts exactly one pass interval.
	/// </summary>
	public static float BlockDropDelay = 0;
	/// <summary>
	/// Seconds left until the next drop pass; starting at 0 makes the first update run a pass at
	/// once.
	/// </summary>
	public static float nextCheckTime = 0;

	/// <summary>
	/// Pass counter handed to DropToNext; a block whose own dropIndex already equals it is skipped
	/// for the rest of the pass.
	/// </summary>
	public static int dropIndex = 0;
	/// <summary>
	/// Per-column toggle read by GetBlockDropPos, indexed by blockPosition_X, so columns must stay
	/// below 11.
	/// </summary>
	public static int[] dropSide = new int[11];

	public static void UpDateMoveLogic(BlockManager blockManager)
	{
		if (nextCheckTime <= 0)
		{
			CheckBlocksDrop(blockManager);
			nextCheckTime = LinesDefine.BATTLE_BLOCK_DROPTIME;
		}
		nextCheckTime -= Time.deltaTime;		
	}

	public static void CheckBlocksDrop(BlockManager blockManager)
	{
		dropIndex++;
		bool BlockMove = false;

		for (int x = 0; x < BattleLogic.MAP_SIZE_X; x++)
		{
			for (int y = 0; y < BattleLogic.MAP_SIZE_Y; y++)
			{
				if (x == 3 && y == 3)
				{
					Debuger.Log("aaa");
				}
				// Blocks are stored row-major, e.g. with MAP_SIZE_X 9 the cell (2,3) is index
				// 3*9+2 = 29.
				Block block = blockManager.blocks[y * BattleLogic.MAP_SIZE_X + x];
				if (block != null && block.DropEnable && block.dropIndex != dropIndex)
				{
					Vector2 targetPos = GetBlockDropPos(blockManager, block);
					// The target is the block's own cell, so it cannot move; a false DropEnd still
					// counts the pass as active.
					if ((int)targetPos.x == block.blockPosition_X && (int)targetPos.y == block.blockPosition_Y)
					{
						if (!block.DropEnd())
						{
							BlockMove = true;
						}
						continue;
					}
					else
					{
						BlockMovement movement = new BlockMovement(block, LinesDefine.BATTLE_BLOCK_DROPTIME - BlockDropDelay, targetPos, blockManager);
						block.DropToNext(movement, dropIndex);
						BlockMove = true;
					}
				}
			}
		}

		//New the next row
		for (int x = 0; x < BattleLogic.MAP_SIZE_X; x++)
		{
			// Spawns only into an empty top-row cell that has no horizontal fence, creating the
			// block from the row just above the grid.
			if (blockManager.GetBlockOfPos(x, BattleLogic.MAP_SIZE_Y - 1) == null &&
				blockManager.fencManager.GetFenceHorizontal(x, BattleLogic.MAP_SIZE_Y - 1) == null)
			{
				Block block = blockManager.mapLoader.CreateBlockOfGameDrop(blockManager, x, BattleLogic.MAP_SIZE_Y - 1, x, BattleLogic.MAP_SIZE_Y);
				BlockMovement movement = new BlockMovement(block, LinesDefine.BATTLE_BLOCK_DROPTIME - BlockDropDelay, block.GetGridCoordinates(), blockManager);
				block.DropToNext(movement, dropIndex);
				BlockMove = true;
			}
		}

		// Reached only when no block moved, none was unfinished and nothing spawned.
		if (!BlockMove)
		{
			blockManager.DropBlocksOver();
		}
	}

	/// <summary>
	/// Get the drop pos of the block.
	/// </summary>
	/// <returns>The block drop position.</returns>
	/// <param name="block">Block.</param>
	public static Vector2 GetBlockDropPos(BlockManager blockManager, Block block)
	{
		Vector2 result_pos = block.GetGridCoordinates();
		// Bottom-row blocks stay in their own cell.
		if (block.blockPosition_Y <= 0)
		{
			return result_pos;
		}

		Fence horizontalFence = blockManager.fencManager.GetFenceHorizontal(block.blockPosition_X, block.blockPosition_Y - 1);
		Block nextBlock = blockManager.GetBlockOfPos(block.blockPosition_X, block.blockPosition_Y - 1);

		// Straight drop needs both an empty cell below and no horizontal fence there, e.g. a block
		// at (4,5) checks (4,4).
		if (nextBlock == null && horizontalFence == null)
		{
			//No obstacle .So drop 1 floor.
			return new Vector2(block.blockPosition_X, block.blockPosition_Y - 1);
		}
		else
		{
			// An obstacle-category block resting on a non-empty block never slides sideways.
			if (nextBlock != null && nextBlock.blockData.category != BlockData.BlockCategory.BlockEmpty
				&& block.blockData.category == BlockData.BlockCategory.BlockDropObstacle)
			{
				//There is a obstacle.And the block can not drop to side.
				return result_pos;
			}

			// Local name shadows the static pass counter. The first blocked block in a column
			// reads 0, flips it to 1 and tries left then right; the next one tries right then
			// left.
			int dropIndex = dropSide[block.blockPosition_X];
			if (dropIndex == 0)
			{
				dropSide[block.blockPosition_X] = 1;
				Vector2 side_pos = DropLeft(blockManager, block);
				// An x of -1 is the "no way" result of DropLeft and DropRight.
				if (side_pos.x != -1)
				{
					return side_pos;
				}
				side_pos = DropRight(blockManager, block);
				if (side_pos.x != -1)
				{
					return side_pos;
				}
			}
			else
			{
				dropSide[block.blockPosition_X] = 0;
				Vector2 side_pos = DropRight(blockManager, block);
				if (side_pos.x != -1)
				{
					return side_pos;
				}
				side_pos = DropLeft(blockManager, block);
				if (side_pos.x != -1)
				{
					return side_pos;
				}
			}
		}

		return result_pos;
	}

	/// <summary>
	/// The block drop to left.is the left line has a way.
	/// </summary>
	/// <returns>The left.</returns>
	/// <param name="block">Block.</param>
	public static Vector2 DropLeft(BlockManager blockManager, Block block)
	{
		// The slide target is the diagonal cell (x-1, y-1): it must be empty, reachable through
		// the fences, and not already fed from above.
		if (block.blockPosition_X > 0)
		{
			Block leftBlock = blockManager.GetBlockOfPos(block.blockPosition_X - 1, block.blockPosition_Y - 1);
			if (leftBlock == null)
			{
				bool af = blockManager.fencManager.LinkEnable(new Vector2(block.blockPosition_X, block.blockPosition_Y), 
					new Vector2(block.blockPosition_X - 1, block.blockPosition_Y - 1));
				if (af)
				{
					// Refuses the slide when a block above in that column would fall into the cell
					// itself.
					bool LineHasBlock = HasDropBlockInLine(block.blockPosition_X - 1, block.blockPosition_Y - 1, blockManager);
					if (!LineHasBlock)
					{
						return new Vector2(block.blockPosition_X - 1, block.blockPosition_Y - 1);
					}
				}
			}
		}
		return new Vector2(-1, -1);
	}

	/// <summary>
	/// The block drop right.Is the right line has a way.
	/// </summary>
	/// <returns>The right.</returns>
	/// <param name="block">Block.</param>
	public static Vector2 DropRight(BlockManager blockManager, Block block)
	{
		// Mirror of DropLeft, bounded by the last column.
		if (block.blockPosition_X < BattleLogic.MAP_SIZE_X - 1)
		{
			Block rightBlock = blockManager.GetBlockOfPos(block.blockPosition_X + 1, block.blockPosition_Y - 1);
			if (rightBlock == null)
			{
				bool af = blockManager.fencManager.LinkEnable(new Vector2(block.blockPosition_X, block.blockPosition_Y),
					new Vector2(block.blockPosition_X + 1, block.blockPosition_Y - 1));
				if (af)
				{
					bool LineHasBlock = HasDropBlockInLine(block.blockPosition_X + 1, block.blockPosition_Y - 1, blockManager);
					if (!LineHasBlock)
					{
						return new Vector2(block.blockPosition_X + 1, block.blockPosition_Y - 1);
					}
				}
			}
		}
		return new Vector2(-1, -1);
	}

	/// <summary>
	/// Is the line has a way.
	/// </summary>
	/// <returns><c>true</c> if has drop block in line the specified pos_X target_y; otherwise, <c>false</c>.</returns>
	/// <param name="pos_X">Position x.</param>
	/// <param name="target_y">Target y.</param>
	public static bool HasDropBlockInLine(int pos_X, int target_y, BlockManager blockManager)
	{
		// Returns true when the target cell is occupied, so the slide is refused.
		Block block = blockManager.GetBlockOfPos(pos_X, target_y);
		if (block != null)
		{
			return true;
		}

		// A result of -1 means no horizontal fence above the target in this column, so the scan
		// runs to the top row.
		int nextFence = blockManager.fencManager.GetNextHorizontalFenceIndexInLine(pos_X, target_y);
		if (nextFence == -1)
		{
			nextFence = BattleLogic.MAP_SIZE_Y;
			// With no fence, a column empty from the target to the top returns true.
			bool lineNoGBlock = true;
			for (int y = target_y; y < BattleLogic.MAP_SIZE_Y; y++)
			{
				Block block_ = blockManager.GetBlockOfPos(pos_X, y);
				if (block_ != null)
				{
					lineNoGBlock = false;
					break;
				}
			}
			if (lineNoGBlock)
			{
				return true;
			}
		}
		// The first block found upward decides the result: a non-droppable block returns false,
		// and a droppable one returns true; finding no block also returns false.
		for (int y = target_y; y < nextFence; y++)
		{
			Block block_ = blockManager.GetBlockOfPos(pos_X, y);
			if (block_ != null && block_.DropEnable == false)
			{
				return false;
			}
			if (block_ != null && block_.DropEnable == true)
			{
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Moves a block's local position toward a target at a constant velocity and calls
	/// moveOverCallBack on arrival.
	/// </summary>
	public class BlockMovement : object
	{
		public delegate void MoveOver(BlockMovement movement);
		public MoveOver moveOverCallBack;

		public Vector2 TargetPos;
		public Vector2 TargetBlockPos;
		public Block block;
		public float speed_X = 0;
		public float speed_Y = 0;
		public float moveTime = 0;
		public BlockManager blockManager = null;
		public bool isMoveing = false;

		public BlockMovement(Block block_, float moveTime_, Vector2 TargetBlockPos_, BlockManager blockManager_)
		{
			block = block_;
			blockManager = blockManager_;
			moveTime = moveTime_;
			TargetBlockPos = TargetBlockPos_;
			TargetPos = blockManager.blockEvent.GetPositionOfBlockPosition(TargetBlockPos_);
			// Velocity is distance over duration, e.g. from y 0 to y -100 over 0.2 s gives speed_Y
			// -500 per second.
			speed_X = (TargetPos.x - block.transform.localPosition.x) / moveTime;
			speed_Y = (TargetPos.y - block.transform.localPosition.y) / moveTime;
			isMoveing = true;
		}

		/// <summary>
		/// Takes a local position directly and leaves TargetBlockPos at its default.
		/// </summary>
		public BlockMovement(Block block_, float moveTime_, Vector3 TargetPos_, BlockManager blockManager_)
		{				
			block = block_;
			blockManager = blockManager_;
			moveTime = moveTime_;
			TargetPos = new Vector2 (TargetPos_.x, TargetPos_.y);
			speed_X = (TargetPos.x - block.transform.localPosition.x) / moveTime;
			speed_Y = (TargetPos.y - block.transform.localPosition.y) / moveTime;
			isMoveing = true;
		}

		public void UpDatePosition()
		{
			if (!isMoveing)
			{
				return;
			}

			Vector3 moveSpeed = new Vector3(Time.deltaTime / 1f * speed_X, Time.deltaTime / 1f * speed_Y, 0);
			// Snaps to the target once the remaining distance is within one frame's step and
			// zeroes that axis, so the block does not overshoot.
			if (Mathf.Abs(TargetPos.x - block.transform.localPosition.x) <= Mathf.Abs(moveSpeed.x))
			{
				moveSpeed.x = TargetPos.x - block.transform.localPosition.x;
				speed_X = 0;
			}

			if (Mathf.Abs(TargetPos.y - block.transform.localPosition.y) <= Mathf.Abs(moveSpeed.y))
			{
				moveSpeed.y = TargetPos.y - block.transform.localPosition.y;
				speed_Y = 0;
			}
			block.transform.localPosition = block.transform.localPosition + moveSpeed;

			// Arrival needs both axes zeroed; isMoveing is cleared before the callback runs.
			if (isMoveing && speed_X == 0 && speed_Y == 0)
			{
				isMoveing = false;

				if (moveOverCallBack != null)
				{
					moveOverCallBack(this);
				}
			}
		}
	}
}
