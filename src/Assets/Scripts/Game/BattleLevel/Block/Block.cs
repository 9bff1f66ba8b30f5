/*
 * Runs one cell of the battle board: it holds the cell's BlockData and attachments, swaps sprites
 * between the normal, linked, dimmed and immune looks, and carries out attacks and removal. BeLink
 * marks each block of a player's chain and records key and key-cage colours on the BlockManager,
 * and LinkEnable then reads those colours to limit later blocks. Attack hits attachments, the four
 * orthogonal neighbours and fences, then sets destroySelf. Update counts down destroySelfTime
 * before DestroyWithLinkOrBomb clears the map cell, credits tasks and score, and chains the next
 * attack. Drops go through DropToNext, SetNewMovement and DropEnd.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

/// <summary>
/// blockManager must be assigned before Start runs; otherwise Start skips wiring battlePet, the
/// attachment list and the scale-out callbacks.
/// </summary>
public class Block : MonoBehaviour
{
    /// <summary>
    /// ShowRootImage instantiates this for BlockDevour blocks and caches the SkeletonAnimation in
    /// muncherAni, so only one muncher child is ever created per block.
    /// </summary>
    public GameObject MuncherPrefab;
    public SkeletonAnimation muncherAni;
    public BlockData blockdata;
    public GameObject MuncherLightPrefab;
    
    /// <summary>
    /// ShowRootImage picks one of these three prefabs by cannonball type: BOMB and COLORBOMB have
    /// their own, and every other type falls to cannonMARSHPrefab.
    /// </summary>
    public GameObject cannonBombPrefab;
    public GameObject cannonMARSHPrefab;
    public GameObject cannonColorBombPrefab;
    /// <summary>
    /// Set when the cannonball child is created; a non-null value also stops ShowRootImage from
    /// creating a second one.
    /// </summary>
    public BlockCannon blockCannon;
    public BlockScale blockscale;
    #region 生成器显示
    /// <summary>
    /// BlockMarsh blocks get one instance of this prefab, kept in spawnerAni and looping the "silt"
    /// animation.
    /// </summary>
    public GameObject SpawnerPrefab;
    public GameObject spawnerAni;
    #endregion
    
    /// <summary>
    /// BeLink sets Linked, UnLink sets WaitSelect, ShowNormal sets Normal, ShowUnableSelect sets
    /// UnableSelect and Attack sets Attack. ChangeShow passes whether the state is Linked to
    /// GetBlockImageName.
    /// </summary>
    public enum BlockState
    {
        BlockStateNormal = 0,
        BlockStateWaitSelect = 1,
        BlockStateUnableSelect = 2,
        BlockStateLinked = 3,
        BlockStateAttack = 4,
    }
    public BattlePet battlePet;
    public BlockManager blockManager;
    /// <summary>
    /// A block may start a chain only if its data allows the first position and LinkEnable also
    /// passes, so the key and key-cage rules apply to the starting block as well.
    /// </summary>
    public bool FirstSelectEnable
    {
        get
        {
            return blockData.selectionProperties.canBeFirstInChain && LinkEnable;
        }
    }
    public bool LinkEnable
    {
        // The manager records the colour of the colour key (linkKeyCategory) and of the key-cage
        // block (linkKeyCageCategory) in the current chain. A caged block can link only while no
        // cage colour is recorded and the key colour is none or its own. A colour key can link
        // only while no key colour is recorded and the cage colour is none or its own. Example: a
        // Red key is linked, so linkKeyCategory = Red; a Blue caged block now returns false, and a
        // Red one returns its selectable flag.
        get
        {
            if (attachments != null)
            {
                for (int a = 0; a < attachments.Count; a++)
                {
                    BlockAttachment attachment = attachments[a];
                    // Only the first key-cage attachment matters, because both of its branches
                    // return.
                    if (attachment.data.category == BlockAttachmentData.AttachmentCategory.AttachmentKeyCage)
                    {
                        if (blockManager.linkKeyCageCategory == BlockData.BlockCategory.BlockNone)
                        {
                            if (blockManager.linkKeyCategory == BlockData.BlockCategory.BlockNone ||
                                blockManager.linkKeyCategory == blockData.category)
                                return blockData.selectionProperties.selectable;
                        }
                        return false;
                    }
                }
                // The block has attachments but no key cage. Ordinary blocks return their flag
                // here, and colour keys fall through to the key check below.
                if (!blockData.isColorKey)
                    return blockData.selectionProperties.selectable;
            }
            if (blockData.isColorKey)
            {
                if (blockManager.linkKeyCategory == BlockData.BlockCategory.BlockNone)
                {
                    if (blockManager.linkKeyCageCategory == BlockData.BlockCategory.BlockNone ||
                        blockManager.linkKeyCageCategory == blockData.category) 
                        return blockData.selectionProperties.selectable;
                }
                return false;
            }
            return blockData.selectionProperties.selectable;
        }
    }
    public bool DropEnable
    {
        get
        {
            return blockData.selectionProperties.canFall;
        }
    }

    #region 图片
    public GameObject SelectShowSprite;
    public SpriteRenderer SelectShow;
    public SpriteRenderer SpecialSprite;
    public SpriteRenderer InvalidSprite;
    public Transform LinkLinePrefab;
    public SpriteRenderer showSprite;
    /// <summary>
    /// Starts the zoom on all eight surrounding cells, diagonals included. BlockScale skips empty
    /// cells and cells that are not default blocks, as judged with their attachments.
    /// </summary>
    public void BlockScales() {

		BlockScale(blockPosition_X + 1 , blockPosition_Y);
		BlockScale(blockPosition_X + 1 , blockPosition_Y + 1);
		BlockScale(blockPosition_X + 1 , blockPosition_Y - 1);
        BlockScale(blockPosition_X - 1, blockPosition_Y + 1);
        BlockScale(blockPosition_X - 1, blockPosition_Y);
        BlockScale(blockPosition_X - 1, blockPosition_Y - 1);
		BlockScale(blockPosition_X, blockPosition_Y + 1);
		BlockScale(blockPosition_X, blockPosition_Y - 1);
	}
    /// <summary>
    /// Wraps the public _blockData field, so both names read and write the same reference.
    /// </summary>
    public BlockData blockData
    {
        get
        {
            return _blockData;
        }
        set
        {
            _blockData = value;
        }
    }
	public void BlockScale(int x, int Y) {
		Block otherBlock = blockManager.GetBlockOfPos (x, Y);
		if (otherBlock != null && otherBlock.blockData.defaultBlock(otherBlock.attachments)) {
			otherBlock.blockscale.StartZoom ();
		} 
		
	}

	/// <summary>
	/// Zooms only this block, unlike BlockScales, which zooms its neighbours.
	/// </summary>
	public void Blockscale() {
		blockscale.StartZoom ();
	}
    #endregion
    /// <summary>
    /// Null until Start or AddAttachment creates it. AttackAttachment and BeLink read Count without
    /// a null check, so the list must exist before those run.
    /// </summary>
    public IList<BlockAttachment> attachments { get; protected set; }

    /// <summary>
    /// Grid coordinates. DropToNext keeps them in step with the manager's map, and the map lookups
    /// in this class all use them.
    /// </summary>
    public int blockPosition_X
    { get; set; }
    public int blockPosition_Y
    { get; set; }
    /// <summary>
    /// These hold the last attack-wave index seen on each path, so a repeated call with the same
    /// index is ignored. lastAttackIndex serves Attack, lastBeAttackIndex is shared by BeAttack and
    /// BeItemAttack, and lastBeBombAttackIndex serves BeBombAttack. Because they start at 0, a wave
    /// index of 0 is ignored until another index has been recorded.
    /// </summary>
    public int lastAttackIndex = 0 ;
    public int lastBeAttackIndex = 0;
    public int lastBeBombAttackIndex = 0;
    /// <summary>
    /// Set by DropToNext and reset to 0 by DropEnd.
    /// </summary>
    public int dropIndex = 0;
    /// <summary>
    /// While non-null, Update advances the movement every frame. DropEnd clears it, and
    /// SetNewMovement replaces it.
    /// </summary>
    public BlockMoveLogic.BlockMovement blockMovement = null;
    /// <summary>
    /// Updated every frame by Update, but not once the battle target is complete.
    /// </summary>
    public SkillBlockMuncher.BlockMuncher blockMuncher = null;
    /// <summary>
    /// Stored by Attack and passed to DestroyWithLinkOrBomb when the countdown ends. It decides
    /// whether removing this block triggers NextBlockAttack.
    /// </summary>
    bool defaultNextAttack = true;
    /// <summary>
    /// Countdown in seconds, set in Start to COLOR_BLOCK_DELAY. It only runs while destroySelf is
    /// true.
    /// </summary>
    float destroySelfTime = 0;
    bool destroySelf = false;
    public BlockScaleOut scaleOut;

    public BlockScale scaleblock;
    
    public BlockShake blockShake;
    public BlockFlash blockFlash;
    public BlockFirstDrop blockFirstDrop;
    //连线攻击值
    public int AttackValue = 0;
    //被附近连线点亮的次数，含义1为被点亮
    public int lightByNearLink = 0 ;
    public bool inGuide = false;
	/// <summary>
	/// Makes the fly-out effect and the AttackValue scaling happen once per block, whether it
	/// leaves through Attack or BeBombAttack.
	/// </summary>
	public bool hasFly = false;
    /// <summary>
    /// Set when Attack passes over a colour key. The next Update clears it and calls
    /// NextBlockAttack, so the chain moves on one frame later.
    /// </summary>
    public bool delayForNext = false;
    public float shuffFlyDelay = 0;
    #region 组件初始化
    /// <summary>
    /// Runs once before the first Update.
    /// </summary>
    void Start()
    {
        if (blockManager != null)
        {
            battlePet = blockManager.battleLogic.battlePet ;
            // AddAttachment may already have created the list before Start; in that case the list
            // is kept.
            if (attachments == null) 
            {
                attachments = new List<BlockAttachment>();
            }

            //小怪打方块动作完成时间
            destroySelfTime = LinesDefine.COLOR_BLOCK_DELAY;

            // Wires the scale-out component so its finished animations report back to ScaleOutOver
            // and ShuffScaleOver.
            scaleOut.scaleOverCallBack = ScaleOutOver;
            scaleOut.shuffScaleOverCallBack = ShuffScaleOver;
        }
        
	}
    #endregion
    #region 组件运行
    /// <summary>
    /// Each frame, in order: move, run the muncher, count down self-destruction, then fire any
    /// deferred next attack.
    /// </summary>
    void Update()
    {
        if (blockMovement != null)
        {
            blockMovement.UpDatePosition();
        }
        if (blockMuncher != null)
        {
            // This return leaves the whole Update. So once the target is complete, a block with a
            // muncher also stops its destroy countdown and its deferred next attack.
            if (blockManager.battleLogic.targetComplete)
                return;
            blockMuncher.UpDate();
        }
        if(destroySelf)
        {
            destroySelfTime -= Time.deltaTime;
            // DestroyWithLinkOrBomb destroys the GameObject, so Update is not called again after
            // this frame.
            if (destroySelfTime <= 0)
            {
                DestroyWithLinkOrBomb(lastAttackIndex, defaultNextAttack);
            }
        }
        if (delayForNext)
        {
            delayForNext = false;
            // The flag is cleared before the call, so each deferral triggers exactly one
            // NextBlockAttack.
            blockManager.NextBlockAttack();
        }
    }
    #endregion
    #region 初始化方块信息
    //方块状态
    public BlockState state = BlockState.BlockStateNormal;
    //连线线段
    public LinkLine linkLine;
    /// <summary>
    /// Replaces the data and refreshes the sprites at once through ChangeShow.
    /// </summary>
    public void SetBlockData(BlockData blockData_)
    {
        blockData = blockData_;
        ChangeShow();
    }
    public BlockData _blockData;
    /// <summary>
    /// Builds the base look from blockData. Devour, Marsh and Cannonball blocks get a spawned child
    /// animation in place of their sprite renderers, and the method returns early. Each child is
    /// created once, guarded by its cached reference. All other blocks load their main, select and
    /// special sprites from BattleSpriteLoader.
    /// </summary>
    public void ShowRootImage()
    {
        if (blockData.category == BlockData.BlockCategory.BlockDevour) {
            if (muncherAni == null) {
                var o = Instantiate (MuncherPrefab) as GameObject;
                o.transform.parent = this.transform;
                o.transform.localPosition = new Vector3 (-0.032f, -0.033f, 0);
                o.transform.localScale = new Vector3 (0.59f, 0.59f, 0);
                muncherAni = o.GetComponent<SkeletonAnimation> ();

                // The animation child stands in for the block's own sprites, so both renderers are
                // hidden.
                showSprite.enabled = false;
                SpecialSprite.enabled = false;
            }
			return;
        }
		if (blockData.category == BlockData.BlockCategory.BlockMarsh) {
			if (spawnerAni == null) {
				spawnerAni = Instantiate (SpawnerPrefab) as GameObject;
				spawnerAni.transform.parent = this.transform;
				spawnerAni.transform.localPosition = Vector3.zero;
				spawnerAni.transform.localScale = new Vector3 (0.5f, 0.5f, 0.5f);
				SkeletonAnimation skeletonResouece = spawnerAni.GetComponent<SkeletonAnimation> ();
				skeletonResouece.loop = true;
				skeletonResouece.AnimationName = "silt";
                skeletonResouece.loop = true;
                showSprite.enabled = false;
                SpecialSprite.enabled = false;
            }
            return;
		}
        //脏弹
        if (blockData.category == BlockData.BlockCategory.BlockCannonball)
        {
            if (blockCannon == null)
            {
                GameObject cannonBull = null;
                if (blockData.cannonball.cannType == BlockCannonball.CANNON_TYPE.BOMB)
                {
                    cannonBull = Instantiate(cannonBombPrefab) as GameObject;
                }
				else if(blockData.cannonball.cannType == BlockCannonball.CANNON_TYPE.COLORBOMB)
				{
					cannonBull = Instantiate(cannonColorBombPrefab) as GameObject;
				}
				else
				{
					cannonBull = Instantiate(cannonMARSHPrefab) as GameObject;
				}
				cannonBull.transform.parent = this.transform;
				cannonBull.transform.localPosition = Vector3.zero;
				cannonBull.transform.localScale = Vector3.one;
                blockCannon = cannonBull.GetComponent<BlockCannon>();
                // Gives the cannon component its owning block.
                blockCannon.block = this;
                showSprite.enabled = false;
                SpecialSprite.enabled = false;
            }
            return;
        }

        showSprite.sprite = BattleSpriteLoader.GetInstance().GetBlockSprite(blockData);
        SelectShow.sprite = BattleSpriteLoader.GetInstance().GetBlockSprite(blockData.imageName + BlockData.string_select, blockData.atlasID);
         // The literal text "null" in specialImageName means the block has no special overlay.
         if (!blockData.specialImageName.Equals("null"))
        {
			SpecialSprite.sprite = BattleSpriteLoader.GetInstance().GetBlockSprite(blockData.specialImageName, blockData.atlasID);
            SpecialSprite.gameObject.SetActive(true);
        } else
        {
            SpecialSprite.gameObject.SetActive(false);
        }
        InvalidSprite.gameObject.SetActive(false);

        // A special sprite whose name contains an underscore is shown, even if the check above hid
        // it.
        if (SpecialSprite.sprite != null && SpecialSprite.sprite.name.Contains("_"))
        {

            SpecialSprite.gameObject.SetActive(true);
        }
        if (showSprite.sprite != null)
        {
            // A main sprite whose name contains "_Transfer" hides the special overlay and reloads
            // its sprite.
            if (showSprite.sprite.name.Contains("_Transfer"))
            {
                SpecialSprite.gameObject.SetActive(false);
                SpecialSprite.sprite = BattleSpriteLoader.GetInstance().GetBlockSprite(blockData.specialImageName, blockData.atlasID);
                showSprite.gameObject.SetActive(true);
            }
        }

        // With a rhombus grid-bomb special, the main sprite shows only when imageName is "30".
        // Every other block shows it and reloads the special sprite. ShowNormal and
        // ShowUnableSelect repeat the same rule.
        if (blockData != null && blockData.CurrentUseSpecial != null &&
            blockData.CurrentUseSpecial.GetGridBombType() == BlockSpecial.BlockSpecialGridBombType.BlockSpecialGridBombTypeRhombus)
        {
            if (blockData.imageName == "30")
            {
                showSprite.gameObject.SetActive(true);
            }
            else
            {
                showSprite.gameObject.SetActive(false);
            }
        }
        else
        {
            SpecialSprite.sprite = BattleSpriteLoader.GetInstance().GetBlockSprite(blockData.specialImageName, blockData.atlasID);
            showSprite.gameObject.SetActive(true);
        }

	}
    /// <summary>
    /// Runs only when GetBlockImageName returns false for the current linked state. It then reloads
    /// the main, select and special sprites. The special overlay uses its "_Sel" variant, and a
    /// special name containing "Bomb" hides the main sprite.
    /// </summary>
    public void ChangeShow()
    {
        if (blockData.GetBlockImageName(state == BlockState.BlockStateLinked))
        {
            
        }
        else
        {
            // Unity's overloaded equality makes this true once the component has been destroyed,
            // so a destroyed block skips the sprite loads.
            if (this == null)
                return;


            showSprite.sprite = BattleSpriteLoader.GetInstance().GetBlockSprite(blockData);
            SelectShow.sprite = BattleSpriteLoader.GetInstance().GetBlockSprite(blockData.imageName + BlockData.string_select, blockData.atlasID);
			
            if (!blockData.specialImageName.Equals("null"))
            {
				SpecialSprite.sprite = BattleSpriteLoader.GetInstance().GetBlockSprite(blockData.specialImageName + "_Sel", blockData.atlasID);
                SpecialSprite.gameObject.SetActive(true);
                if (blockData.specialImageName.Contains("Bomb"))
                {
                    showSprite.gameObject.SetActive(false);
                }
            }
            else
            {
                SpecialSprite.gameObject.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Same as ChangeShow, except the special overlay uses its plain name rather than the "_Sel"
    /// variant. ShowNormal uses this to restore the unselected look.
    /// </summary>
    public void ChangeShow1()
    {
        if (blockData.GetBlockImageName(state == BlockState.BlockStateLinked))
        {

        }
        else
        {
            if (this == null)
                return;


            showSprite.sprite = BattleSpriteLoader.GetInstance().GetBlockSprite(blockData);
            SelectShow.sprite = BattleSpriteLoader.GetInstance().GetBlockSprite(blockData.imageName + BlockData.string_select, blockData.atlasID);

            if (!blockData.specialImageName.Equals("null"))
            {
                SpecialSprite.sprite = BattleSpriteLoader.GetInstance().GetBlockSprite(blockData.specialImageName, blockData.atlasID);
                SpecialSprite.gameObject.SetActive(true);
                if (blockData.specialImageName.Contains("Bomb"))
                {
                    showSprite.gameObject.SetActive(false);
                }
            }
            else
            {
                SpecialSprite.gameObject.SetActive(false);
            }
        }
    }
    public void GameObjectSetnevsize()
    {
        this.gameObject.transform.localScale = new Vector3(1, 1, 1);
    }
    /// <summary>
    /// Redraws a block after a converter has acted on it. If it has a LinkCategory, it is redrawn
    /// at full colour. Otherwise it is compared with the first block of the current chain,
    /// linkBlocks[0], which must exist on that path. If the categories differ, its link line is
    /// removed and it is greyed out as unselectable.
    /// </summary>
    public void ChangeWithConverter()
    {
        if (blockData.LinkCategory != BlockData.BlockCategory.BlockNone)
        {
            ChangeShow();
            ColorNormal();
            return;
        }
        else
        {
            Block linkBlock = (Block)blockManager.linkBlocks[0];
            if (blockData.category != linkBlock.blockData.category)
            {
                RemoveLinkLine();
                ChangeShow();
                ShowUnableSelect() ;
            }
        }
    }
    /// <summary>
    /// Snaps the transform to the board position of its grid cell, adding a small fixed x offset.
    /// </summary>
    public void GotoBlockPosition()
    {
        Vector2 p = blockManager.blockEvent.GetPositionOfBlockPosition(new Vector2(blockPosition_X, blockPosition_Y));
        transform.localPosition = new Vector3(p.x + 0.012f , p.y , 0);
    }
    public Vector2 GetGridCoordinates()
    {
        return new Vector2(blockPosition_X, blockPosition_Y);
    }

   
    #endregion
   
    #region 可见性变化
    /// <summary>
    /// Adds this block to the visual chain. It snapshots special into LinkStateSpecial and may take
    /// the previous block's category. It then compares the line colour with the monster's defence
    /// type: a match shows the invalid look and plays the immune sound, and otherwise the selected
    /// sprites are shown. Last it draws the link line, scales the block and records key or key-cage
    /// colours for LinkEnable.
    /// </summary>
    public void BeLink(Block beforeBlock, bool showLinkLine)
    {
        state = BlockState.BlockStateLinked;
        blockData.LinkStateSpecial = BlockSpecial.Copy(blockData.special);
        BlockData.BlockCategory lineCategory = blockData.LinkCategory;
		// A block with elementID 33 takes the previous chain block's category, so the defence
		// check below uses that category.
		if (blockData.elementID == 33 && beforeBlock != null) {
			blockData.category = beforeBlock.blockData.category;
		}
        // With no LinkCategory set, the line colour is the block's own category.
        if (blockData.LinkCategory == BlockData.BlockCategory.BlockNone)
            lineCategory = blockData.category;

        if (blockManager.battleLogic.battleMoster.GetDefenseType() == lineCategory)
        {
            InvalidSprite.gameObject.SetActive(true);
            SelectShowInvalidBlock();
            showSprite.gameObject.SetActive(false);
            WelroTro.WelrotroAudioSource.GetInstance().PlaySoundOnName("Match_Connect_Immune");
        }
        else
        {
            SelectShowSprite.SetActive(true);
             SpecialSprite.sprite = WelroTro.WelrotroSprite.LoadSprite(blockData.specialImageName + "_sel","Blocks");
            showSprite.gameObject.SetActive(false);
        }

        #region 篮子
        // The attachment child is found by its clone name; a basket attachment switches to its
        // selected sprites. ShowNormal switches them back.
        if (this.gameObject.transform.FindChild("BlockAttachment(Clone)") != null)
        {
            Transform blockAttachment = this.gameObject.transform.FindChild("BlockAttachment(Clone)");
            if (blockAttachment.gameObject.GetComponent<BlockAttachment>() != null)
            {
                BlockAttachment blockAttachment1 = blockAttachment.gameObject.GetComponent<BlockAttachment> ();
                if (blockAttachment1.imageName == "篮子_1") {
                    blockAttachment1.spriteRender.sprite = WelroTro.WelrotroSprite.LoadSprite("篮子_1_sel","Blocks");
                    blockAttachment1.spriteRender2.sprite = WelroTro.WelrotroSprite.LoadSprite("篮子_2_sel", "Blocks");
                }
            }
        }
        #endregion

	    if (beforeBlock != null && showLinkLine)
        {
            AddLinkLine(beforeBlock);
        }
        ColorNormal();
        ScaleBlock();
        LinkLightNearBy(true);

        #region 修改钥匙笼子的逻辑
        // A colour key records its colour as linkKeyCategory. Any other block carrying a key cage
        // records its colour as linkKeyCageCategory. LinkEnable then limits later blocks to that
        // colour.
        if (blockData.isColorKey)
        {
            blockManager.linkKeyCategory = blockData.category;
        }
        else
        {
            for (int a = 0; a < attachments.Count; a++)
            {
                BlockAttachment attachment = attachments[a];
                if (attachment.data.category == BlockAttachmentData.AttachmentCategory.AttachmentKeyCage)
                {
                    blockManager.linkKeyCageCategory = blockData.category;
                }
            }
        }
        #endregion
    }
    /// <summary>
    /// Chooses the immune overlay for the line colour: LinkCategory when set, else category. Blue,
    /// Red and Green use a striped variant when the main sprite name contains an underscore. Purple
    /// and Yellow use square for a "Bomb" special name and rhombus for "Transfer". Each striped,
    /// square or rhombus choice hides the special overlay. Categories not listed leave
    /// InvalidSprite unchanged.
    /// </summary>
    public void SelectShowInvalidBlock()
    {
        BlockData.BlockCategory lineCategory = blockData.category;
        if (blockData.LinkCategory != BlockData.BlockCategory.BlockNone)
        {
            if (blockData.category == blockData.LinkCategory)
            {
                lineCategory = blockData.category;
            }
            else
            {
                lineCategory = blockData.LinkCategory;
            }
        }
        else
        {
            lineCategory = blockData.category;
        }
        switch (lineCategory)
        {
            case BlockData.BlockCategory.BlockBlue:
                if (showSprite.sprite.name.Contains("_"))
                {
                    InvalidSprite.sprite = WelroTro.WelrotroSprite.LoadSprite("vertical_Invalid", "Blocks");
                    Debuger.Log("成功了+++++++++++++++++++++" + InvalidSprite.sprite.name);
                    SpecialSprite.gameObject.SetActive(false);
                }
                else
                {
                    InvalidSprite.sprite = WelroTro.WelrotroSprite.LoadSprite("Blue_Invalid", "Blocks");
                }
                break;
            case BlockData.BlockCategory.BlockRed:
                if (showSprite.sprite.name.Contains("_"))
                {
                    InvalidSprite.sprite = WelroTro.WelrotroSprite.LoadSprite("horizontal_Invalid", "Blocks");
                    Debuger.Log("成功了+++++++++++++++++++++" + InvalidSprite.sprite.name);
                    SpecialSprite.gameObject.SetActive(false);
                }
                else
                {
                    InvalidSprite.sprite = WelroTro.WelrotroSprite.LoadSprite("Red_Invalid", "Blocks");
                }
                break;
            case BlockData.BlockCategory.BlockPurple:
                if (blockData.specialImageName.Contains("Bomb"))
                {
                    InvalidSprite.sprite = WelroTro.WelrotroSprite.LoadSprite("square_Invalid", "Blocks");
                    Debuger.Log("成功了+++++++++++++++++++++" + InvalidSprite.sprite.name);
                    SpecialSprite.gameObject.SetActive(false);
                }
                else if (blockData.specialImageName.Contains("Transfer"))
                {
                    InvalidSprite.sprite = WelroTro.WelrotroSprite.LoadSprite("rhombus_Invalid", "Blocks");
                    Debuger.Log("成功了+++++++++++++++++++++" + InvalidSprite.sprite.name);
                    SpecialSprite.gameObject.SetActive(false);
                }
                else
                {
                    InvalidSprite.sprite = WelroTro.WelrotroSprite.LoadSprite("Purple_Invalid", "Blocks");
                }
                break;
            case BlockData.BlockCategory.BlockGreen:
                if (showSprite.sprite.name.Contains("_"))
                {
                    InvalidSprite.sprite = WelroTro.WelrotroSprite.LoadSprite("horizontal_Invalid", "Blocks");
                    Debuger.Log("成功了+++++++++++++++++++++");
                    SpecialSprite.gameObject.SetActive(false);
                }
                else
                {
                    InvalidSprite.sprite = WelroTro.WelrotroSprite.LoadSprite("Green_Invalid", "Blocks");
                }
                break;
            case BlockData.BlockCategory.BlockYellow:
                if (blockData.specialImageName.Contains("Bomb"))
                {
                    InvalidSprite.sprite = WelroTro.WelrotroSprite.LoadSprite("square_Invalid", "Blocks");
                    Debuger.Log("成功了+++++++++++++++++++++" + InvalidSprite.sprite.name);
                    SpecialSprite.gameObject.SetActive(false);
                }
                else if (blockData.specialImageName.Contains("Transfer"))
                {
                    InvalidSprite.sprite = WelroTro.WelrotroSprite.LoadSprite("rhombus_Invalid", "Blocks");
                    Debuger.Log("成功了+++++++++++++++++++++" + InvalidSprite.sprite.name);
                    SpecialSprite.gameObject.SetActive(false);
                }
                else
                {
                    InvalidSprite.sprite = WelroTro.WelrotroSprite.LoadSprite("Yellow_Invalid", "Blocks");
                }
                break;
        }
    }
    /// <summary>
    /// Turns off the shake component before starting the scale animation on blockscale.
    /// </summary>
    public void ScaleBlock()
    {
        blockShake.enabled = false ;
        blockscale.ScaleBlock();
    }
	
	
        /// <summary>
        /// ShakeBlock and FlashBlock do nothing when their component is missing.
        /// </summary>
        public void ShakeBlock()
        {
        if (blockShake != null)
        {
            blockShake.StartShake();
        }
    }
	public void FlashBlock()
        {
        if (blockFlash != null)
        {
            blockFlash.StartFlash();
        }
    }
    /// <summary>
    /// Full white with full alpha, which undoes ColorUnable.
    /// </summary>
    public void ColorNormal()
    {
        showSprite.color = new Color(1, 1, 1, 1f);
        SpecialSprite.color = new Color(1, 1, 1, 1f);
    }
    /// <summary>
    /// Dims RGB to 0.6 of full while keeping alpha at 1.
    /// </summary>
    public void ColorUnable()
    {
        showSprite.color = new Color(0.6f, 0.6f, 0.6f, 1f);
        SpecialSprite.color = new Color(0.6f, 0.6f, 0.6f, 1f);
    }
    /// <summary>
    /// Passes false to ShowNormal, so the count of lights from nearby links is kept rather than
    /// cleared.
    /// </summary>
    public void UnLink()
    {
        state = BlockState.BlockStateWaitSelect;
        ShowNormal(false);
        ShakeBlock();
        LinkLightNearBy(false);
    }
    //关于连线附近点亮的逻辑
    public void LinkLightNearBy(bool isLink)
    {
        
    }
    /// <summary>
    /// Lights or unlights the block at (x, y), unless the fence manager reports that the link
    /// between the two blocks is blocked.
    /// </summary>
    public void LightNewbyBlock(int x, int y, bool isLink)
    {
        Block otherBlock = blockManager.GetBlockOfPos(x, y);
        if (otherBlock != null)
        {
            if (!blockManager.fencManager.LinkEnable(this, otherBlock))
                return;
            otherBlock.BeLinkLight(isLink);
        }
    }
    /// <summary>
    /// Reference count of nearby chain links. Each call adds or subtracts value, clamped at 0, and
    /// sprites change only when the count crosses between zero and positive. Example: two
    /// neighbours link, so the count goes 0→1 (appends "_Sel", sortingOrder 121), then 1→2 (no
    /// change). One unlinks, 2→1 (no change). ShowNormal then passes value = count, the count
    /// reaches 0, "_Sel" is removed, the block is dimmed and sortingOrder becomes 10.
    /// </summary>
    public void BeLinkLight(bool isLink, int value = 1)
    {
        if (!blockData.selectionProperties.highlightedByNearbyChain)
            return;
        bool oldState = lightByNearLink > 0;
        if (isLink)
        {
            lightByNearLink += value;
        }
        else
        {
            lightByNearLink -= value;
            if (lightByNearLink < 0)
                lightByNearLink = 0;
        }
        bool newState = lightByNearLink > 0;
        if (oldState == newState)
            return;
        if (newState)
        {
            // The suffix is appended only on the zero-to-positive crossing, so imageName never
            // collects repeated "_Sel" suffixes.
            blockData.imageName = blockData.imageName + "_Sel";
            showSprite.sortingOrder = 121 ;
            ColorNormal();
        }
        else
        {
            var unselIndex = blockData.imageName.IndexOf("_Sel");
            ColorUnable();
            if (unselIndex >= 0)
            {
                // Remove cuts everything from the first "_Sel" to the end of the name.
                blockData.imageName = blockData.imageName.Remove(unselIndex);
            }
            showSprite.sortingOrder = 10;
        }

        showSprite.sprite = BattleSpriteLoader.GetInstance().GetBlockSprite(blockData);
    }
    /// <summary>
    /// Returns the block to its unlinked look. It resets the state and the special and basket
    /// sprites, hides the invalid overlay, restores full colour and removes the link line. It then
    /// reloads sprites through ChangeShow1 and resets attachment sorting to 100. When
    /// clearLightCout is true, the nearby-light count drops straight to zero.
    /// </summary>
    public void ShowNormal(bool clearLightCout = true)
    {
        state = BlockState.BlockStateNormal;
        SelectShowSprite.SetActive(false);
		SpecialSprite.sprite = BattleSpriteLoader.GetInstance().GetBlockSprite(blockData.specialImageName, blockData.atlasID);


        if (blockData != null && blockData.CurrentUseSpecial != null &&
            blockData.CurrentUseSpecial.GetGridBombType() == BlockSpecial.BlockSpecialGridBombType.BlockSpecialGridBombTypeRhombus)
        {
            if (blockData.imageName == "30")
            {
                showSprite.gameObject.SetActive(true);
            }
            else
            {
                showSprite.gameObject.SetActive(false);
            }
        }
        else
        {
            SpecialSprite.sprite = BattleSpriteLoader.GetInstance().GetBlockSprite(blockData.specialImageName, blockData.atlasID);
            showSprite.gameObject.SetActive(true);
        }

        #region 篮子
        if (this.gameObject.transform.FindChild("BlockAttachment(Clone)") != null)
        {
            Transform blockAttachment = this.gameObject.transform.FindChild("BlockAttachment(Clone)");
            if (blockAttachment.GetComponent<BlockAttachment>() != null)
            {
                BlockAttachment blockAttachment1 = blockAttachment.GetComponent<BlockAttachment> ();
                if (blockAttachment1.imageName.Contains("篮子")) {
                    blockAttachment1.spriteRender.sprite = WelroTro.WelrotroSprite.LoadSprite("篮子_1","Blocks");
                    blockAttachment1.spriteRender2.sprite = WelroTro.WelrotroSprite.LoadSprite("篮子后", "Blocks");
                }
            }
        }
        #endregion

        // Underscore sprite names keep the special overlay visible.
        if (showSprite.sprite != null && showSprite.sprite.name.Contains("_"))
        {
            SpecialSprite.gameObject.SetActive(true);
        }
        InvalidSprite.gameObject.SetActive(false);
        ColorNormal();
        RemoveLinkLine();
        ChangeShow1();
        if (clearLightCout)
        {
            // Passing the whole count as value takes it to zero in one call, which triggers the
            // unlight branch only if it was positive.
            BeLinkLight(false, lightByNearLink);
        }

        if (attachments != null)
        {
            for (int a = 0; a < attachments.Count; a++)
            {
                BlockAttachment attachment = attachments[a];
                attachment.SetAttachmentSortingOrder(100);
            }
        }
    }
    /// <summary>
    /// Destroys the segment this block owns and does nothing if there is none.
    /// </summary>
    public void RemoveLinkLine()
    {
		if (linkLine != null)
        {
            Destroy(linkLine.gameObject);
            linkLine = null;
        }
    }
    /// <summary>
    /// Greys out only colour blocks (category between ColorRoot and ColorEnd) or blocks that nearby
    /// chains can highlight; all other blocks keep their colour.
    /// </summary>
    public void ShowUnableSelect()
    {
        state = BlockState.BlockStateUnableSelect;

        SelectShowSprite.SetActive(false);

        if (blockData != null && blockData.CurrentUseSpecial != null &&
            blockData.CurrentUseSpecial.GetGridBombType() == BlockSpecial.BlockSpecialGridBombType.BlockSpecialGridBombTypeRhombus)
        {
            if (blockData.imageName == "30")
            {
                showSprite.gameObject.SetActive(true);
            }
            else
            {
                showSprite.gameObject.SetActive(false);
            }
        }
        else
        {
            SpecialSprite.sprite = BattleSpriteLoader.GetInstance().GetBlockSprite(blockData.specialImageName, blockData.atlasID);
            showSprite.gameObject.SetActive(true);
        }
        InvalidSprite.gameObject.SetActive(false);
        if ((blockData.category >= BlockData.ColorRoot && blockData.category <= BlockData.ColorEnd) 
            || blockData.selectionProperties.highlightedByNearbyChain)
        {
            ColorUnable();
        }
        
    }
    /// <summary>
    /// Each block owns at most one segment, drawn from the previous block to itself, and a second
    /// call is ignored until RemoveLinkLine. The line is parented to the block's parent, not the
    /// block, so destroying the block alone leaves it in place. This is why Attack removes it
    /// first.
    /// </summary>
    public void AddLinkLine(Block beforeBlock)
    {
        if (linkLine != null)
            return;
        if (beforeBlock == null)
            return;
		Transform line = Instantiate(LinkLinePrefab) as Transform;
        line.parent = transform.parent;
        linkLine = line.GetComponent<LinkLine>();
        linkLine.blockManager = blockManager;
        linkLine.LinkTowBlock(beforeBlock, this);
    }
    #endregion
    #region 攻击系统
    /// <summary>
    /// Fires this chain block as part of attack wave attackIndex. A colour key whose colour differs
    /// from the recorded cage colour is passed over, and the next block is deferred one frame.
    /// Otherwise activeBlockNum rises and the attachments are hit first. If they all give way, the
    /// block hits its neighbours and fences, flies its attack once, activates its special and arms
    /// destroySelf. If an attachment holds, the block is shown normal and stays.
    /// </summary>
    public void Attack( int attackIndex , bool _defalutNextAttack = true)
    {
        Debuger.Log("1111");
        defaultNextAttack = _defalutNextAttack;
        //按理来说不可能有这个事的。
        if (lastAttackIndex == attackIndex)
            return;
        //有角标删剑线，不然角标不透明。
        RemoveLinkLine();
        state = BlockState.BlockStateAttack;
		            
            
        //基本方块的攻击
        //普通方块直接攻击
        if (blockData.isColorKey && blockManager.linkKeyCategory != blockManager.linkKeyCageCategory)
        {
            delayForNext = true;
            return;
        }
            
        blockManager.activeBlockNum++;
        lastAttackIndex = attackIndex;
        // Recording the wave here also blocks a neighbour in the same wave from hitting this block
        // again through BeAttack.
        lastBeAttackIndex = attackIndex;
        if (AttackAttachment(1, false, true))
        {
            AttackNearbyBlock(attackIndex, false);
            blockManager.fencManager.AttackFence(this, 1, false, attackIndex);
            if (!hasFly)
            {
                hasFly = true;
                //计算方块攻击力
                AttackValue = (int)(AttackValue * blockManager.ATK_COE);
                //通知宠物学习
                if (blockData.category >= BlockData.ColorRoot && blockData.category <= BlockData.ColorEnd)
                {
                    battlePet.SetBlockFly(this, 1);
                }
                //发送特效演示
                blockManager.particleManager.ShowLinkBlockFly(this);
            }
            WelroTro.WelrotroAudioSource.GetInstance().PlaySoundOnName("Match_Flyout");
            blockManager.specialBlockManager.ActiviteSpeciaBlock(this);
            // Update destroys the block once destroySelfTime has elapsed.
            destroySelf = true;
        }
        else
        {
            ShowNormal(true);
        }
    }
	/// <summary>
	/// Final removal. Ground under the block is attacked unless the level is won. The map cell is
	/// cleared, activeBlockNum drops, and the next chain attack runs if nextAttack is true. The
	/// colour's level-task counter and base score are credited, and the GameObject is destroyed.
	/// </summary>
	public void DestroyWithLinkOrBomb(int attackIndex, bool nextAttack)
    {
        if (!blockManager.isWinState)
        {
            blockManager.groundManager.AttackBlockGround(attackIndex, this);
        }
        blockManager.RemoveBlockFormMap(blockPosition_X, blockPosition_Y);
        blockManager.activeBlockNum--;
        if(nextAttack)
            blockManager.NextBlockAttack();
        if (blockData != null)
        {
            string TaskId = string.Empty;
            // Each colour, and BlockOther, maps to its own level-task type.
            switch (blockData.category)
            {
                case BlockData.BlockCategory.BlockPurple:
                    TaskId = LevelTaskManager.getInstance().Type5;
                break;
                case BlockData.BlockCategory.BlockRed:
                    TaskId = LevelTaskManager.getInstance().Type1;
                break;
                case BlockData.BlockCategory.BlockGreen:
                    TaskId = LevelTaskManager.getInstance().Type3;
                break;
                case BlockData.BlockCategory.BlockBlue:
                    TaskId = LevelTaskManager.getInstance().Type4;
                break;
                case BlockData.BlockCategory.BlockYellow:
                    TaskId = LevelTaskManager.getInstance().Type2;
                break;
                case BlockData.BlockCategory.BlockOther:
                    TaskId = LevelTaskManager.getInstance().Type12;
                break;

            }
            LevelTaskManager.getInstance().AddTaskData(TaskId);
            blockManager.battleLogic.AddSocre(blockData.baseScore);

        }
        // Blocks with elementID 22 or 21 also lower the battle item's target count.
        if (blockData.elementID == 22 || blockData.elementID == 21)
        {
            blockManager.battleItem.SubTargetNum(this);
        }
        Destroy (this.gameObject);

    }
    /// <summary>
    /// Passes false, so a hammer removal never starts the next chain attack. Unity defers Destroy
    /// to the end of the frame, so the fly effect still receives a live block.
    /// </summary>
    public void DestroyByHammer()
    {
        DestroyWithLinkOrBomb(lastAttackIndex, false);
        blockManager.particleManager.ShowLinkBlockFly (this);

    }
    //攻击周围方块
    public void AttackNearbyBlock(int attackIndex, bool isBomb)
    {
        AttackBlock(blockPosition_X - 1, blockPosition_Y, attackIndex, isBomb);
        AttackBlock(blockPosition_X + 1, blockPosition_Y, attackIndex, isBomb);
        AttackBlock(blockPosition_X, blockPosition_Y - 1, attackIndex, isBomb);
        AttackBlock(blockPosition_X, blockPosition_Y + 1, attackIndex, isBomb);
    }
    /// <summary>
    /// Empty cells and cells cut off by a fence are skipped.
    /// </summary>
    public void AttackBlock(int x, int y, int attackIndex, bool isBomb)
    {
        Block otherBlock = blockManager.GetBlockOfPos(x, y);
        if(otherBlock !=null)
        {
            if (!blockManager.fencManager.LinkEnable(this, otherBlock))
                return;
            otherBlock.BeAttack(1, isBomb, attackIndex);
        }
    }
	/// <summary>
	/// Same as BeAttack, except attachments are told the hit is a self attack (isSelfAttack true).
	/// Both methods share lastBeAttackIndex, so one wave hits a block at most once through either.
	/// </summary>
	public void BeItemAttack(int attackValue, bool isBomb, int attackIndex)
	{
		if (lastBeAttackIndex == attackIndex) {
			return;
		}
		lastBeAttackIndex = attackIndex;
		if (AttackAttachment(attackValue, isBomb, true))
		{
			AttackSelf(attackValue, isBomb);
		}		
	}
    public void BeAttack(int attackValue, bool isBomb, int attackIndex)
    {
        if (lastBeAttackIndex == attackIndex)
            return;
        lastBeAttackIndex = attackIndex;
        if (AttackAttachment(attackValue, isBomb, false))
        {
            AttackSelf(attackValue, isBomb);
        }
    }




    /// <summary>
    /// Bomb hit, tracked by its own wave index. Attachments are hit first. After that, only blocks
    /// whose eliminate value is at most 2 and that are not colour keys take damage, and their
    /// health drops to 0 at once. Destroyable blocks fly once, are removed unless still in
    /// linkBlocks, and activate their special; other blocks get a stun check. Fences are hit
    /// whatever the outcome.
    /// </summary>
    public void BeBombAttack(int attackValue, bool isBomb, int attackIndex)
    {

        if (lastBeBombAttackIndex == attackIndex)
            return;
        lastBeBombAttackIndex = attackIndex;
        if (AttackAttachment(attackValue, isBomb, false) && (int)blockData.eliminate <= 2 && !blockData.isColorKey)
        {
            blockManager.skillManager.BlockBeAttack(this);
            if (blockData.health > 0)
            {
                blockData.health = 0;
                CheckDestructionRewards();
                blockManager.blockSound.PlayBeAttackSound(blockData.matchSound);
            }

            if (blockData.destroy)
            {
                //部分方块可能飞出超过一份的攻击力，这里限定飞出一次。
                if (!hasFly && !blockManager.isWinState) 
                {
                    hasFly = true;
                    if(blockData.ColorBlock())
                    {
                        AttackValue = (int)(AttackValue * blockManager.ATK_COE);
                        battlePet.SetBlockFly(this, 2);
                    }
                    
                    blockManager.particleManager.ShowBeAttack(this);
                }
                // Blocks still in the current chain are not destroyed here.
                if (!blockManager.linkBlocks.Contains(this))
                {
                    DestroyWithLinkOrBomb(lastBeBombAttackIndex, false);
                }
                blockManager.specialBlockManager.ActiviteSpeciaBlock(this);
            }
            else
            {
                blockData.BeAttackCheckStun(this , isBomb);
                blockManager.blockSound.PlayBeAttackSound(blockData.matchSound);
            }
        }
        // Runs even when the attachments held or the block was not damaged.
        blockManager.fencManager.AttackFence(this, 1, true, attackIndex);

    }


    //攻击相关的附属
    public bool AttackAttachment(int attackValue, bool isBomb, bool isSelfAttack)
    {
        if (attachments.Count <= 0)
            return true;
        bool attackEnd = true;
        for(int a = 0; a < attachments.Count;a++)
        {
            BlockAttachment attachment = attachments[a];
            if (!attachment.BeAttack(attackValue, isBomb, isSelfAttack))
            {
                attackEnd = false ;
                break;
            }
        }
        return attackEnd;
    }

    /// <summary>
    /// Only blocks with SIDE elimination take damage here; all others ignore the hit. A block
    /// already at 0 health that is not destroyable just shows the hit (unless imageName contains
    /// "22") and gets a stun check. Otherwise health drops by attackValue, a bomb forces it to 0,
    /// and reaching 0 grants rewards.
    /// </summary>
    public void AttackSelf(int attackValue, bool isBomb)
    {
        if(blockData.eliminate == BlockData.BLOCK_ELIMINATE.SIDE)
        {
		
			if(blockData.health <= 0) {
				if (!blockData.destroy) {
                    if (!blockData.imageName.Contains("22"))
                    {
                        blockManager.particleManager.ShowBeAttack(this);
                    }
                    blockData.BeAttackCheckStun(this, isBomb);
				} 
				return;
			}
            blockManager.skillManager.BlockBeAttack(this);
            // imageName containing "29" clears destroy, and "28" sets it, each with its own break
            // effect. This decides the removal check further down.
            if (blockData.imageName.Contains("29"))
            {
                blockData.destroy = false;
                blockManager.particleManager.blockBroken(this);
            }
            else if (blockData.imageName.Contains("28"))
            {
                blockData.destroy = true;
                blockManager.particleManager.blockBrokenyuni(this);
            }
            else
            {
                blockManager.particleManager.ShowBeAttack(this);
            }
            // Example: health 3 hit for 1 becomes 2 and gets a stun check. A bomb sets 0 and
            // grants rewards, and the block is removed if destroy is set.
            blockData.health -= attackValue;
            if ((blockData.health <= 0) || isBomb)
            {
                blockData.health = 0;
                CheckDestructionRewards();
               
            }
            blockManager.blockSound.PlayBeAttackSound(blockData.matchSound);
			if (blockData.destroy && blockData.health <= 0) {
				LevelTaskManager.getInstance().AddTaskData(LevelTaskManager.getInstance().Type12);
                DestoryZhaiai();
            } else {
                blockData.BeAttackCheckStun(this, isBomb);
            }	
        }
    }
    /// <summary>
    /// Clears the map cell and destroys the object, without touching activeBlockNum, score or the
    /// next attack.
    /// </summary>
    public void DestoryZhaiai()
    {
        blockManager.RemoveBlockFormMap(blockPosition_X, blockPosition_Y); 
        Destroy (this.gameObject);
    }
    /// <summary>
    /// Clears the map cell only and leaves the GameObject in place.
    /// </summary>
    public void DestoryZhaiai1()
    {
        blockManager.RemoveBlockFormMap(blockPosition_X, blockPosition_Y);
    }
    /// <summary>
    /// Grants rewards, then removes the block without starting the next chain attack.
    /// </summary>
    public void ChangeToReward()
    {
        CheckDestructionRewards();
        DestroyWithLinkOrBomb(lastAttackIndex, false);
    }
    //检查破坏奖励
    public void CheckDestructionRewards()
    {
        blockManager.battleLogic.targetManager.destoryBlock(this);
        blockManager.mapLoader.ChangeNowCategoryNum(this);
        blockData.CheckDestructionRewards(this, blockManager);

    }
    #endregion

    #region 方块附属点击动作
    /// <summary>
    /// Can run before Start, so the list is created here if needed. The attachment is parented to
    /// the block and centred. Cage backs go to index 0 so AttackAttachment hits them first.
    /// CheckData then re-checks the data against the new set.
    /// </summary>
    public void AddAttachment(BlockAttachment attachment)
    {
        if (attachments == null)
        {
            attachments = new List<BlockAttachment>();
        }
        attachment.block = this;
        attachment.transform.parent = transform;
        attachment.transform.localPosition = new Vector3(0, 0, 0);
        if (attachment.data.category == BlockAttachmentData.AttachmentCategory.AttachmentCageBack)
        {
            attachments.Insert(0, attachment);
        }
        else
        {
            attachments.Add(attachment);
        }
        blockData.CheckData(this, blockManager);
    }
    /// <summary>
    /// Re-checks the data after the attachment is removed; if the attachment was not in the list,
    /// only that check runs.
    /// </summary>
    public void RemoveAttachment(BlockAttachment attachment)
    {
        if (attachments == null)
        {
            attachments = new List<BlockAttachment>();
        }
        attachments.Remove(attachment);
        blockData.CheckData(this, blockManager);
    }
    //附属攻击结束
    public void AttackAttachmentAniOver(string value)
    {
        if (value == null || value.Equals(string.Empty))
            return;
        if (value.Equals("LockDestory"))
        {
            blockManager.NextBlockAttack();
            blockManager.activeBlockNum--;
        }
    }
    #endregion
    #region miner与方块交互


    //方块下移动
    public bool DropEnd()
    {
        if (blockMovement != null)
        {
            transform.localPosition = new Vector3(blockMovement.TargetPos.x , blockMovement.TargetPos.y , 0);
            ShakeBlock();
        }
        blockMovement = null;
        dropIndex = 0;
        if(blockData.category == BlockData.BlockCategory.BlockDropObstacle && blockPosition_Y == 0)
        {
            blockManager.battleLogic.targetManager.SubTargetNum(LevelTarget.TargetType.TargetDropObstacle, 1);
            blockManager.RemoveBlockFormMap(blockPosition_X, blockPosition_Y);
            Destroy(this.gameObject);
            return false;
        }
        return true;
    }
    /// <summary>
    /// //拖拽到下一个方块的位置
    /// </summary>
    public void DropToNext(BlockMoveLogic.BlockMovement newMovement , int dropIndex_)
    {
        dropIndex = dropIndex_;
        blockManager.RemoveBlockFormMap(blockPosition_X, blockPosition_Y);
        blockPosition_X = (int)newMovement.TargetBlockPos.x;
        blockPosition_Y = (int)newMovement.TargetBlockPos.y;
        blockManager.SetBlockToMap(blockPosition_X , blockPosition_Y , this);
        SetNewMovement(newMovement);
    }
    public void CreateFlyDropObstacle()
    {
    }
    /// <summary>
    /// Snaps to the old movement's target before replacing it, so an interrupted drop does not
    /// leave the block between cells.
    /// </summary>
    public void SetNewMovement(BlockMoveLogic.BlockMovement newMovement)
    {
        if (blockMovement != null)
        {
            transform.localPosition = new Vector3(blockMovement.TargetPos.x, blockMovement.TargetPos.y, 0);
        }
        blockMovement = newMovement;
    }
    #endregion
    #region 对外获取属性接口
        public bool ChangeToBombEnable()
    {
        return blockData.ChangeToBombEnable(attachments);
    }
    public bool BombEnable()
    {
        return blockData.BombEnable(attachments);
    }
    public bool defaultBlock()
    {
		return blockData.defaultBlock(attachments);
    }
    /// <summary>
    /// Passes the block that the manager's map holds at this block's coordinates.
    /// </summary>
    public bool EnableSkillBlock()
    {
        Block t_b = blockManager.GetBlockOfPos(blockPosition_X, blockPosition_Y);
        return blockData.EnableSkillBlock(t_b);
    }

    #endregion

    /// <summary>
    /// Destroys the object only; the map cell is not cleared here.
    /// </summary>
    public void DestoryWithMuncher()
    {
        Destroy(this.gameObject);
    }
    /// <summary>
    /// ScaleOutOver, wired in Start, runs when the animation ends. It disables the component and
    /// tells skillSpawner that spawning is over.
    /// </summary>
    public void ChangeToSpawner()
    {
        blockShake.StopShake();
		scaleOut.enabled = true ;
        scaleOut.StartScale();


    }
    public void ScaleOutOver()
    {
        scaleOut.enabled = false;
        blockManager.skillManager.skillSpawner.SpawnerOver();
    }

    /// <summary>
    /// Shuffle variant of the scale-out. Its callback, ShuffScaleOver, only disables the component.
    /// </summary>
    public void ShuffScale()
    {
        blockShake.StopShake();
        scaleOut.enabled = true;
        scaleOut.StartShuffScale();
    }
    public void ShuffScaleOver()
    {
        scaleOut.enabled = false;
    }

	/// <summary>
	/// Shows or hides the special overlay object directly, without changing its sprite.
	/// </summary>
	public void SetSkillFlagSprite(bool _visible) {
		SpecialSprite.gameObject.SetActive(_visible);
	}
    
}
