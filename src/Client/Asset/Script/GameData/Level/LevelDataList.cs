/*
 * Loads per-level score, reward and difficulty settings from LevelScoreAndDrops.csv and serves
 * lookups by level id or level type. GetInstance creates one shared instance on first call. The
 * constructor reads the file through TextFileReader from the common/ folder and passes the text to
 * InitData. InitData turns each data row into one LevelScoreAndDropsData and appends it to
 * scoreList. Columns 0 to 16 are always read, and later columns only when the row is long enough,
 * so field initializers act as defaults.
 */
using System;
using System.Collections;
using UnityEngine;
using WelroTro;


namespace WelroTro.Data.Level
{
    /// <summary>
    /// One parsed row of the table. Fields with initializers keep those values when the row omits
    /// the matching optional column.
    /// </summary>
    public class LevelScoreAndDropsData {

        //===================================================
        //LevelType
        //===================================================
        public enum LevelType { 
            /// <summary>
            /// These numeric values are what column 1 of a row holds, and InitData casts that
            /// integer straight to this enum.
            /// </summary>
            Type_NormalLevel=1,
            Type_CopyLevel=2,
            Type_TimeLevel=3
        }
        //===================================================

        public enum RewardType {
            Type_NormalWin = 0,
            Type_FristThreeStar = 1,
            Type_Fail = 2
        }

        public int levelId;
        public LevelType levelType;

        public int maxScore; //最大上限分数，用于显示
        /// <summary>
        /// Column 13 overwrites this on every row InitData parses, so the 5000 initializer only
        /// matters for instances built outside InitData.
        /// </summary>
        public int stepSCore = 5000;//每走一步给多少分数

        public string normalWinEnum; //通关给什么道具
        public string normalWinEnumRewardsCount; //通关给什么道具的奖励个数

        public string ExtrasWinEnum; //额外给的道具
        public string ExtrasWinEnumRewardsCount; //额外给的道具个数

        public string firstThreeStarEnum; //过关第一次三星给什么道具
        public string firstThreeStarRewardsCount; //过关第一次三星给什么道具的奖励个数

        public string failureEnum; //如果失败给什么道具
        public string failureRewardsCount; //如果失败的奖励个数

        public string battlePreItem; //关卡开始给的道具

	    public int roleId;
        public string caidanhua;
        public string caidanImage;

        public int addenergy;//通关奖励

        public int levelDifficultyLeftStep; //关卡难度计算中，剩余步数
        public float levelDifficulty_ConvertToTarget_Probability; //普通方块转目标概率
        /// <summary>
        /// Column 19. The initializer of 5 survives only when a row stops before the difficulty
        /// columns.
        /// </summary>
        public int levelDifficulty_Hotpot_ConnectCount = 5;  //火锅方块要连续相连几次
        public float levelDifficulty_MaxBlockPercent;//最大方块比例
        public float levelDifficulty_DropConvert_Probability; // 掉落转目标概率
        public float levelDifficulty_Lost_Coefficient; //流失系数
        public int levelDifficulty_Try_BaseCount;          //试探次数基数
        public int levelDifficulty_First_Coefficient; //首发权重系数
        public int levelDifficulty_Second_Coefficient;//非首发权重系数
        public int levelDifficulty_Win_MinusValue; //不赢得关卡减数
        public int levelDifficulty_Return_Coefficien;//掉落的被挫败难度
        public int levelDifficulty_Return_Minus_Coefficien;//掉落的被挫败减数

        public int baseWeights = 30;//保底权重基数
        public int addBaseWeightCount = 3;//保底权重增长临界数
        public string atlasInfo = "1|0"; //包含所有图集ID
        public string battleItem = "1|2|3|4|5|6"; //可以在关卡中抽到的道具类型列表

        public int battleTime = 9999;//道具持续时间
    }

    public class LevelScoreAndDropsDataList  {
        public ArrayList scoreList;
        private string CSVName = "LevelScoreAndDrops.csv";
        public LevelScoreAndDropsDataList() {
            InitData(TextFileReader.ReadFile(CSVName,"common/"));
        }
        private static LevelScoreAndDropsDataList _instance = null;
        /// <summary>
        /// The constructor does the file read, so the first caller pays for loading and parsing the
        /// whole table.
        /// </summary>
        public static LevelScoreAndDropsDataList GetInstance() {
            if (_instance == null) {
                _instance = new LevelScoreAndDropsDataList();
            }
            return _instance;
        }

