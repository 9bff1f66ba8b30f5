// 角色升星数据

using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace WelroTro.Data.CharacterData
{
	/// <summary>
	/// Star-up data for one character id. CharacterGrowList creates it and then appends one entry
	/// per star-level row found for that id.
	/// </summary>
	public class CharacterGrowData
	{
		public int id; // 主键
		private List<CharacterGrowDataByLevel> list = new List<CharacterGrowDataByLevel>();

		public CharacterGrowData( int id_ )
		{
			this.id = id_;
		}

		public void addGrowDataByLevel( CharacterGrowDataByLevel growDataByLevel )
		{
			// Appends without a duplicate check. If two rows share a star level, getOneByStarLevel
			// returns the one added first.
			list.Add( growDataByLevel );
		}

		// 根据角色星级 获得CharacterGrowDataByLevel						-2014-4-15
		public CharacterGrowDataByLevel getOneByStarLevel( int starLevel )
		{
			for ( int i = 0; i < list.Count; ++i ) {
				CharacterGrowDataByLevel t = list[i];
				if ( t.starLevel == starLevel ) {
					return t;
				}
			}
			// Null when this character has no row for the requested star level.
			return null;
		}
	}

	/// <summary>
	/// Requirements and reward for reaching one star level. The goods list is built by
	/// CharacterGrowList with item type 3.
	/// </summary>
	public class CharacterGrowDataByLevel
	{
		public int starLevel; // 角色星级
		public int needPlayerLevel; // 升到某星级所需的玩家等级
		public IList<CharacterLevelOrGrowDataGoods> goodsList; // 升到某星级所需的道具列表
		public int basicAttackAddPerLevel; // 某星级增加的攻击力
        public int avatarId;

		public CharacterGrowDataByLevel( int starLevel_, int needPlayerLevel_, IList<CharacterLevelOrGrowDataGoods> goodsList_,
			int basicAttackAddPerLevel_,int avatarId_)
		{
			this.starLevel = starLevel_;
			this.needPlayerLevel = needPlayerLevel_;
			this.goodsList = goodsList_;
			this.basicAttackAddPerLevel = basicAttackAddPerLevel_;
            this.avatarId = avatarId_;
		}
	}
}
