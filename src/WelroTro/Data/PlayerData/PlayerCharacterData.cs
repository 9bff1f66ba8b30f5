/*
 * Holds one character the player owns and converts it to and from a seven-field string separated
 * by ';'. A setter marks the record as changed only when the value really differs, and marks the
 * parent list too when one is set; toSaveDataString clears only the record's own flag. Several
 * getters derive their value instead of returning what was stored. starLevel is clamped to the
 * character's max star from CharacterBasicList, curSkillID and curShowNeedNum are looked up from
 * that star level, and isCanStarUp asks the parent list.
 */
using System;

using UnityEngine;

using LitJson;

using WelroTro.Data.CharacterData;

namespace WelroTro.Data.PlayerData
{
	public class PlayerCharacterData
	{

		private int _id;

		private int _level;

		private bool _isFighting;

		private bool _isNew;

		private bool _isCanLevelUp;

		private int _starLevel;

		private int _avatarID;

		private int _curSkillID;

		private int _curShowNeedNum;

		private bool _isCanStarUp;

		/// <summary>
		/// Owning list, which may be null; setters mark it changed, and the level setter and the
		/// isCanStarUp getter call into it.
		/// </summary>
		private PlayerCharacterList parentList = null;

		/// <summary>
		/// Dirty flag: set by the factories that build new data and by setters on a real change,
		/// and cleared by toSaveDataString.
		/// </summary>
		private bool isChange = false;

		private PlayerCharacterData( PlayerCharacterList list )
		{
			this.parentList = list;
		}

		/***
	 * @param  data 传入的数据
	 */
		public static PlayerCharacterData create( string str, PlayerCharacterList list = null)
		{
			if (str == null || str.Equals(string.Empty)) {
				
				return null;
			}
			// Fields are read in the order toSaveDataString writes them: "5;3;True;False;2;11;0"
			// gives id 5, level 3, fighting, not new, star 2, avatar 11, skill 0. A malformed
			// number or bool makes Parse throw.
			string[] str_split = str.Split(';');

			if (str_split.Length != 7)
			{
				WelrotroLog.warn("Player Character Data Parse Has Error! Data Content Is \"" + str + "\"");
				return null;
			}

			PlayerCharacterData data = new PlayerCharacterData(list);
			int point = 0;

			// Assigns the fields directly and skips the setters, so parsed data starts with
			// isChange false and the parent list is not touched.
			data._id = int.Parse(str_split[point++]);
			data._level = int.Parse(str_split[point++]);
			data._isFighting = bool.Parse(str_split[point++]);
			data._isNew = bool.Parse(str_split[point++]);
			data._starLevel = int.Parse(str_split[point++]);
			data._avatarID = int.Parse(str_split[point++]);
			data._curSkillID = int.Parse(str_split[point++]);

			return data;
		}

		/// <summary>
		/// 创建新的角色数据
		/// </summary>
		/// <param name="id_"></param>
		/// <param name="avatarID_"></param>
		/// <param name="list"></param>
		/// <returns></returns>
		public static PlayerCharacterData create(int id_, int avatarID_, PlayerCharacterList list = null)
		{
			PlayerCharacterData data = new PlayerCharacterData(list);

			// Goes through the setters, so when a list is passed it is marked changed and the
			// level setter calls its SetIsCanLevelUp.
			data.id = id_;
			data.level = 1;
			data.isFighting = false;
			data.isNew = false;
			data.starLevel = 0;
			data.avatarID = avatarID_;
			data.curSkillID = 0;

			// Forced true even when every value matched a field default, so new data always starts
			// dirty.
			data.isChange = true;

			return data;
		}

		public static PlayerCharacterData create(int id,int level,bool isFight,int avatarID,int curSkillID,PlayerCharacterList list = null)
		{
			PlayerCharacterData data = new PlayerCharacterData(list);
			
			data.id = id;
			data.level = level;
			data.isFighting = isFight;
			data.isNew = false;
			data.starLevel = 0;
			data.avatarID = avatarID;
			data.curSkillID = curSkillID;
			
			data.isChange = true;
			
			return data;
		}

