/*
 * Fills the detail panel and the icon row for one color, and forwards color and close clicks to
 * NewCheckpointDialog when it exists. Init shows the given character's name, level, attack and
 * skill, and shows only that color's icon parent. It then places an icon for every character of
 * that color, owned ones first and unowned ones after. Icons are kept by id in idDic, so a later
 * Init only updates their fighting marker. Awake sets the static _instance so ChooseItem can call
 * Init after a successful choice.
 */
using UnityEngine;
using WelroTro;
using WelroTro.Data.CharacterData;
using WelroTro.Data.PlayerData;
using System.Collections.Generic;
using UnityEngine.UI;

public class ChooseManager : MonoBehaviour {

	public PetSkillNumber skillScript;
	public Text name;
	public Text level;
	public Text attack;
	//创建头像出来的预制件
	public GameObject IconPrefab;
	//头像所在的地方
	public Transform[] IconPrant;

	public Image topbg;

	/// <summary>
	/// Maps character id to its icon object, so no id is instantiated twice across Init calls.
	/// </summary>
	Dictionary<int,GameObject> idDic = new Dictionary<int, GameObject>();

	public Text skillName;

	/// <summary>
	/// Holds the unowned characters for the second pass. Entries are never removed between calls,
	/// and idDic keeps repeated entries from creating new icons.
	/// </summary>
	List<CharacterBasicData> tempBasicList = new List<CharacterBasicData>();

	public static ChooseManager _instance;
	void Awake(){
		_instance = this;
	}

	// Use this for initialization
	void Start () {
		WelrotroAudioSource.GetInstance().PlaySoundOnName("UI_Eject");
	}

	/// <summary>
	/// 初始化
	/// </summary>
	public void Init(PlayerCharacterData playerCharacterDataTmp)
	{
		if(playerCharacterDataTmp ==null)return;
		if (topbg != null)
		{
			UIDepth topbdepth = topbg.GetComponent<UIDepth>();
			topbdepth.SetOrder(2);
		}
		CharacterAllData charData = new CharacterAllData(playerCharacterDataTmp);
		name.text = charData.basicData.name;
		level.text = "等级:"+playerCharacterDataTmp.level;
		attack.text ="攻击力:"+ charData.attack.ToString();
		//角色技能
		CharacterSkillData skill = CharacterSkillList.GetInstance().GetPetSkill(charData.basicData.skillType);
		skillScript.InitSkillNumber(skill.skillIcon);
		skillName.text = skill.skillName+":"+skill.skillDesc;

		List<CharacterBasicData> characterBasicList = CharacterBasicList.instance.getListByColor(charData.basicData.color);
		SelectColor(charData.basicData.color);
		// New icons step 214 units right from x = -321: -321, -107, 107 and so on. itemNum counts
		// only icons created in this call.
		float iconX = -321 ;
		int itemNum = 0;
		//初始化头像
		for(int i=0;i<characterBasicList.Count;i++)
		{
			CharacterBasicData basicData = characterBasicList[i];
			PlayerCharacterData pCData = PlayerInfo.instance.characterList.getOneByID(basicData.id);
			if(pCData == null)
			{//如果这个伙伴没有开启，则先缓存
				tempBasicList.Add(basicData);
			}
			else
			{//如果这个伙伴已经开启，则实例化
				GameObject obj = null;
				ChooseItem temp = null;
				if(idDic.ContainsKey(basicData.id) == true)
				{
					obj = idDic[basicData.id];
					temp = obj.GetComponent<ChooseItem>();
					temp.UpdateFight(basicData);
				}
				else
				{
					obj = Instantiate(IconPrefab) as GameObject;
					// The parent is picked by the color's enum value, so IconPrant must have an
					// entry at that index.
					obj.transform.SetParent(IconPrant[(int)charData.basicData.color].transform);
					obj.transform.localPosition = new Vector3(iconX + itemNum * 214, 0, -1);
					obj.transform.localEulerAngles = Vector3.zero;
					obj.transform.localScale = Vector3.one;
					temp = obj.GetComponent<ChooseItem>();
					temp.Init(basicData);

					idDic.Add(basicData.id,obj);
					itemNum++;
				}
			}
		}

		#region 未达成条件的列表
		for(int i=0;i<tempBasicList.Count;i++)
		{
			CharacterBasicData basicData = tempBasicList[i];

			GameObject obj = null;
			ChooseItem temp = null;
			if(idDic.ContainsKey(basicData.id) == true)
			{
				obj = idDic[basicData.id];
				temp = obj.GetComponent<ChooseItem>();
				temp.UpdateFight(basicData);
			}
			else
			{
				obj = Instantiate(IconPrefab) as GameObject;
				obj.transform.SetParent(IconPrant[(int)charData.basicData.color].transform);
				obj.transform.localPosition = new Vector3(iconX + itemNum * 214, 0, -1);
				obj.transform.localEulerAngles = Vector3.zero;
				obj.transform.localScale = Vector3.one;
				temp = obj.GetComponent<ChooseItem>();
				temp.Init(basicData);

				idDic.Add(basicData.id,obj);
				itemNum++;
			}
		}
		#endregion
	}
	private void SelectColor(BlockColorType.BLOCK_COLOR color){
		for (int i = 0; i < IconPrant.Length; i++) {
			// Compares Transform references, so the slot at the color's index, and any slot
			// holding that same Transform, is shown and every other slot is hidden.
			if (IconPrant [i] == IconPrant [(int)color]) {
				IconPrant [i].gameObject.SetActive (true);
			}else{
				IconPrant [i].gameObject.SetActive (false);
			}
		}
	}

	public void OnClickPruple(){
		if (NewCheckpointDialog.Instance != null) {
			NewCheckpointDialog.Instance.OnClickPurple ();
		}
	}
	public void OnClickGreen(){
		if (NewCheckpointDialog.Instance != null) {
			NewCheckpointDialog.Instance.OnClickGreen ();
		}
	}
	public void OnClickRed(){
		if (NewCheckpointDialog.Instance != null) {
			NewCheckpointDialog.Instance.OnClickRed ();
		}
	}
	public void OnClickBlue(){
		if (NewCheckpointDialog.Instance != null) {
			NewCheckpointDialog.Instance.OnClickBule ();
		}
	}



	public void OnClickYellow(){
		if (NewCheckpointDialog.Instance != null) {
			NewCheckpointDialog.Instance.OnClickYellow ();
		}
	}
	/// <summary>
	/// 关闭当前界面
	/// </summary>
	public void OnClickClose()
	{
		Debuger.Log ("===============OnClickClose===============");
		// If the checkpoint dialog exists it handles the close; otherwise this panel's parent
		// object is destroyed.
		if (NewCheckpointDialog.Instance != null) {
			NewCheckpointDialog.Instance.OnCloseChoose ();
		}else{
			Destroy(transform.parent.gameObject);
		}
	}

	public void OnDestroy()
	{
		idDic = null;
		tempBasicList = null;
		_instance  = null;
	}
}
