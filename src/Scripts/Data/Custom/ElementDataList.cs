/*
 * Reads the block table from Block_List.csv into ElementData rows and turns a row into a runtime
 * BlockData. ElementDataList is a lazily created singleton whose constructor parses the CSV, and
 * lookups scan elementList in file order. GetBlockForElement maps a row's text fields to the block
 * category, special skill and elimination enums and copies rewards, sounds and score. For random
 * and box blocks it reads the current level from CustomsDataList's shared instance, so a level
 * must be loaded before those blocks are built.
 */
using System.Collections;
using WelroTro.Data.Level;

namespace WelroTro.Data.Customs {
    /// <summary>
    /// One row of Block_List.csv; InitData fills each field from a fixed column position.
    /// </summary>
    public class ElementData {
	    //方块编号
        public int ID;

        //方块类型
        public string blockType;

        //是否关键方块
        public bool isKey;

        //不可破坏
        public bool destory;

        //是否可掉落
        public bool drop;

        /// <summary>
        /// Column 6; becomes the block's image name and, in level parsing, a grass name.
        /// </summary>
        public string icon;
        /// <summary>
        /// Always set to empty by InitData; no CSV column feeds it.
        /// </summary>
        public string ENName;
        /// <summary>
        /// Column 1.
        /// </summary>
        public string CNName;

        //消除方式
        public string eliminateType;

        //血量
        public int HP;

        //是否可交换
        public string skillType;

        //奖励m
        public int rewardKeys;

        //奖励d
        public int rewardDiamonds;

        //奖励t
        public int rewardGerms;

        //奖励v
        public int rewardVirus;

        //奖励move+
        public int rewardMoves;

        //随机m
        public int minNum;

        //随机m
        public int maxNum;

        //生成技能
        public int skillGoodID;

        //技能间隔
        public int interval;

        //高亮框
        public bool highlight;

        //消除声音
        public string matchSound;

        //生成音效
        public string createSound;

        /// <summary>
        /// Columns 20 to 22 hold the match, create and trigger sounds.
        /// </summary>
        public string triggerSound;

        public int baseScore;

        public int needBackgroundFlag;

        /// <summary>
        /// Columns 23 to 25 hold baseScore, needBackgroundFlag and atlasID, all required integers.
        /// </summary>
        public int atlasID;
    }

    /// <summary>
    /// Holds every parsed row in elementList; the list stays null if the file text was empty.
    /// </summary>
    public class ElementDataList {
        public ArrayList elementList;

        private readonly string CSVName = "Block_List.csv";

        /// <summary>
        /// Loads and parses the CSV once, when the instance is created.
        /// </summary>
        public ElementDataList() {
            InitData(WelrotroCSVFile.GetInstance().LoadFile(CSVName));
        }

        private static ElementDataList _instance = null;

        public static ElementDataList GetInstance() {
            if (_instance == null) {
                _instance = new ElementDataList();
            }

            return _instance;
        }

