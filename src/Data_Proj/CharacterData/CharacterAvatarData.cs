// 角色形象数据

namespace WelroTro.Data.CharacterData
{
	/// <summary>
	/// One look (avatar) of a pet, a row of Character_Avatar_Data.
	/// </summary>
	public class CharacterAvatarData
	{
		public int Id; // key
		public string PetPrefab; // prefab of the pet
		public int PetBelong; // character the look belongs to
		public int PrefabAct;
		public int PrefabSkill;
		public int PrefabGrow;
		public string avatarName;
	}
}
