/*
 * Grows spawner blocks into one neighbouring cell per skill turn. If BlockBeAttack has counted any
 * spawner hit, StartSkill ends the turn at once. Otherwise it gathers the four orthogonal
 * neighbours of every spawner that the fence manager links to, keeping eligible blocks and black
 * bombs without attachments. One random choice is turned into a spawner block. With no candidates,
 * the turn passes to the skill manager's Next.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SkillBlockSpawner {
    public BlockSkillManager skillManager;
    public int AttackSpawnerNum;
    public SkillBlockSpawner(BlockSkillManager skillManager_){
        skillManager = skillManager_;
    }

    public void BlockBeAttack(Block block){
        if (block.blockData.spawnerSettings != null && block.blockData.spawnerSettings.isSpawner)
        {
            // Nothing in this class resets the count, so once it is positive every later
            // StartSkill skips growth.
            AttackSpawnerNum += 1;    
        } 
    }

    public void StartSkill(IList<Block> spawners, IList<Block> enableTargetBlocks)
    {
        if (AttackSpawnerNum > 0) {
            SpawnerOver ();
            return;
        }

        BlockManager manager = skillManager.blockManager;
        IList<Vector2> targets = new List<Vector2>();
        for (int i=0; i<spawners.Count; i++){
            Block spawner = spawners[i];
            AddBlockToTar(spawner, new Vector2(spawner.blockPosition_X - 1, spawner.blockPosition_Y), targets, enableTargetBlocks);
            AddBlockToTar(spawner, new Vector2(spawner.blockPosition_X + 1, spawner.blockPosition_Y), targets, enableTargetBlocks);
            AddBlockToTar(spawner, new Vector2(spawner.blockPosition_X, spawner.blockPosition_Y - 1), targets, enableTargetBlocks);
            AddBlockToTar(spawner, new Vector2(spawner.blockPosition_X, spawner.blockPosition_Y + 1), targets, enableTargetBlocks);
        }
        if (targets.Count <= 0) {
            SpawnerOver ();
            return;
        }
        // A cell next to two spawners appears twice in targets, so it is twice as likely to be
        // picked.
        Vector2 targetBlock = targets[Random.Range(0, targets.Count)];
        Block block = manager.GetBlockOfPos((int)targetBlock.x, (int)targetBlock.y);
        BlockData data = WelroTro.Data.Customs.ElementDataList.GetInstance().GetBlockForElement(WelroTro.Data.Customs.ElementDataList.GetInstance().GetElementForID(LinesDefine.SPAWNER_BLOCK_ID), string.Empty );

        if(block == null) {
            
            block = manager.mapLoader.CreateBlockOfPos(manager,(int)targetBlock.x, (int)targetBlock.y, data);

        } else {
            // An existing block is rewritten in place and removed from the eligible list, so it is
            // no longer offered as a target.
            block.SetBlockData(data);
            block.blockData.CheckData(block, manager);
            block.ShowRootImage();
            enableTargetBlocks.Remove(block);
        }
        block.ChangeToSpawner();
        manager.blockSound.PlaySpawnerSound();

    }

    public void AddBlockToTar(Block block, Vector2 targetPos, IList<Vector2> targets, IList<Block> enableTargetBlocks){
        if (targetPos.x < 0 || targetPos.y < 0 || targetPos.x >= BattleLogic.MAP_SIZE_X || targetPos.y >= BattleLogic.MAP_SIZE_Y)
            return;
        Block destination = block.blockManager.GetBlockOfPos((int)targetPos.x, (int)targetPos.y);
        // A neighbour qualifies only when the fence manager allows a link from the spawner and a
        // block exists there. That block must be eligible, or be a black bomb with no attachments.
        if(block.blockManager.fencManager.LinkEnable(block.GetGridCoordinates(), targetPos) && destination != null)
        {
            if(enableTargetBlocks.Contains(destination) )
                targets.Add(targetPos);
            else if(destination.blockData.elementID == LinesDefine.BLACK_BOMB_ID)
            {
                if(destination.attachments == null || destination.attachments.Count <= 0)
                    targets.Add(targetPos);
            }
        }
    }

    public void SpawnerOver()
    {
        skillManager.Next();
    }
}