        /// <summary>
        /// The first line is a header and is skipped, blank lines are skipped, and fields are split
        /// on ';'. Each line needs at least 26 fields. Columns 0, 8 and 23 to 25 must be integers,
        /// while blank reward and count columns 10 to 18 read as 0.
        /// </summary>
        private void InitData(string data) {
            if (data.Equals(string.Empty)) {
                WelrotroLog.Debug("ElementDataList  InitData : Data initialization failed!");
                return;
            }

            elementList = new ArrayList();

            // Turns every line ending into \r before splitting, e.g. "a\r\nb\nc" becomes
            // "a\rb\rc". Replacing \r\n first keeps it from becoming two breaks.
            data = data.Replace("\r\n", "\r");
            data = data.Replace("\n", "\r");

            //文件解析
            string[] arrData = data.Split('\r');
            for (int i = 1; i < arrData.Length; i++) {
                if (arrData[i] == string.Empty) {
                    continue;
                }

                var element = new ElementData();

                string[] lineData = arrData[i].Split(';');

                element.ID = int.Parse(lineData[0]);
                element.CNName = lineData[1];
                element.blockType = lineData[2];

                // Flags are true only for the exact text "Yes"; any other value, including "yes",
                // is false.
                if (lineData[3].Equals("Yes")) {
                    element.isKey = true;
                } else {
                    element.isKey = false;
                }

                if (lineData[4].Equals("Yes")) {
                    element.destory = true;
                } else {
                    element.destory = false;
                }
                if (lineData[5].Equals("Yes")) {
                    element.drop = true;
                } else {
                    element.drop = false;
                }

                element.icon = lineData[6];
                element.eliminateType = lineData[7];
                element.HP = int.Parse(lineData[8]);
                element.skillType = lineData[9];

                if (!lineData[10].Equals(string.Empty)) {
                    element.rewardKeys = int.Parse(lineData[10]);
                } else {
                    element.rewardKeys = 0;
                }

                if (!lineData[11].Equals(string.Empty)) {
                    element.rewardDiamonds = int.Parse(lineData[11]);
                } else {
                    element.rewardDiamonds = 0;
                }
                if (!lineData[12].Equals(string.Empty)) {
                    element.rewardGerms = int.Parse(lineData[12]);
                } else {
                    element.rewardGerms = 0;
                }
                if (!lineData[13].Equals(string.Empty)) {
                    element.rewardVirus = int.Parse(lineData[13]);
                } else {
                    element.rewardVirus = 0;
                }
                if (!lineData[14].Equals(string.Empty)) {
                    element.rewardMoves = int.Parse(lineData[14]);
                } else {
                    element.rewardMoves = 0;
                }

                if (!lineData[15].Equals(string.Empty)) {
                    element.minNum = int.Parse(lineData[15]);
                } else {
                    element.minNum = 0;
                }

                if (!lineData[16].Equals(string.Empty)) {
                    element.maxNum = int.Parse(lineData[16]);
                } else {
                    element.maxNum = 0;
                }

                if (!lineData[17].Equals(string.Empty)) {
                    element.skillGoodID = int.Parse(lineData[17]);
                } else {
                    element.skillGoodID = 0;
                }

                if (!lineData[18].Equals(string.Empty)) {
                    element.interval = int.Parse(lineData[18]);
                } else {
                    element.interval = 0;
                }

                // Highlight is on only when column 19 parses to 1. A blank column is off, and a
                // non-numeric one throws.
                if (!lineData[19].Equals(string.Empty) && int.Parse(lineData[19]) == 1) {
                    element.highlight = true;
                } else {
                    element.highlight = false;
                }

                element.matchSound = lineData[20];
                element.createSound = lineData[21];
                element.triggerSound = lineData[22];

                element.baseScore = int.Parse(lineData[23]);
                element.needBackgroundFlag = int.Parse(lineData[24]);
                element.ENName = string.Empty;
                element.atlasID = int.Parse(lineData[25]);
                elementList.Add(element);
            }

            WelrotroLog.Debug("ElementDataList InitData Sucess!");
        }

        /// <summary>
        /// Linear scan that returns the first row with this ID, so with duplicate IDs the earlier
        /// row wins; an unknown ID logs and returns null.
        /// </summary>
        public ElementData GetElementForID(int elementID) {
            for (int i = 0; i < elementList.Count; i++) {
                var elementData = (ElementData) elementList[i];
                if (elementData.ID == elementID) {
                    return elementData;
                }
            }

            WelrotroLog.Debug("ElementDataList GetElementForID : elementID has Errow");
            return null;
        }

        /// <summary>
        ///宠物技能 方块转换
        /// </summary>
        public BlockData GetPetSkillToBlockData(WelroTro.Data.CharacterData.CharacterSkillData data) {
            // Finds the first row whose skill type and block type equal the skill's skillType and
            // colour, and builds it with skillEffect as the size text for the special; returns
            // null when no row matches.
            for (int i = 0; i < elementList.Count; i++) {
                var elementData = (ElementData) elementList[i];
                if (elementData.skillType.Equals(data.skillType) && elementData.blockType.Equals(data.colour)) {
                    return GetBlockForElement(elementData, data.skillEffect);
                }
            }

            return null;
        }

