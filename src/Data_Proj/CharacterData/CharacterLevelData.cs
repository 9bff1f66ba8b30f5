// 角色升级数据

using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace WelroTro.Data.CharacterData
{
	/// <summary>
	/// Cost of reaching one character level, turned from two parallel string lists into item
	/// entries tagged with the given type.
	/// </summary>
	public class CharacterLevelData
	{
		public int id; // 主键
		public int level; // 角色等级
		public int type; // 数据类型   1 角色升级   2 角色星级
		public IList<CharacterLevelOrGrowDataGoods> goodsList = new List<CharacterLevelOrGrowDataGoods>();

		public CharacterLevelData( int id_, int level_, string[] goods_, string[] goodsParams_, int _type )
		{
			id = id_;
			level = level_;
			type = _type;
			// Pairs goods_[i] with goodsParams_[i]. CharacterLevelList checks that both lists have
			// equal length before calling, and a non-numeric entry throws FormatException.
			for ( int i = 0; i < goods_.Length; ++i ) {
				CharacterLevelOrGrowDataGoods t = new CharacterLevelOrGrowDataGoods( int.Parse( goods_[i] ),
					int.Parse( goodsParams_[i] ), _type );
				goodsList.Add( t );
			}
		}
	}
}
