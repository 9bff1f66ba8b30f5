/*
 * Loads one level's map from a JSON file in mapData/ and turns it into a LevelData held by one
 * shared instance. ReadLevelData builds the file name. InitData parses every layer into a
 * CustomsData kept in customList. InitLevelData then reads the layer named map_level_data for
 * mission settings and walks the unfill, element, fence, ground and monster layers by name. Each
 * cell is resolved from an association ID to element, block and attachment data through the other
 * data-list singletons. Block building reads this same instance's levelData back through
 * GetInstance, so the level settings must be filled in before the grid is built.
 */
using System.Collections;
using System.Collections.Generic;
using WelroTro.Data.Level;
using WelroTro.HttpCommand.Data;
using LitJson;
using UnityEngine;

namespace WelroTro.Data.Customs {
    public class CustomsDataList {
        private string fileName = "map_121.json";
        /// <summary>
        /// Replaced with a new object on each successful load; ElementDataList reads its
        /// levelManager through CustomsDataList.GetInstance when it builds random and box blocks.
        /// </summary>
        public LevelData levelData;

        /// <summary>
        /// Layers of the last parse in file order, each a CustomsData; every Init method below
        /// finds its layer by scanning this list for a name.
        /// </summary>
        private ArrayList customList;

        /// <summary>
        /// Reset to LEVEL by every InitData call that gets non-empty text.
        /// </summary>
        public LEVEL_TYPE _levelType;

        /// <summary>
        ///     普通关卡，消灭星星 关卡，获奖关卡、特殊关卡公用一个服务器
        /// </summary>
        public HttpMessageData messageData;

        /// <summary>
        /// Registers itself as the shared instance first, so block building that calls GetInstance
        /// during parsing reaches this object; constructing another one directly replaces the
        /// shared one. It then calls GetInstance on each lookup table so each is created and loaded
        /// here.
        /// </summary>
        public CustomsDataList() {
            _instance = this;

            ElementDataList.GetInstance();
            AttachmentDataList.GetInstance();
            ElementAssoDataList.GetInstance();
            FenceDataList.GetInstance();
            MosterDataList.GetInstance();
            BlockGroundDataList.GetInstance();
            LevelScoreAndDropsDataList.GetInstance();
        }

        private static CustomsDataList _instance = null;

        /// <summary>
        /// Lazily creates the shared instance on the first call; the constructor also assigns
        /// _instance itself.
        /// </summary>
        public static CustomsDataList GetInstance() {
            if (_instance == null) {
                _instance = new CustomsDataList();
            }

            return _instance;
        }

        /// <summary>
        /// Loads the map for a level number, e.g. level 7 reads map_7.json from the mapData/
        /// folder.
        /// </summary>
        public void ReadLevelData(int level) {
            LoadData("map_" + level + ".json");
        }

        private void LoadData(string _fileName) {
            InitData(TextFileReader.ReadFile(_fileName, "mapData/"));
        }

        /// <summary>
        /// Parses the map JSON into customList and then builds levelData. On empty text it logs and
        /// returns before touching any field, so the previous level's customList, levelData and
        /// _levelType stay in place.
        /// </summary>
        private void InitData(string data) {
            if (data.Equals(string.Empty)) {
                WelrotroLog.Debug("CustomsDataList InitData : Data initialization failed!");
                return;
            }

            // Each load starts as an ordinary level with no message data attached.
            _levelType = LEVEL_TYPE.LEVEL;
            messageData = null;

            customList = new ArrayList();
            JsonData datalist = JsonMapper.ToObject(data);
            JsonData layers = datalist["layers"];
            // If layers is not an array, no layers are added, but InitLevelData still runs on the
            // empty list.
            if (layers.IsArray) {
                for (int i = 0; i < layers.Count; i++) {
                    var customsData = new CustomsData();

                    // A layer whose data array is missing or holds a non-integer value gets
                    // layerData null instead of stopping the parse.
                    try {
                        JsonData layData = layers[i]["data"];
                        var layInt = new int[layData.Count];
                        for (int j = 0; j < layInt.Length; j++) {
                            layInt[j] = (int) layData[j];
                        }

                        customsData.layerData = layInt;
                    } catch {
                        customsData.layerData = null;
                    }

                    // height, name and width are read without a try block, so every layer needs
                    // them; a missing one throws out of InitData with customList only partly
                    // filled.
                    customsData.height = (int) layers[i]["height"];
                    customsData.name = (string) layers[i]["name"];
                    customsData.width = (int) layers[i]["width"];

                    // properties is optional and stays null when absent; only the layers
                    // InitLevelData reads properties from need it.
                    try {
                        customsData.properties = layers[i]["properties"];
                    } catch {
                        customsData.properties = null;
                    }

                    customList.Add(customsData);
                }
            }

            WelrotroLog.Debug("CustomsDataList InitData Sucess");
            InitLevelData();
        }

