/*
 * Plain record for one pet skill row, filled field by field by CharacterSkillList; GetBlockData
 * asks the ElementDataList singleton to turn this skill into block data.
 */
using UnityEngine;
using WelroTro.Data.Customs;

namespace WelroTro.Data.CharacterData
{
	/// <summary>
	/// 技能名称数据
	/// </summary>
	public class CharacterSkillData
	{
		public int skillID;
		public string skillType;
		public string skillName;
		public string skillIcon;
		public string skillEffect;
		public string colour;
		public string skillDesc;
		public string skillNextDesc;

		public CharacterSkillData ()
		{
		}

		public BlockData GetBlockData(){
			return ElementDataList.GetInstance().GetPetSkillToBlockData(this);
		}
	}
}
