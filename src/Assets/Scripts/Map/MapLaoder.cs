/*
 * Builds the battle board and decides what each newly dropped block will be. LoadBlocksFromData
 * turns level map data into Block instances, lays background tiles on flagged cells and counts
 * diamonds and keys on the board. It then calls InitBlockGroup, which runs
 * ChangeBlockGroupWithNewRound(0) to fill colorCategoryList and SumPercent. During play,
 * CreateBlockOfGameDrop asks CreateBlockDataOfContorl for a weighted random block.
 * ChangeNowCategoryNum and ChangeBlockGroupWithNewRound keep diamondNum, keyNum and SumPercent in
 * step as blocks are destroyed and rounds change. Other helpers place grass, border sticks and
 * corners from the blockEventEnableData grid, and several Add* methods rewrite fixed cells into
 * special blocks.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using WelroTro;
using WelroTro.Data.Level;
using WelroTro.Data.Customs;
using LitJson;
using WelroTro.Data.PlayerData;

public class MapLaoder : MonoBehaviour {

		/// <summary>
		/// Assigned again by LoadBlocksFromData. Most methods reach level data, the blocks parent
		/// and the position helpers through it, so it must be set before any of them run.
		/// </summary>
		public BlockManager manager;

		/// <summary>
		/// Instantiated both for grass tiles and for per-cell block backgrounds; AddGrass and
		/// AddBlockBackGround only swap its sprite.
		/// </summary>
		public SpriteRenderer GrassPrefabs;

		/// <summary>
		/// 	 block Ground Prefab
		/// </summary>
		public SpriteRenderer blockGroundPrefabs;

		/// <summary>
		/// 	 block Prefab
		/// </summary>
		public Transform blockPrefabs;
		
		/// <summary>
		/// 	 block attachment Prefab
		/// </summary>
		public Transform blockAttachmentPrefabs;

		/**
		 * 	Fence Model and the Effect about enter the new fence.
		 */
		public Transform fencePrefabs;

		// bomb time tips
		public Transform bombTipPrefab;
		// bomb prefab
		public Transform bombPrefabs;
		// bomb in the win state
		public Transform bombPrefabsInWinState;
		// Skill fly prefab
		public Transform skillFlyPrefabs;
		// Reward fly prefab
		public Transform rewardFlyPrefabs;

		//stick
		public Transform stickPrefabs;
		//sticj coner
		public Transform stickConerPrefabs;
		public Transform stickConerPrefabs2;
		public Transform stickConerPrefabs3;

		//Current type number
		public int diamondNum = 0;
		/// <summary>
		/// Key counterpart of diamondNum, kept the same way together with keyPercent.
		/// </summary>
		public int keyNum = 0;

		/// <summary>
		/// Total weight for the next drop draw. It holds the weights of the colors enabled this
		/// round, plus diamondPercent and keyPercent while no diamond or key is on the board, plus
		/// any easy-mode boosts. CreateBlockDataOfContorl rebuilds it after every color draw.
		/// </summary>
		public int SumPercent=0;

		/// <summary>
		/// Width of the diamond band at the low end of the draw. CheckDiamondPercent sets it from
		/// config, or to a fixed 55 while a target still needs diamonds.
		/// </summary>
		public int diamondPercent;
		/// <summary>
		/// Width of the key band, which starts right after the diamond band in the draw.
		/// </summary>
		public int keyPercent;
	
		/// <summary>
		/// Colors that may drop in the current round, always in the order purple, red, green, blue,
		/// yellow; ChangeBlockGroupWithNewRound rebuilds it.
		/// </summary>
		public IList<BlockData.BlockCategory> colorCategoryList;

		/// <summary>
		/// Cached by InitBlockGroup; its per-color min/max pairs go to EnableShowColor for each
		/// round.
		/// </summary>
		public LevelManagerData levelManagerDate;

		void Start () {

		}

		[HideInInspector]
		private int[,] blockEventEnableData;//blockEventAble.
		[HideInInspector]
		private int[,,] hSticks = new int[7,7,4];
		//[int][int- x][int -y]
		private int[,] VStaicks = new int[8,7];
		/// <summary>
		/// Horizontal edge state per column and row. 0 means no stick, 1 means only cell (x, y) is
		/// flagged, and 2 means only cell (x, y - 1) is flagged.
		/// </summary>
		private int[,] HStaicks = new int[7,7];

		public SpriteRenderer GrassBlockPrefab;
		public Sprite[] blockGrounds;
		public Sprite[] backGrounds;
		public Sprite[] petBoards;
		public SpriteRenderer backGround;
		public SpriteRenderer petBoard;
		public Sprite[] upMask;
		public Sprite[] block_boards;
		public SpriteRenderer upMaskSprite;
		public SpriteRenderer block_board_Sprite;

		/// <summary>
		/// Prepares the drop tables for a level. It needs the level data loaded and the board
		/// already counted, because ChangeBlockGroupWithNewRound adds the diamond and key bands
		/// from diamondNum and keyNum. LoadBlocksFromData calls it only after its counting loop.
		/// </summary>
		public void InitBlockGroup ()
		{

			colorCategoryList = new List<BlockData.BlockCategory> ();

			
			levelManagerDate = manager.battleLogic.currentLevelData.levelManager;

			// diamondPercent is refreshed before the round-0 table is built below, so that table
			// uses the current value.
			CheckDiamondPercent();

			keyPercent = WelrotroConfig.instance().getConfigValueInt("MissionKeyAppear");

			if(PlayerInfo.instance.playerData.maxLevel <= WelrotroConfig.instance().getConfigValueInt("BoxRewardStartMission")){
				keyPercent = 0;
			}
			keyPercent = 0;

			// Builds colorCategoryList and SumPercent for round 0.
			ChangeBlockGroupWithNewRound (0);// change block to init

			string[] maxarr = WelrotroConfig.instance().getConfigValue("map_level_backgroud").Split(',');
			for (int i = maxarr.Length-1; i >= 0; i--)
			{
				if(manager.battleLogic.currentLevelData.levelManager.levelID>int.Parse(maxarr[i])){
					break;
				}
					
			}
			
		}

		/// <summary>
		/// Rebuilds the round's color list and SumPercent from scratch. A color is added only when
		/// EnableShowColor accepts its luck range for roundIndex, and its difficulty weight then
		/// goes into SumPercent. For example, with purple 30 and red 20 enabled, no diamond on the
		/// board and diamondPercent 10, SumPercent ends at 60, plus keyPercent if no key is
		/// present. Easy-mode boosts are not counted here; CreateBlockDataOfContorl includes them
		/// when it rebuilds the total.
		/// </summary>
		public void ChangeBlockGroupWithNewRound (int roundIndex)
		{
			
			// Clearing first lets a color that is disabled for the new round drop out, even if it
			// was allowed before.
			colorCategoryList.Clear ();

			SumPercent = 0;

			//this color 
			if (EnableShowColor (levelManagerDate.lack_PurpleMin, levelManagerDate.lack_Purple_Max, roundIndex)) {
				colorCategoryList.Add (BlockData.BlockCategory.BlockPurple);
				SumPercent += manager.battleLogic.currentLevelData.difficultData.PurpleWeight;

			}
			
			if (EnableShowColor (levelManagerDate.lack_RedMin, levelManagerDate.lack_Red_Max, roundIndex)) {
				colorCategoryList.Add (BlockData.BlockCategory.BlockRed);
				SumPercent += manager.battleLogic.currentLevelData.difficultData.RedWeight;
			}
			
			if (EnableShowColor (levelManagerDate.lack_GreenMin, levelManagerDate.lack_Green_Max, roundIndex)) {
				colorCategoryList.Add (BlockData.BlockCategory.BlockGreen);
				SumPercent += manager.battleLogic.currentLevelData.difficultData.GreenWeight;
			}
			
			if (EnableShowColor (levelManagerDate.lack_BlueMin, levelManagerDate.lack_Blue_Max, roundIndex)) {
				colorCategoryList.Add (BlockData.BlockCategory.BlockBlue);
				SumPercent += manager.battleLogic.currentLevelData.difficultData.BlueWeight;
			}
			
			if (EnableShowColor (levelManagerDate.lack_YellowMin, levelManagerDate.lack_Yellow_Max, roundIndex)) {
				colorCategoryList.Add (BlockData.BlockCategory.BlockYellow);
				SumPercent += manager.battleLogic.currentLevelData.difficultData.YellowWeight;
			}

			//information: if we get one, a block down, no weight to add.
			if (diamondNum <= 0) {
				SumPercent += diamondPercent;
			}

			if (keyNum <= 0) {				
				SumPercent += keyPercent;
			}
	
		}
		
		/// <summary>
		/// Decides from a color's luck range whether that color can drop in a round. -1/-1 disables
		/// the color outright, 0/0 enables it for every round, and any other pair is an inclusive
		/// range. With min 2 and max 4, rounds 2, 3 and 4 return true and round 5 returns false. A
		/// pair such as 0/5 is not the 0/0 case, so it is checked as the range 0 to 5.
		/// </summary>
		public static bool EnableShowColor (int luck_min, int luck_max, int roundIndex)
		{
			if (luck_min== -1 && luck_max == -1) {
				return false;								
			}
			
			if (luck_min == 0 && luck_max == 0) {
				return true;
			}

			if (roundIndex <= luck_max && roundIndex >= luck_min) {
				return true;				
			}

			return false;
			
		}

		/// <summary>
		/// Reads the configured diamond weight, then replaces it with 55 while the target manager
		/// reports a diamond requirement. It runs again for each destroyed diamond, so the band
		/// follows whether a target still needs diamonds.
		/// </summary>
		public void CheckDiamondPercent(){		
			diamondPercent = WelrotroConfig.instance().getConfigValueInt("MissionDiamondAppear");
			if(manager.battleLogic.targetManager.hasDiamondNeed()){
				diamondPercent = 55;
			}
		}

		/// <summary>
		/// Called with a block that is being destroyed. It lowers the matching counter, and once no
		/// diamond or key of that kind remains, adds that band back into SumPercent so the next
		/// drop can draw one again. The diamond band is recomputed first, so the width added back
		/// reflects the current target state. Other element IDs leave all state unchanged.
		/// </summary>
		public void ChangeNowCategoryNum (Block destoryBlock)
		{
			if(destoryBlock.blockData.elementID==LinesDefine.DIAMOND_BLOCK_ID ){
				CheckDiamondPercent();
				diamondNum--;
				if (diamondNum <= 0) {
					SumPercent += diamondPercent;
				}
			}

			if(destoryBlock.blockData.elementID==LinesDefine.KEY_BLOCK_ID){
				
				keyNum--;
				if(keyNum<=0){
					SumPercent+= keyPercent;
				}
			}
		}

		/// <summary>
		/// Allocates and zeroes the 7 by 7 flag grid. It must run before LoadBlocksFromData, which
		/// writes into this array.
		/// </summary>
		public void InitBlockEventEnableData() {
			blockEventEnableData = new int[7, 7];
			for (int charX = 0; charX < 7; charX++) {
				for (int charY = 0; charY< 7; charY++) {
					blockEventEnableData[charX, charY] = 0;
				}
			}
		}

		//the map data from json.
		public void LoadBlocksFromData(BlockManager blockManager) {
			// Builds the board from the level's map data. Index a maps to x = a % MAP_SIZE_X and y
			// = a / MAP_SIZE_X; with a width of 7, index 15 gives x = 1, y = 2. A cell with map
			// data gets a Block that is positioned, filled, given any attachment, checked and
			// shown, and diamonds and keys on it are counted. A cell without map data keeps a null
			// entry in blocks and only gets a background tile. Every cell given a background is
			// flagged in blockEventEnableData.
			manager = blockManager;
			blockManager.blocks = new Block[BattleLogic.MAP_SIZE_X * BattleLogic.MAP_SIZE_Y];
			
			for (int a = 0; a < blockManager.blocks.Length; a++) {
				int x = a % BattleLogic.MAP_SIZE_X;
				int y = a / BattleLogic.MAP_SIZE_X;

				if (x == 0 && y == 6) {
					Debuger.Log("x");
				}

				WelroTro.Data.Level.LevelData.BlockMapData mapData = blockManager.battleLogic.currentLevelData.GetBlockMapData(x, y);
				if (mapData != null) {
					Transform blockMapTransForm = Instantiate(blockPrefabs) as Transform;
					blockMapTransForm.parent = blockManager.blocksParent;
					Block blockMap = blockMapTransForm.GetComponent<Block>();
					blockMap.blockManager = blockManager;
					blockMap.blockPosition_Y = y;
					blockMap.blockPosition_X = x;
					blockMap.GotoBlockPosition();
					blockMap.SetBlockData(mapData.blockData);
					blockMap.blockFirstDrop.enabled = true;
					// The attachment is added before CheckData, so CheckData runs on a block that
					// already carries it.
					if (mapData.blockAttachmentData != null) {
						AddAttachmentToBlock(blockMap, mapData.blockAttachmentData);
					}
					blockMap.blockData.CheckData(blockMap, blockManager);
					blockMap.ShowRootImage ();
					blockMap.ShowNormal (true);

					blockManager.blocks[a] = blockMap;
					if (mapData.blockData.elementID == LinesDefine.DIAMOND_BLOCK_ID)
					{
						diamondNum++;
					}

					if (mapData.blockData.elementID == LinesDefine.KEY_BLOCK_ID)
					{
						keyNum++;
					}
					// A cell marked with needBackgroundFlag keeps its block but also gets a
					// background tile and a flag, like an empty cell.
					if (mapData.blockData.needBackgroundFlag == 1) {
						AddBlockBackGround(x, y);
						blockEventEnableData[x, y] = 1;
					}
					
				} else {
					AddBlockBackGround(x, y);
					blockEventEnableData[x, y] = 1;
				}
			}
			InitBlockGroup();

		}
		//////////////////////////////
		///start: stick and coner. not use.

		void AddSticksAndConers() {
			// The vertical and horizontal passes must come first, because AddConers reads VStaicks
			// and HStaicks and only these passes fill them.
			AddVSticks();
			AddHSticks();
			AddConers();
		}

		/// <summary>
		/// Visits 8 vertical edges in each of the 7 rows, one more than the number of columns, so
		/// both outer edges are included.
		/// </summary>
		private void AddVSticks() {
			for (int charX = 0; charX < 8; charX++) {
				for (int charY = 0; charY < 7; charY++) {
					AddOneVStick(charX, charY);
				}
			}
		}

		/// <summary>
		/// Places a stick on the vertical edge left of column x in row y when exactly one of the
		/// two cells beside it is flagged. Columns outside the grid count as unflagged, so a
		/// flagged cell in column 0 gets a stick on its outer edge at x = 0. If only (2, y) is
		/// flagged, x = 2 stores 1 and its stick is turned 180 degrees about Y, while x = 3 stores
		/// 2.
		/// </summary>
		void AddOneVStick(int x, int y) {
			int leftEnable = 0;
			int rightEnable = 0;
			if (x > 0) {
				leftEnable = blockEventEnableData[x - 1, y];
			}
			if (x < 7) {
				rightEnable = blockEventEnableData[x, y];
			}
			// When both neighbours have the same flag, the edge is stored as 0 and no object is
			// created.
			if (leftEnable != rightEnable) {
				Transform stickTransform = Instantiate(stickPrefabs) as Transform;
				stickTransform.transform.parent = manager.blocksParent;
				stickTransform.transform.localPosition = manager.fencManager.GetPositionOfFencePosVertical(x, y);

				stickTransform.transform.localScale = Vector3.one;
				if (leftEnable == 0 && rightEnable == 1) {
					VStaicks[x, y] = 1;
					stickTransform.transform.localEulerAngles = new Vector3(0, 180, 0);
				} else {
					VStaicks[x, y] = 2;
				}

			} else {
				VStaicks[x, y] = 0;
			}
		}

		/// <summary>
		/// Bounds-checked read of VStaicks. Out-of-grid edges count as 0, so the corner code can
		/// probe neighbours at the border.
		/// </summary>
		private int GetStickV(int x, int y) {
			if (x < 0 || x > 7) {
				return 0;
			}
			if (y < 0 || y > 6) {
				return 0;
			}
			return VStaicks[x, y];
		}

		/// <summary>
		/// Visits the edge below each of the 7 rows in every column. The fence manager is given the
		/// row below, y - 1, as the position.
		/// </summary>
		private void AddHSticks() {
			for (int charX = 0; charX < 7; charX++) {
				for (int charY = 0; charY < 7; charY++) {
					AddOneHStick(charX, charY);
				}
			}
		}

		/// <summary>
		/// Horizontal counterpart of AddOneVStick: it compares cell (x, y - 1) with cell (x, y) and
		/// treats row -1 as unflagged. It stores 1 with a 270 degree Z rotation when only (x, y) is
		/// flagged, and 2 with 90 degrees when only (x, y - 1) is.
		/// </summary>
		void AddOneHStick(int x, int y) {
			int leftOrBottomEnable = 0;
			int rightOrTopEnable = 0;
			if (y > 0) {
				leftOrBottomEnable = blockEventEnableData[x, y - 1];
			}
			if (y < 7) {
				rightOrTopEnable = blockEventEnableData[x, y];
			}
			if (leftOrBottomEnable != rightOrTopEnable) {
				Transform stickTransform = Instantiate(stickPrefabs) as Transform;
				stickTransform.transform.parent = manager.blocksParent;
				stickTransform.transform.localPosition = manager.fencManager.GetPositionOfFencePosHorizontal(x, y - 1);

				stickTransform.transform.localScale = Vector3.one;
				if (leftOrBottomEnable == 0 && rightOrTopEnable == 1) {
					stickTransform.transform.localEulerAngles = new Vector3(0, 0, 270);
					HStaicks[x, y] = 1;
					//left TOP
				} else {
					stickTransform.transform.localEulerAngles = new Vector3(0, 0, 90);
					HStaicks[x, y] = 2;
				}

			} else {
				HStaicks[x, y] = 0;
			}
		}

		/// <summary>
		/// Bounds-checked read of HStaicks that returns 0 outside 0..6 in either direction.
		/// </summary>
		private int GetStickH(int x, int y) {
			if (x < 0 || x > 6) {
				return 0;
			}
			if (y < 0 || y > 6) {
				return 0;
			}
			return HStaicks[x, y];
		}


		/// <summary>
		/// Visits the same 8 by 7 points as the vertical pass, one point per vertical edge.
		/// </summary>
		private void AddConers() {
			for (int charX = 0; charX < 8; charX++) {
				for (int charY = 0; charY < 7; charY++) {
					AddOneConer(charX, charY);
				}
			}
		}

		/// <summary>
		/// Chooses a corner piece for point (x, y) from the four edges that meet there: vertical
		/// sticks at (x, y) and (x, y - 1), and horizontal sticks at (x - 1, y) and (x, y). The
		/// shape picks the prefab. A straight run of only horizontal or only vertical sticks uses
		/// the plain stick, all four edges use stickConerPrefabs2, and an L of two adjacent edges
		/// uses stickConerPrefabs or stickConerPrefabs3. The stored 1 or 2 of one edge picks the
		/// rotation.
		/// </summary>
		private void AddOneConer(int x, int y) {
			int top = GetStickV(x, y);
			int bottom = GetStickV(x, y - 1);

			int left = GetStickH(x - 1, y);
			int right = GetStickH(x, y);

			if (top == 0 && bottom == 0 && left != 0 && right != 0) {
				if (left == 1) { 

					CreateConerWithType2(x, y, new Vector3(0, 0, 270)); //left top

				} else if (left == 2) { 

					CreateConerWithType2(x, y, new Vector3(0, 0, 90));


				}
			} else if (top != 0 && bottom != 0 && left == 0 && right == 0) {
				if (top == 1) {

					CreateConerWithType2(x, y, new Vector3(0, 0, 180));//top right

				} else if (top == 2) { 
					CreateConerWithType2(x, y, new Vector3(0, 0, 0));  
				} 
			} else if (top != 0 && bottom != 0 && left != 0 && right != 0) {
				if (top == 1) {  
					CreateConerWithType3(x, y, new Vector3(0, 0, 90));  
				} else if (top == 2) {
					CreateConerWithType3(x, y, new Vector3(0, 0, 0)); 
				}

			} else if (top != 0 && bottom == 0 && left != 0 && right == 0) {
				if (top == 1) {
					CreateConerWithType1(x, y, new Vector3(0, 0, 90));
				} else if (top == 2) {
					CreateConerWithType4(x, y, new Vector3(0, 0, 90));
				}


			} else if (top != 0 && bottom == 0 && left == 0 && right != 0) {
				if (top == 1) {
					CreateConerWithType4(x, y, new Vector3(0, 0, 0)); 
				} else if (top == 2) {
					CreateConerWithType1(x, y, new Vector3(0, 0, 0)); 
				}
			} else if (top == 0 && bottom != 0 && left != 0 && right == 0) {
				if (bottom == 1) {
					CreateConerWithType1(x, y, new Vector3(0, 0, 180)); 
				} else if (bottom == 2) {
					CreateConerWithType4(x, y, new Vector3(0, 0, 180));
				}
			} else if (top == 0 && bottom != 0 && left == 0 && right != 0) {
				if (bottom == 1) {
					CreateConerWithType4(x, y, new Vector3(0, 0, 270)); 
				} else if (bottom == 2) {
					CreateConerWithType1(x, y, new Vector3(0, 0, 270)); 
				} 
			} else {
				// Three edges, a single edge or no edges end here, and nothing is placed for them
				// except the top-row piece below.
				WelrotroLog.Debug("no coner!");
			}

			// On the last row, an extra plain stick is added above the point, with its rotation
			// taken from the top vertical edge.
			if (y == 6) {
				if (top == 1) {
					CreateConerWithType2_Top(x, y, new Vector3(0, 0, 180));
				} else if (top == 2) {
					CreateConerWithType2_Top(x, y, new Vector3(0, 0, 0));
				}

			}
		}

		/// <summary>
		/// The four CreateConerWithType methods differ only in prefab: Type1 uses
		/// stickConerPrefabs, Type2 stickPrefabs, Type3 stickConerPrefabs2 and Type4
		/// stickConerPrefabs3. Each places its piece at the corner position from blockEvent with
		/// the given rotation.
		/// </summary>
		private void CreateConerWithType3(int x, int y, Vector3 angles) {
			Transform stickTransform = Instantiate(stickConerPrefabs2) as Transform;
			stickTransform.transform.parent = manager.blocksParent;
			stickTransform.transform.localPosition = manager.blockEvent.GetPositionOfConerPosition(x, y);
			stickTransform.transform.localEulerAngles = angles;
		}

		private void CreateConerWithType2(int x, int y, Vector3 angles) {
			Transform stickTransform = Instantiate(stickPrefabs) as Transform;
			stickTransform.transform.parent = manager.blocksParent;
			stickTransform.transform.localPosition = manager.blockEvent.GetPositionOfConerPosition(x, y);
			stickTransform.transform.localEulerAngles = angles;
		}

		/// <summary>
		/// Same as Type2, but shifted 0.515 along local Y from the corner position.
		/// </summary>
		private void CreateConerWithType2_Top(int x, int y, Vector3 angles) {
			Transform stickTransform = Instantiate(stickPrefabs) as Transform;
			stickTransform.transform.parent = manager.blocksParent;
			Vector3 positionNow = manager.blockEvent.GetPositionOfConerPosition(x, y);
			stickTransform.transform.localPosition = new Vector3(positionNow.x, positionNow.y + 0.515f, positionNow.z);
			stickTransform.transform.localEulerAngles = angles;
		}



		private void CreateConerWithType1(int x, int y, Vector3 angles) {
			Transform stickTransform = Instantiate(stickConerPrefabs) as Transform;
			stickTransform.transform.parent = manager.blocksParent;
			stickTransform.transform.localPosition = manager.blockEvent.GetPositionOfConerPosition(x, y);
			stickTransform.transform.localEulerAngles = angles;
		}

		private void CreateConerWithType4(int x, int y, Vector3 angles) {
			Transform stickTransform = Instantiate(stickConerPrefabs3) as Transform;
			stickTransform.transform.parent = manager.blocksParent;
			stickTransform.transform.localPosition = manager.blockEvent.GetPositionOfConerPosition(x, y);
			stickTransform.transform.localEulerAngles = angles;
		}



		/**
		 * Use in the game play.
		 */
		public void InitGrasses() {
			// Returns when the level lists no grass IDs, so every AddGrass call below finds a
			// non-empty list.
			if (manager.battleLogic.currentLevelData.levelManager.grassIDs == null ||
				manager.battleLogic.currentLevelData.levelManager.grassIDs.Count == 0) {
				return;
			}



			// Fills MAP_GRASS_WIDTH columns on each side of every row. With a width of 2 and
			// MAP_SIZE_X of 7, that is x = -1 and -2 on the left and x = 7 and 8 on the right.
			for (int charY = 0; charY < BattleLogic.MAP_SIZE_Y; charY++) {
				for (int width = 1; width <= LinesDefine.MAP_GRASS_WIDTH; width++) {
					AddGrass(-width, charY);
					AddGrass(BattleLogic.MAP_SIZE_X + width - 1, charY);
				}
			}
			// Then adds a single row at y = -1 across the board and both side strips; in the same
			// example x runs from -2 to 8, so the bottom corners are covered.
			for (int charX = -LinesDefine.MAP_GRASS_WIDTH; charX < BattleLogic.MAP_SIZE_X + LinesDefine.MAP_GRASS_WIDTH; charX++) {
				AddGrass(charX, -1);
			}
		}

		/// <summary>
		/// Places one grass tile at a grid position, which may lie outside the board. The sprite
		/// name is picked at random from the level's grassIDs; the first random name is kept only
		/// if that list is empty. Grass tiles get sorting order 1.
		/// </summary>
		public void AddGrass(int x, int y) {
			string grassIdString = UnityEngine.Random.Range(43, 45).ToString();
			if (manager.battleLogic.currentLevelData.levelManager.grassIDs.Count > 0) {
				int grassIdIndex = UnityEngine.Random.Range(0, manager.battleLogic.currentLevelData.levelManager.grassIDs.Count);
				grassIdString = (string)manager.battleLogic.currentLevelData.levelManager.grassIDs[grassIdIndex];
			}
			Vector2 positionNow = manager.blockEvent.GetPositionOfBlockPosition(new Vector2(x, y));
			SpriteRenderer grassBlock = Instantiate(GrassPrefabs) as SpriteRenderer;
			grassBlock.transform.parent = manager.blocksParent;
			grassBlock.transform.localPosition = new Vector3(positionNow.x, positionNow.y, 0);
			grassBlock.sprite = WelrotroSprite.LoadSprite(grassIdString, "Blocks");
			grassBlock.sortingOrder = 1;
		}

		/// <summary>
		/// Places a background tile under cell (x, y) using the grass prefab. The sprite is Block_
		/// plus the battle UI index, with index 4 forced for copy levels. If that sprite does not
		/// load, a fixed sprite is loaded from Resources instead.
		/// </summary>
		public void AddBlockBackGround(int x, int y) {
			Vector2 positionNow = manager.blockEvent.GetPositionOfBlockPosition(new Vector2(x, y));
			SpriteRenderer blockGround = Instantiate(GrassPrefabs) as SpriteRenderer;
			blockGround.transform.parent = manager.blocksParent;
			blockGround.transform.localPosition = new Vector3(positionNow.x, positionNow.y, 0);
	
			int uiIndex = this.GetBattleBasicUIIndex;
			if(BlockManager.GetBlockManager().battleLogic.levelType==LevelScoreAndDropsData.LevelType.Type_CopyLevel){
				uiIndex = 4;
			}

			Sprite sp = WelroTro.WelrotroSprite.LoadSprite("Block_" + uiIndex, "battleUI");
			if(sp==null){
				sp = Resources.Load<Sprite>("BattleSencesUI/BattleBasicUI/Block_1");
			}
			blockGround.sprite = sp;
		}

		/// <summary>
		/// Forwards to the static BattleLogic helper, so each read asks BattleLogic again.
		/// </summary>
		public int GetBattleBasicUIIndex {

			get {
				return BattleLogic.getBattleBasicUIIndex();
			}
		}

		/// <summary>
		/// Creates an attachment from the prefab, fills it from data and hands it to the block.
		/// This class passes false as the second argument of SetAttachmentData in every call.
		/// </summary>
		public void AddAttachmentToBlock(Block block, BlockAttachmentData data) {
			Transform attachmentTransform = Instantiate(blockAttachmentPrefabs) as Transform;
			
			BlockAttachment blockAttachment = attachmentTransform.GetComponent<BlockAttachment>();
			blockAttachment.SetAttachmentData(data, false);
			block.AddAttachment(blockAttachment);
		}
		
		/// <summary>
		/// Fills every cell with a random food block instead of level data. Each new block may be
		/// turned into a grid bomb by AddTestGridBomb and may get random attachments before it is
		/// shown. Unlike LoadBlocksFromData, it does not count diamonds or keys, flag backgrounds
		/// or call InitBlockGroup.
		/// </summary>
		public void LoadBlocks(BlockManager blockManager) {
			blockManager.blocks = new Block[BattleLogic.MAP_SIZE_X * BattleLogic.MAP_SIZE_Y];
			
			for (int i = 0; i < blockManager.blocks.Length; i++) {
				Transform blockTransform = Instantiate(blockPrefabs) as Transform;
				blockTransform.parent = blockManager.blocksParent;
				
				Block block = blockTransform.GetComponent<Block>();
				block.blockManager = blockManager;
				block.blockPosition_Y = i / BattleLogic.MAP_SIZE_X;
				block.blockPosition_X = i % BattleLogic.MAP_SIZE_X;
				block.GotoBlockPosition();
				block.SetBlockData(BlockData.GetRandomFoodBlock());
				blockManager.blocks[i] = block;
				AddTestGridBomb(block, blockManager);
				AddRandomAttchment(block);
				//Refresh block
				block.ShowRootImage ();
				block.ShowNormal (true);
			}
		}

		public void AddEmptyBlock(Block block, BlockManager blockManager)
		{
		
		
		
			// Only cell (3, 3) is changed. It loses its special, becomes empty, not eliminable and
			// not destroyable, and then CheckData and the view refresh run again.
			if (block.blockPosition_X == 3 && block.blockPosition_Y == 3) {
			
				block.blockData.special = null;
				block.blockData.category = BlockData.BlockCategory.BlockEmpty; // set temporary empty.
				block.blockData.eliminate = BlockData.BLOCK_ELIMINATE.NONE;
				block.blockData.destroy = false;
				block.blockData.CheckData(block, blockManager);
				block.ChangeShow ();
			
			}
		
		}

		/// <summary>
		/// Creates a block directly at cell (target_X, target_Y) with the given data and registers
		/// it in the map through SetBlockToMap. CheckData is called on the passed data after
		/// SetBlockData, and the block is shown only after it is registered.
		/// </summary>
		public Block CreateBlockOfPos (BlockManager blockManager, int target_X, int target_Y, BlockData data)
		{

			Transform blockTransform = Instantiate(blockPrefabs) as Transform;
			blockTransform.parent = blockManager.blocksParent;

			Block block = blockTransform.GetComponent<Block>();
			block.blockManager = blockManager;
			block.blockPosition_Y = target_Y;
			block.blockPosition_X = target_X;
			block.GotoBlockPosition();
			block.SetBlockData(data);
			data.CheckData(block, blockManager);
			blockManager.SetBlockToMap(target_X,target_Y,block);
			//Refresh block
			block.ShowRootImage ();
			block.ShowNormal (true);

			return block;
		}

	

		public void AddTestOtherBomb (Block block, BlockManager blockManager)
		{
			// Only cell (3, 3) is changed. It becomes a 7 by 7 grid bomb with vertex set, category
			// BlockOther, eliminated by skill and destroyable.
			if (block.blockPosition_X == 3 && block.blockPosition_Y == 3) {
				
				BlockSpecial.BlockSpecialCategory specialCategory = BlockSpecial.BlockSpecialCategory.BlockSpecialBombGrid;
				BlockSpecial blockSpecial = new BlockSpecial(specialCategory);
				blockSpecial.Grid_rows = 7;
				blockSpecial.Grid_columns = 7;
				blockSpecial.hasVertex = true;
				block.blockData.special = blockSpecial;
				
				block.blockData.category = BlockData.BlockCategory.BlockOther;
				block.blockData.eliminate = BlockData.BLOCK_ELIMINATE.SKILL;
				block.blockData.destroy = true;
				block.blockData.CheckData (block, blockManager);
				block.ChangeShow();
			}
		}

		/// <summary>
		/// Turns the four cells whose x and y are each 2 or 4 into bomb cannonballs, skipping any
		/// cell that already holds a special. isBeAttackEnable is written after CheckData, so false
		/// is the last value this method leaves there.
		/// </summary>
		public void AddTestCannon(Block block,BlockManager blockmanager ){
			if(block.blockPosition_X==2||block.blockPosition_X==4){
				if(block.blockPosition_Y==2||block.blockPosition_Y==4){
				if (block.blockData.special == null)
				{

				BlockCannonball block_ball = new BlockCannonball();

				block_ball.iscannonball = true;
				block_ball.elementID = 30;
				block_ball.cannType = BlockCannonball.CANNON_TYPE.BOMB;


				block.blockData.category = BlockData.BlockCategory.BlockCannonball;
				block.blockData.cannonball = block_ball;
				block.blockData.eliminate = BlockData.BLOCK_ELIMINATE.SIDE;
				block.blockData.destroy = false;
				block.blockData.CheckData (block,blockmanager );
				block.blockData.damagePattern.isBeAttackEnable = false;
				}
			
				}
			}
		}

		/// <summary>
		/// Turns every cell in row 3 or column 3 that has no attachments and no special into a
		/// spawner marsh block. eliminate and isBeAttackEnable are both written after CheckData.
		/// </summary>
		public void AddTestSpawnerBomb(Block block,BlockManager blockmanager){

			if(block.blockPosition_X==3||block.blockPosition_Y==3){
				if(block.attachments==null||block.attachments.Count<=0){
					if(block.blockData.special==null){
					BlockSpawnerSettings settings = new BlockSpawnerSettings();
					settings.isSpawner = true;
					block.blockData.category = BlockData.BlockCategory.BlockMarsh;
					block.blockData.spawnerSettings = settings;
					block.blockData.CheckData(block,blockmanager);
					block.blockData.damagePattern.isBeAttackEnable = true;
					block.blockData.eliminate = BlockData.BLOCK_ELIMINATE.SIDE;
					}
				}
			}
		}

		/// <summary>
		/// Starts from cells in row 3 or column 3 that have no attachments. Because &amp;&amp;
		/// binds tighter than ||, the inner test reads (special is null and x % 4 == 0) or y % 4 ==
		/// 0. So cell (3, 0) passes even with a special, (0, 3) passes only without one, and (3, 3)
		/// never passes.
		/// </summary>
		public void AddTestMuncherBomb(Block block, BlockManager blockmanager){
			
			if(block.blockPosition_X==3||block.blockPosition_Y==3){
				if(block.attachments==null||block.attachments.Count<=0){
					if(block.blockData.special==null&&block.blockPosition_X%4==0||block.blockPosition_Y%4==0){
					BlockMuncherSettings settings = new BlockMuncherSettings();
					settings.isMuncher = true;
					block.blockData.category = BlockData.BlockCategory.BlockDevour;
					block.blockData.muncherSettings = settings;
					block.blockData.CheckData(block,blockmanager);
					block.blockData.damagePattern.isBeAttackEnable = true;

					block.blockData.eliminate = BlockData.BLOCK_ELIMINATE.SIDE;
					
				}
				}
			}

		}


	


		public void AddTestGridBomb (Block block, BlockManager blockManager)
		{
			// Of the cells at 1, 3 and 5 in both directions, only (3, 3) gets past the checks; the
			// others return early, and cells outside that set are left untouched. The cell becomes
			// a grid bomb of 1 row by 5 columns with vertex set.
			if (block.blockPosition_X == 1 || block.blockPosition_X == 3 || block.blockPosition_X == 5) {
				if (block.blockPosition_Y == 1 || block.blockPosition_Y == 3 || block.blockPosition_Y == 5) {

					if (block.blockPosition_Y == 3 && block.blockPosition_X == 3) {
					} else {
						return;
					}
					BlockSpecial.BlockSpecialCategory specialCategory = BlockSpecial.BlockSpecialCategory.BlockSpecialBombGrid;
					float randomValue = UnityEngine.Random.Range (0.0f, 1.0f);
					if (randomValue < 0.5) {
						specialCategory = BlockSpecial.BlockSpecialCategory.BlockSpecialBombGrid;
					} 
					BlockSpecial blockSpecial = new BlockSpecial(specialCategory);
					blockSpecial.Grid_rows = 1;
					blockSpecial.Grid_columns = 5;
					blockSpecial.hasVertex = true;
					block.blockData.special = blockSpecial;
					
					block.blockData.CheckData (block, blockManager);
					block.ChangeShow();
				}
			}
		}

		// add attachment(pet skill) random
		public void AddRandomAttchment (Block block)
		{
			// Makes two independent 5% rolls. The first adds a lock that blocks dropping but still
			// allows linking, and the second adds mucus that allows neither. Both can land on the
			// same block, with a chance of 0.05 × 0.05 = 0.25%.
			float value = UnityEngine.Random.Range (0.0f, 1.0f);
			if (value < 0.05) {
				Transform attachmentTransform = Instantiate(blockAttachmentPrefabs) as Transform;
				
				BlockAttachment blockAttachment = attachmentTransform.GetComponent<BlockAttachment>();
				BlockAttachmentData data = new BlockAttachmentData ();
				data.category = BlockAttachmentData.AttachmentCategory.AttachmentLock;
				data.blockDropEnable = false;
				data.blockLinkEnable = true;
				blockAttachment.SetAttachmentData (data, false);
				block.AddAttachment (blockAttachment);
			}
			
			value = UnityEngine.Random.Range (0.0f, 1.0f);
			if (value < 0.05) {
				Transform attachmentTransform = Instantiate(blockAttachmentPrefabs) as Transform;
				
				BlockAttachment blockAttachment = attachmentTransform.GetComponent<BlockAttachment>();
				BlockAttachmentData data = new BlockAttachmentData ();
				data.category = BlockAttachmentData.AttachmentCategory.AttachmentMucus;
				
				data.blockDropEnable = false;
				data.blockLinkEnable = false;
				blockAttachment.SetAttachmentData (data, false);
				block.AddAttachment (blockAttachment);
				
			}
		}


		/// <summary>
		/// Easy-mode weight boosts, one per color. Each holds 0 or the baseWeights value granted to
		/// it; it is added to that color's band in CreateBlockDataOfContorl and mirrored in
		/// SumPercent. A color is boosted only while its value is 0.
		/// </summary>
		private int baseBlockPurpleAddWeight;
		private int baseBlockRedAddWeight;
		private int baseBlockGreenAddWeight;
		private int baseBlockBlueAddWeight;
		private int baseBlockYellowAddWeight;
		/// <summary>
		/// Number of color boosts granted so far. New boosts stop once it reaches the level's
		/// addBaseWeightCount.
		/// </summary>
		private int globalAddBaseWeightCount;

		/// <summary>
		/// Creates a drop block for cell (target_X, target_y) with data from
		/// CreateBlockDataOfContorl and registers it in the map. GotoBlockPosition is not called,
		/// so the transform is left at the position of (rootPos_x, rootPos_y).
		/// </summary>
		public Block CreateBlockOfGameDrop(BlockManager blockManager, int target_X, int target_y, int rootPos_x, int rootPos_y)
		{
			Transform blockTransform = Instantiate(blockPrefabs) as Transform;
			blockTransform.parent = blockManager.blocksParent;

			Block block = blockTransform.GetComponent<Block>();
			block.blockManager = blockManager;

			block.SetBlockData(CreateBlockDataOfContorl(blockManager));	
			block.blockData.CheckData(block,blockManager);

			block.ShowRootImage ();
			block.ShowNormal (true);
			block.blockPosition_Y = target_y;
			block.blockPosition_X = target_X;
			blockManager.SetBlockToMap(target_X, target_y, block);


			Vector2 posin = blockManager.blockEvent.GetPositionOfBlockPosition (new Vector2(rootPos_x,rootPos_y));

			block.transform.localPosition = new Vector3 (posin.x,posin.y,0f);
			return block;
		}


		/// <summary>
		/// Chooses the data for the next dropped block. In easy mode it first removes the boosts of
		/// colors whose targets are done, and grants new boosts while fewer than the level allows
		/// are active. A first draw over SumPercent may return a diamond or a key. Otherwise a
		/// second draw over the enabled colors' weights, boosts included, picks the color, and
		/// SumPercent is rebuilt from those weights.
		/// </summary>
		public BlockData CreateBlockDataOfContorl(BlockManager blockManager){
			
			if (LinesDefine.isEasyModal)
			{


				// For each completed color target, that color's boost is taken out of SumPercent
				// and set to 0, so the color is no longer favoured.
				ArrayList targetList = BlockManager.GetBlockManager().battleLogic.targetManager.getCompleteTargets();
				foreach (LevelTarget target in targetList)
				{
					// The cast range 0 to 4 limits this loop to the five color target types that
					// the switch handles.
					if ((int)target.type >= 0 && (int)target.type <= 4)
					{
						switch (target.type)
						{
							case LevelTarget.TargetType.TargetPurple:
								globalAddBaseWeightCount--;
								SumPercent = SumPercent - this.baseBlockPurpleAddWeight;
								this.baseBlockPurpleAddWeight = 0;
								break;
							case LevelTarget.TargetType.TargetRed:
								globalAddBaseWeightCount--;
								SumPercent = SumPercent - this.baseBlockRedAddWeight;
								this.baseBlockRedAddWeight = 0;
								break;
							case LevelTarget.TargetType.TargetGreen:
								globalAddBaseWeightCount--;
								SumPercent = SumPercent - this.baseBlockGreenAddWeight;
								this.baseBlockGreenAddWeight = 0;
								break;
							case LevelTarget.TargetType.TargetBlue:
								globalAddBaseWeightCount--;
								SumPercent = SumPercent - this.baseBlockBlueAddWeight;
								this.baseBlockBlueAddWeight = 0;
								break;
							case LevelTarget.TargetType.TargetYellow:
								globalAddBaseWeightCount--;
								SumPercent = SumPercent - this.baseBlockYellowAddWeight;
								this.baseBlockYellowAddWeight = 0;
								break;
						}
					}
			
				}

				// The level's score-and-drops entry gives the boost size (baseWeights) and the
				// maximum number of boosted colors (addBaseWeightCount).
				LevelData curLevelData = BlockManager.GetBlockManager().battleLogic.currentLevelData;
				LevelScoreAndDropsData lsadData = LevelScoreAndDropsDataList.GetInstance().GetLevelScoreDataForLevelId(curLevelData.levelManager.levelID);

				int baseWeights = lsadData.baseWeights;
				int addBaseWeightCount = lsadData.addBaseWeightCount;

				// The three passes run in order and share globalAddBaseWeightCount, so an earlier
				// pass can use up the allowance. Color targets go first, then pet skill colors,
				// then random colors for a monster target.
				if(globalAddBaseWeightCount < addBaseWeightCount) {
					ArrayList notCompleteTargets = BlockManager.GetBlockManager().battleLogic.targetManager.getUnCompleteTargets();
					HandleLevelDifficulty1(notCompleteTargets, addBaseWeightCount, baseWeights);
					HandleLevelDifficulty2(notCompleteTargets, addBaseWeightCount, baseWeights);
					HandleLevelDifficulty3(notCompleteTargets, addBaseWeightCount, baseWeights);
				}
			}


			//random this round food.
			int randomNext = UnityEngine.Random.Range (0, SumPercent);
			// The draw above falls in [0, SumPercent). The diamond takes the low band of width
			// diamondPercent and the key the next band of width keyPercent, each only while none
			// of that kind is on the board. With diamondPercent 55, keyPercent 0 and colors
			// summing to 100, a draw of 40 gives a diamond and a draw of 80 moves on to the color
			// draw.
			int add = 0;
			if (diamondNum <= 0) {
				if (randomNext < diamondPercent) {					
					BlockData diamond_data = ElementDataList.GetInstance().GetBlockForElement(ElementDataList.GetInstance().GetElementForID(LinesDefine.DIAMOND_BLOCK_ID));
					diamondNum++;
					// A drawn diamond takes its band out of SumPercent until ChangeNowCategoryNum
					// sees the count return to zero.
					SumPercent -= diamondPercent;

					return diamond_data;

				}
				// add records how much of the total the special bands take, so the key band starts
				// right after the diamond band and SumPercent can be rebuilt below.
				add += diamondPercent;
			}		

			
			if (keyNum <= 0) {
				if (randomNext >= add && randomNext < add + keyPercent) {
					
					BlockData key_data = ElementDataList.GetInstance().GetBlockForElement(ElementDataList.GetInstance().GetElementForID(LinesDefine.KEY_BLOCK_ID));

					keyNum++;
					// As with the diamond, the key's band leaves the total while a key is on the
					// board.
					SumPercent -= keyPercent;					

					return key_data;
				}
				add += keyPercent;
			}	
			//etc food category.
			int canEliminateIndex = UnityEngine.Random.Range (0, colorCategoryList.Count);


			BlockData.BlockCategory category = (BlockData.BlockCategory)colorCategoryList [canEliminateIndex];
			

			int roundIndex = blockManager.roundIndex;

		

			// tipcount1 to tipcount5 are running totals. Each color adds its weight, plus its
			// boost in easy mode, only if it is enabled this round; otherwise the total is carried
			// over unchanged, which gives that color an empty band.
			int tipcount1 = 0;
			int tipcount2 = 0;			
			int tipcount3 = 0;
			int tipcount4 = 0;
			int tipcount5 = 0;
			//for have use in list, calculate total.
			if (EnableShowColor (levelManagerDate.lack_PurpleMin, levelManagerDate.lack_Purple_Max, roundIndex)) {					
				tipcount1 = manager.battleLogic.currentLevelData.difficultData.PurpleWeight;
				if (LinesDefine.isEasyModal)
				{					
					tipcount1 = tipcount1 + baseBlockPurpleAddWeight;
				}
			}
			tipcount2 = tipcount1;
			if (EnableShowColor (levelManagerDate.lack_RedMin, levelManagerDate.lack_Red_Max, roundIndex)) {					
				tipcount2 = tipcount1 + manager.battleLogic.currentLevelData.difficultData.RedWeight;
				if (LinesDefine.isEasyModal)
				{
					tipcount2 = tipcount2 + baseBlockRedAddWeight;
				}
			}
			tipcount3 = tipcount2;
			if (EnableShowColor (levelManagerDate.lack_GreenMin, levelManagerDate.lack_Green_Max, roundIndex)) {

				tipcount3 = tipcount2 + manager.battleLogic.currentLevelData.difficultData.GreenWeight;
				if (LinesDefine.isEasyModal)
				{
					tipcount3 = tipcount3 + baseBlockGreenAddWeight;
				}
			}
			tipcount4 = tipcount3;
			if (EnableShowColor (levelManagerDate.lack_BlueMin, levelManagerDate.lack_Blue_Max, roundIndex)) {
	
				tipcount4 = tipcount3 + manager.battleLogic.currentLevelData.difficultData.BlueWeight;
				if (LinesDefine.isEasyModal)
				{
					tipcount4 = tipcount4 + baseBlockBlueAddWeight;
				}
			}
			tipcount5 = tipcount4;
			if (EnableShowColor (levelManagerDate.lack_YellowMin, levelManagerDate.lack_Yellow_Max, roundIndex)) {
				
				tipcount5 = tipcount4 + manager.battleLogic.currentLevelData.difficultData.YellowWeight; 
				if (LinesDefine.isEasyModal)
				{
					tipcount5 = tipcount5 + baseBlockYellowAddWeight;
				}
			}
			// SumPercent is rebuilt here from the color totals plus the special bands still open,
			// replacing whatever value the earlier additions and removals left.
			SumPercent = tipcount5 + add;

			// Second draw, over the colors only. With purple 10, red 20, green disabled, blue 30
			// and yellow 40, the totals are 10, 30, 30, 60 and 100. A draw of 45 falls in [30, 60)
			// and gives blue, while green's band [30, 30) can never be hit.
			randomNext = UnityEngine.Random.Range (0, tipcount5);

			if (randomNext >= 0 && randomNext < tipcount1) {
				category = BlockData.BlockCategory.BlockPurple;
			} else if (randomNext >= tipcount1 && randomNext < tipcount2) {		
				category = BlockData.BlockCategory.BlockRed;
			} else if (randomNext >= tipcount2 && randomNext < tipcount3) {				
				category = BlockData.BlockCategory.BlockGreen;
			} else if (randomNext >= tipcount3 && randomNext < tipcount4) {				
				category = BlockData.BlockCategory.BlockBlue;
			} else {				
				category = BlockData.BlockCategory.BlockYellow;
			}	


			// A colored drop is a new BlockData with only its base score and category set.
			return new BlockData () { baseScore = LinesDefine.Level_Item_BaseScore, category = category };
		}

		/// <summary>
		/// Boosts the colors of uncompleted color targets, one boost per color, and skips colors
		/// that already have one. It stops as soon as the allowance is reached, and targets of
		/// other types are ignored.
		/// </summary>
		private void HandleLevelDifficulty1(ArrayList _targetList, int addBaseWeightCount, int baseWeights) {

			if (_targetList.Count > 0)
			{
				foreach (LevelTarget _target in _targetList)
				{
					if (globalAddBaseWeightCount < addBaseWeightCount)
					{
						if (_target != null)
						{
							switch (_target.type)
							{
								case LevelTarget.TargetType.TargetPurple:
									if (this.baseBlockPurpleAddWeight == 0)
									{
										this.baseBlockPurpleAddWeight = this.baseBlockPurpleAddWeight + baseWeights;
										globalAddBaseWeightCount++;
										SumPercent = SumPercent + baseWeights;
									}
									break;
								case LevelTarget.TargetType.TargetRed:
									if (this.baseBlockRedAddWeight == 0)
									{
										this.baseBlockRedAddWeight = this.baseBlockRedAddWeight + baseWeights;
										globalAddBaseWeightCount++;
										SumPercent = SumPercent + baseWeights;
									}
									break;
								case LevelTarget.TargetType.TargetGreen:
									if (this.baseBlockGreenAddWeight == 0)
									{
										this.baseBlockGreenAddWeight = this.baseBlockGreenAddWeight + baseWeights;
										globalAddBaseWeightCount++;
										SumPercent = SumPercent + baseWeights;
									}
									break;
								case LevelTarget.TargetType.TargetBlue:
									if (this.baseBlockBlueAddWeight == 0)
									{
										this.baseBlockBlueAddWeight = this.baseBlockBlueAddWeight + baseWeights;
										globalAddBaseWeightCount++;
										SumPercent = SumPercent + baseWeights;
									}
									break;
								case LevelTarget.TargetType.TargetYellow:
									if (this.baseBlockYellowAddWeight == 0)
									{
										this.baseBlockYellowAddWeight = this.baseBlockYellowAddWeight + baseWeights;
										globalAddBaseWeightCount++;
										SumPercent = SumPercent + baseWeights;
									}
									break;
								default:
									break;
							}
						}
					}
					else
					{
						break;
					}
				}
			}

		}

		private void HandleLevelDifficulty2(ArrayList _targetList, int addBaseWeightCount, int baseWeights) {
			if (_targetList.Count > 0)
			{
				foreach (LevelTarget _target in _targetList)
				{
					// Only the first uncompleted target whose type lies beyond the color targets
					// and is not a monster target is handled. For it, the battle pets are walked
					// and each pet's skill block color is boosted until the allowance runs out.
					// Null pets, missing skill data and color-convert blocks are skipped.
					if (_target != null && _target.type > LevelTarget.TargetType.TargetYellow && _target.type != LevelTarget.TargetType.TargetMonster)
					{
						List<BattlePetData> list = PetSkill.GetInstance().petList;
						for (int i = 0; i < list.Count; i++)
						{
							if (globalAddBaseWeightCount < addBaseWeightCount)
							{
								if (list[i] == null)
								{
									continue;
								}
								BattlePetData _data = list[i];
								BlockData data = PetSkill.GetInstance().GetSkillBlockData(_data.colorInt);
								if (data != null && data.IsColorConvertCategory == false)
								{
									switch (data.category)
									{
										case BlockData.BlockCategory.BlockPurple:
											if (this.baseBlockPurpleAddWeight == 0)
											{
												this.baseBlockPurpleAddWeight = this.baseBlockPurpleAddWeight + baseWeights;
												globalAddBaseWeightCount++;
												SumPercent = SumPercent + baseWeights;
											}
											break;
										case BlockData.BlockCategory.BlockRed:
											if (this.baseBlockRedAddWeight == 0)
											{
												this.baseBlockRedAddWeight = this.baseBlockRedAddWeight + baseWeights;
												globalAddBaseWeightCount++;
												SumPercent = SumPercent + baseWeights;
											}
											break;
										case BlockData.BlockCategory.BlockGreen:
											if (this.baseBlockGreenAddWeight == 0)
											{
												this.baseBlockGreenAddWeight = this.baseBlockGreenAddWeight + baseWeights;
												globalAddBaseWeightCount++;
												SumPercent = SumPercent + baseWeights;
											}
											break;
										case BlockData.BlockCategory.BlockBlue:
											if (this.baseBlockBlueAddWeight == 0)
											{
												this.baseBlockBlueAddWeight = this.baseBlockBlueAddWeight + baseWeights;
												globalAddBaseWeightCount++;
												SumPercent = SumPercent + baseWeights;
											}
											break;
										case BlockData.BlockCategory.BlockYellow:
											if (this.baseBlockYellowAddWeight == 0)
											{
												this.baseBlockYellowAddWeight = this.baseBlockYellowAddWeight + baseWeights;
												globalAddBaseWeightCount++;
												SumPercent = SumPercent + baseWeights;
											}
											break;
										default:
											break;
									}
								}
							}
							else
							{
								break;
							}
						}
						// The loop leaves after the first matching target, so further targets of
						// that kind add nothing.
						break;
					}
				}
			}
		}

		private void HandleLevelDifficulty3(ArrayList _targetList, int addBaseWeightCount, int baseWeights) {
			if (_targetList.Count > 0)
			{
				foreach (LevelTarget _target in _targetList)
				{
						// For the first uncompleted monster target, up to three random colors from
						// this round's color list are boosted.
						if (_target != null && _target.type == LevelTarget.TargetType.TargetMonster) {

							// Works on a copy, so picked colors can be removed without changing
							// colorCategoryList.
							ArrayList temp = new ArrayList();
							foreach (BlockData.BlockCategory _category in colorCategoryList) {
								temp.Add(_category);
							}
							int index = 0;
							// temp.Count is read again on each pass, so removals shorten the loop.
							// Each pass picks a remaining color at random. A pick whose color
							// already has a boost is not removed and still uses up the pass, so
							// fewer than three colors may be boosted.
							for (int i = 0; i < temp.Count; i++) {

								int num = UnityEngine.Random.Range(0, temp.Count);
								BlockData.BlockCategory tempObj = (BlockData.BlockCategory)((int)temp[num]);
								// index counts the boosts granted in this pass and caps them at
								// three.
								if (index < 3) {
									if (globalAddBaseWeightCount < addBaseWeightCount) {
										switch (tempObj)
										{
											case BlockData.BlockCategory.BlockPurple:
												if (this.baseBlockPurpleAddWeight == 0)
												{
													this.baseBlockPurpleAddWeight = this.baseBlockPurpleAddWeight + baseWeights;
													globalAddBaseWeightCount++;
													index++;
													SumPercent = SumPercent + baseWeights;
													temp.Remove(tempObj);
												}
												break;
											case BlockData.BlockCategory.BlockRed:
												if (this.baseBlockRedAddWeight == 0)
												{
													this.baseBlockRedAddWeight = this.baseBlockRedAddWeight + baseWeights;
													globalAddBaseWeightCount++;
													SumPercent = SumPercent + baseWeights;
													index++;
													temp.Remove(tempObj);
												}
												break;
											case BlockData.BlockCategory.BlockGreen:
												if (this.baseBlockGreenAddWeight == 0)
												{
													this.baseBlockGreenAddWeight = this.baseBlockGreenAddWeight + baseWeights;
													globalAddBaseWeightCount++;
													SumPercent = SumPercent + baseWeights;
													index++;
													temp.Remove(tempObj);
												}
												break;
											case BlockData.BlockCategory.BlockBlue:
												if (this.baseBlockBlueAddWeight == 0)
												{
													this.baseBlockBlueAddWeight = this.baseBlockBlueAddWeight + baseWeights;
													globalAddBaseWeightCount++;
													SumPercent = SumPercent + baseWeights;
													index++;
													temp.Remove(tempObj);
												}
												break;
											case BlockData.BlockCategory.BlockYellow:
												if (this.baseBlockYellowAddWeight == 0)
												{
													this.baseBlockYellowAddWeight = this.baseBlockYellowAddWeight + baseWeights;
													globalAddBaseWeightCount++;
													SumPercent = SumPercent + baseWeights;
													index++;
													temp.Remove(tempObj);
												}
												break;
											default:
												break;
										}
									} else {
										break;
									}
								} else {
									break;
								}
							}
							break;
						}
				}
			}
		}


		/// <summary>
		/// Spawns a reward fly under the blocks parent at the block's local position, initialised
		/// with the reward type and amount.
		/// </summary>
		public void CreateRewardFly (BlockManager blockManager, Block block, RewardFly.RewardType type, int num)
		{
			Transform rewardFly = Instantiate (rewardFlyPrefabs) as Transform;
			rewardFly.parent = blockManager.blocksParent;
			RewardFly flyObj = rewardFly.GetComponent<RewardFly> ();
			flyObj.Init (type, num);
			flyObj.transform.localPosition = block.transform.localPosition;
		}

}
