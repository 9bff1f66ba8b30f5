/*
 * Sends each muncher block to eat a random eligible block. StartSkill pairs munchers with distinct
 * targets, gives each one a BlockMuncher whose start delay grows with its index, and counts the
 * attacks. Each BlockMuncher UpDate call waits out the delay and a short pause, then accelerates
 * toward the target while the muncher grows and shrinks back to 1. When both the move and the
 * scale end, the muncher moves into the target's map cell, destroys the target and calls
 * MuncherAttackOver. Once every attack has finished, MuncherAttackOver drops blocks.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Spine;

public class SkillBlockMuncher:MonoBehaviour {
    public BlockSkillManager skillManager;

    public SkillBlockMuncher(BlockSkillManager skillManager_){
        skillManager = skillManager_;
    }
    public void StartSkill(IList<Block> munchers, IList<Block> enableTargetBlocks)
    {
        for (int index=0; index<munchers.Count; index++) {
            Block block = munchers[index];
            if (enableTargetBlocks.Count > 0) {
                // Targets are drawn from the remaining eligible list, so no two munchers share
                // one. Munchers beyond the list's size get no target.
                Block targetBlock = enableTargetBlocks[Random.Range(0, enableTargetBlocks.Count)];
                // The start delay is index times the muncher delay constant, so munchers set off
                // one after another.
                BlockMuncher blockMuncher = new BlockMuncher (this, block, targetBlock, (float)index * LinesDefine.SKILL_MUNCHER_DELAY);
                // Any previous BlockMuncher on this block is detached from it before the new one
                // replaces it.
                if (block.blockMuncher != null) {
                    block.blockMuncher.block = null;
                    block.blockMuncher = null;
                }
                block.blockMuncher = blockMuncher;
                enableTargetBlocks.Remove (targetBlock);
                // This check only logs when the target's category lies outside the color range;
                // the attack still proceeds.
                if(targetBlock.blockData.category < BlockData.ColorRoot || targetBlock.blockData.category > BlockData.ColorEnd)
                {
                    WelrotroLog.Debug ("error muncher 111111111");
                }
                attackMuncherNum++;
            }
        }
    }

    /// <summary>
    /// Number of muncher attacks started and not yet finished; reaching zero triggers the block
    /// drop.
    /// </summary>
    public int attackMuncherNum;
    public void MuncherAttackOver()
    {
        attackMuncherNum--;
        if (attackMuncherNum <= 0) {
            skillManager.blockManager.DropBlocks ();           
        }
    }

    public class BlockMuncher {
        public SkillBlockMuncher muncherManager;
        public Block block, targetBlock;

        private Vector3 targetPos;
        private Vector3 rootPos;
        private float scaleSpeed;
        public bool moveOver;
        public bool scaleOver;
        public bool delayOver;
        public bool moveEnable;
        public bool moveDelayOver;
        public BlockMuncher (SkillBlockMuncher muncherManager_, Block block_, Block targetBlock_, float delay){
            muncherManager = muncherManager_;
            block = block_;
            targetBlock = targetBlock_;
            delayTime = delay;
            CheckMovesValue ();
        }
        /// <summary>
        /// Replaced by the constructor with the given start delay.
        /// </summary>
        private float delayTime = 10000f;
        private Vector3 moveSpeed = Vector3.zero;
        private Vector3 addSpeed = Vector2.zero;
        public float moveDelay = 0.2f;
        //计算三个move 变量的值
        public void CheckMovesValue(){
            Vector3 current = block.transform.localPosition;
            this.targetPos = targetBlock.transform.localPosition;

            // Constant acceleration from rest covering distance d in time T needs a = 2d / T²,
            // which is what dividing by T*T*0.5 gives. For d = 1 and T = 0.5 that is 1 / 0.125 = 8
            // per second squared.
            float time2 = LinesDefine.SKILL_MUNCHER_MOVE_TIME * LinesDefine.SKILL_MUNCHER_MOVE_TIME*0.5f;
            addSpeed.x = (targetPos.x- current.x) / time2;
            addSpeed.y = (targetPos.y- current.y) / time2;

            // The same rate magnitude is used while growing to SKILL_MUNCHER_SCALE_MAX and while
            // shrinking back to 1.
            this.scaleSpeed = LinesDefine.SKILL_MUNCHER_SCALE_MAX / LinesDefine.SKILL_MUNCHER_MOVE_TIME;
        }

        public void ScaleOver(){
            scaleOver = true;
            
            CheckEnd();
        }

        public void CheckEnd(){
            // Acts only after both the move and the scale have finished, whichever finishes
            // second.
            if (scaleOver && moveOver) {
                if(this.targetBlock.blockData.category < BlockData.ColorRoot || this.targetBlock.blockData.category > BlockData.ColorEnd)
                {
                    WelrotroLog.Debug ("error muncher 2222222");
                }
                block.blockManager.blockSound.PlayMuncherAttack();

                BlockManager m = muncherManager.skillManager.blockManager;
                int preX = this.block.blockPosition_X;
                int preY = this.block.blockPosition_Y;
                int nowX = this.targetBlock.blockPosition_X;
                int nowY = this.targetBlock.blockPosition_Y;

                // The muncher takes over the target's cell: its coordinates change, its old cell
                // is emptied, and it is stored at the new cell before the target is destroyed.
                this.block.blockPosition_X = nowX;
                this.block.blockPosition_Y = nowY;
                m.RemoveBlockFormMap( preX , preY  );
                m.SetBlockToMap( nowX , nowY , this.block );

                this.targetBlock.DestoryWithMuncher ();
                // The attack is reported before the muncher link is cleared; the last report drops
                // blocks.
                muncherManager.MuncherAttackOver ();
                block.blockMuncher = null;
                block.muncherAni.AnimationName = "cat_stand";
                GameObject light = GameObject.Instantiate (this.block.MuncherLightPrefab) as GameObject;
                light.transform.parent = block.transform;
                light.transform.localPosition = Vector3.zero - new Vector3 (0, 0, 0);
                light.transform.localScale = new Vector3 (0.6f, 0.6f, 0.6f);
            }
        }

        public void UpDate(){
            if(! delayOver){
                // First phase: count down the start delay, then switch to the attack animation.
                delayTime -= Time.deltaTime;
                if(delayTime <= 0){
                    delayOver = true;
                    moveEnable = true;
                    block.muncherAni.AnimationName = "cat_attack";
                }
                return;
            }

            // Second phase: a fixed pause of moveDelay seconds before moving.
            if(! moveDelayOver){
                moveDelay -= Time.deltaTime;

                if(moveDelay <= 0)
                    moveDelayOver = true;
                return;
            }

            if(! moveEnable)
                return;

            if (!moveOver) {
                Vector3 length = targetPos - block.transform.localPosition;
                Vector3 currentPos = block.transform.localPosition;
                moveSpeed += addSpeed * Time.deltaTime;
                Vector3 addPos = moveSpeed * Time.deltaTime;
                Vector3 targetPos2 = currentPos + addPos;
                // Each axis snaps to the target once the step would reach or pass it, so the exact
                // comparison below can end the move.
                if (Mathf.Abs (addPos.x) >= Mathf.Abs (length.x))
                {
                    targetPos2.x = targetPos.x;
                }
                if (Mathf.Abs (addPos.y) >= Mathf.Abs (length.y))
                {
                    targetPos2.y = targetPos.y;
                }
                block.transform.localPosition = targetPos2;
                //判断位移移动结束
                if (targetPos2 == targetPos) {
                    moveOver = true;
                    CheckEnd ();
                }
            }

            if (!scaleOver) {
                float scale = block.transform.localScale.x;
                scale += scaleSpeed * Time.deltaTime;
                // Scale rises until it reaches SKILL_MUNCHER_SCALE_MAX, then reverses, and the
                // scaling ends when it falls to 1, which is then set exactly.
                if(scaleSpeed > 0)
                {
                    if(scale >= LinesDefine.SKILL_MUNCHER_SCALE_MAX)
                    {
                        scaleSpeed = -scaleSpeed;
                    }
                } else {
                    if(scale <= 1)
                    {
                        scale = 1;
                        block.transform.localScale = Vector3.one;
                        //缩小到100%
                        ScaleOver();
                        return;
                    }
                }
                block.transform.localScale = new Vector3(scale ,scale ,scale);
            }
        }
    }
}
