/*
 * Previews and fires area bombs on the match-3 grid. While blocks are linked,
 * ReCheckBombGridLinkState walks the link, and CheckBombBlockState gets each bomb's cells from
 * GetBombBlockEffectPos. It then marks them with reference-counted tips and totals attack and
 * colour counts, recursing into other bombs caught in the area. On firing, ActivateBombOnBlock
 * turns every shown tip into a GridBomb, then PutBombs staggers their timers by each cell's ring
 * distance. Tips and bombs live in flat arrays indexed by GetIndex, tips are recycled through a
 * pool, and WinActivateBomb chains fly callbacks to fire or reward the remaining specials.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class SpecialBlockBombGrid : MonoBehaviour
{

    public SpecialBlockManager speciaBlockManager;
    public BlockManager manager;
    public Transform bombTipPrefabs;
    public Transform bombPrefabsInWinState;
    public Transform bombPrefabs;
    /// <summary>
    /// Pool of inactive tips; GetOneTip pops from the end, and tips come back here when cleared or
    /// recycled.
    /// </summary>
    public IList<GridBombTip> StockTips;

    /// <summary>
    /// Shown tip per cell, indexed by GetIndex (y * MAP_SIZE_X + x); null where no bomb area covers
    /// the cell.
    /// </summary>
    public GridBombTip []tips;
    /// <summary>
    /// Live bomb per cell, same indexing; BombOver frees a slot, and GridBombOver reports true once
    /// every slot is null.
    /// </summary>
    public GridBomb []bombs;

    /// <summary>
    /// Blocks already counted in the current preview pass; it stops chained bombs from recursing
    /// into each other and keeps a cell from adding attack twice. Cleared before and after each
    /// pass.
    /// </summary>
    public IList<Block> checkBlock;
    /// <summary>
    /// Chained bombs whose side was changed by CheckBombStateWithEffectPos, so
    /// ReCheckBombGridLinkState can drop their link state when they are not in the link.
    /// </summary>
    public IList<Block> changeBombStateBlock;

    /// <summary>
    /// Per-colour block counts for the current preview, read by position with (int)category.
    /// </summary>
    public IList<PetSkill.PetColorTypeNum> petColorList;
    public bool hasFullScreenBomb;
    /// <summary>
    /// Set when a full-screen area is built; the first PlayBomSound coroutine to finish plays the
    /// full-screen sound and resets it.
    /// </summary>
    private bool isFullBomb;
    /// <summary>
    /// Direction of the last activated line bomb (1 or 2), or -1; PlayBomSound consumes it so the
    /// direction sound plays once per activation.
    /// </summary>
    private int bomDirection= -1;

    /// <summary>
    /// Caches the managers and prefabs from the map loader, sizes both cell arrays to the whole map
    /// and prewarms the tip pool with 10 tips. InitPetColorList must run here, since every preview
    /// pass clears and indexes that list.
    /// </summary>
    public SpecialBlockBombGrid (SpecialBlockManager speciaBlockManager_)
    {
        speciaBlockManager = speciaBlockManager_;
        manager = speciaBlockManager.blockManager;
        bombTipPrefabs = speciaBlockManager_.blockManager.mapLoader.bombTipPrefab;
        bombPrefabs = speciaBlockManager_.blockManager.mapLoader.bombPrefabs;
        bombPrefabsInWinState =  speciaBlockManager_.blockManager.mapLoader.bombPrefabsInWinState;
        tips = new GridBombTip[BattleLogic.MAP_SIZE_X * BattleLogic.MAP_SIZE_Y];
        bombs = new GridBomb[BattleLogic.MAP_SIZE_X * BattleLogic.MAP_SIZE_Y];
        StockTips = new List<GridBombTip>();
        CreateBombTips (10);
        checkBlock = new List<Block > ();
        changeBombStateBlock = new List<Block > ();
        InitPetColorList ();
    }

    public void ClearPetColorStatistics ()
    {
        for (int i = 0; i < petColorList.Count; i++) {
            petColorList [i].colorNum = 0;
        }
    }

    public void LogPetColorStatistics ()
    {
        for (int i = 0; i < petColorList.Count; i++) {
            Debuger.Log ("LogPetColorStatistics : colorType = " + petColorList [i].colorType + "    colorNum = " + petColorList [i].colorNum);
        }
    }

    /// <summary>
    /// Builds one counter per colour. Counters are read by position with (int)category, so the
    /// order of these Add calls has to follow the numeric order of the colour categories.
    /// </summary>
    public void InitPetColorList ()
    {
        petColorList = new List<PetSkill.PetColorTypeNum> ();
        PetSkill.PetColorTypeNum colorType = new PetSkill.PetColorTypeNum (BlockColorType.BLOCK_COLOR.PURPLE);
        petColorList.Add (colorType);
        colorType = new PetSkill.PetColorTypeNum (BlockColorType.BLOCK_COLOR.RED);
        petColorList.Add (colorType);
        colorType = new PetSkill.PetColorTypeNum (BlockColorType.BLOCK_COLOR.GREEN);
        petColorList.Add (colorType);
        colorType = new PetSkill.PetColorTypeNum (BlockColorType.BLOCK_COLOR.BLUE);
        petColorList.Add (colorType);
        colorType = new PetSkill.PetColorTypeNum (BlockColorType.BLOCK_COLOR.YELLOW);
        petColorList.Add (colorType);
    }

    /// <summary>
    /// Moves the pending bomb special from the previous end of the link to the newly linked block,
    /// so the special follows the end of the path; color bombs stay put. beforeBlock must carry a
    /// LinkStateSpecial, since its isColorBomb is read directly. Returns whether the move happened.
    /// </summary>
    public bool LinkToNewNormalBlock (Block newBlock, Block beforeBlock)
    {
        if (newBlock.ChangeToBombEnable () && !beforeBlock.blockData.LinkStateSpecial.isColorBomb) {
            newBlock.blockData.LinkStateSpecial = BlockSpecial.Copy (beforeBlock.blockData.LinkStateSpecial);
            beforeBlock.blockData.LinkStateSpecial = null;
            newBlock.ChangeShow ();
            beforeBlock.ChangeShow ();
            return true;
        }
        return false;
    }
    /// <summary>
    /// Reverses LinkToNewNormalBlock when block leaves the link. Its pending special goes back to
    /// lastBlock only if block has no special of its own and lastBlock holds none, so lastBlock's
    /// existing special is kept. block always loses its link state.
    /// </summary>
    public void UnLinkGridBombBloc (Block block, Block lastBlock)
    {
        if (block.blockData.special == null && lastBlock.blockData.LinkStateSpecial == null) {
            lastBlock.blockData.LinkStateSpecial = BlockSpecial.Copy (block.blockData.LinkStateSpecial);
        }
        block.blockData.LinkStateSpecial = null;
        block.ChangeShow ();	
        lastBlock.ChangeShow ();
    }

    /// <summary>
    /// Rebuilds the whole preview from linkBlocks: attack sum, tips, colour counts and chained bomb
    /// states. Grid bombs in the link are expanded through CheckBombBlockState, while plain colour
    /// blocks add their own attack force and colour count.
    /// </summary>
    public void ReCheckBombGridLinkState ()
    {
        speciaBlockManager.blockManager.ATK_SUM = 0;
        // Blocks whose side was changed in an earlier pass lose that link state unless they are
        // linked now; the pass below sets it again for any bomb still reached.
        foreach (Block change in changeBombStateBlock) {
            if (!speciaBlockManager.blockManager.linkBlocks.Contains (change)) {
                change.blockData.LinkStateSpecial = null;
                change.ChangeShow ();
            }
        }
        checkBlock.Clear ();
        ClearShowTips ();
        ClearPetColorStatistics ();
        for (int i = 0; i < speciaBlockManager.blockManager.linkBlocks.Count; i++) {
            Block block = (Block ) speciaBlockManager.blockManager.linkBlocks [i];
            bool isCheckBomb = false;

            if (block.blockData.LinkStateSpecial != null && block.blockData.LinkStateSpecial.IsGirdBomb ()) {
					manager.battleLogic.battlePet.curAttType = 3;
                isCheckBomb = true;

                CheckBombBlockState (block, null);
            }
            if (!isCheckBomb && block.blockData.category >= BlockData.ColorRoot && block.blockData.category <= BlockData.ColorEnd) {
                speciaBlockManager.blockManager.ATK_SUM += PetSkill.attackForce [(int)block.blockData.category];
                block.AttackValue = PetSkill.attackForce [(int)block.blockData.category];
                petColorList [(int)block.blockData.category].colorNum++;
            }
        }

        LogPetColorStatistics ();
        // Cleared again so the next caller starts with no visited blocks.
        checkBlock.Clear ();
    }

    /// <summary>
    /// Walks one bomb area. Tips go on every cell; then each on-board block not yet visited adds
    /// its colour count and attack, and any grid bomb found in the area is expanded. A colour block
    /// with attachments is counted by colour but adds 0 attack.
    /// </summary>
    public void CheckBombStateWithEffectPos (IList<Vector3> effectPos, Block block, BlockSpecial special)
    {

        AddTips (effectPos);
        for (int i = 0; i < effectPos.Count; i++) {
            Vector3 currentPos = effectPos [i];
            int x = (int)currentPos.x;
            int y = (int)currentPos.y;
            if (x < 0 || y < 0 || x >= BattleLogic.MAP_SIZE_X || y >= BattleLogic.MAP_SIZE_Y) {
                continue;
            }
            Block currentBlock = speciaBlockManager.blockManager.GetBlockOfPos (x, y);

            if (currentBlock != null) {
                // Visited blocks are skipped; without this, two bombs inside each other's areas
                // would recurse without end.
                if (checkBlock.Contains (currentBlock)) {
                    continue;
                }
                checkBlock.Add (currentBlock);
                int attackForce = 0;
                bool needAddSum = false;
                if (currentBlock.blockData.category >= BlockData.ColorRoot && currentBlock.blockData.category <= BlockData.ColorEnd) {
                    petColorList [(int)currentBlock.blockData.category].colorNum++;
                    if (currentBlock.attachments == null || currentBlock.attachments.Count <= 0) {
                        attackForce = PetSkill.attackForce [(int)currentBlock.blockData.category];
                        needAddSum = true;
                    }
                }


                bool  needCheck = false;
                // A linked block counts as a chained bomb only through its pending link special.
                // An unlinked block counts through its own special, which is copied into its link
                // state so the recursion and ChangeShow see it.
                if (currentBlock.state == Block.BlockState.BlockStateLinked) {
                    if (currentBlock.blockData.LinkStateSpecial != null && currentBlock.blockData.LinkStateSpecial.IsGirdBomb ()) {
                        needCheck = true;
                    }
                } else {
                    if (currentBlock.BombEnable () && currentBlock.blockData.special != null && currentBlock.blockData.special.IsGirdBomb ()) {
                        needCheck = true;
                        if (currentBlock.blockData.LinkStateSpecial == null) {
                            currentBlock.blockData.LinkStateSpecial = BlockSpecial.Copy (currentBlock.blockData.special);
                        }
                    }
                }

                if (needCheck) {
                    if (needAddSum) {
                        // A chained bomb's attack is multiplied by its colour's attack speed, e.g.
                        // force 10 and speed 2 give 20.
                        attackForce *= PetSkill.attackSpeed [(int)currentBlock.blockData.category];
                    }
                    // The source block is not expanded again. A chained bomb with the same
                    // positive direction as the source has its side changed before it is expanded,
                    // so its area comes from the changed special. It is also recorded for reset in
                    // ReCheckBombGridLinkState.
                    if (currentBlock != block) {
                        int lastDir = currentBlock.blockData.LinkStateSpecial.GridBombDirection ();
                        int currentDir = special.GridBombDirection ();
                        if (lastDir == currentDir && lastDir > 0) {
                            currentBlock.blockData.LinkStateSpecial.ChangeGirdBombSide ();
                            changeBombStateBlock.Add (currentBlock);
                        }
                        CheckBombBlockState (currentBlock, null);
                    }
                    currentBlock.ChangeShow ();
                }
                // Attack is written even when it is 0, so cells with attachments or without a
                // colour show no attack.
                currentBlock.AttackValue = attackForce;
                speciaBlockManager.blockManager.ATK_SUM += attackForce;
            }
        }
    }




    /// <summary>
    /// Falls back to the block's pending link special and does nothing when there is none. Tips and
    /// attack accumulate in shared lists, so callers clear them first, as CreateBombTipOnBlock
    /// does.
    /// </summary>
    public void CheckBombBlockState (Block block, BlockSpecial special = null,bool _isFireItem=false)
    {
        if (special == null) {
            special = block.blockData.LinkStateSpecial;
        }
        if (special == null) {
            return;
        }
        IList<Vector3> effectPos = GetBombBlockEffectPos (block, special,_isFireItem);
        CheckBombStateWithEffectPos (effectPos, block, special);
    }

    /// <summary>
    /// Same fallback, but returns the area only, with no tips or attack bookkeeping; null when
    /// there is no special.
    /// </summary>
    public IList<Vector3> CheckBombBlockEffectPos (Block block, BlockSpecial special = null,bool _isFireItem=false)
    {
        if (special == null) {
            special = block.blockData.LinkStateSpecial;
        }
        if (special == null) {
            return null;
        }
        IList<Vector3> effectPos = GetBombBlockEffectPos (block, special,_isFireItem);
        return effectPos;
    }

    /// <summary>
    /// Lists the cells a bomb reaches, each as (x, y, step), where z is the distance step PutBombs
    /// turns into a delay. Cells may lie off the board, and every caller filters them. The
    /// full-screen and colour-bomb cases also set fields as side effects.
    /// </summary>
    public IList<Vector3> GetBombBlockEffectPos (Block block, BlockSpecial special = null,bool _isFireItem=false)
    {
        if (special == null) {
            special = block.blockData.LinkStateSpecial;
        }
        if (special == null) {
            return null;
        }

        IList<Vector3> effectPos = new List<Vector3> ();
        // Half extents round down: Grid_rows 5 gives 2, and 4 gives 1. halfRows bounds the x
        // offsets and halfColumns the y offsets.
        int halfRows = (special.Grid_rows - 1) / 2;
        int halfColumns = (special.Grid_columns - 1) / 2;
        int maxSplit = Mathf.Max (halfRows, halfColumns);
        // Full-screen case: the centre at step 0, then square rings of radius i from 1 to
        // MAP_SIZE_X - 1. Each ring lists its 4 corners and 2i - 1 edge cells per side, 8i cells
        // in all, at step i; for i = 1 that is the 8 neighbours. Fire items skip this case.
        if (block.blockData.category == BlockData.BlockCategory.BlockOther&& !_isFireItem) {
            hasFullScreenBomb = true;
            Vector3 newEffectPos = new Vector3 (block.blockPosition_X, block.blockPosition_Y, 0);
            effectPos.Add (newEffectPos);
            for (int i = 1; i < BattleLogic.MAP_SIZE_X; i++) {
                isFullBomb = true;
                newEffectPos = new Vector3 (block.blockPosition_X + i, block.blockPosition_Y + i, i);
                effectPos.Add (newEffectPos);
                newEffectPos = new Vector3 (block.blockPosition_X + i, block.blockPosition_Y - i, i);
                effectPos.Add (newEffectPos);
                newEffectPos = new Vector3 (block.blockPosition_X - i, block.blockPosition_Y + i, i);
                effectPos.Add (newEffectPos);
                newEffectPos = new Vector3 (block.blockPosition_X - i, block.blockPosition_Y - i, i);
                effectPos.Add (newEffectPos);
                int add = -i + 1;
                for (int ii = add; ii < i; ii++) {
                    newEffectPos = new Vector3 (block.blockPosition_X + ii, block.blockPosition_Y + i, i);
                    effectPos.Add (newEffectPos);
                    newEffectPos = new Vector3 (block.blockPosition_X + ii, block.blockPosition_Y - i, i);
                    effectPos.Add (newEffectPos);
                    newEffectPos = new Vector3 (block.blockPosition_X - i, block.blockPosition_Y + ii, i);
                    effectPos.Add (newEffectPos);
                    newEffectPos = new Vector3 (block.blockPosition_X + i, block.blockPosition_Y + ii, i);
                    effectPos.Add (newEffectPos);
                }
            }
        } else if (special.isColorBomb && special.IsGirdBomb()) {
            // color bomb
            BlockManager blockManager = speciaBlockManager.blockManager;
            // Colour bomb case: every block on the map with the bomb's own category, all at step 0
            // so they go off together. The list is cached on the special because ActivateGridBomb
            // reuses it instead of rebuilding it.
            for (int i = 0; i < blockManager.blocks.Length; i++) {
                Block currtBlock = blockManager.blocks [i];
                if (currtBlock == null) {
                    continue;
                }
                if (currtBlock.blockData.category == block.blockData.category) {
                    effectPos.Add (new Vector3 (currtBlock.blockPosition_X, currtBlock.blockPosition_Y, 0));
                }
            }
            special.bombPosList = effectPos;
        } else if (special.isPlusBomb) {
            // Plus case: the centre, then a horizontal arm of halfRows cells each way and a
            // vertical arm of halfColumns cells each way, with step = distance. A 5 by 3 grid
            // gives 1 + 4 + 2 = 7 cells.
            Vector3 newEffectPos = new Vector3 (block.blockPosition_X, block.blockPosition_Y, 0);
            effectPos.Add (newEffectPos);
            for (int i = -halfRows; i <= halfRows; i++) {
                if (i != 0) {
                    newEffectPos = new Vector3 (block.blockPosition_X + i, block.blockPosition_Y, Mathf.Abs (i));
                    effectPos.Add (newEffectPos);
                }
            }
            for (int i = -halfColumns; i <= halfColumns; i++) {
                if (i != 0) {
                    newEffectPos = new Vector3 (block.blockPosition_X, block.blockPosition_Y + i, Mathf.Abs (i));
                    effectPos.Add (newEffectPos);
                }
            }
        } else if (special.isXBomb) {
            // X case: both diagonals, each reaching halfRows cells each way; Grid_rows 5 gives 1 +
            // 8 = 9 cells.
            Vector3 newEffectPos = new Vector3 (block.blockPosition_X, block.blockPosition_Y, 0);
            effectPos.Add (newEffectPos);
            for (int i = -halfRows; i <= halfRows; i++) {
                if (i != 0) {
                    newEffectPos = new Vector3 (block.blockPosition_X + i, block.blockPosition_Y + i, Mathf.Abs (i));
                    effectPos.Add (newEffectPos);
                    newEffectPos = new Vector3 (block.blockPosition_X + i, block.blockPosition_Y - i, Mathf.Abs (i));
                    effectPos.Add (newEffectPos);
                }
            }
        } else {
            // Default case: a diamond of cells inside the rectangle whose |dx| + |dy| is at most
            // the larger half extent, with step = that sum. 5 by 5 with hasVertex gives 13 cells;
            // without it, the axis tips at (±2, 0) and (0, ±2) are dropped, leaving 9.
            for (int i = -halfRows; i <= halfRows; i++) {
                for (int ii = -halfColumns; ii <= halfColumns; ii++) {   
                    int row = Mathf.Abs (i);
                    int column = Mathf.Abs (ii);
                    if (!special.hasVertex && (ii == 0 || i == 0) && (row == halfRows || column == halfColumns)) {
                        continue;
                    }
                    if (row + column <= maxSplit) {

                        Vector3 newEffectPos = new Vector3 (block.blockPosition_X + i, block.blockPosition_Y + ii, row + column);
                        effectPos.Add (newEffectPos);
                    }
                }
            }
        }
        return effectPos;
    }

    /// <summary>
    /// Tips are reference counted per cell. The first area covering a cell takes a tip from the
    /// pool and places it on that cell, and each further covering area adds one to its count.
    /// </summary>
    public void AddTips (IList<Vector3> posList)
    {
        for (int i = 0; i < posList.Count; i++) {
            Vector3 pos = posList [i];
            int x = (int)pos.x;
            int y = (int)pos.y;
            if (x < 0 || y < 0 || x >= BattleLogic.MAP_SIZE_X || y >= BattleLogic.MAP_SIZE_Y) {
                continue;
            }
            GridBombTip tip = GetTipOfPos ((int)pos.x, (int)pos.y);

            if (tip == null) {
                tip = GetOneTip ();
                int index = GetIndex (x, y);
                tips [index] = tip;
                tip.x = x;
                tip.y = y;
  
                tip.transform.parent = speciaBlockManager.blockManager.blocksParent;
                tip.transform.localPosition = speciaBlockManager.blockManager.blockEvent.GetPositionOfBlockPosition (pos);
                tip.referenceCount = 1;
            } else {

                tip.referenceCount++;
            }
        }
    }

    /// <summary>
    /// Fires a bomb whose tips were already turned into GridBombs. It counts a bomb target for
    /// BlockOther blocks and plays the line sound for direction 1 or 2 unless the level target is
    /// complete. Then it sets the timers of the area's cells.
    /// </summary>
    public void ActivateGridBomb (Block block, BlockSpecial special = null)
    {
 
        if (special == null) {
            special = block.blockData.LinkStateSpecial;
        }
        if (special == null) {
            return;
        }
        if (block.blockData.category == BlockData.BlockCategory.BlockOther) {
			block.blockManager.battleLogic.targetManager.SubTargetNum(LevelTarget.TargetType.TargetBomb,1);
        }
		if (special.GridBombDirection () == 1) {
			if(!BlockManager.GetBlockManager().battleLogic.targetComplete){	
				block.blockManager.blockSound.PlayColBomb();
			}
			bomDirection  = 1;
		} else if (special.GridBombDirection () == 2) {
			if(!BlockManager.GetBlockManager().battleLogic.targetComplete){	
				block.blockManager.blockSound.PlayRowBomb();
			}
			bomDirection  = 2;
		}
 
		IList<Vector3> effectPos;
        // A colour bomb uses the list cached by GetBombBlockEffectPos, so a preview for this
        // special has to run first.
        if (special.isColorBomb && special.IsGirdBomb ()) {
            effectPos = special.bombPosList;
        } else {
            effectPos = GetBombBlockEffectPos (block, special,false);
        }
        PutBombs (effectPos);
    }

    /// <summary>
    /// Each on-board cell gets delay step * GRID_BOMB_DELAY, so ring k goes off k delay units after
    /// the centre. Only cells that already hold a bomb are retimed.
    /// </summary>
    public void PutBombs (IList<Vector3> effectPos)
    {
        for (int i = 0; i < effectPos.Count; i++) {
            Vector3 pos = effectPos [i];
            int x = (int)pos.x;
            int y = (int)pos.y;
            if (x < 0 || y < 0 || x >= BattleLogic.MAP_SIZE_X || y >= BattleLogic.MAP_SIZE_Y) {
                continue;
            }
            SetBombDelayTime (x, y, pos.z * LinesDefine.GRID_BOMB_DELAY);

        }
    }

    /// <summary>
    /// Row-major index, e.g. x 2, y 1 on a map 8 wide gives 10. Only negatives and the array end
    /// are rejected, so an x of MAP_SIZE_X or more lands in the next row; callers filter x first.
    /// </summary>
    public int GetIndex (int x, int y)
    {
        if (x < 0 || y < 0) {
            return -1;
        }
        int index = y * BattleLogic.MAP_SIZE_X + x;
        if (index >= tips.Length) {
            return -1;
        }
        return index;
    }

    public GridBombTip GetTipOfPos (int x, int y)
    {
        int index = GetIndex (x, y);
        if (index == -1) {
            return null;
        }
        return tips [index];
    }

    /// <summary>
    /// Turns every shown tip into a bomb at its cell. The tip goes back to the pool, and a bomb is
    /// created with delay 100, which PutBombs then shortens to the cell's ring delay.
    /// </summary>
    public void HiddenShowTipsAndCreateBomb ()
    {
        for (int i = 0; i < tips.Length; i++) {
            if (tips [i] != null) {

                GridBombTip gridTip = tips [i];
                gridTip.referenceCount = 0;
                tips [i] = null;
                StockTips.Add (gridTip);
                gridTip.gameObject.SetActive (false);
                AddBombOnMapPos (gridTip.x, gridTip.y, 100, gridTip.isColorTip, false);
            }
        }
    }

    /// <summary>
    /// Returns every shown tip to the pool and resets its count; each preview pass calls this
    /// first.
    /// </summary>
    public void ClearShowTips ()
    {
        for (int i = 0; i < tips.Length; i++) {
            if (tips [i] != null) {
                GridBombTip gridTip = tips [i];
                gridTip.referenceCount = 0;
                tips [i] = null;
                StockTips.Add (gridTip);
                gridTip.gameObject.SetActive (false);
            }
        }
    }

    public void ClearSpecials ()
    {
        ClearShowTips ();
    }

    /// <summary>
    /// Returns one tip to the pool; a tip whose position falls outside the array is left as it is.
    /// </summary>
    public void RecycleBombTip (GridBombTip tip)
    {
        int index = GetIndex (tip.x, tip.y);
        if (index == -1) {
            return;
        }
        tips [index] = null;
        tip.gameObject.SetActive (false);
        StockTips.Add (tip);
    }

    /// <summary>
    /// Pops the last pooled tip and grows the pool by one when it is empty, so a tip is always
    /// returned.
    /// </summary>
    public GridBombTip GetOneTip ()
    {
        if (StockTips.Count <= 0) {
            CreateBombTips (1);
        }
        GridBombTip gridTip = StockTips [StockTips.Count - 1];
        StockTips.RemoveAt (StockTips.Count - 1);
        return gridTip;
    }

    public void CreateBombTips (int num)
    {
        for (int i = 0; i < num; i++) {
            GridBombTip gridTip = CreateOneBombTip ();
            StockTips.Add (gridTip);
        }
    }

    /// <summary>
    /// Each tip starts inactive and holds a back reference to this grid.
    /// </summary>
    public GridBombTip CreateOneBombTip ()
    {
        Transform prefabObject = GameObject.Instantiate (bombTipPrefabs) as Transform;
        GridBombTip gridTip = prefabObject.GetComponent<GridBombTip> ();
        gridTip.gameObject.SetActive (false);
        gridTip.specialBombGrid = this;
        return gridTip;
    }


    /// <summary>
    /// Keeps at most one bomb per cell. A new one is instantiated inactive, scaled to 0.6 and
    /// placed on the cell. An existing one only takes a shorter delay, so overlapping areas fire at
    /// the earliest time, and isColorBomb and isNextAttack are only set on creation.
    /// </summary>
    public void AddBombOnMapPos (int x, int y, float delay, bool isColorBomb, bool isNextAttack = false)
    {
        int index = GetIndex (x, y);
        if (index == -1) {
            return;
        }
        GridBomb bomb = bombs [index];
        if (bomb == null) {
            Transform prefabObject = GameObject.Instantiate (bombPrefabs) as Transform;
            bomb = prefabObject.GetComponent<GridBomb> ();
            bomb.gameObject.SetActive (false);
            bomb.transform.parent = speciaBlockManager.blockManager.blocksParent;
            bomb.transform.localScale = new Vector3 (0.6f, 0.6f, 0.6f);
            bomb.transform.localPosition = speciaBlockManager.blockManager.blockEvent.GetPositionOfBlockPosition (new Vector2 (x, y));
            bomb.InitData (x, y, delay, speciaBlockManager.blockManager);
            bomb.Address ();
            bomb.isColorBomb = isColorBomb;
            bomb.isNextAttack = isNextAttack;
            bombs [index] = bomb;
        } else if (bomb.lessTime > delay) {
            bomb.lessTime = delay;
        }


    }

    /// <summary>
    /// Lowers an existing bomb's timer but never raises it. It starts one sound coroutine per call
    /// on AssetResources.instance, even for cells without a bomb.
    /// </summary>
    public void SetBombDelayTime (int x, int y, float delay)
    {
        int index = GetIndex (x, y);
        if (index == -1) {
            return;
        }
        GridBomb bomb = bombs [index];
        if (bomb != null) {
            if (bomb.lessTime > delay) {
                bomb.lessTime = delay;
            }
        }
		AssetResources.instance.StartCoroutine(PlayBomSound(delay));
    }

	/// <summary>
	/// Many of these run for one activation. Whichever finishes first plays each pending sound and
	/// resets its flag, so each sound plays once; for a line bomb the centre cell, at delay 0,
	/// plays it right away.
	/// </summary>
	private IEnumerator PlayBomSound(float delay)
	{
		yield return new WaitForSeconds(delay);
		if(isFullBomb) {
			WelroTro.WelrotroAudioSource.GetInstance().PlaySoundOnName("Match_Skill_Bomb4");
			isFullBomb = false;
		}
		if(bomDirection != -1) {
			WelroTro.WelrotroAudioSource.GetInstance().PlaySoundOnName("Match_Skill_Bomb2");
			bomDirection = -1;
		}
	}

    /// <summary>
    /// Frees the cell slot when a bomb finishes, which lets GridBombOver report completion.
    /// </summary>
    public void BombOver (GridBomb bomb)
    {
        int index = GetIndex (bomb.mapPos_x, bomb.mapPos_y);
        if (index == -1) {
            return;
        }
        bombs [index] = null;
    }

    public void UpDataBombTime ()
    {
        for (int i = 0; i < bombs.Length; i++) {
            GridBomb bomb = bombs [i];
            if (bomb != null) {
                bomb.UpDateTime ();
            }
        }
    }

    public bool GridBombOver ()
    {
        for (int i = 0; i < bombs.Length; i++) {
            GridBomb bomb = bombs [i];
            if (bomb != null) {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Block being flown to during the win sequence, kept so FlyOverActivateBomb can reach it after
    /// the fly callback.
    /// </summary>
    private Block nextWinActivateBlock;

    /// <summary>
    /// Fires the first unattached bomb found by GetColorBomb after a fly effect; once none remain,
    /// it moves on to ActivateOtherSpecial.
    /// </summary>
    public void WinActivateBomb ()
    {
        nextWinActivateBlock = GetColorBomb ();
        if (nextWinActivateBlock == null) {
            ActivateOtherSpecial ();
            return;
        }
        manager.battleLogic.CreateFlyWithCallBack (nextWinActivateBlock, FlyOverActivateBomb);
    }

    /// <summary>
    /// Builds the tips before activating, because ActivateGridBomb only retimes bombs that
    /// HiddenShowTipsAndCreateBomb created from those tips.
    /// </summary>
    public void FlyOverActivateBomb ()
    {
        manager.isWinBomb = true;
        CreateBombTipOnBlock (nextWinActivateBlock, nextWinActivateBlock.blockData.special);
        ActivateBombOnBlock (nextWinActivateBlock, nextWinActivateBlock.blockData.special);
    }




    /// <summary>
    /// Runs a fresh single-bomb preview: the visited list, tips and colour counts are cleared first
    /// so nothing from the link preview carries over.
    /// </summary>
    public void CreateBombTipOnBlock (Block block, BlockSpecial special,bool _isFireItem=false)
    {
        checkBlock.Clear ();
        ClearShowTips ();
        ClearPetColorStatistics ();
        CheckBombBlockState (block, special,_isFireItem);
        checkBlock.Clear ();
    }

    /// <summary>
    /// Order matters: the bombs must exist before ActivateGridBomb sets their delays.
    /// </summary>
    public void ActivateBombOnBlock (Block block, BlockSpecial special)
    {
        HiddenShowTipsAndCreateBomb ();
        ActivateGridBomb (block, special);
    }

    /// <summary>
    /// Scans manager.blocks in index order for the first block with no attachments whose data has
    /// IsBomb and ColorBlock(); null when none.
    /// </summary>
    public Block GetColorBomb ()
    {
        for (int i = 0; i < manager.blocks.Length; i++) {
            Block block = manager.blocks [i];
            if (block != null) {
                if (block.attachments == null || block.attachments.Count == 0) {
                    if ((block.blockData.IsBomb) && (block.blockData.ColorBlock ())) {
                        return block;
                    }
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Takes the first unattached colour block with a special, starts a fly to it and removes it
    /// from the map; the fly callback continues the chain. With no such block, the win bomb phase
    /// ends.
    /// </summary>
    public void ActivateOtherSpecial ()
    {
        for (int i = 0; i < manager.blocks.Length; i++) {
            Block block = manager.blocks [i];
            if (block != null) {
                if (block.attachments == null || block.attachments.Count == 0) {
                    if (block.blockData.special != null && (block.blockData.ColorBlock ())) {
                        nowRoundFly = manager.battleLogic.CreateFlyWithCallBack (block, OtherSpecialRewardFlyOver);
                        manager.RemoveBlockFormMap (block.blockPosition_X, block.blockPosition_Y);
                        return;
                    }
                }
            }
        }
        manager.WinBombOver ();
    }

    /// <summary>
    /// Each finished fly turns its target into a reward and uses one round. The chain stops when
    /// rounds reach levelMoves: with levelMoves 20, a roundIndex of 19 becomes 20 and ends it.
    /// </summary>
    public void OtherSpecialRewardFlyOver ()
    {
        nowRoundFly.targetBlock.ChangeToReward ();  
        manager.roundIndex++;
        if (manager.battleLogic.levelMoves - manager.roundIndex <= 0) {
            manager.WinBombOver ();
            return;
        }
        ActivateOtherSpecial ();
    }



    /// <summary>
    /// Destroys only pooled tips, leaving tips still held in tips alone, then replaces the pool
    /// with an empty list.
    /// </summary>
    public void DestoryBombTips ()
    {
        for (int i = StockTips.Count - 1; i >= 0; i--) {
            if (StockTips [i] != null) {
                GameObject.Destroy (StockTips [i].gameObject);
            }
        }
        StockTips = new List<GridBombTip> ();
    }

    /// <summary>
    /// Fly for the current reward round, read by OtherSpecialRewardFlyOver to reach its target
    /// block.
    /// </summary>
    private WinRoundFly nowRoundFly;
}
