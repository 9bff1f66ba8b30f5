/*
 * Fills a level-up preview panel from one character's combined data. It shows the current and next
 * level, the attack, the skill icon and the name sprite. It spawns the pet's skeleton prefab on a
 * color-matched pedestal image and gives the attack numbers to the LevelUpNumAnim on Info. For
 * character id 0 the OK button is registered as main-guide step 13, and OnDestroy removes it
 * again. OnClickOK only destroys the panel.
 */
using WelroTro;
using WelroTro.Data.CharacterData;
using System;
using UnityEngine;
using UnityEngine.UI;

public class CharacterLevelUpShow : MonoBehaviour
{
	public PetSkillNumber skill;

	public Image Name;

	public Text leftLv;

	public Text rightLv;

	public Text leftAttack;

	public Text rightAttack;

	public Text rightLvAdd;

	public Image taizi;

	public SkeletonAnimation animation;

	public Transform Info;

	public Button btnOk;

	private CharacterAllData showData;

	private void Start()
	{
	}

	public void Init(CharacterAllData data)
	{
		// Returning before showData is set means OnDestroy will not try to remove a guide object.
		if (data == null)
		{
			return;
		}
		showData = data;
		leftLv.text = data.playerCharacterData.level.ToString();
		leftAttack.text = data.attack.ToString();
		rightLv.text = data.playerCharacterData.level.ToString();
		rightLvAdd.text = (data.playerCharacterData.level + 1).ToString();
		int num = data.basicData.basicAttack + data.basicData.basicAttackAddPerLevel * data.playerCharacterData.level;
		rightAttack.text = data.attack.ToString();
		CharacterSkillData petSkill = CharacterSkillList.GetInstance().GetPetSkill(data.basicData.skillType);
		skill.InitSkillNumber(petSkill.skillIcon);
		Name.sprite = Resources.Load<Sprite>("Texture/PetIcon/" + data.basicData.iconName);
		CharacterAvatarData characterAvatarDataById = CharacterAvatarList.GetInstance().GetCharacterAvatarDataById(data.basicData.id);
		CharacterAvatarData characterAvatarDataById2 = CharacterAvatarList.GetInstance().GetCharacterAvatarDataById(data.basicData.avatarId);
		// The prefab is looked up through the avatarId entry's PetPrefab.
		GameObject petPrefabsObjet = PackAgeKeyDataList.GetInstance().GetPetPrefabsObjet(characterAvatarDataById2.PetPrefab);
		Transform transform = UnityEngine.Object.Instantiate(petPrefabsObjet.transform) as Transform;
		transform.GetComponent<SkeletonAnimation>().renderer.sortingOrder = 3;
		// Adds PetAnmitionNew only when the prefab lacks one, so it never carries two.
		if (transform.GetComponent<PetAnmitionNew>() == null)
		{
			transform.gameObject.AddComponent<PetAnmitionNew>();
		}
		taizi.sprite = Resources.Load<Sprite>("Texture/PetIcon/" + data.basicData.color + "_taizi");
		// Parenting comes first so that the position and scale set next are relative to the
		// pedestal.
		transform.parent = taizi.transform;
		transform.localPosition = new Vector3(0f, 24f, -12f);
		transform.localScale = new Vector3(110f, 110f, 110f);
		// Ids 0 and 1 lift the animation object to y 8, and ids 2, 3 and 7 lift it to y 72. Any
		// other id keeps its scene position.
		if (data.id == 0 || data.id == 1)
		{
			animation.transform.localPosition = new Vector3(0f, 8f, -3f);
		}
		if (data.id == 2 || data.id == 3 || data.id == 7)
		{
			animation.transform.localPosition = new Vector3(0f, 72f, -3f);
		}
		Info.GetComponent<LevelUpNumAnim>().Init(data.attack, num);
		if (data.id == 0)
		{
			GuideViewManager.SetGuideObject(GuideSelectObject.GuideSelectObjectType.UIObject, btnOk.gameObject, GuideDataManager.GuideType.MainGuide, 13);
		}
	}

	public void OnDestroy()
	{
		if (showData != null && showData.id == 0)
		{
			GuideViewManager.RemoveGuideObject(GuideDataManager.GuideType.MainGuide, 13);
		}
	}

	public void OnClickOK()
	{
		UnityEngine.Object.Destroy(base.gameObject);
	}
}
