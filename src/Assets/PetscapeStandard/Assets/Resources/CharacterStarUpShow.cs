/*
 * Fills a star-up result panel from a character's current star level. It sets the star sprite, two
 * skeleton animations named after that level, and the skill unlocked at that level with its icon
 * and description. OnClickOK destroys the panel.
 */
using WelroTro.Data.CharacterData;
using System;
using UnityEngine;
using UnityEngine.UI;

public class CharacterStarUpShow : MonoBehaviour
{
	public Image lvNum;

	public PetSkillNumber skill;

	public Text skillDes;

	public SkeletonAnimation anim;

	public SkeletonAnimation anim1;

	private void Start()
	{
	}

	public void Init(CharacterAllData data)
	{
		if (data == null)
		{
			return;
		}
		// For example, star level 3 loads sprite "green3" and plays "STAR_3" and "star3_add".
		lvNum.sprite = Resources.Load<Sprite>("Texture/PetIcon/PetImage/green" + data.playerCharacterData.starLevel);
		anim.AnimationName = "STAR_" + data.playerCharacterData.starLevel;
		anim1.AnimationName = "star" + data.playerCharacterData.starLevel + "_add";
		// The skill id depends on both the character id and the star level, so it can differ from
		// basicData.skillType.
		int skillIDById = CharacterBasicList.instance.getSkillIDById(data.basicData.id, data.playerCharacterData.starLevel);
		CharacterSkillData petSkill = CharacterSkillList.GetInstance().GetPetSkill(skillIDById);
		skill.InitSkillNumber(petSkill.skillIcon);
		skillDes.text = petSkill.skillDesc;
	}

	public void OnClickOK()
	{
		UnityEngine.Object.Destroy(base.gameObject);
	}
}