		/// <summary>
		/// 字符串类型为: id + ";" + level + ";" + isFighting + ";" + isNew + ";" + starLevel + ";" + avatarID + ";" + curSkillID
		/// </summary>
		/// <returns>The save data string.</returns>
		public string toSaveDataString()
		{

			// Writes the raw fields, not the clamped or looked-up getter values.
			isChange = false;

			string str = string.Empty;

			str += string.Empty + _id;
			str += ";" + _level;
			str += ";" + _isFighting;
			str += ";" + _isNew;
			str += ";" + _starLevel;
			str += ";" + _avatarID;
			str += ";" + _curSkillID;

			return str;
		}

		public int id
		{
			get{
				return this._id;
                }
			set{
				int oldValue = this._id;
				this._id = value;
				// The other change-tracked setters follow the same pattern: only a real change
				// sets this flag and the parent's flag.
				if (oldValue != this._id) {
					this.isChange = true;
					if (this.parentList != null){
						this.parentList.isChange = true;
					}
				}
			}
		}

		public int level
		{
			get{
				return this._level;
			}
			set{
				int oldValue = this._level;
				this._level = value;
				if (oldValue != this._level) {
					this.isChange = true;
					if (this.parentList != null){
						this.parentList.isChange = true;
					}
				}
				// Runs on every assignment, whether or not the value changed.
				if (this.parentList != null){
					this.parentList.SetIsCanLevelUp();
				}
			}
		}

		public bool isFighting
		{
			get{
				return this._isFighting;
			}
			set{
				bool oldValue = this._isFighting;
				this._isFighting = value;
				if (oldValue != this._isFighting) {
					this.isChange = true;
					if (this.parentList != null){
						this.parentList.isChange = true;
					}
				}
			}
		}

		public bool isNew
		{
			get{
				return this._isNew;
			}
			set{
				bool oldValue = this._isNew;
				this._isNew = value;
				if (oldValue != this._isNew) {
					this.isChange = true;
					if (this.parentList != null){
						this.parentList.isChange = true;
					}
				}
			}
		}

		public bool isCanLevelUp
		{
			get{
				return this._isCanLevelUp;
			}
			set{
				this._isCanLevelUp = value; 
			}
		}

		public bool isCanStarUp
		{ 
			get{
				// Recomputed on every read, which overwrites any value set earlier; this requires
				// a non-null parentList.
				this._isCanStarUp = this.parentList.IsStarNeedEnough ( this );
				return this._isCanStarUp;
			}
			set{
				this._isCanStarUp = value; 
			}
		}

		public int starLevel
		{
			get{
				
				CharacterBasicData data = CharacterBasicList.instance.getOneById(id);
				// Clamps into the range 0 to maxStar and stores the result without setting
				// isChange, so a stored 7 with maxStar 5 reads as 5 and stays 5.
				if ( this._starLevel > data.maxStar )
				{
					this._starLevel = data.maxStar;
				}
				if ( this._starLevel < 0 )
				{
					this._starLevel = 0;
				}
				return this._starLevel;
			}
			set{
				int oldValue = this._starLevel;
				this._starLevel = value;
				if (oldValue != this._starLevel) {
					this.isChange = true;
					if (this.parentList != null){
						this.parentList.isChange = true;
					}
				}
			}
		}
		
		public int curSkillID
		{
			get
			{
				// Replaces the stored field with the skill for this id at the clamped star level,
				// so a set value lasts only until the next read.
				this._curSkillID = CharacterBasicList.instance.getSkillIDById(id,this.starLevel);
				return this._curSkillID;
			}
			set{
				int oldValue = this._curSkillID;
				this._curSkillID = value;
				if (oldValue != this._curSkillID) {
					this.isChange = true;
					if (this.parentList != null){
						this.parentList.isChange = true;
					}
				}
			}
		}
		
		public int curShowNeedNum
		{
			get{
				// Derived the same way as curSkillID; this value is not part of the save string.
				this._curShowNeedNum = CharacterBasicList.instance.getSkillShowNumById(id,this.starLevel);
				return this._curShowNeedNum;
			}
			set{
				int oldValue = this._curShowNeedNum;
				this._curShowNeedNum = value;
				if (oldValue != this._curShowNeedNum) {
					this.isChange = true;
					if (this.parentList != null){
						this.parentList.isChange = true;
					}
				}
			}
		}

		public int avatarID
		{
			get{
				return this._avatarID;
			}
			set{
				int oldValue = this._avatarID;
				this._avatarID = value;
				if (oldValue != this._avatarID) {
					this.isChange = true;
					if (this.parentList != null){
						this.parentList.isChange = true;
					}
				}
			}
		}
	}


}
