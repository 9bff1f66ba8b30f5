// 角色全部数据

using System.Collections.Generic;
using WelroTro.Data.PlayerData;

namespace WelroTro.Data.CharacterData
{
	/// <summary>
	/// Everything the screens show of one pet the player owns: its table data for its level and star, its attack and its looks.
	/// </summary>
	public class CharacterAllData
	{
		public int id;
		public int attack;
		public PlayerCharacterData playerCharacterData;
		public CharacterBasicData basicData;
		// what the next level costs (null at the top level)
		public CharacterLevelData levelData;
		// what the next star needs (null at the top star)
		public CharacterGrowDataByLevel growDataByLevel;
		public int growbasicAttackAddPerLevel;
		public int nextGrowbasicAttackAddPerLevel;
		public CharacterAvatarData avatarDataNow;
		public CharacterAvatarData avatarDataByNextGrowLevel;
		// looks unlocked so far: the first one and one more per star
		public IList<CharacterAvatarData> enableShowAvatarDataList = new List<CharacterAvatarData>();

		public CharacterAllData( PlayerCharacterData playerCharacterData_ )
		{
			initData( playerCharacterData_ );
		}

		public void initData( PlayerCharacterData playerCharacterData_ )
		{
			playerCharacterData = playerCharacterData_;
			id = playerCharacterData.id;
			basicData = CharacterBasicList.instance.getOneById( id );
			if ( basicData == null ) {
				WelrotroLog.warn( "CharacterAllData : no basic data for character " + id );
				return;
			}
			int level = playerCharacterData.level;
			int starLevel = playerCharacterData.starLevel;

			if ( basicData.levelDataListId == 2 ) {
				levelData = CharacterLevelList1.instance.getOneByLevel( level, false );
			} else {
				levelData = CharacterLevelList.instance.getOneByLevel( level, false );
			}

			CharacterGrowDataByLevel growNow = CharacterGrowList.instance.getOneByCharacterIdAndStarLevel( id, starLevel );
			growDataByLevel = CharacterGrowList.instance.getOneByCharacterIdAndStarLevel( id, starLevel + 1 );
			growbasicAttackAddPerLevel = growNow != null ? growNow.basicAttackAddPerLevel : 0;
			nextGrowbasicAttackAddPerLevel = growDataByLevel != null ? growDataByLevel.basicAttackAddPerLevel : growbasicAttackAddPerLevel;

			attack = basicData.basicAttack + basicData.basicAttackAddPerLevel * ( level - 1 ) + growbasicAttackAddPerLevel;

			CharacterAvatarList avatarList = CharacterAvatarList.GetInstance();
			enableShowAvatarDataList = new List<CharacterAvatarData>();
			AddAvatar( avatarList.GetCharacterAvatarDataById( basicData.avatarId ) );
			for ( int star = 1; star <= starLevel; ++star ) {
				CharacterGrowDataByLevel grow = CharacterGrowList.instance.getOneByCharacterIdAndStarLevel( id, star );
				if ( grow != null ) {
					AddAvatar( avatarList.GetCharacterAvatarDataById( grow.avatarId ) );
				}
			}

			avatarDataNow = avatarList.GetCharacterAvatarDataById( playerCharacterData.avatarID );
			if ( avatarDataNow == null && enableShowAvatarDataList.Count > 0 ) {
				avatarDataNow = enableShowAvatarDataList[0];
			}
			avatarDataByNextGrowLevel = null;
			if ( growDataByLevel != null ) {
				avatarDataByNextGrowLevel = avatarList.GetCharacterAvatarDataById( growDataByLevel.avatarId );
			}
		}

		void AddAvatar( CharacterAvatarData avatar )
		{
			if ( avatar != null && !enableShowAvatarDataList.Contains( avatar ) ) {
				enableShowAvatarDataList.Add( avatar );
			}
		}
	}
}
