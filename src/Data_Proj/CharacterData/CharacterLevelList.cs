// 角色升级数据管理

using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace WelroTro.Data.CharacterData
{
	/// <summary>
	/// Lazily created singleton of level-up rows read from the common folder. Rows are looked up by
	/// level only.
	/// </summary>
	public class CharacterLevelList
	{
		private static CharacterLevelList _instance;
		private IList<CharacterLevelData> list = new List<CharacterLevelData>();

		private CharacterLevelList()
		{
			init();
		}

		public static CharacterLevelList instance
		{
			get {
				if ( _instance == null ) {
					_instance = new CharacterLevelList();
				}
				return _instance;
			}
		}

		// 初始化
		private void init()
		{
			string str = TextFileReader.ReadFile( "Character_Level_Data.csv" ,"common/");
			if ( str == null || str.Equals( string.Empty ) ) {
				WelrotroLog.warn( "Character Level Data File Has Not Found!" );
				return;
			}
			str = str.Replace( "\r\n", "\r" );
			str = str.Replace( "\n", "\r" );
			string[] arr = str.Split( '\r' );
			for ( int i = 1; i < arr.Length; ++i ) {
				string t = arr[i];
				string[] items = t.Split( ';' );
				// Lines without exactly 4 fields, including an empty trailing line, are logged and
				// skipped.
				if ( t.Equals( string.Empty ) || items.Length != 4) {
					WelrotroLog.error( "Character Level Data One Line Has Error! The Line Is \"" + t + "\"" );
					continue;
				}
				int id = int.Parse( items[0] );
				int level = int.Parse( items[1] );
				string[] goods = items[2].Split( '|' );
				string[] goodsParams = items[3].Split( '|' );
				if ( goods.Length != goodsParams.Length ) {
					WelrotroLog.error( "Character Level Data One Line Has Error! The Line Is \"" + t + "\"" );
					// A row whose item and count lists differ in length ends init entirely. Rows
					// loaded before it stay, and every later line is never read.
					return;
				}
				// Type 1 marks these entries as level-up costs rather than star costs.
				CharacterLevelData d = new CharacterLevelData( id, level, goods, goodsParams, 1 );
				this.list.Add( d );
			}
		}

		// 根据角色等级获取角色数据 返回CharacterLevelData  -2014-4-15
		public CharacterLevelData getOneByLevel( int level, bool isPrintNotFound = true )
		{
			for ( int i = 0; i < this.list.Count; ++i ) {
				CharacterLevelData t = this.list[i];
				if ( t.level == level ) {
					return t;
				}
			}
			if ( isPrintNotFound ) {
				WelrotroLog.error( "Charater Level Data Has Not Found! Level Is " + level );
			}
			return null;
		}
	}
}