        /// <summary>
        /// Builds a new BlockData from one row and returns null for a null row. skillType here is
        /// optional size text for special blocks, not the row's own skill type;
        /// GetBlockDataForAssoID passes none, so the default sizes apply.
        /// </summary>
        public BlockData GetBlockForElement(ElementData elementData, string skillType = "") {
			if (elementData == null)
			{
				return null;
			}
			
			// Settings objects start null and are created only for the block types that use them.
			var blockData = new BlockData();
            blockData.muncherSettings = null;
            blockData.spawnerSettings = null;
			blockData.cannonball = null;
            if (elementData.blockType.Equals("BlockPurple")) {
                blockData.category = BlockData.BlockCategory.BlockPurple;
            } else if (elementData.blockType.Equals("BlockRed")) {
                blockData.category = BlockData.BlockCategory.BlockRed;
            } else if (elementData.blockType.Equals("BlockGreen")) {
                blockData.category = BlockData.BlockCategory.BlockGreen;
            } else if (elementData.blockType.Equals("BlockBlue")) {
                blockData.category = BlockData.BlockCategory.BlockBlue;
            } else if (elementData.blockType.Equals("BlockYellow")) {
                blockData.category = BlockData.BlockCategory.BlockYellow;
            } else if (elementData.blockType.Equals("BlockCannon")) {
                // Cannon blocks reuse the row's count fields: minNum and maxNum as they are,
                // interval as attackCount and skillGoodID as the element ID.
                blockData.category = BlockData.BlockCategory.BlockCannonball;
                blockData.cannonball = new BlockCannonball();

                blockData.cannonball.iscannonball = true;
                blockData.cannonball.minNum = elementData.minNum;
                blockData.cannonball.maxNum = elementData.maxNum;
                blockData.cannonball.attackCount = elementData.interval;
                blockData.cannonball.elementID = elementData.skillGoodID;
				
				//blockData.cannonball 类型独立出来 (沼泽大炮，爆炸大炮，加法器)
				if(elementData.skillGoodID == 28){
					//沼泽大炮
					blockData.cannonball.cannType =BlockCannonball.CANNON_TYPE.MARSH;
				}else if (elementData.skillGoodID == 30){
					//爆炸大炮
					blockData.cannonball.cannType =BlockCannonball.CANNON_TYPE.BOMB;
				}else if (elementData.skillGoodID == 33){
					//加号大炮
					blockData.cannonball.cannType =BlockCannonball.CANNON_TYPE.BOMB;
				}
            } else if (elementData.blockType.Equals("BlockEmpty")) {
                // Empty, Marsh and Other rows set only the category; Marsh also gets a spawner
                // with default settings.
                blockData.category = BlockData.BlockCategory.BlockEmpty;
            } else if (elementData.blockType.Equals("BlockMarsh")) {
                blockData.category = BlockData.BlockCategory.BlockMarsh;
                blockData.spawnerSettings = new BlockSpawnerSettings();
            } else if (elementData.blockType.Equals("BlockDevour")) {
                // Devour blocks reuse minNum, maxNum and interval (as attackTurnCount) and start
                // flagged as not newly created.
                blockData.category = BlockData.BlockCategory.BlockDevour;
                blockData.muncherSettings = new BlockMuncherSettings();

                blockData.muncherSettings.isMuncher = true;
                blockData.muncherSettings.minNum = elementData.minNum;
                blockData.muncherSettings.maxNum = elementData.maxNum;
                blockData.muncherSettings.attackTurnCount = elementData.interval;
                blockData.muncherSettings.isNewCreate = false;
            } else if (elementData.blockType.Equals("BlockOther")) {
                blockData.category = BlockData.BlockCategory.BlockOther;
            } else if (elementData.blockType.Equals("BlockRandom")) {
                //随机块
                int randValue = UnityEngine.Random.Range(0, 5);
                // Reads the level's colour limits from CustomsDataList's shared levelData. The
                // roll of 0 to 4 (Range excludes 5) steps along purple, red, green, blue, yellow
                // whenever EnableShowColor rejects that colour's min and max. For example, a roll
                // of 3 that blue rejects becomes yellow.
                LevelManagerData levelManager = CustomsDataList.GetInstance().levelData.levelManager;

                if (randValue == 0) {
                    //紫色消色
                    blockData.category = BlockData.BlockCategory.BlockPurple;
                    if (!MapLaoder.EnableShowColor(levelManager.lack_PurpleMin, levelManager.lack_Purple_Max, 0)) {
                        blockData.category = BlockData.BlockCategory.BlockRed;
                        randValue = 1;
                    }
                }

                if (randValue == 1) {
                    //红色消色
                    blockData.category = BlockData.BlockCategory.BlockRed;
                    if (!MapLaoder.EnableShowColor(levelManager.lack_RedMin, levelManager.lack_Red_Max, 0)) {
                        blockData.category = BlockData.BlockCategory.BlockGreen;
                        randValue = 2;
                    }
                }

                if (randValue == 2) {
                    //绿色消色
                    blockData.category = BlockData.BlockCategory.BlockGreen;
                    if (!MapLaoder.EnableShowColor(levelManager.lack_GreenMin, levelManager.lack_Green_Max, 0)) {
                        blockData.category = BlockData.BlockCategory.BlockBlue;
                        randValue = 3;
                    }
                }
                if (randValue == 3) {
                    //蓝色消色
                    blockData.category = BlockData.BlockCategory.BlockBlue;
                    if (!MapLaoder.EnableShowColor(levelManager.lack_BlueMin, levelManager.lack_Blue_Max, 0)) {
                        blockData.category = BlockData.BlockCategory.BlockYellow;
                        randValue = 4;
                    }
                }

                if (randValue == 4) {
                    //黄色消色
                    blockData.category = BlockData.BlockCategory.BlockYellow;
                    // When yellow is rejected the block becomes red and randValue is reset to 0,
                    // but no earlier check runs again, so red is not rechecked.
                    if (!MapLaoder.EnableShowColor(levelManager.lack_YellowMin, levelManager.lack_Yellow_Max, 0)) {
                        blockData.category = BlockData.BlockCategory.BlockRed;
                        randValue = 0;
                    }
                }
            } else if (elementData.blockType.Equals("BlockSpecial")) {
                // BlockSpecial rows take the ColorRoot category and are marked to change colour.
                blockData.category = BlockData.ColorRoot;
                blockData.changeColor = true;
            } else if (elementData.blockType.Equals("BlockChange")) {
                blockData.category = BlockData.BlockCategory.BlockChange;
            } else if (elementData.blockType.Equals("BlockDropObstacle")) {
                blockData.category = BlockData.BlockCategory.BlockDropObstacle;
            } else {
                // Any unrecognised blockType falls back to BlockOther.
                blockData.category = BlockData.BlockCategory.BlockOther;
            }

            // Concatenating with "" turns a null icon into an empty name.
            blockData.imageName = "" + elementData.icon;
            blockData.isColorKey = elementData.isKey;
            blockData.destroy = elementData.destory;
            blockData.drop = elementData.drop;
            blockData.selectionProperties.canFallRoot = elementData.drop;
            // A special is attached only when the row's skill type is Transfer, Row, Column or
            // Bomb; any other text leaves special unset.
            if (!elementData.skillType.Equals(string.Empty)) {
                BlockSpecial blockSpe = null;

                if (elementData.skillType.Equals("Transfer")) {
                    blockSpe = new BlockSpecial(BlockSpecial.BlockSpecialCategory.BlockSpecialBombConverter);
                    if (!skillType.Equals(string.Empty)) {
                        // Size text "AXB" adds 2 to each side, e.g. "3X3" gives a 5 by 5 grid, the
                        // same as the default.
                        var temA = skillType.Split('X');
                        blockSpe.Grid_rows = int.Parse(temA[0]) + 2;
                        blockSpe.Grid_columns = int.Parse(temA[1]) + 2;
                    } else {
                        blockSpe.Grid_rows = 5;
                        blockSpe.Grid_columns = 5;
                    }
                    blockSpe.hasVertex = false;
                }

                if (elementData.skillType.Equals("Row")) {
                    blockSpe = new BlockSpecial(BlockSpecial.BlockSpecialCategory.BlockSpecialBombGrid);
                    if (!skillType.Equals(string.Empty)) {
                        // Row and Column take a single number as the size, with no +2, and fix the
                        // other dimension at 1.
                        blockSpe.Grid_rows = int.Parse(skillType);
                    } else {
                        blockSpe.Grid_rows = 5;
                    }
                    blockSpe.Grid_columns = 1;
                    blockSpe.hasVertex = true;
                }

                if (elementData.skillType.Equals("Column")) {
                    blockSpe = new BlockSpecial(BlockSpecial.BlockSpecialCategory.BlockSpecialBombGrid);
                    if (!skillType.Equals(string.Empty)) {
                        blockSpe.Grid_columns = int.Parse(skillType);
                    } else {
                        blockSpe.Grid_columns = 5;
                    }
                    blockSpe.Grid_rows = 1;
                    blockSpe.hasVertex = true;
                }

                if (elementData.skillType.Equals("Bomb")) {
                    blockSpe = new BlockSpecial(BlockSpecial.BlockSpecialCategory.BlockSpecialBombGrid);
                    if (!skillType.Equals(string.Empty)) {
                        var temB = skillType.Split('X');
                        // Bomb size "1X1" gives 3 by 3, matching the default.
                        blockSpe.Grid_rows = int.Parse(temB[0]) + 2;
                        blockSpe.Grid_columns = int.Parse(temB[1]) + 2;
                    } else {
                        blockSpe.Grid_rows = 3;
                        blockSpe.Grid_columns = 3;
                    }

                    blockSpe.hasVertex = true;
                }

                if (blockSpe != null) {
                    blockSpe.isColorBomb = false;
                    // Element IDs above 63 mark the special as a colour bomb.
                    if (elementData.ID > 63) {
                        blockSpe.isColorBomb = true;
                    }

                    blockData.special = blockSpe;
                }
            }

            // Elimination text is matched exactly; anything other than Normal, Side or Skill
            // becomes NONE.
            if (elementData.eliminateType.Equals("Normal")) {
                blockData.eliminate = BlockData.BLOCK_ELIMINATE.NORMAL;
            } else if (elementData.eliminateType.Equals("Side")) {
                blockData.eliminate = BlockData.BLOCK_ELIMINATE.SIDE;
            } else if (elementData.eliminateType.Equals("Skill")) {
                blockData.eliminate = BlockData.BLOCK_ELIMINATE.SKILL;
            } else {
                blockData.eliminate = BlockData.BLOCK_ELIMINATE.NONE;
            }

            blockData.health = elementData.HP;
            blockData.baseScore = elementData.baseScore;
            blockData.needBackgroundFlag = elementData.needBackgroundFlag;
            blockData.atlasID = elementData.atlasID;

            // Each block gets its own rewards object filled from the row's integer fields.
            blockData.destructionRewards = new BlockDestructionRewards();
            blockData.destructionRewards.rewardDiamonds = elementData.rewardDiamonds;
            blockData.destructionRewards.rewardGerms = elementData.rewardGerms;
            blockData.destructionRewards.rewardKeys = elementData.rewardKeys;
            blockData.destructionRewards.rewardMoves = elementData.rewardMoves;
            blockData.destructionRewards.rewardVirus = elementData.rewardVirus;

            blockData.selectionProperties.highlightedByNearbyChainRoot = elementData.highlight;

            blockData.elementID = elementData.ID;
            blockData.matchSound = elementData.matchSound;

            // Box blocks replace the row's germ reward with one chosen by level ID. The reward
            // starts at BOX_BLOCK_REWARD_NUM[0], and a level above each threshold except the last
            // takes the next amount. With thresholds {10, 20, 30}, level 15 gets NUM[1] and level
            // 25 gets NUM[2].
            if (elementData.ID == LinesDefine.BOX_BLOCK_ID) {
                int level = CustomsDataList.GetInstance().levelData.levelManager.levelID;

                blockData.destructionRewards.rewardGerms = LinesDefine.BOX_BLOCK_REWARD_NUM[0];
                for (int i = 0; i < LinesDefine.BOX_BLOCK_REWARD_LEVEL.Length - 1; i++) {
                    if (level > LinesDefine.BOX_BLOCK_REWARD_LEVEL[i]) {
                        blockData.destructionRewards.rewardGerms = LinesDefine.BOX_BLOCK_REWARD_NUM[i + 1];
                    }
                }
            }
            return blockData;
        }
    }
}
