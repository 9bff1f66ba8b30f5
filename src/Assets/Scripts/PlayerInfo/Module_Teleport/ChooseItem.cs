/*
 * Shows one character's icon in the selection list and lets the player make an owned character the
 * fighting one. Init and UpdateFight look the character up in the player's owned list, where a
 * null result means it is not owned. Clicking an owned, non-fighting icon sends a choose request.
 * On success the callback marks that character fighting and refreshes ChooseManager and, if it is
 * open, the checkpoint dialog.
 */
using UnityEngine;
using WelroTro;
using WelroTro.Data.CharacterData;
using WelroTro.Data.PlayerData;
using UnityEngine.UI;

public class ChooseItem : MonoBehaviour {

	public Image choose;

	public PetSkillNumber skillScript;
	public Image iconBg;
	public Text attack;
	public Text lv;
	public Text lvNum;
	public Image Icon;

	/// <summary>
	/// Null when the player does not own this character; OnClickIcon and the callback depend on it
	/// being set.
	/// </summary>
	private PlayerCharacterData characterData;
	// Use this for initialization
	void Start () {
	
	}

	/// <summary>
	/// 初始化
	/// </summary>
	public void Init(CharacterBasicData basicData)
	{
		characterData = PlayerInfo.instance.characterList.getOneByID(basicData.id);
		// The texts are cleared here, but for an owned character the else branch below refills
		// them, so only unowned items stay blank.
		if (characterData != null && characterData.isFighting) {
			choose.gameObject.SetActive (true);
		} else {
			choose.gameObject.SetActive (false);
			attack.text = string.Empty;
			lv.text = string.Empty;
			lvNum.text = string.Empty;
		}
		if (characterData == null)
		{
				// An unowned character gets the gray frame, the headIcon sprite with the "_1"
				// suffix, and no skill display.
				iconBg.sprite = WelrotroSprite.LoadSprite("Texture/ChooseBg/gray_renkuang");
				Icon.sprite = WelrotroSprite.LoadSprite("Texture/PropIcon/"+basicData.headIcon +"_1");
				Icon.SetNativeSize();
			skillScript.gameObject.SetActive(false);
		}
		else
		{
			CharacterAllData charData = new CharacterAllData(characterData);
			attack.text ="攻击力:"+ charData.attack.ToString();
			lvNum.text = characterData.level.ToString();
			lv.text = "级";
			Icon.sprite=WelrotroSprite.LoadSprite("Texture/PropIcon/"+basicData.headIcon);
			Icon.SetNativeSize();
			//角色技能
			CharacterSkillData skill = CharacterSkillList.GetInstance().GetPetSkill(basicData.skillType);
			skillScript.InitSkillNumber(skill.skillIcon);
			// Any other color keeps the frame sprite the item already had.
			switch(basicData.color){
			case BlockColorType.BLOCK_COLOR.PURPLE:
				iconBg.sprite = WelrotroSprite.LoadSprite("Texture/ChooseBg/purple_renkuang");
				break;
			case BlockColorType.BLOCK_COLOR.GREEN:
				iconBg.sprite = WelrotroSprite.LoadSprite("Texture/ChooseBg/green_renkuang");
				break;
			case BlockColorType.BLOCK_COLOR.RED:
				iconBg.sprite = WelrotroSprite.LoadSprite("Texture/ChooseBg/red_renkuang");
				break;
			case BlockColorType.BLOCK_COLOR.BLUE:
				iconBg.sprite = WelrotroSprite.LoadSprite("Texture/ChooseBg/blue_renkuang");
				break;
			case BlockColorType.BLOCK_COLOR.YELLOW:
				iconBg.sprite = WelrotroSprite.LoadSprite("Texture/ChooseBg/yellow_renkuang");
				break;
			}
		}


	}
	/// <summary>
	/// Refreshes only the fighting marker, for icons that ChooseManager reuses.
	/// </summary>
	public void UpdateFight(CharacterBasicData basicData)
	{
		characterData = PlayerInfo.instance.characterList.getOneByID(basicData.id);
		if (characterData != null && characterData.isFighting) {
			choose.gameObject.SetActive (true);
		} else {
			choose.gameObject.SetActive (false);
		}

	}


	public void OnClickIcon()
	{
		Debuger.Log ("xxxxxxxxxxxxxxxxxxxxxxxxxxxxxxx");
		// Unowned or already fighting characters ignore the click, with no sound and no request.
		if (characterData == null)
		{
			return;
		}
		if (characterData.isFighting)
		{
			return;
		}
		WelrotroAudioSource.GetInstance().PlaySoundOnName("UI_Click_Yes");
		ChooseRoleByPHP (characterData.id);
	}
	 
	public void ChooseRoleByPHP(int roleID){
		RQOrderChooseRole role = new RQOrderChooseRole(roleID);
		HttpManager.GetInstance ().SendPost (role, new RPOrderChooseRole (ChooseRoleByPHPCallBack), true);
	}
	/// <summary>
	/// 选择角色php回调
	/// </summary>
	/// <param name="isSuccess">If set to <c>true</c> is success.</param>
	/// <param name="objs">Objs.</param>
	public void ChooseRoleByPHPCallBack(bool isSuccess,object[] objs ){
		// characterData is still the clicked character, set in OnClickIcon. It is read again after
		// setIsFighting before being passed on.
		if (isSuccess) {
			PlayerInfo.instance.characterList.setIsFighting (characterData.id);
			characterData= PlayerInfo.instance.characterList.getOneByID(characterData.id);
			ChooseManager._instance.Init(characterData);
			if(NewCheckpointDialog.Instance!=null){
				NewCheckpointDialog.Instance.ChooseUpdate(characterData);
			}
		}
	}
} 
