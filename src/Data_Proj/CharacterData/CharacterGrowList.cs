// 角色升星数据列表

using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace WelroTro.Data.CharacterData
{
	/// <summary>
	/// Lazily created singleton that groups the grow CSV's rows by character id. Each row adds one
	/// star level to its character's CharacterGrowData.
	/// </summary>
	public class CharacterGrowList
	{
		private static CharacterGrowList _instance;
		private List<CharacterGrowData> list = new List<CharacterGrowData>();

		private CharacterGrowList()
		{
			init();
		}

		public static CharacterGrowList instance
		{
			get {
				if ( _instance == null ) {
					_instance = new CharacterGrowList();
				}
				return _instance;
			}
		}

		// 初始化
		private void init()
		{
			// Unlike the basic and level lists, this file is loaded through WelrotroCSVFile.
			// Missing or empty data leaves the list empty.
			string str = WelrotroCSVFile.GetInstance().LoadFile( "Character_Grow_Data.csv" );
			if ( str == null || str.Equals( string.Empty ) ) {
				WelrotroLog.warn( "Character Grow Data File Has Not Found!" );
				return;
			}
			str = str.Replace( "\r\n", "\r" );
			str = str.Replace( "\n", "\r" );
			string[] arr = str.Split( '\r' );
			for ( int i = 1; i < arr.Length; ++i ) {
				string t = arr[i];
				string[] items = t.Split( ';' );
				// Lines without exactly 7 fields, including an empty trailing line, are logged and
				// skipped.
				if ( t.Equals( string.Empty ) || items.Length != 7) {
					WelrotroLog.error( "Character Grow Data One Line Has Error! The Line Is \"" + t + "\"" );
					continue;
				}
				int _index = 0;
				int id = int.Parse( items[_index++] );
				// Rows for one character need not be adjacent. For rows (5,star 1), (7,star 1),
				// (5,star 2), this gives two groups, and group 5 holds stars 1 and 2. Groups are
				// kept in order of first appearance.
				CharacterGrowData data = getDataByCharacterId( id );
				if ( data == null ) {
					data = new CharacterGrowData( id );
					list.Add( data );
				}
				int starLevel = int.Parse( items[_index++] );
				int needPlayerLevel = int.Parse( items[_index++] );
				// Item ids and their counts are separate '|' lists, paired by index.
				string[] goods = items[_index++].Split( '|' );
				string[] goodsParams = items[_index++].Split( '|' );
				int basicAttackAddPerLevel = int.Parse( items[_index++] );
                int avatarId = int.Parse(items[_index++]);
				CharacterGrowDataByLevel _d = new CharacterGrowDataByLevel( starLevel, needPlayerLevel,
					createGoodsList( goods, goodsParams, 3 ), basicAttackAddPerLevel, avatarId );
				data.addGrowDataByLevel( _d );
			}
		}

		// 创造物品列表                                                                -2014-4-15
		private IList<CharacterLevelOrGrowDataGoods> createGoodsList( string[] goods, string[] goodsParam, int type )
		{
			// Iterates over goods. A shorter goodsParam list throws IndexOutOfRangeException, and
			// extra params are ignored.
			IList<CharacterLevelOrGrowDataGoods> ret = new List<CharacterLevelOrGrowDataGoods>();
			for ( int i = 0; i < goods.Length; ++i ) {
				CharacterLevelOrGrowDataGoods t = new CharacterLevelOrGrowDataGoods( int.Parse( goods[i] ),
					int.Parse( goodsParam[i] ), type );
				ret.Add( t );
			}
			return ret;
		}

		// 根据角色主键和角色星级得到CharacterGrowDataByLevel      -2014-4-15
		public CharacterGrowDataByLevel getOneByCharacterIdAndStarLevel( int characterId, int starLevel )
		{
			// Null if the character has no grow rows at all or lacks the requested star level.
			CharacterGrowData d = getDataByCharacterId( characterId );
			if ( d == null ) {
				return null;
			}
			return d.getOneByStarLevel( starLevel );
		}

		// 根据角色主键得到CharacterGrowData                        -2014-4-15
		private CharacterGrowData getDataByCharacterId( int characterId )
		{
			for ( int i = 0; i < list.Count; ++i ) {
				CharacterGrowData t = list[i];
				if ( t.id == characterId ) {
					return t;
				}
			}
			return null;
		}
	}
}
