/*
 * Parses the monster table and the monster attack-position table from semicolon-separated text
 * into lists of plain records. Each list sits behind a lazily created singleton that loads its
 * file on the first GetInstance call. Both loaders normalise line endings, skip the first row as a
 * header, and append one record per remaining row in file order. Lookups are linear scans that
 * return the first match or null.
 */
using System;
using System.Collections;

namespace WelroTro.Data.Level
{
    /// <summary>
    /// 读取怪物基础数据
    /// </summary>
    public class MosterData
    {
        public int ID;
        public int HP;//怪物的生命
        public int mosterIcon;//怪物用icon显示
        /// <summary>
        /// Read from columns 4 and 5; an empty cell gives 0.
        /// </summary>
        public int rewardGerms;
        public int rewardVirus;
        public string skillType;//怪物技能类型
        public int skillNumber;//怪物技能数值
        /// <summary>
        /// Read from column 6; an empty cell gives 0.
        /// </summary>
        public int interval;
        public int skillIconId;//技能ICON
        public int baseScore;//基础分
        public MosterData() { }
        /// <summary>
        /// Returns skillIconId, which stays 0 when the row has no ninth column or leaves it empty.
        /// </summary>
        public int GetSkillID()
        {
            return skillIconId;
        }
    }

    public class MosterDataList
    {
        public ArrayList mosterList;
        string CSVName = "Monsters_Data.csv";

        public MosterDataList()
        {
            // Reads Monsters_Data.csv from the common/ folder and parses it at once, so a
            // constructed list is already filled.
            InitData(TextFileReader.ReadFile(CSVName, "common/"));
        }
        static MosterDataList _instance = null;
        public static MosterDataList GetInstance()
        {
            if (_instance == null)
            {
                _instance = new MosterDataList();
            }
            return _instance;
        }
        void InitData(string data)
        {
            // On empty input mosterList is never assigned and stays null.
            if (data.Equals(string.Empty))
            {
                WelrotroLog.Debug("MosterDataList  InitData : Data initialization failed!");
                return;
            }
            mosterList = new ArrayList();

            // "\r\n" must become "\r" before a bare "\n" does; in the other order "a\r\nb" would
            // turn into "a\r\rb" and split with an empty middle row.
            data = data.Replace("\r\n", "\r");
            data = data.Replace("\n", "\r");
            MosterData mosterData;
            string[] strArray = data.Split('\r');
            // Starts at 1 to skip the header row.
            for (int i = 1; i < strArray.Length; i++)
            {
                mosterData = new MosterData();
                // Columns: 0 ID, 1 HP, 2 icon, 3 skill type, 4 germ reward, 5 virus reward, 6
                // interval, 7 skill number, 8 optional skill icon, 9 optional base score; columns
                // 0 to 7 are required on every row.
                string[] str = strArray[i].Split(';');
                mosterData.ID = int.Parse(str[0]);
                mosterData.HP = int.Parse(str[1]);
                mosterData.mosterIcon = int.Parse(str[2]);
                mosterData.skillType = str[3];

                if (str[4].Equals(string.Empty))
                {
                    mosterData.rewardGerms = 0;
                }
                else
                {
                    mosterData.rewardGerms = int.Parse(str[4]);
                }

                if (str[5].Equals(string.Empty))
                {
                    mosterData.rewardVirus = 0;
                }
                else
                {
                    mosterData.rewardVirus = int.Parse(str[5]);
                }

                if (str[6].Equals(string.Empty))
                {
                    mosterData.interval = 0;
                }
                else
                {
                    mosterData.interval = int.Parse(str[6]);
                }

                if (str[7].Equals(string.Empty))
                {
                    mosterData.skillNumber = 0;
                }
                else
                {
                    mosterData.skillNumber = int.Parse(str[7]);
                }
                // The ninth column is optional; when it is absent or empty, skillIconId keeps its
                // default of 0.
                if (str.Length >= 9 && str[8] != string.Empty)
                {
                    mosterData.skillIconId = int.Parse(str[8]);
                }

                // baseScore is read only when the row has exactly ten columns and the tenth is
                // non-empty; a nine- or eleven-column row, or an empty tenth cell, gives 1000.
                if (str.Length == 10)
                {
                    if (str[9].Equals(string.Empty))
                    {
                        mosterData.baseScore = 1000;
                    }
                    else
                    {
                        mosterData.baseScore = int.Parse(str[9]);
                    }
                }
                else
                {
                    mosterData.baseScore = 1000;
                }

        
                mosterList.Add(mosterData);
            }
            WelrotroLog.Debug("MosterDataList InitData Sucess!");
        }

        /// <summary>
        /// Linear scan; with duplicate IDs the earliest row wins, and an unknown ID returns null.
        /// </summary>
        public MosterData GetMosterForID(int mosterID)
        {
            for (int i = 0; i < mosterList.Count; i++)
            {
                MosterData mosterData = (MosterData)mosterList[i];
                if (mosterData.ID == mosterID)
                {
                    return mosterData;
                }
            }
            return null;
        }
    }


    /// <summary>
    /// 读取怪物位置信息
    /// </summary>
    public class MosterShowData
    {
        public int ID;
        public string name;
        public float x;
        public float y;
        public MosterShowData() { }
    }

    public class MosterShowDataList
    {
        public ArrayList mosterList;
        string CSVName = "Monster_attack_pos.csv";

        public MosterShowDataList()
        {
            // Loads Monster_attack_pos.csv through WelrotroCSVFile rather than TextFileReader,
            // then parses it with the same header-skipping rules.
            InitData(WelrotroCSVFile.GetInstance().LoadFile(CSVName));
        }
        static MosterShowDataList _instance = null;
        public static MosterShowDataList GetInstance()
        {
            if (_instance == null)
            {
                _instance = new MosterShowDataList();
            }
            return _instance;
        }
        void InitData(string data)
        {
            if (data.Equals(string.Empty))
            {
                WelrotroLog.Debug("Moster show DataList  InitData : Data initialization failed!");
                return;
            }
            mosterList = new ArrayList();

            data = data.Replace("\r\n", "\r");
            data = data.Replace("\n", "\r");
            MosterShowData mosterShowData;
            string[] strArray = data.Split('\r');
            for (int i = 1; i < strArray.Length; i++)
            {
                mosterShowData = new MosterShowData();
                // Columns: 0 ID, 1 name, 2 x, 3 y, with x and y parsed as floats.
                string[] str = strArray[i].Split(';');
                mosterShowData.ID = int.Parse(str[0]);
                mosterShowData.name = str[1];
                mosterShowData.x = float.Parse(str[2]);
                mosterShowData.y = float.Parse(str[3]);
                mosterList.Add(mosterShowData);
            }
            WelrotroLog.Debug("Moster show DataList InitData Sucess!");
        }
        /// <summary>
        /// Compares the ID's decimal text with the argument, so "7" matches ID 7 but "07" does not;
        /// returns the first match or null.
        /// </summary>
        public MosterShowData GetMosterForID(string mosterID)
        {
            for (int i = 0; i < mosterList.Count; i++)
            {
                MosterShowData mosterShowData = (MosterShowData)mosterList[i];
                if (mosterShowData.ID.ToString() == mosterID)
                {
                    return mosterShowData;
                }
            }
            return null;
        }
    }

}
