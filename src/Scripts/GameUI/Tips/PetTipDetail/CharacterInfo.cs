/*
 * Fills a character tip panel for one role ID with its resume text and the name, description and
 * icon of its pet skill, all read from the character and skill tables. It then shifts the skill
 * icon left by half the icon's width plus half the description's preferred width.
 */
using WelroTro.Data.CharacterData;
using UnityEngine;
using UnityEngine.UI;

public class CharacterInfo : MonoBehaviour {

    public Text info;
    public Text skillDes;

    public Text skillName;

    public PetSkillNumber skillScript;

	// Use this for initialization
	void Start () {
	
	}

    /// <summary>
    /// The anchor width comes from the skill image when it is active, otherwise from its
    /// background. For example, an icon 60 wide and a description 200 wide give startX = 30 + 100 =
    /// 130, so the icon's local x becomes -130 while its y and z are kept.
    /// </summary>
    public void Init(int roleID)
    {
        var data = CharacterBasicList.instance.getOneById(roleID);
        info.text = data.Resume;

        var skill = CharacterSkillList.GetInstance().GetPetSkill(data.skillType);

        skillName.text = skill.skillName;
        skillDes.text = skill.skillDesc;

        skillScript.InitSkillNumber(skill.skillIcon);

        float startX = 0;
        if (skillScript.skill.gameObject.activeSelf)
        {
            startX = skillScript.skill.preferredWidth/2;
        }
        else
        {
            startX = skillScript.skillBG.preferredWidth/2;
        }

        startX += skillDes.preferredWidth/2;

        var tempPos = skillScript.transform.localPosition;

        skillScript.transform.localPosition = new Vector3(-startX, tempPos.y, tempPos.z);
    }

	// Update is called once per frame
	void Update () {
	
	}
}
