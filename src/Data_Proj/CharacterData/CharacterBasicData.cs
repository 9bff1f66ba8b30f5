// 角色基础数据

using UnityEngine;

namespace WelroTro.Data.CharacterData
{
	/// <summary>
	/// One character row. The constructor reads the split CSV fields in a fixed column order, and
	/// several star-tier columns hold '|'-separated number lists.
	/// </summary>
	public class CharacterBasicData
	{
		public int id; // 主键
		public BlockColorType.BLOCK_COLOR color; // 颜色
		public string iconName; // 小头像图片名
		public int avatarId; // avatar 头像
		public string name; // 名字
        public int maxLevel; // 最大等级
        public int levelDataListId;
        public int basicAttack; // 基础攻击力
        public int basicAttackAddPerLevel;  //每一级例增加的攻击力
        public int skillType; // 技能类型
        public int skillUseAttackMult; // 技能消耗攻击力倍数
        public int createSkillBlockNum; // 产生技能宝石必须要有的砖头数
        public string headIcon; // 头像icon图片名
        public string Resume; // 角色简介
        public int StoneID; // 升星石头
        public int StoneNum; // 升星石头需求个数
        public int oneStarSkillID; // 一星技能ID
		public int oneStarShowNeed;
		public int[] oneStarUpNeed; // 需要ID
		public int[] oneStarUpNum; // 需要个数
        public int twoStarSkillID; // 二星技能ID
		public int twoStarShowNeed;
		public int[] twoStarUpNeed; // 需要ID
		public int[] twoStarUpNum; // 需要个数
        public int threeStarSkillID; // 三星技能ID
		public int threeStarShowNeed;
		public int[] threeStarUpNeed; // 需要ID
		public int[] threeStarUpNum; // 需要个数
        public int fourStarSkillID; // 四星技能ID
		public int fourStarShowNeed;
		public int[] fourStarUpNeed; // 需要ID
		public int[] fourStarUpNum; // 需要个数
        public int isRoleShow; // 角色是否显示在酒吧 0 不显示 1 显示
        public int maxStar; // 角色最大星级
        public int[] starNeedLv; // 升星需要等级
        public int[] starAtk; // 升星成功后角色基础攻击力

        /// <summary>
        /// Consumes exactly 36 entries: 16 base fields, four star tiers of 4 fields each, and 4
        /// trailing fields. CharacterBasicList rejects rows of any other length, so adding or
        /// moving a column means changing this sequence and that count together.
        /// </summary>
        public CharacterBasicData(string[] strs)
        {
			int pos = 0;
            id = int.Parse(strs[pos++]);
            // The integer is cast to the enum without a range check, so a value outside
            // BLOCK_COLOR is stored as is.
            color = (BlockColorType.BLOCK_COLOR)int.Parse(strs[pos++]);
            iconName = strs[pos++];
            avatarId = int.Parse(strs[pos++]);
            name = strs[pos++];
            maxLevel = int.Parse(strs[pos++]);
            levelDataListId = int.Parse(strs[pos++]);
            basicAttack = int.Parse(strs[pos++]);
            basicAttackAddPerLevel = int.Parse(strs[pos++]);
            skillType = int.Parse(strs[pos++]);
            skillUseAttackMult = int.Parse(strs[pos++]);
            createSkillBlockNum = int.Parse(strs[pos++]);
            headIcon = strs[pos++];
            Resume = strs[pos++];
            StoneID = int.Parse(strs[pos++]);
            StoneNum = int.Parse(strs[pos++]);

            // Each star tier is laid out as skill id, block count needed for the skill, a '|' list
            // of required item ids and a '|' list of required counts. Nothing here checks that the
            // two lists have the same length.
            oneStarSkillID = int.Parse(strs[pos++]);
            oneStarShowNeed = int.Parse(strs[pos++]);
            oneStarUpNeed = SplitStr(strs[pos++]);
            oneStarUpNum = SplitStr(strs[pos++]);

            twoStarSkillID = int.Parse(strs[pos++]);
            twoStarShowNeed = int.Parse(strs[pos++]);
            twoStarUpNeed = SplitStr(strs[pos++]);
            twoStarUpNum = SplitStr(strs[pos++]);

            threeStarSkillID = int.Parse(strs[pos++]);
            threeStarShowNeed = int.Parse(strs[pos++]);
            threeStarUpNeed = SplitStr(strs[pos++]);
            threeStarUpNum = SplitStr(strs[pos++]);

            fourStarSkillID = int.Parse(strs[pos++]);
            fourStarShowNeed = int.Parse(strs[pos++]);
            fourStarUpNeed = SplitStr(strs[pos++]);
            fourStarUpNum = SplitStr(strs[pos++]);
            // Rows with isRoleShow 0 are discarded by CharacterBasicList and never reach lookups.
            isRoleShow = int.Parse(strs[pos++]);
            maxStar = int.Parse(strs[pos++]);
            // Per-star arrays. Their lengths come only from the file and are not checked against
            // maxStar.
            starNeedLv = SplitStr(strs[pos++]);
            starAtk = SplitStr(strs[pos++]);
        }

        /// <summary>
        /// Splits on '|' and parses each piece, so "3|5|7" gives {3,5,7} and "4" gives {4}. An
        /// empty column splits into one empty piece, and int.Parse then throws FormatException, so
        /// every list column needs at least one number.
        /// </summary>
        public int[] SplitStr(string str)
        {
            string[] temp = str.Split('|');
            int[] need = new int[temp.Length];
            for (int i = 0; i < need.Length; i++)
            {
                need[i] = int.Parse(temp[i]);
            }
            return need;
        }
	}
}