        /// <summary>
        /// Builds a fresh LevelData from customList. Order matters: the map_level_data pass fills
        /// levelManager (colour limits, level ID, cage health list) first, because the grid pass
        /// below builds blocks that read those values.
        /// </summary>
        private void InitLevelData() {
            levelData = new LevelData();
            CustomsData lastCustom;
            for (int i = 0; i < customList.Count; i++) {
                var customsData = (CustomsData) customList[i];
                // Numeric properties are stored as strings and parsed with int.Parse; every key
                // read outside a try block must be present and numeric, or the whole load throws.
                if (customsData.name.Equals("map_level_data")) {
                    JsonData properties = customsData.properties;
                    levelData.levelManager.levelID = int.Parse((string) properties["level_id"]);

                    // maxScore is taken from the score table only when it has a row for this level
                    // ID; otherwise the LevelData value is left as is.
                    LevelScoreAndDropsData scoreData =
                        LevelScoreAndDropsDataList.GetInstance().GetLevelScoreDataForLevelId(
                            levelData.levelManager.levelID);
                    if (scoreData != null) {
                        levelData.levelManager.maxScore = scoreData.maxScore;
                    }

                    levelData.levelManager.levelName = (string) properties["level_title"];
                    levelData.levelManager.misBlue = int.Parse((string) properties["mission_blue"]);
                    levelData.levelManager.misGreen = int.Parse((string) properties["mission_green"]);
                    levelData.levelManager.misPurple = int.Parse((string) properties["mission_purple"]);
                    levelData.levelManager.misRed = int.Parse((string) properties["mission_red"]);
                    levelData.levelManager.misYellow = int.Parse((string) properties["mission_yellow"]);
                    levelData.levelManager.misBox = int.Parse((string) properties["mission_box"]);
                    levelData.levelManager.misMonster = int.Parse((string) properties["mission_monster"]);
                    levelData.levelManager.misDiamond = int.Parse((string) properties["mission_diamond"]);
                    levelData.levelManager.misBomb = int.Parse((string) properties["mission_bomb"]);
                    levelData.levelManager.levelCostEnergy = int.Parse((string) properties["mission_cost_energy"]);

                    levelData.levelManager.levelMoves = int.Parse((string) properties["mission_moves"]);
                    levelData.levelManager.levelMonster = int.Parse((string) properties["monster"]);

                    levelData.levelManager.lack_BlueMin = int.Parse((string) properties["Lack_BlueMin"]);
                    levelData.levelManager.lack_Blue_Max = int.Parse((string) properties["Lack_Blue_Max"]);
                    levelData.levelManager.lack_GreenMin = int.Parse((string) properties["Lack_GreenMin"]);
                    levelData.levelManager.lack_Green_Max = int.Parse((string) properties["Lack_Green_Max"]);
                    levelData.levelManager.lack_PurpleMin = int.Parse((string) properties["Lack_PurpleMin"]);
                    levelData.levelManager.lack_Purple_Max = int.Parse((string) properties["Lack_Purple_Max"]);
                    levelData.levelManager.lack_RedMin = int.Parse((string) properties["Lack_RedMin"]);
                    levelData.levelManager.lack_Red_Max = int.Parse((string) properties["Lack_Red_Max"]);
                    levelData.levelManager.lack_YellowMin = int.Parse((string) properties["Lack_YellowMin"]);
                    levelData.levelManager.lack_Yellow_Max = int.Parse((string) properties["Lack_Yellow_Max"]);

                    // Both values drop to 0 together when either key is missing. Only
                    // KeyNotFoundException is caught, so a present but non-numeric value still
                    // throws.
                    try {
                        levelData.levelManager.initblock = int.Parse((string) properties["initblock"]);
                        levelData.levelManager.firstblock_id = int.Parse((string) properties["firstblock_id"]);
                    } catch (KeyNotFoundException e) {
                        WelrotroLog.Debug("exception : " + e);
                        levelData.levelManager.initblock = 0;
                        levelData.levelManager.firstblock_id = 0;
                    }

                    // These mission counts are optional and read as 0 when missing or not numeric.
                    try {
                        levelData.levelManager.misBlockGround = int.Parse((string) properties["mission_blockground"]);
                    } catch {
                        levelData.levelManager.misBlockGround = 0;
                    }

                    try {
                        levelData.levelManager.misBlockDropObstacle = int.Parse((string) properties["mission_dropObstacle"]);
                    } catch {
                        levelData.levelManager.misBlockDropObstacle = 0;
                    }

                    try {
                        levelData.levelManager.misBlockKeyCage = int.Parse((string) properties["mission_keyCage"]);
                    } catch {
                        levelData.levelManager.misBlockKeyCage = 0;
                    }

                    // land_unfill_id lists association IDs separated by semicolons, e.g. "12;15;",
                    // where the empty piece after the trailing semicolon is skipped. Each ID is
                    // mapped to its element, and that element's icon name is added to grassIDs.
                    // Any failure ends the loop silently and keeps the icons added so far.
                    try {
                        string[] special = ((string) properties["land_unfill_id"]).Split(';');
                        for (int j = 0; j < special.Length; j++) {
                            if (special[j].Equals(string.Empty)) {
                                continue;
                            }

                            ElementAssoData data = ElementAssoDataList.GetInstance().GetAssoForID(
                                    int.Parse(special[j]));
                            ElementData element = ElementDataList.GetInstance().GetElementForID(data.elementID);
                            levelData.levelManager.grassIDs.Add(element.icon);
                        }
                    } catch {
                    }

                    // map_cage_life holds "x,y,hp" entries separated by semicolons, e.g. "2,3,5"
                    // becomes Vector3(2,3,5). GetBlockDataForAssoID later matches x,y to a cell
                    // and uses z as cage health. A bad entry stops the loop and keeps the earlier
                    // entries.
                    try {
                        string[] cageHpArr = ((string) properties["map_cage_life"]).Split(';');
                        for (int j = 0; j < cageHpArr.Length; j++) {
                            string[] tempArr = cageHpArr[j].Split(',');
                            var vector = new Vector3(
                                    int.Parse(tempArr[0]),
                                    int.Parse(tempArr[1]),
                                    int.Parse(tempArr[2]));
                            levelData.levelManager.cageHPs.Add(vector);
                        }
                    } catch {
                    }

                    // Scene names take fixed defaults when the key is absent.
                    try {
                        levelData.levelManager.map_sence_1 = (string) properties["map_sence_1"];
                    } catch {
                        levelData.levelManager.map_sence_1 = "map_2_1";
                    }

                    try {
                        levelData.levelManager.map_sence_2 = (string) properties["map_sence_2"];
                    } catch {
                        levelData.levelManager.map_sence_2 = "map_2_2";
                    }

                    try {
                        levelData.levelManager.map_sence_sky = (string) properties["map_sence_sky"];
                    } catch {
                        levelData.levelManager.map_sence_sky = "map_sky_1";
                    }

                    // float.Parse uses the current culture, so the decimal separator in the file
                    // must match it.
                    try {
                        levelData.levelManager.level_degree_of_difficulty =
                                float.Parse((string) properties["level_degree_of_difficulty"]);
                    } catch {
                        levelData.levelManager.level_degree_of_difficulty = 0;
                    }

                    // Grid size comes from the first layer in the file, not from this layer; the
                    // grid pass below indexes the unfill and element layers with this size.
                    levelData.levelManager.width = ((CustomsData) customList[0]).width;
                    levelData.levelManager.height = ((CustomsData) customList[0]).height;

                    levelData.difficultData = LevelDifficultDataList.GetInstance().GetData(levelData.levelManager.levelID);
                }
            }

            // Both default to 49 zeros, so a missing layer reads as all empty. If a name occurs
            // twice, the later layer wins.
            var unFillLand_Temp = new int[49];
            var element_Temp = new int[49];
            for (int i = 0; i < customList.Count; i++) {
                lastCustom = (CustomsData) customList[i];
                if (lastCustom.name.Equals("map_unfill_layer")) {
                    unFillLand_Temp = lastCustom.layerData;
                }

                if (lastCustom.name.Equals("map_element_layer")) {
                    element_Temp = lastCustom.layerData;
                }
            }

            if (unFillLand_Temp.Length <= 0 || element_Temp.Length <= 0) {
                WelrotroLog.Debug("CustomsDataList InitLevelData : Data initialization failed!");
                return;
            }

            lastCustom = (CustomsData) customList[0];

            // Cells are walked in layer order, and each pass adds exactly one entry to
            // blockMapDataList, so entry i matches layer index i.
            for (int i = 0; i < lastCustom.width * lastCustom.height; i++) {
                int rows = (lastCustom.height - i%lastCustom.height);
                int columns = i/lastCustom.width;

                // A cell gets a block only when exactly one of the two layers is non-zero. For
                // example, unfill 5 with element 0 builds from ID 5, while both non-zero or both
                // zero adds null.
                if (unFillLand_Temp[i] != 0 && element_Temp[i] == 0) {
                    GetBlockDataForAssoID(columns + rows*lastCustom.width, unFillLand_Temp[i], i);
                } else if (unFillLand_Temp[i] == 0 && element_Temp[i] != 0) {
                    GetBlockDataForAssoID(columns + rows*lastCustom.width, element_Temp[i], i);
                } else {
                    LevelData.BlockMapData blockMapData = null;
                    levelData.blockMapDataList.Add(blockMapData);
                }

                // Only writes a debug log for these three element values; no data changes.
                if (element_Temp[i] == 41 || element_Temp[i] == 52 || element_Temp[i] == 63) {
                    Debuger.Log("element is sd");
                }
            }

            // Fences, ground and monsters are read after the block grid, each by scanning
            // customList for its layer name.
            InitLevelFenceData("map_fence_layer_row");
            InitLevelFenceData("map_fence_layer_column");
            InitLevelBlockGroundData("map_specialelement_layer");

            InitLevelMoster();

            // levelType keeps its LevelData value when the score table has no row for this level.
            LevelScoreAndDropsData levelScoreData =
                    LevelScoreAndDropsDataList.GetInstance().GetLevelScoreDataForLevelId(levelData.levelManager.levelID);
            if (levelScoreData != null) {
                levelData.levelType = levelScoreData.levelType;
            }
        }

