/*
 * Shows a popup for a newly gained character. Start plays the "UI_Eject" sound, and Init fills in
 * attack, skill, name icon and a pedestal, then spawns the character's animated prefab on top of
 * it. OnClickOK may advance the main tutorial, then runs the stored callback and destroys the
 * popup, so Init must have run before the OK button is pressed.
 */
using UnityEngine;
using UnityEngine.UI;

public class CGetRole : MonoBehaviour {
    public delegate void GetRoleDelegate();
    public GetRoleDelegate GetRoleCallBack;
    //角色姓名
    public Image Name;
    //攻击力
    public Text attack;
    //天赋
    public Text skillDes;
    //技能
    public PetSkillNumber skillScript;
    //台子
    public Image taizi;
	public 	SkeletonAnimation 		animation;

    WelroTro.Data.PlayerData.PlayerCharacterData showCharacterData;
	void Start() {
        WelroTro.WelrotroAudioSource.GetInstance().PlaySoundOnName("UI_Eject");
	}

    /// <summary>
    /// A sortOrder of 0 keeps the prefab's own renderer sorting order; any other value overrides
    /// it.
    /// </summary>
    public void Init(WelroTro.Data.PlayerData.PlayerCharacterData characterData, GetRoleDelegate getRoleCallBack,int sortOrder = 0)
    {
        GetRoleCallBack = getRoleCallBack;
        showCharacterData = characterData;
        //角色的基本属性
        WelroTro.Data.CharacterData.CharacterAllData allData = new WelroTro.Data.CharacterData.CharacterAllData(characterData);
		//角色的攻击力
		attack.text = allData.attack.ToString();
		//角色的技能
		WelroTro.Data.CharacterData.CharacterSkillData characterSkillData = WelroTro.Data.CharacterData.CharacterSkillList.GetInstance().GetPetSkill (allData.basicData.skillType);
		skillDes.text = characterSkillData.skillDesc;
		skillScript.InitSkillNumber (characterSkillData.skillIcon); 
        //角色名字
        Name.sprite = UnityEngine.Resources.Load<Sprite>("Texture/PetIcon/" + allData.basicData.iconName);
        Name.SetNativeSize ();

        WelroTro.Data.CharacterData.CharacterAvatarData data = WelroTro.Data.CharacterData.CharacterAvatarList.GetInstance().GetCharacterAvatarDataById(allData.basicData.id);
        WelroTro.Data.CharacterData.CharacterAvatarData avatarData = WelroTro.Data.CharacterData.CharacterAvatarList.GetInstance().GetCharacterAvatarDataById(allData.basicData.avatarId);
        // The spawned prefab comes from the avatar entry looked up by avatarId.
        GameObject pet = WelroTro.PackAgeKeyDataList.GetInstance().GetPetPrefabsObjet(avatarData.PetPrefab);

        Transform petAnimation = (Transform)GameObject.Instantiate(pet.transform);

        // PetAnmitionNew is added only when the prefab lacks it, so the instance never gets two.
        if(petAnimation.GetComponent<PetAnmitionNew>() == null)
        {
            petAnimation.gameObject.AddComponent<PetAnmitionNew>();
        }
        if(sortOrder!=0)
        {
            petAnimation.GetComponent<SkeletonAnimation>().renderer.sortingOrder = sortOrder; 
        }

        // The pedestal sprite name is the character's colour followed by "_taizi", under
        // Texture/PetIcon.
        taizi.sprite = UnityEngine.Resources.Load<Sprite>("Texture/PetIcon/"+allData.basicData.color+"_taizi");

		// Parenting to the pedestal before setting local position and scale makes those values
		// relative to it, so the 110 scale is applied in the pedestal's space.
		petAnimation.parent = taizi.transform;
        petAnimation.localPosition = new Vector3(0f,25f,-12f);
        petAnimation.localScale = new Vector3(110, 110f, 110f);

        // Ids 0 and 1, and ids 2, 3 and 7, get fixed offsets for the animation field; other ids
        // keep its current position.
        if(characterData.id == 0 || characterData.id == 1)
        {
            this.animation.transform.localPosition = new Vector3(0f,8f,-3f);
        }
        if(characterData.id == 2 || characterData.id == 3 || characterData.id == 7)
        {
            this.animation.transform.localPosition = new Vector3(0f,72f,-3f);
        }
    }

    public void OnClickOK()
    {
        int guideStep = GuideDataManager.instance.GetGuideStep(GuideDataManager.GuideType.MainGuide);
        // Each branch only moves the guide forward: for id 1, a step of 21 or less jumps to 22,
        // while a later step is left alone.
        if (showCharacterData.id == 1)
        {
            if (guideStep <= 21)
            {
                GuideDataManager.instance.JumpGuideStep(GuideDataManager.GuideType.MainGuide, 22);
            }
        }
        else if (showCharacterData.id == 3)
        {
            if (guideStep <= 33)
            {
                GuideDataManager.instance.JumpGuideStep(GuideDataManager.GuideType.MainGuide, 34);
            }
        }
        else if (showCharacterData.id == 2)
        {
            if (guideStep <= 47)
            {
                GuideDataManager.instance.JumpGuideStep(GuideDataManager.GuideType.MainGuide, 48);
            }
        }
        // The callback runs before the popup is destroyed.
        if (GetRoleCallBack != null)
        {
            GetRoleCallBack();
        }
        GameObject.Destroy(this.gameObject);
    }
}