        void InitData(string data) {
            // On empty input the method returns before scoreList is created, so scoreList stays
            // null in that case.
            if (data.Equals(string.Empty)) {
                WelrotroLog.Debug("LevelScoreAndDrops show DataList  InitData : Data initialization failed!");
                return;
            }

            scoreList = new ArrayList();
            // Turning \r\n into \r first and then any lone \n into \r lets a single Split on '\r'
            // handle all three line-ending styles. Splitting on \n first would have left stray \r
            // characters in the fields.
            data = data.Replace("\r\n", "\r");
            data = data.Replace("\n", "\r");
            string[] infoArry = data.Split('\r');

            // Starts at 1 to skip the header row. Rows are split on ';', and blank lines such as a
            // trailing newline are skipped.
            for (int i = 1; i < infoArry.Length; i++) {
                if (infoArry[i] == string.Empty) continue;
                LevelScoreAndDropsData datapara = new LevelScoreAndDropsData();
                string[] _strArry = infoArry[i].Split(';');
                datapara.levelId = int.Parse(_strArry[0]);
                int type = int.Parse(_strArry[1]);
                // The cast does no range check, so a value outside 1 to 3 becomes an unnamed
                // LevelType. GetLevelByType then matches it only when asked for that same raw
                // value.
                datapara.levelType = (LevelScoreAndDropsData.LevelType)type;
                datapara.maxScore = int.Parse(_strArry[2]);

                datapara.normalWinEnum = _strArry[3];
                datapara.normalWinEnumRewardsCount = _strArry[4];

                datapara.firstThreeStarEnum = _strArry[5];
                datapara.firstThreeStarRewardsCount = _strArry[6];

                datapara.failureEnum = _strArry[7];
                datapara.failureRewardsCount = _strArry[8];

                datapara.battlePreItem = _strArry[9];

                datapara.roleId = int.Parse(_strArry[10]);

                datapara.caidanhua = _strArry[11];
                datapara.caidanImage = _strArry[12];
                datapara.stepSCore = int.Parse(_strArry[13]);
                datapara.addenergy = int.Parse(_strArry[14]);
                datapara.ExtrasWinEnum = _strArry[15];
                datapara.ExtrasWinEnumRewardsCount = _strArry[16];
                // Eighteen or more columns switch on the difficulty block, which reads columns 17
                // to 28 as one group.
                if (_strArry.Length >= 18)
                {
                    datapara.levelDifficultyLeftStep = int.Parse(_strArry[17]);
                    datapara.levelDifficulty_ConvertToTarget_Probability = float.Parse(_strArry[18]);
                    datapara.levelDifficulty_Hotpot_ConnectCount = int.Parse(_strArry[19]);
                    datapara.levelDifficulty_MaxBlockPercent = float.Parse(_strArry[20]);
                    datapara.levelDifficulty_DropConvert_Probability = float.Parse(_strArry[21]);
                    datapara.levelDifficulty_Lost_Coefficient = float.Parse(_strArry[22]);
                    datapara.levelDifficulty_Try_BaseCount = int.Parse(_strArry[23]);
                    datapara.levelDifficulty_First_Coefficient = int.Parse(_strArry[24]);
                    datapara.levelDifficulty_Second_Coefficient = int.Parse(_strArry[25]);
                    datapara.levelDifficulty_Win_MinusValue = int.Parse(_strArry[26]);
                    datapara.levelDifficulty_Return_Coefficien = int.Parse(_strArry[27]);
                    datapara.levelDifficulty_Return_Minus_Coefficien = int.Parse(_strArry[28]);
                    // Each trailing column from 29 to 33 is read only if present. For example, a
                    // 31-column row sets baseWeights and addBaseWeightCount. atlasInfo stays
                    // "1|0", battleItem keeps its six-entry default and battleTime stays 9999.
                    if (_strArry.Length >= 30)
                    {
                        datapara.baseWeights = int.Parse(_strArry[29]);
                    }
                    if (_strArry.Length >= 31)
                    {
                        datapara.addBaseWeightCount = int.Parse(_strArry[30]);
                    }
                    if (_strArry.Length >= 32)
                    {
                        datapara.atlasInfo = _strArry[31];
                    }
                    if (_strArry.Length >= 33)
                    {
                        datapara.battleItem = _strArry[32];
                    }
                    if(_strArry.Length>=34){
                        datapara.battleTime = int.Parse(_strArry[33]);
                    }
                }
                scoreList.Add(datapara);
            }

            WelrotroLog.Debug("LevelScoreAndDrops show DataList InitData Sucess!");
        }


        /// <summary>
        /// Scans scoreList in file order and returns the first row whose levelId matches. With
        /// duplicate ids the later rows are never returned. Returns null when nothing matches.
        /// </summary>
        public LevelScoreAndDropsData GetLevelScoreDataForLevelId(int levelId) {
            for (int i = 0; i < scoreList.Count; i++) {
                LevelScoreAndDropsData data = (LevelScoreAndDropsData)scoreList[i];
                if (data.levelId == levelId) {
                    return data;
                }
            }
            return null;
        }

        /// <summary>
        /// Builds a new list on every call, empty when no row has the type. The row objects are
        /// shared with scoreList, so changing them changes the cached data.
        /// </summary>
        public ArrayList GetLevelByType(LevelScoreAndDropsData.LevelType type) {
            ArrayList list = new ArrayList();
            for (int i = 0; i < scoreList.Count; i++) {
                LevelScoreAndDropsData data = (LevelScoreAndDropsData)scoreList[i];
                if (data.levelType == type) {
                    list.Add(data);
                }
            }
            return list;
        }
    }
}