        /// <summary>
        /// With a monster count of zero or less, levelMoster is set to null. Otherwise it reads
        /// properties monster1 to monsterN from the map_monster_data layer and appends the monster
        /// looked up for each ID; e.g. a count of 2 reads monster1 and monster2. Each of those keys
        /// must be present and numeric.
        /// </summary>
        private void InitLevelMoster() {
            if (levelData.levelManager.levelMonster <= 0) {
                levelData.levelMoster = null;
                return;
            }

            for (int i = 0; i < customList.Count; i++) {
                var customsData = (CustomsData) customList[i];
                if (customsData.name.Equals("map_monster_data")) {
                    JsonData properties = customsData.properties;
                    for (int j = 1; j <= levelData.levelManager.levelMonster; j++) {
                        int value = int.Parse((string) properties["monster" + j]);
                        MosterData data = MosterDataList.GetInstance().GetMosterForID(value);
                        levelData.levelMoster.Add(data);
                    }
                }
            }
        }

        /// <summary>
        /// Turns a fence layer into one list entry per cell. Zero cells and unmatched association
        /// IDs become null; others become the fence found through the association's fence field.
        /// The row layer fills fenceHor with HORIZONTAL, and any other name fills fenceVer with
        /// VERTICAL.
        /// </summary>
        private void InitLevelFenceData(string direStr) {
            for (int i = 0; i < customList.Count; i++) {
                var customsData = (CustomsData) customList[i];
                if (customsData.name.Equals(direStr)) {
                    for (int j = 0; j < customsData.layerData.Length; j++) {
                        FenceData fenceData = null;
                        if (customsData.layerData[j] != 0) {
                            fenceData = new FenceData();
                            ElementAssoData data =
                                    ElementAssoDataList.GetInstance().GetAssoForID(customsData.layerData[j]);
                            FenceData fence = data != null ? FenceDataList.GetInstance().GetFenceForID(data.fence) : null;

                            fenceData = fence;
                        }

                        if (direStr.Equals("map_fence_layer_row")) {
                            if (fenceData != null) {
                                fenceData.dire = FenceData.FENCE_DIRE.HORIZONTAL;
                            }

                            levelData.fenceHor.Add(fenceData);
                        } else {
                            if (fenceData != null) {
                                fenceData.dire = FenceData.FENCE_DIRE.VERTICAL;
                            }

                            levelData.fenceVer.Add(fenceData);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sizes blockGround to the layer length. It leaves null for zero cells and unknown
        /// association IDs and otherwise stores the ground copied by CopyGroundWithID for the
        /// association's land ID. If the layer is absent, blockGround is not assigned here.
        /// </summary>
        private void InitLevelBlockGroundData(string direStr) {
            for (int i = 0; i < customList.Count; i++) {
                var customsData = (CustomsData) customList[i];
                if (customsData.name.Equals(direStr)) {
                    levelData.blockGround = new BlockGroundData[customsData.layerData.Length];
                    for (int j = 0; j < customsData.layerData.Length; j++) {
                        levelData.blockGround[j] = null;
                        if (customsData.layerData[j] != 0) {
                            ElementAssoData data =
                                    ElementAssoDataList.GetInstance().GetAssoForID(customsData.layerData[j]);

                            BlockGroundData blockGroundData =
                                    data != null ? BlockGroundDataList.GetInstance().CopyGroundWithID(data.land) : null;

                            levelData.blockGround[j] = blockGroundData;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Appends exactly one entry to blockMapDataList: null when the association ID is unknown
        /// or the element yields no block, otherwise the block with its attachment. index_inMap is
        /// the cell's position in the layer arrays and is compared against cage coordinates.
        /// </summary>
        private void GetBlockDataForAssoID(int index, int assoID, int index_inMap) {
            var mapData = new LevelData.BlockMapData();
            mapData.blockAttachmentData = null;
            mapData.blockData = null;

            ElementAssoData data;
            data = ElementAssoDataList.GetInstance().GetAssoForID(assoID);
            if (data == null) {
                levelData.blockMapDataList.Add(null);
                return;
            }

            ElementData blockData;
            AttachmentData attachData;
            // An attachID of 0 means the cell has no attachment.
            if (data != null && data.attachID != 0) {
                blockData = ElementDataList.GetInstance().GetElementForID(data.elementID);
                attachData = AttachmentDataList.GetInstance().GetAttachForID(data.attachID);
            } else {
                blockData = ElementDataList.GetInstance().GetElementForID(data.elementID);
                attachData = null;
            }

            // GetBlockForElement returns null for a null element, so an unknown element ID also
            // ends as a null entry.
            mapData.blockData = ElementDataList.GetInstance().GetBlockForElement(blockData);
            if (mapData.blockData == null) {
                mapData = null;
                levelData.blockMapDataList.Add(mapData);
                return;
            }

            if (attachData != null) {
                BlockAttachmentData attachment = AttachmentDataList.GetInstance().GetBlockAttachForAttach(attachData);
                mapData.blockAttachmentData = attachment;

                // For cages, every cageHPs entry whose x,y maps through GetIndex to this cell sets
                // the health to its z value; when several match, the last one wins.
                if (mapData.blockAttachmentData.category ==
                        BlockAttachmentData.AttachmentCategory.AttachmentCage) {
                    for (int i = 0; i < levelData.levelManager.cageHPs.Count; i++) {
                        var hpData = (Vector3) levelData.levelManager.cageHPs[i];
                        int hp_Index = levelData.GetIndex((int) hpData.x, (int) hpData.y);
                        if (hp_Index == index_inMap) {
                            mapData.blockAttachmentData.healthValue = (int) hpData.z;
                        }
                    }
                }
            }

            levelData.blockMapDataList.Add(mapData);
        }

        public enum LEVEL_TYPE {
            LEVEL = 0, // 普通关卡，消灭星星 关卡 ，buff level
            HELP_LEVEL = 1, // 通过方块消除 通过调整网络获取 请求帮助
            REWARD_LEVEL = 2, // 通过完成任务 获取 奖励
        }
    }
}
