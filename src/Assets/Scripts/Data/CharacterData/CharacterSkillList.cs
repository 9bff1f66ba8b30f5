/*
 * Reads Pet_Skill.csv through WelrotroCSVFile whenever an instance is constructed, including the
 * lazily created singleton. It parses each row into a CharacterSkillData and keeps the rows in an
 * ArrayList for lookup by skill ID.
 */
using UnityEngine;
using System.Collections;
using WelroTro.Data.Level;
using WelroTro.Data.PlayerData;

namespace WelroTro.Data.CharacterData
{
	public class CharacterSkillList
	{
		public ArrayList petSkillList;
	
		//CSV名称 数据文件名
		private string CSVName = "Pet_Skill.csv";
	
		public CharacterSkillList ()
		{
			InitData (WelrotroCSVFile.GetInstance ().LoadFile (CSVName));
		}
	
		//单例
		private static CharacterSkillList _instance = null;
	
		static public CharacterSkillList GetInstance ()
		{
			if (_instance == null) {
				_instance = new CharacterSkillList ();
			}
			return _instance;
		}
	
		//初始化数据
		public void InitData (string data)
		{
			//如果数据为空 初始化失败
			if (data.Equals (string.Empty)) {
				WelrotroLog.Debug ("PetSkillDataList InitData : Data initialization failed!");
				return;
			}
			//创建list
			petSkillList = new ArrayList ();
			
			//分割数据
			data = data.Replace ("\r\n", "\r");
			// \r\n is collapsed first so Windows line endings don't yield an extra empty element
			// per line; a lone \n then becomes \r.
			data = data.Replace ("\n", "\r");
			string[] lines = data.Split ('\r');
			
			// Row 0 is the header. Each later row needs at least eight semicolon-separated fields
			// with a numeric first field, or indexing or int.Parse throws.
			for (int i = 1; i < lines.Length; i++) {
				//拆分每行数据
				CharacterSkillData skillData = new CharacterSkillData ();
				string[] elements = lines [i].Split (';');
				
				//赋值
				skillData.skillID = int.Parse (elements [0]);
				skillData.skillType = elements [1];
				skillData.skillName = elements [2];
				skillData.skillIcon = elements [3];
				skillData.skillEffect = elements [4];
				skillData.colour = elements [5];	
				skillData.skillDesc = elements [6];
				skillData.skillNextDesc = elements [7];
				
				petSkillList.Add( skillData);
			}
			WelrotroLog.Debug ("PetSkillDataList InitData Sucess");
		}
	
		/// <summary>
		/// Casts each entry out of the untyped ArrayList and returns the first skill with that ID,
		/// or null.
		/// </summary>
		public CharacterSkillData GetPetSkill(int skillID)
		{
			for( int i = 0; i < petSkillList.Count; i++)
			{
				CharacterSkillData  data = ( CharacterSkillData )petSkillList[i];
				if( data.skillID == skillID)
				{
					return  data;
				}
			}
			return null;
		}
	}
}
