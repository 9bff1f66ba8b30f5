/*
 * Fires cannon blocks at nearby cells during a skill turn. StartSkill walks the cannon list from
 * attackCannonIndex and picks a random target for each cannon. It hands the flight to that cannon
 * and removes the target from the eligible list. Each landing calls CannonAttackOver, which lowers
 * the in-flight count. At zero, a black bomb landing drops blocks and a spawner landing calls
 * StartSkill again on the skill manager's cannon. If no cannon fires, the skill manager's Next
 * runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class SkillBlockCannon
{
    public BlockSkillManager skillManager;
    /// <summary>
    /// Target cells chosen in the current StartSkill call; the list is cleared at the start of each
    /// call.
    /// </summary>
    private IList<Vector2> selectedPos = new List<Vector2>();
    public int attackCannonNum;
    /// <summary>
    /// Index of the next cannon to examine. It persists across calls, so a later StartSkill
    /// continues where the previous one stopped.
    /// </summary>
    public int attackCannonIndex;

    public SkillBlockCannon (BlockSkillManager skillManager_){
    	skillManager = skillManager_;
    }
    
    /// <summary>
    /// Collects eligible, in-bounds blocks at distance _n along both axes and both diagonals. With
    /// _n = 1 from (3,3) the candidates are (3,2), (3,4), (2,3), (4,3), (4,4), (4,2), (2,4) and
    /// (2,2).
    /// </summary>
    public void SetSkillRange(IList<Vector2> targets, IList<Block> enableTargetBlocks, Block block, BlockManager manager, int _n){
        AddBlockToTar(targets, enableTargetBlocks, block.blockPosition_X ,block.blockPosition_Y - _n, manager);
        AddBlockToTar(targets, enableTargetBlocks, block.blockPosition_X ,block.blockPosition_Y + _n, manager);
        AddBlockToTar(targets, enableTargetBlocks, block.blockPosition_X - _n,block.blockPosition_Y, manager);
        AddBlockToTar(targets, enableTargetBlocks, block.blockPosition_X + _n,block.blockPosition_Y, manager);
        AddBlockToTar(targets, enableTargetBlocks, block.blockPosition_X + _n,block.blockPosition_Y + _n, manager);
        AddBlockToTar(targets, enableTargetBlocks, block.blockPosition_X + _n,block.blockPosition_Y - _n, manager);
        AddBlockToTar(targets, enableTargetBlocks, block.blockPosition_X - _n,block.blockPosition_Y + _n, manager);
        AddBlockToTar(targets, enableTargetBlocks, block.blockPosition_X - _n,block.blockPosition_Y - _n, manager);
    }

    public void StartSkill(IList<Block> cannons, IList<Block> enableTargetBlocks){
        selectedPos.Clear();
        BlockManager manager = skillManager.blockManager;
        IList<Vector2> targets = new List<Vector2>();
        bool attackBomCannon = false;
		bool attackBasicCannon = false;
		bool attackBasicDone = false;
        attackCannonNum = 0;
        // attackCannonIndex advances together with i, so after the loop it points past the last
        // cannon examined.
        for (int i=attackCannonIndex; i<cannons.Count; i++){
            attackCannonIndex += 1;
            targets.Clear();
            Block cannon = cannons[i];
            // A cannon with any attachment is skipped but still counts as examined.
            if(cannon.attachments != null && cannon.attachments.Count>0)
                continue;
            if (enableTargetBlocks.Count > 0){
                if (cannon.blockData.cannonball.cannType == BlockCannonball.CANNON_TYPE.BOMB){
                    // A bomb cannon reached after a marsh cannon has fired in this call is left
                    // for the next call; stepping the index back makes it the first cannon
                    // examined then.
                    if(attackBasicDone)
                    {
                        attackCannonIndex -= 1;
                        return;
                    }
                    Block b = manager.GetBlockOfPos(cannon.blockPosition_X ,cannon.blockPosition_Y - 1);
                    // A bomb cannon aims only at the cell at y minus one. That cell qualifies if
                    // it is empty or holds a block that allows skill blocks, and it need not be in
                    // the eligible list.
                    if(b == null || b.blockData.EnableSkillBlock(b))
                        targets.Add(new Vector2(cannon.blockPosition_X, cannon.blockPosition_Y - 1));
				} else if (cannon.blockData.cannonball.cannType == BlockCannonball.CANNON_TYPE.MARSH) {
					SetSkillRange (targets, enableTargetBlocks, cannon, manager, 1);
				}
                if (targets.Count > 0){
                    Vector2 targetBlock = targets[UnityEngine.Random.Range(0, targets.Count)];
                    Block block = manager.GetBlockOfPos((int)targetBlock.x, (int)targetBlock.y);
                    Vector2 pos = manager.blockEvent.GetPositionOfBlockPosition(targetBlock);
                    Vector3 targetPos = new Vector3(pos.x, pos.y, 0);
                    BlockData data = WelroTro.Data.Customs.ElementDataList.GetInstance().GetBlockForElement(WelroTro.Data.Customs.ElementDataList.GetInstance().GetElementForID(cannon.blockData.cannonball.elementID), string.Empty );
                    BlockCannonball cannonball = null;
                    if (block != null && block.blockCannon != null && block.blockCannon.cannonball != null) {
                        cannonball = block.blockCannon.cannonball;
                    }
                    cannon.blockCannon.SetSkillBlockFlyDatas(targetBlock, targetPos, block, data, this, cannonball);
                    cannon.blockCannon.ShowAttack_left();
                    selectedPos.Add(targetBlock);
                    // Removing the hit block stops later cannons in this call from choosing it
                    // again.
                    if(block != null)
                        enableTargetBlocks.Remove(block);
                    attackCannonNum += 1;
                    
                    // A bomb cannon ends the call as soon as it fires, so the sounds and the Next
                    // check at the end are skipped.
                    if(cannon.blockData.cannonball.cannType == BlockCannonball.CANNON_TYPE.BOMB)
                    {
                        attackBomCannon = true;
                        skillManager.blockManager.blockSound.PlayerBombCanon();
                        return;
                    } else if(cannon.blockData.cannonball.cannType == BlockCannonball.CANNON_TYPE.BASIC) {
                        attackBasicCannon = true;
                    } else if (cannon.blockData.cannonball.cannType == BlockCannonball.CANNON_TYPE.MARSH) {
                        attackBasicDone = true;
                    }
                    
                }
            }
        }
        // If nothing fired, the turn moves on. Otherwise the landings finish through
        // CannonAttackOver.
        if(attackCannonNum <= 0)
        {
            skillManager.Next();
        } else {
            if(attackBomCannon || attackBasicCannon)
            {
                skillManager.blockManager.blockSound.PlayerBombCanon();
            }
            if(attackBasicDone) {
                skillManager.blockManager.blockSound.PlaySpawnerCannon ();
            }
        }
    }

    public void AddBlockToTar(IList<Vector2> targets, IList<Block> enableTargetBlocks, int x, int y, BlockManager manager){
        // Cells outside the battle map are rejected before any lookup.
        if (x < 0 || y < 0 || x >= BattleLogic.MAP_SIZE_X || y >= BattleLogic.MAP_SIZE_Y)
            return;
        Block block = manager.GetBlockOfPos(x, y);
        if (block != null && enableTargetBlocks.Contains(block))
            targets.Add(block.GetGridCoordinates());
    }
    
    public void CannonAttackOver(Block block)
    {
        attackCannonNum -= 1;
        // Only the landing that brings the count to zero acts, and the landed block's element
        // decides what follows. Other elements trigger nothing further.
        if(attackCannonNum <= 0){
            if(block.blockData.elementID == LinesDefine.BLACK_BOMB_ID) {
                skillManager.blockManager.isCannonBombDrop = true;
                skillManager.blockManager.DropBlocks();
            } else if (block.blockData.elementID == LinesDefine.SPAWNER_BLOCK_ID) {
                skillManager.skillCannon.StartSkill(skillManager.cannonBlocks , skillManager.enableTargetBlocks);
            }
        }
    }
}
