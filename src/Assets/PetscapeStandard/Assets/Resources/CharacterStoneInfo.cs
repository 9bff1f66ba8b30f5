/*
 * Popup describing a character by role id. Init turns on a background blocker and fills in the
 * name, the skill name and icon, the base attack, the stone prop's description, a frame chosen by
 * block color and the head icon. Clicking the background, or calling OnBeginDrag, hides both the
 * popup and the blocker. The sliding list panel calls OnClickBg on every popup under it when a
 * drag starts.
 */
using WelroTro;
using WelroTro.Data.PlayerData;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class CharacterStoneInfo : MonoBehaviour
{
	public Text Name;

	public Text info;

	public Text attack;

	public Text skillName;

	public PetSkillNumber skillScript;

	public Image IconBg;

	public Image Icon;

	[HideInInspector]
	public int roleId;

	public GameObject eventBg;

	private void Start()
	{
	}

	public void Init(int roleId)
	{
		this.roleId = roleId;
		eventBg.SetActive(true);
		WelroTro.Data.CharacterData.CharacterBasicData oneById = WelroTro.Data.CharacterData.CharacterBasicList.instance.getOneById(roleId);
		Name.text = oneById.name;
		WelroTro.Data.CharacterData.CharacterSkillData petSkill = WelroTro.Data.CharacterData.CharacterSkillList.GetInstance().GetPetSkill(oneById.skillType);
		skillName.text = petSkill.skillName;
		attack.text = oneById.basicAttack.ToString();
		skillScript.InitSkillNumber(petSkill.skillIcon);
		// If the stone id has no prop data, info keeps whatever text it had before.
		PropData propdata = PropDataList.GetInstance().GetPropdata(oneById.StoneID);
		if (propdata != null)
		{
			info.text = propdata.Item_Description;
		}
		// A color not listed here leaves the previous frame sprite in place.
		switch (oneById.color)
		{
		case BlockColorType.BLOCK_COLOR.PURPLE:
			IconBg.sprite = WelrotroSprite.LoadSprite("Texture/ChooseBg/purple_renkuang", null);
			break;
		case BlockColorType.BLOCK_COLOR.GREEN:
			IconBg.sprite = WelrotroSprite.LoadSprite("Texture/ChooseBg/green_renkuang", null);
			break;
		case BlockColorType.BLOCK_COLOR.RED:
			IconBg.sprite = WelrotroSprite.LoadSprite("Texture/ChooseBg/red_renkuang", null);
			break;
		case BlockColorType.BLOCK_COLOR.BLUE:
			IconBg.sprite = WelrotroSprite.LoadSprite("Texture/ChooseBg/blue_renkuang", null);
			break;
		case BlockColorType.BLOCK_COLOR.YELLOW:
			IconBg.sprite = WelrotroSprite.LoadSprite("Texture/ChooseBg/yellow_renkuang", null);
			break;
		}
		Icon.sprite = WelrotroSprite.LoadSprite("Texture/PropIcon/" + oneById.headIcon, null);
	}

	/// <summary>
	/// Closes the popup just as a background click does.
	/// </summary>
	public void OnBeginDrag(PointerEventData eventData)
	{
		OnClickBg();
	}

	public void OnClickBg()
	{
		if (base.gameObject != null)
		{
			base.gameObject.SetActive(false);
			eventBg.SetActive(false);
		}
	}
}
