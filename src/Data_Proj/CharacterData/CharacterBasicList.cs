// 角色基础数据列表

using UnityEngine;
using System.Collections.Generic;

namespace WelroTro.Data.CharacterData
{
	/// <summary>
	/// Lazily created singleton holding character rows read from the common folder. Rows marked not
	/// shown are filtered out at load, and all lookups are linear scans.
	/// </summary>
	public class CharacterBasicList
	{
        private static CharacterBasicList _instance;
		private List<CharacterBasicData> list = new List<CharacterBasicData>();

        private CharacterBasicList()
        {
            init();
        }

        /// <summary>
        /// The first access triggers the file read and parse. Later accesses reuse the same list.
        /// </summary>
        public static CharacterBasicList instance
        {
            get {
                if ( _instance == null ) {
                    _instance = new CharacterBasicList();
                }
                return _instance;
            }
        }

        // 初始化所有数据
        private void init()
        {
            string str = TextFileReader.ReadFile( "Character_Basic_Data.csv" ,"common/");
            // A missing or empty file only logs a warning, which leaves the list empty.
            if ( str == null || str.Equals( string.Empty ) ) {
                WelrotroLog.warn( "Character Basic Data File Has Not Found!" );
                return;
            }
            str = str.Replace( "\r\n", "\r" );
            str = str.Replace( "\n", "\r" );
            string[] arr = str.Split( '\r' );
            // Starts at 1 to skip the header row.
            for ( int i = 1; i < arr.Length; ++i ) {
                string t = arr[i];
                string[] items = t.Split( ';' );
                // A line that is not exactly 36 fields is logged and skipped instead of parsed. An
                // empty line splits into one field, so a trailing newline also produces this log.
                // A 36-field line with non-numeric number columns still throws inside the
                // CharacterBasicData constructor.
                if ( t.Equals( string.Empty ) || items.Length != 36) {
                    WelrotroLog.warn( "Character Basic Data One Line Has Error! The Line Is \"" + t + "\"" );
					Debuger.LogError("xxxxxxxxxxxxxxxxxxxxxxxxx" + t);
                    continue;
                }
                CharacterBasicData data = new CharacterBasicData( items );
                // Hidden roles are dropped. For them, getOneById returns null, the skill lookups
                // return 0, and getListByColor never includes them.
                if ( data.isRoleShow == 0 ) {
                    continue;
                }
                list.Add( data );
            }
        }

        // 根据主键获得角色基础数据 返回CharacterBasicData							--2014-4-14
		public CharacterBasicData getOneById( int id )
		{
			// Returns the first row with a matching id, or null.
			for ( int i = 0; i < list.Count; ++i ) {
				CharacterBasicData t = list[i];
				if ( t.id == id ) {
					return t;
				}
			}
			return null;
		}


        //根据主键和等级获取相应技能ID  return skillID
        public int getSkillIDById(int id, int star)
        {
            // Star 0 gives the base skillType and stars 1 to 4 give that tier's skill id. Any
            // other star value, such as 5 or -1, falls back to skillType, so star 2 gives
            // twoStarSkillID and star 7 gives skillType. The loop does not stop on a match, so
            // with duplicate ids the last row wins. An unknown id returns 0.
            int skillID = 0;
            for (int i = 0; i < list.Count; i++)
            {
                CharacterBasicData t = list[i];
                if (t.id == id)
                {
                    switch (star)
                    {
                        case 0:
                            skillID = t.skillType;
                            break;

                        case 1:
                            skillID = t.oneStarSkillID;
                            break;

                        case 2:
                            skillID = t.twoStarSkillID;
                            break;

                        case 3:
                            skillID = t.threeStarSkillID;
                            break;

                        case 4:
                            skillID = t.fourStarSkillID;
                            break;

                        default:
                            skillID = t.skillType;
                            break;
                    }
                }
            }
            return skillID;
        }

        //根据主键和等级获取生成技能砖头数 return num
        public int getSkillShowNumById(int id, int star)
        {
            // Same star mapping as getSkillIDById, but for the number of blocks needed to create
            // the skill block. Star 0 and out-of-range stars use createSkillBlockNum. An unknown
            // id returns 0.
            int num = 0;
            for (int i = 0; i < list.Count; i++)
            {
                CharacterBasicData t = list[i];
                if (t.id == id)
                {
                    switch (star)
                    {
                        case 0:
                            num = t.createSkillBlockNum;
                            break;

                        case 1:
                            num = t.oneStarShowNeed;
                            break;

                        case 2:
                            num = t.twoStarShowNeed;
                            break;

                        case 3:
                            num = t.threeStarShowNeed;
                            break;

                        case 4:
                            num = t.fourStarShowNeed;
                            break;

                        default:
                            num = t.createSkillBlockNum;
                            break;
                    }
                }
            }
            return num;
        }

		// 根据砖头颜色得到符合条件的角色列表集 返回List<CharacterBasicData>						--2014-4-15
		public List<CharacterBasicData> getListByColor( BlockColorType.BLOCK_COLOR color )
		{
			// Builds a new list on every call, in file order. The list is empty when no shown
			// character has that color.
			List<CharacterBasicData> ret = new List<CharacterBasicData>();
			for ( int i = 0; i < list.Count; ++i ) {
				CharacterBasicData t = list[i];
				if ( t.color == color ) {
					ret.Add( t );
				}
			}
			return ret;
		}
	}
}
