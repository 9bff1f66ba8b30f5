/*
 * Runs one timed bomb on a map cell. InitData stores the cell, the manager and the countdown, and
 * in the manager's win state it also spawns a hidden companion animation. UpDateTime counts the
 * delay down and, at zero, shows the bomb and hits the cell. RightBomb makes the same hit at once.
 * Address starts the Spine animation, and when that animation completes it either hides the bomb
 * or reports it over and destroys it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Spine;

public class GridBomb : MonoBehaviour {

    public bool isColorBomb;
    public bool isNextAttack;
    /// <summary>
    /// Stays true until the countdown or RightBomb fires the bomb; UpDateTime only counts down
    /// while it is set.
    /// </summary>
    public bool isWaiting = true;
    
    public float delayTime;
    /// <summary>
    /// Remaining seconds, reset to delayTime by InitData and reduced by the frame time on each
    /// UpDateTime call.
    /// </summary>
    public float lessTime;
    public SkeletonAnimation skeleton;
    public float aniTime = 0.6f;
    public int mapPos_x, mapPos_y;
    public Block bombBlock;
    public BlockManager blockManager;

    /// <summary>
    /// Copy of the manager's win state taken in InitData; Address uses this copy, not the live
    /// state, to pick its completion handler.
    /// </summary>
    private bool isBombInWinbomStats;
    /// <summary>
    /// Created only in the win state, kept hidden until the bomb fires, and destroyed together with
    /// the bomb in CompleteDelegate.
    /// </summary>
    private GameObject bombAttachement;

	private SkeletonAnimation _bomAnimation;

    public void InitData(int x, int y, float delayTime_ , BlockManager blockManager_){
        this.mapPos_x = x;
        this.mapPos_y = y;
        this.blockManager = blockManager_;
        this.delayTime = delayTime_;
        this.lessTime = this.delayTime;
        this.isWaiting = true;
        this.isBombInWinbomStats=blockManager_.isWinState;
        if (blockManager_.isWinState) {
            // Placed beside this bomb at the same local position so that it plays over the same
            // cell; its completion also runs CompleteDelegate.
            Transform root =GameObject.Instantiate (blockManager_.mapLoader.bombPrefabsInWinState) as Transform;
            root.SetParent (transform.parent);
            root.localPosition = transform.localPosition;
            root.localScale = Vector3.one;
            root.GetComponent<SkeletonAnimation> ().state.Complete += CompleteDelegate;
            bombAttachement = root.gameObject;
            bombAttachement.SetActive (false);
        }
    }

    public void RightBomb() {
        //对tile进行的爆炸
        bool isWinState = this.blockManager.isWinState;
        Block block = blockManager.GetBlockOfPos(this.mapPos_x,this.mapPos_y);
        // In the win state the block is hit, then the bomb reports itself over and is destroyed
        // immediately, with no sound and no fence attack.
        if (isWinState) {
            if (block!=null) {
                block.BeBombAttack(1, true, blockManager.attackIndex);
            }
            this.blockManager.specialBlockManager.specialBombGrid.BombOver (this);
                    GameObject.Destroy(this.gameObject);
            return;

        }
        blockManager.blockSound.PlayBombSound();
        this.isWaiting = false;
        this.gameObject.SetActive (true);
        if (bombAttachement!=null) {
            bombAttachement.SetActive (true);
        }
        // An empty cell attacks the fence at the same coordinates instead of a block.
        if (block != null)
        {
            block.BeBombAttack(1, true, blockManager.attackIndex);
        }
        else
            //对水晶进行的爆炸
        {
            blockManager.fencManager.AttackFence(mapPos_x,mapPos_y,1,true, blockManager.attackIndex);
        }

    }

    public void UpDateTime() {
        if (this.isWaiting)
        {
			lessTime -= Time.deltaTime;
            // Fires only once, because both branches clear isWaiting and later calls then do
            // nothing.
            if (this.lessTime <= 0)
            {
                Block block = blockManager.GetBlockOfPos(this.mapPos_x, this.mapPos_y);
                bool isWinState = this.blockManager.isWinState;
                if (isWinState)
                {
                    this.isWaiting = false;
                    this.gameObject.SetActive(true);
					if (bombAttachement!=null) {
                        bombAttachement.SetActive (true);
                    }
					// In the win state no bomb sound plays; the hit waits 0.25 seconds in
					// DelayBeAttackBom after the one-shot particle animation starts.
					blockManager.particleManager.CreateOnceAnimation(block);
					StartCoroutine(DelayBeAttackBom(block));
                    return;
                }
                blockManager.blockSound.PlayBombSound();
                this.isWaiting = false;
                this.gameObject.SetActive(true);
                if (bombAttachement!=null) {
                    bombAttachement.SetActive (true);
                }
				
                if (block != null)
                {
                    BlockData.BlockCategory cate = block.blockData.category;
                    // Unlike RightBomb, a block of the empty category is skipped here; the fence
                    // is attacked only when no block exists at the cell.
                    if (cate != BlockData.BlockCategory.BlockEmpty)
                    {
                        block.BeBombAttack(1, true, blockManager.attackIndex);
                    }
                }
                else
                    blockManager.fencManager.AttackFence(mapPos_x, mapPos_y, 1, true, blockManager.attackIndex);
            }
        }
    }

    System.Collections.IEnumerator DelayBeAttackBom(Block block)
    {
        // The block was looked up before the wait and is only checked against null afterwards.
        yield return new WaitForSeconds(0.25f);
        if (block != null)
        {
            block.BeBombAttack(1, true, blockManager.attackIndex);
        }
    }

	private void BomAnimationComplete(Spine.AnimationState _state, int _trackIndex, int _loopCount)
	{
		if(this._bomAnimation != null)
		{
			GameObject.Destroy(this._bomAnimation.gameObject);
		}
	}

    public void Address() {
        skeleton.AnimationName = "SkillBormb";
        // Outside the win state the finished animation runs CompleteDelegate; inside it, the
        // animation only hides the bomb.
        if (!isBombInWinbomStats) {
            skeleton.state.Complete += CompleteDelegate;
        } else {
            skeleton.state.Complete += CompleteDelegateWithVisibleFalse;
        }
    }

	void Update(){
		
	}
   
    public void CompleteDelegateWithVisibleFalse (Spine.AnimationState state, int trackIndex, int loopCount) {
        this.gameObject.SetActive (false);
    }

    public void CompleteDelegate (Spine.AnimationState state, int trackIndex, int loopCount) {
        // The block is read again from the map. It receives a follow-up Attack only while the
        // manager's item flag is set.
        Block block = this.blockManager.GetBlockOfPos (this.mapPos_x,this.mapPos_y);
        if (block != null) {
            if (blockManager.itemFlag == true) {
                block.Attack (blockManager.attackIndex, isNextAttack);
            }
        }
        // The bomb reports itself to the bomb grid before both this object and any companion
        // animation are destroyed.
        this.blockManager.specialBlockManager.specialBombGrid.BombOver (this);
        GameObject.Destroy (this.gameObject);
        if (bombAttachement != null) {
            Destroy (bombAttachement);
        }
    }

}
