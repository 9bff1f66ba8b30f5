/*
 * Runs the pre-battle dialog for the level held in CustomsDataList. On Start it fills in the level
 * number, the move or time limit, goal icons, the five colour pet slots, pre-battle item slots and
 * rewards, and registers tutorial guide targets for certain levels. Checkpoint must run first
 * because it sets lmData and curLevelScoreAndDropsData, which most later methods read. The player
 * toggles shop item IDs into itemList. StartAnimation1 checks gold, orders the items over HTTP and
 * then checks energy. The flow then passes through GotoBattle, ShowLoadingAndGotoBattleScene,
 * StartGame and StartShowBattleScene, which loads asset bundles one at a time and hands off to
 * loadBattleMapOverCallBack. Instance is set in Awake and cleared in OnDestroy, and the escape key
 * is routed to XXX.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using WelroTro;
using WelroTro.Data.Customs;
using WelroTro.Data.Level;
using WelroTro.Data.PlayerData;
using WelroTro.Data.CharacterData;
using WelroTro.Data.Shop;
using LitJson;
using WelroTro.Data;
using Spine.Unity;


/// <summary>
/// MonoBehaviour on the dialog prefab. Most public fields are scene references wired in the
/// Inspector and are used without null checks.
/// </summary>
public class NewCheckpointDialog : MonoBehaviour {

	public GameObject _StartButton;
	public GameObject propDialog;
	public GameObject EnergyBoard;
	//关卡数
	public Text checkpointNumber;
	//关卡名
	public TextColour checkpointName;
	//过关滑动界面
	public  GameObject newhuadong;
	//过关条件
	public TextColour checkpointTiaoJian;
	//关于你的选择
	public TextColour yourSelect;
	//消耗步数
	public Text bushu;
	//消耗步数框
	public Image bushuBG;
	//移动字条
	public Text move;
	//消除任务详细字条及目标
	public Text text1;
	public Text text2;
	public Text text3;

	public Transform goal1;
	public Transform goal2;
	public Transform goal3;
	public Transform fenggexian1;
	public Transform fenggexian2;

	public Transform purple;
	public Transform red;
	public Transform green;
	public Transform blue;
	public Transform yellow;
	public Transform play;

	public Text energy;
	public Image energyImage;

	public PropsBrowse props;
	public MainMap mainmap;
	/// <summary>
	/// Indexed by (int)BLOCK_COLOR, so the array order must match the enum's numeric values. Pet
	/// instances are parented here, and each slot's parent holds the Animator and is the object
	/// cloned and hidden by SetRoleLight.
	/// </summary>
	public Transform[] PetTransform;
	/// <summary>
	/// OnCheckLevel writes image[0] to image[4] for three-digit levels, so at least five entries
	/// are needed.
	/// </summary>
	public Image[] image;
	/// <summary>
	/// Activated by AfterStartAnimation1 instead of starting directly when
	/// playerData.infiniteEneryLeftTime is zero or less.
	/// </summary>
	public GameObject POISONGameobject;

	/// <summary>
	/// Parent for the highlighted role clone. SetChoose creates it from choosePerfab when it is
	/// null, OnCloseChoose only hides it, and OnDestroy destroys it.
	/// </summary>
	public GameObject choose;
	//宠物信息
	private LevelManagerData lmData;
	private CharacterBasicData characterBasicData;
	private CharacterLevelData characterLevelData;
	/// <summary>
	/// Holds the chosen shop item IDs as boxed ints. ChooseItem toggles entries and StartAnimation1
	/// sums their prices. The list is cleared when a purchase fails or the device is offline, and
	/// GotoBattle passes it to BattlePreDataManager.
	/// </summary>
	ArrayList itemList = new ArrayList();

	/// <summary>
	/// Slot i is initialised with the i-th ID from battlePreItem and registered in Start as guide
	/// trigger type i+11.
	/// </summary>
	public GameObject[] preItems;
	/// <summary>
	/// NONE means no role is highlighted. The OnClick handlers return early when the clicked colour
	/// already equals this value.
	/// </summary>
	BlockColorType.BLOCK_COLOR selectColor = BlockColorType.BLOCK_COLOR.NONE;
	
	public static NewCheckpointDialog Instance;
	private LevelScoreAndDropsData curLevelScoreAndDropsData;

	[HideInInspector]
	public bool isCanClickStart = true;

	public Transform MoveTransform;
	public RewardItem RewardObj;
	public RewardItem ExtraRewardObj;

	public GameObject choosePerfab;
	/// <summary>
	/// Goes false once StartAnimation1 reaches the purchase branch. Later starts that still have
	/// items then skip the server order and go straight to AfterStartAnimation1.
	/// </summary>
	private bool isCanBuyItem = true;
	private GameObject tempRole;

	/// <summary>
	/// A true CheckHaveLoad() blocks every start path. ChoseAssetsBundle(null) is called both on
	/// the failure branches and after a successful bundle load.
	/// </summary>
	public LoadBattleMapOverCallBack loadBattleMapOverCallBack;
	public GameObject Canvas_Clone;

	/// <summary>
	/// Parallel to enterGuideSteps: the level at index i completes the step at the same index, e.g.
	/// level 23 is index 2 and completes EnterMapLevel23.
	/// </summary>
	static int[] enterGuideLevels = new int[]{4,18,23,28,33,45};
	static GuideDataManager.MainGuideStep[] enterGuideSteps = new GuideDataManager.MainGuideStep[]{
		GuideDataManager.MainGuideStep.EnterMapLevel4,GuideDataManager.MainGuideStep.EnterMapLevel18,GuideDataManager.MainGuideStep.EnterMapLevel23,
		GuideDataManager.MainGuideStep.EnterMapLevel28,GuideDataManager.MainGuideStep.EnterMapLevel33,GuideDataManager.MainGuideStep.EnterMapLevel45
	};


	void Awake()
	{
		// Set in Awake so that other scripts can reach the dialog before its Start runs.
		Instance = this;
	}

	void Start () {

		int levelId = CustomsDataList.GetInstance().levelData.levelManager.levelID;
		// Sends an analytics event that names the entered level ID.
		TalkingDataGA.OnEvent("进入第"+levelId.ToString()+"关", null);

		// Must run before the guide setup below, because it fills lmData and the preItems slots.
		DialogInit();

		// Each slot's "Choose" child becomes a guide trigger with type 11, 12, ... by slot index
		// and step 1. GoLevelBeforeNext then extends the chain to the start button.
		for(int i = 0;i<preItems.Length;i++){
			GuideTriggerManager.instance.GuideTriggerEvent(preItems[i].transform.FindChild("Choose").gameObject,(GuideTriggerData.TriggerType)(i+11),CustomsDataList.GetInstance().levelData.levelManager.levelID,1,null,GoLevelBeforeNext);
		}

		if(CustomsDataList.GetInstance().levelData.levelManager.levelID == 1){
			// On level 1 the start button is always registered as the EnterLevel1 guide target.
			// OnDestroy removes it again.
			GuideViewManager.SetGuideObject(GuideSelectObject.GuideSelectObjectType.UIObject,_StartButton.gameObject,GuideDataManager.GuideType.MainGuide,(int)GuideDataManager.MainGuideStep.EnterLevel1);
		}else if(CustomsDataList.GetInstance().levelData.levelManager.levelID == 7){
			int step = GuideDataManager.instance.GetGuideStep(GuideDataManager.GuideType.MainGuide);
			// Level 7 gets its popup and guide targets only while the main guide is exactly at
			// EnterMapLevel7, so replays of the level show nothing.
			if(step == (int)GuideDataManager.MainGuideStep.EnterMapLevel7){
				// The popup's confirm button calls CompleteGuideUnLockItem1. The popup is reset to
				// zero position, zero rotation and unit scale after it is instantiated.
				GameObject NewFunItem = Resources.Load("Prefabs/Guide/NewFunctionItem_2") as GameObject;
				GameObject go = Instantiate(NewFunItem) as GameObject;
				Transform _transform = go.transform;
				_transform.localPosition = Vector3.zero;
				_transform.localEulerAngles = Vector3.zero;
				_transform.localScale = Vector3.one;
				_transform.GetComponent<NewFunctionItem>().clickSureCallBack = CompleteGuideUnLockItem1;

				// Both targets are registered now, but the pre-item highlight is shown only once
				// CompleteGuideUnLockItem1 advances the step.
				GuideViewManager.SetGuideObject(GuideSelectObject.GuideSelectObjectType.UIObject,preItems[0].transform.FindChild("Choose").gameObject,GuideDataManager.GuideType.MainGuide,(int)GuideDataManager.MainGuideStep.PreItemLevel7Step1);
				GuideViewManager.SetGuideObject(GuideSelectObject.GuideSelectObjectType.UIObject,_StartButton.gameObject,GuideDataManager.GuideType.MainGuide,(int)GuideDataManager.MainGuideStep.EnterLevel7);
			}
		}else if(CustomsDataList.GetInstance().levelData.levelManager.levelID == 36){
			int step = GuideDataManager.instance.GetGuideStep(GuideDataManager.GuideType.MainGuide);
			// On level 36 the popup appears only at the PlayedLevel36 step, and its confirm calls
			// CompletePlayedGuideItemID7.
			if(step == (int)GuideDataManager.MainGuideStep.PlayedLevel36){
				GameObject NewFunItem = Resources.Load("Prefabs/Guide/NewFunctionItem_7") as GameObject;
				GameObject go = Instantiate(NewFunItem) as GameObject;
				Transform _transform = go.transform;
				_transform.localPosition = Vector3.zero;
				_transform.localEulerAngles = Vector3.zero;
				_transform.localScale = Vector3.one;
				_transform.GetComponent<NewFunctionItem>().clickSureCallBack = CompletePlayedGuideItemID7;
			}
		}
		// The rank request runs in parallel with the rest of the dialog and does not block the
		// start flow.
		StartCoroutine(GetRankData());
		
		// OnDestroy pops this same delegate, so the escape key only reaches XXX while the dialog
		// exists.
		KeyManager.GetInstance ().PushEscapeDelegate (XXX);
	}

	public void GoLevelBeforeNext(GameObject selectedGameObject,GuideTriggerData.TriggerType type,int ID,int Step){
		// Registers the start button under the same trigger type and ID one step later. It passes
		// no callback, so the chain ends after the start button.
		GuideTriggerManager.instance.GuideTriggerEvent(_StartButton.gameObject,type,ID,Step+1,null,null);
	}
		
	//解锁新功能
	public void CompleteGuideUnLockItem1(){
		// Marks EnterMapLevel7 done and shows the next step only if it is PreItemLevel7Step1, the
		// pre-item target registered in Start.
		int nextStep = GuideDataManager.instance.CompleteGuideStep(GuideDataManager.GuideType.MainGuide,(int)GuideDataManager.MainGuideStep.EnterMapLevel7);
		if(nextStep == (int)GuideDataManager.MainGuideStep.PreItemLevel7Step1){
			GuideViewManager.instance.CheckGuideStep(GuideDataManager.GuideType.MainGuide,nextStep);
		}
	}

	//完成新功能Item7引导
	public void CompletePlayedGuideItemID7(){
		// Marks the level 36 step done. No view check follows, so no further highlight is shown
		// from here.
		int nextStep = GuideDataManager.instance.CompleteGuideStep(GuideDataManager.GuideType.MainGuide,(int)GuideDataManager.MainGuideStep.PlayedLevel36);
	}

	private IEnumerator GetRankData() {
		// Posts a per-level rank query. A network error, or a response with an "error" field,
		// leaves the player's rank data untouched.
		WWWForm _form = new WWWForm();
		_form.AddField("access_token",PlayerInfo.instance.playerData.channel);
		_form.AddField("appkey","YOUR_APP_KEY");
		_form.AddField("rank_key",1);
		// rank_group carries the level ID, so the ranking fetched is specific to this level.
		_form.AddField("rank_group",CustomsDataList.GetInstance().levelData.levelManager.levelID);
		_form.AddField("scope",0);
		_form.AddField("period",0);
		_form.AddField("my_rank",1);
		string _url  = "https://m.game.weibo.cn/api/mgp/rank/show";
		WWW getData = new WWW(_url,_form);
		// Suspends the coroutine until the WWW request finishes.
		yield return getData;
		if(getData.error == null) {
			JSONObject _json = new JSONObject(getData.text);
			if(_json != null) {
				if(_json.HasField("error")) {
					yield break;
				}
				JSONObject _rankJsonObject = _json.GetField("ranks");
				// Replaces the cached rank list and the player's own rank object on playerData.
				// RankBoard can read them later.
				PlayerInfo.instance.playerData.levelRankList = _rankJsonObject.list;
				PlayerInfo.instance.playerData.myLevelRankeObject = _json.GetField("my_rank");
			}
		}
	}

	public void DialogInit () {
		// The order matters: Checkpoint sets lmData and curLevelScoreAndDropsData, which PetShow,
		// SetBattlePreItem and SetRewards depend on.
		LevelData _levelData = CustomsDataList.GetInstance().levelData;
		Checkpoint(_levelData,CustomsDataList.LEVEL_TYPE.LEVEL);
		PetShow(CustomsDataList.GetInstance().levelData.levelManager.levelID);
		SetBattlePreItem(lmData.levelID);
		SetRewards(lmData.levelID);
		// MoveTransform is optional, and when it is assigned it is always placed at this fixed
		// local position.
		if(MoveTransform != null) {
			MoveTransform.localPosition = new Vector3(0,2787,0);
		}
	}

	/// <summary>
	/// 开始这关
	/// </summary>
	public void Checkpoint(LevelData levelData,CustomsDataList.LEVEL_TYPE levelType = CustomsDataList.LEVEL_TYPE.LEVEL) {

		// Shared by later methods; the call below and PetShow dereference
		// curLevelScoreAndDropsData without a null check.
		lmData = levelData.levelManager;
		curLevelScoreAndDropsData = LevelScoreAndDropsDataList.GetInstance().GetLevelScoreDataForLevelId(lmData.levelID);

		OnCheckLevel (lmData.levelID);
        
		// Time levels store a number of seconds in levelMoves, so the limit text switches units. A
		// value of 30 reads as 30 seconds instead of 30 moves.
		if (curLevelScoreAndDropsData.levelType == LevelScoreAndDropsData.LevelType.Type_TimeLevel)
        {
            move.text = "请在" + lmData.levelMoves + "秒内通关";
        }
        else
        {
            move.text = "请在" + lmData.levelMoves + "步内通关";
        }

        string currentLanguage = WelrotroLanguage.GetCurLanguageType();
		
		// The energy icon sprite is chosen by the energy cost number itself.
		energyImage.sprite = Resources.Load<Sprite>("Texture/PetIcon/"+lmData.levelCostEnergy);
		energyImage.SetNativeSize();
		// Help levels cost 1 energy. The cost is written into lmData, so the energy checks before
		// battle compare against 1.
		if(levelType == CustomsDataList.LEVEL_TYPE.HELP_LEVEL){
			lmData.levelCostEnergy = 1;
			energy.text = "1";
		}

		// Goals come first, then each of the five colour slots is locked or unlocked by whether a
		// fighting pet of that colour exists.
		GetGoalsNumber(lmData);
		GetBattlePetData("PURPLE");

		GetBattlePetData("RED");

		GetBattlePetData("GREEN");

		GetBattlePetData("BLUE");

		GetBattlePetData("YELLOW");
	}
	/// <summary>
	/// 显示关卡数字
	/// </summary>
	/// <param name="level">Level.</param>
	public void OnCheckLevel (int level) {
        // Copy level IDs are offset by 1000 and time level IDs by 2000, so 1012 shows as 12 and
        // 2015 as 15.
        if (curLevelScoreAndDropsData.levelType == LevelScoreAndDropsData.LevelType.Type_CopyLevel)
        {
            level -= 1000;
        }
        else if (curLevelScoreAndDropsData.levelType == LevelScoreAndDropsData.LevelType.Type_TimeLevel)
        {
            level -= 2000;
            string numberString = level.ToString();
            // Time levels use TimeLevelNum widgets instead of the image array. Only a widget whose
            // image count equals the digit count is initialised; for "15" the two-image widget
            // shows and the others are hidden.
            TimeLevelNum[] nums = gameObject.transform.GetComponentsInChildren<TimeLevelNum>();
            for (int k = 0; k < nums.Length; k++)
            {
                if(numberString.Length == nums[k].imageList.Length)
                {
                    nums[k].Init(numberString);
                }
                else
                {
                    nums[k].gameObject.SetActive(false);
                }
            }
            return; 
        }
		// Splits the level into digits. For 123 this gives ge 3, shi 12 reduced to 2, and bai 1.
		// For 45 it gives ge 5, shi 4 and bai 0.
		int ge = level % 10;
		int shi = (level / 10);

		if (shi >= 10){
			shi %= 10;
		}
		int bai = level / 100;


		// Three digits: image[0] keeps its own sprite, images 1 to 3 get the digits and image 4
		// gets the "guan" sprite, and MyFontLayout then lays them out.
		if (bai > 0) {
			image[0].active = true;
			image[1].active = true;
			image[1].sprite = Resources.Load<Sprite>("UI/Image/Battlestart/"+bai);
			image[2].active = true;
			image[2].sprite = Resources.Load<Sprite>("UI/Image/Battlestart/"+shi);
			image[3].active = true;
			image[3].sprite = Resources.Load<Sprite>("UI/Image/Battlestart/"+ge);
			image[4].active = true;
			image[4].sprite = Resources.Load<Sprite>("UI/Image/Battlestart/guan");
			image[0].SetNativeSize();
			image[1].SetNativeSize();
			image[2].SetNativeSize();
			image[3].SetNativeSize();
			image[4].SetNativeSize();
			GetComponentInChildren<MyFontLayout>().Layout();
		}else if(shi > 0){
			image[0].active = true;
			image[1].active = true;
			image[1].sprite = Resources.Load<Sprite>("UI/Image/Battlestart/"+shi);
			image[2].active = true;
			image[2].sprite = Resources.Load<Sprite>("UI/Image/Battlestart/"+ge);
			image[3].active = true;
			image[3].sprite = Resources.Load<Sprite>("UI/Image/Battlestart/guan");
			image[0].SetNativeSize();
			image[1].SetNativeSize();
			image[2].SetNativeSize();
			image[3].SetNativeSize();
			GetComponentInChildren<MyFontLayout>().Layout();
		}else{
			image[0].active = true;
			image[0].transform.localPosition = new Vector3(-70f,578f,0f);
			image[1].active = true;
			image[1].sprite = Resources.Load<Sprite>("UI/Image/Battlestart/"+ge);
			image[1].transform.localPosition = new Vector3(0f,578f,0f);
			image[2].active = true;
			image[2].sprite = Resources.Load<Sprite>("UI/Image/Battlestart/guan");
			image[2].transform.localPosition = new Vector3(70f,578f,0f);
			image[0].SetNativeSize();
			image[1].SetNativeSize();
			image[2].SetNativeSize();
			GetComponentInChildren<MyFontLayout>().Layout();
		}
	}
	
	/// <summary>
	/// 获取过关条件的个数和类型
	/// </summary>
	/// <returns>过关条件</returns>
	private void GetGoalsNumber(LevelManagerData data) {
		// All three goals are hidden first. With zero or more than three positive goals no case
		// below matches, so they stay hidden.
		goal1.gameObject.SetActive(false);
		goal2.gameObject.SetActive(false);
		goal3.gameObject.SetActive(false);

		// listMis and listNum stay index-aligned. Only goals with a count above zero are added, in
		// the fixed order monster, bomb, diamond, box, then the five colours.
		ArrayList listMis = new ArrayList();		//存放大于0的任务
		ArrayList listNum = new ArrayList();		//存放大于0的任务对应的数量
		if (data.misMonster > 0) {
			listMis.Add("怪物头像");
			listNum.Add(data.misMonster);
		}
		if (data.misBomb > 0) {
			listMis.Add("30");
			listNum.Add(data.misBomb);
		}
		if (data.misDiamond > 0) {
			listMis.Add("21");
			listNum.Add(data.misDiamond);
		}
		if (data.misBox > 0) {
			listMis.Add("22");
			listNum.Add(data.misBox);
		}
		if (data.misPurple > 0) {
			listMis.Add("Purple");
			listNum.Add(data.misPurple);
		}
		if (data.misRed > 0) {
			listMis.Add("Red");
			listNum.Add(data.misRed);
		}
		if (data.misGreen > 0) {
			listMis.Add("Green");
			listNum.Add(data.misGreen);
		}
		if (data.misBlue > 0) {
			listMis.Add("Blue");
			listNum.Add(data.misBlue);
		}
		if (data.misYellow > 0) {
			listMis.Add("Yellow");
			listNum.Add(data.misYellow);
		}
		string currentLanguage = WelrotroLanguage.GetCurLanguageType();
		//任务个数
		switch (listMis.Count) {
		case 1:
			// The stored key plus "_start" names the sprite in the "Blocks" set, e.g. "Red" loads
			// "Red_start".
			goal1.GetComponent<Image>().sprite = WelrotroSprite.LoadSprite(listMis[0]+"_start","Blocks");
			goal1.GetComponent<Image>().SetNativeSize();
			goal1.gameObject.SetActive(true);
			goal1.transform.localPosition = new Vector3(0,goal1.transform.localPosition.y,goal1.transform.localPosition.z);
			text1.active = true;
			text1.text = (int)listNum[0]+"";
			break;
		case 2:
			goal1.GetComponent<Image>().sprite = WelrotroSprite.LoadSprite(listMis[0]+"_start","Blocks");
			goal2.GetComponent<Image>().sprite = WelrotroSprite.LoadSprite(listMis[1]+"_start","Blocks");
			text1.active = true;
			text2.active = true;
			fenggexian1.gameObject.SetActive(true);
			text1.text = (int)listNum[0]+"";
			text2.text = (int)listNum[1]+"";
			goal1.GetComponent<Image>().SetNativeSize();
			goal2.GetComponent<Image>().SetNativeSize();
			fenggexian1.transform.localPosition = new Vector3(0,fenggexian1.transform.localPosition.y,fenggexian1.transform.localPosition.z);
			// Two goals sit at x = ±206 with the first separator centred between them.
			goal1.transform.localPosition = new Vector3(-206f,goal1.transform.localPosition.y,goal1.transform.localPosition.z);
			goal2.transform.localPosition = new Vector3(206f,goal2.transform.localPosition.y,goal2.transform.localPosition.z);
			goal1.gameObject.SetActive(true);
			goal2.gameObject.SetActive(true);
			break;
		case 3:
			goal1.GetComponent<Image>().sprite = WelrotroSprite.LoadSprite(listMis[0]+"_start","Blocks");
			goal2.GetComponent<Image>().sprite = WelrotroSprite.LoadSprite(listMis[1]+"_start","Blocks");
			goal3.GetComponent<Image>().sprite = WelrotroSprite.LoadSprite(listMis[2]+"_start","Blocks");
			text1.active = true;
			text2.active = true;
			text3.active = true;
			fenggexian1.gameObject.SetActive(true);
			fenggexian2.gameObject.SetActive(true);
			text1.text = ""+(int)listNum[0];
			text2.text = ""+(int)listNum[1];
			text3.text = ""+(int)listNum[2];
			goal1.GetComponent<Image>().SetNativeSize();
			goal2.GetComponent<Image>().SetNativeSize();
			goal3.GetComponent<Image>().SetNativeSize();
			goal1.gameObject.SetActive(true);
			goal2.gameObject.SetActive(true);
			goal3.gameObject.SetActive(true);
			// Three goals sit at x = -270, 6 and 280, with separators at ±137.
			goal1.transform.localPosition = new Vector3(-270f,goal1.transform.localPosition.y,goal1.transform.localPosition.z);
			fenggexian1.transform.localPosition = new Vector3(-137f,fenggexian1.transform.localPosition.y,goal1.transform.localPosition.z);
			goal2.transform.localPosition = new Vector3(6f,goal2.transform.localPosition.y,goal2.transform.localPosition.z);
			fenggexian2.transform.localPosition = new Vector3(137f,fenggexian2.transform.localPosition.y,goal1.transform.localPosition.z);
			goal3.transform.localPosition = new Vector3(280f,goal3.transform.localPosition.y,goal2.transform.localPosition.z);
			break;
		}
	}
	
	/// <summary>
	/// 获取过关条件类型对应的文本
	/// </summary>
	/// <returns>The number.</returns>
	/// <param name="str">过关条件类型</param>
	private string GetNum (string str) {
		// Maps the same keys that GetGoalsNumber stores to localized tip text. Any other key
		// returns an empty string.
		switch (str) {
		case "怪物头像":
			return WelrotroLanguage.GetInstance().GetText("Level_tip_monster_goal");
		case "30":
			return WelrotroLanguage.GetInstance().GetText("Level_tip_bomb_goal");
		case "21":
			return WelrotroLanguage.GetInstance().GetText("Level_tip_box_goal");
		case "22":
			return WelrotroLanguage.GetInstance().GetText("Level_tip_block_goal");
		case "Purple":
			return WelrotroLanguage.GetInstance().GetText("Level_tip_box_goal");
		case "Red":
			return WelrotroLanguage.GetInstance().GetText("Level_tip_box_goal");
		case "Green":
			return WelrotroLanguage.GetInstance().GetText("Level_tip_box_goal");
		case "Blue":
			return WelrotroLanguage.GetInstance().GetText("Level_tip_box_goal");
		case "Yellow":
			return WelrotroLanguage.GetInstance().GetText("Level_tip_box_goal");
		}
		return string.Empty;
	}
	
	/// <summary>
	/// 根据类型获取宠物信息
	/// </summary>
	/// <param name="str">Colors名字</param>
	private void GetBattlePetData (string str) {
		// A colour with no fighting character is locked. Otherwise its slot is unlocked and its
		// skill number is filled in.
		BlockColorType.BLOCK_COLOR _color = BlockColorType.nameToColor(str);
		PlayerCharacterData playerCharacterData = PlayerInfo.instance.characterList.getIsFightingCharacterByColor(_color);
		if(playerCharacterData == null) {
			switch (str) {
			case "PURPLE":
				PetLock(purple);
				break;
			case "RED":
				PetLock(red);
				break;
			case "GREEN":
				PetLock(green);
				break;
			case "BLUE":
				PetLock(blue);
				break;
			case "YELLOW":
				PetLock(yellow);
				break;
			}
		} else {
			switch (str) {
			case "PURPLE":
				ChangeLanguage(purple);
				break;
			case "RED":
				ChangeLanguage(red);
				break;
			case "GREEN":
				ChangeLanguage(green);
				break;
			case "BLUE":
				ChangeLanguage(blue);
				break;
			case "YELLOW":
				ChangeLanguage(yellow);
				break;
			}
			// characterBasicData is overwritten on every call, so after Checkpoint it holds the
			// pet from the last colour processed, yellow, when that pet exists.
			characterBasicData = CharacterBasicList.instance.getOneById(playerCharacterData.id);
			ShowPet(characterBasicData,str);
		}
	}


	void ChangeLanguage(Transform _struct){
		// Hides the "suo" lock child when present and turns the slot parent's Animator back on.
		if(_struct.FindChild("suo") != null){
			_struct.FindChild("suo").gameObject.SetActive(false);
		}
		_struct.parent.GetComponent<Animator>().enabled = true;
		
	}

	
	void PetLock (Transform _transform) {
		// A null slot is ignored. Otherwise the pet child is hidden, the lock is shown, animation
		// stops and the skill number under "技能背景" is hidden.
		if (_transform == null) {
			return;
		}
		if(_transform.FindChild("Pet") != null){
			_transform.FindChild("Pet").gameObject.SetActive(false);
		}
		if(_transform.FindChild("suo") != null){
			_transform.FindChild("suo").gameObject.SetActive(true);
		}
		_transform.parent.GetComponent<Animator>().enabled = false;
		if(_transform.FindChild("技能背景") != null){
			_transform.FindChild("技能背景").FindChild("SkillNumber").gameObject.SetActive(false);
		}
	}
	
	public void PetShow( int _levelId) {
		// Resets PetSkill's list to five null entries, then places one animated pet per fighting
		// character under the slot for its colour.
		List<PlayerCharacterData> PlayerCharacterDatas = PlayerInfo.instance.characterList.getAllIsFightingList();
		BattlePetData battlePetD = null;
		PetSkill.GetInstance().petList = new List<BattlePetData>{battlePetD,battlePetD , battlePetD  ,battlePetD  ,battlePetD  };
		// Loops a fixed five times. Characters beyond the fifth are ignored, and with fewer
		// characters the extra iterations do nothing.
		for (int k = 0,len = 5; k < len; k++) {
            battlePetD = null;
			if (k < PlayerCharacterDatas.Count) {
				PlayerCharacterData pD = PlayerCharacterDatas[k];
				battlePetD = new BattlePetData(pD);
				CharacterBasicData characterBasicData = CharacterBasicList.instance.getOneById(PlayerCharacterDatas[k].id);
				characterLevelData = CharacterLevelList.instance.getOneByLevel(pD.level, true);
				// The colour enum value is the index into PetTransform, so each pet lands in the
				// slot for its colour.
				int color = (int)characterBasicData.color;
				CharacterAvatarData CharacterAvatarDataById = CharacterAvatarList.GetInstance().GetCharacterAvatarDataById(pD.avatarID);
				Debuger.Log(CharacterAvatarDataById);
				GameObject PetAnim = PackAgeKeyDataList.GetInstance().GetPetPrefabsObjet(CharacterAvatarDataById.PetPrefab);
				Transform _transform = Instantiate(PetAnim.transform) as Transform;
				// Copy and time levels raise the spine renderer's sortingOrder to 2.
				if (curLevelScoreAndDropsData.levelType == LevelScoreAndDropsData.LevelType.Type_CopyLevel)
                {
					_transform.GetComponent<SkeletonAnimation> ().renderer.sortingOrder = 2;
				}
				if (curLevelScoreAndDropsData.levelType == LevelScoreAndDropsData.LevelType.Type_TimeLevel)
				{
					_transform.GetComponent<SkeletonAnimation>().renderer.sortingOrder = 2;
				}

				// Prefabs without PetAnmitionNew get one added, so the component is always present
				// afterwards.
				if (_transform.GetComponent<PetAnmitionNew>() == null)
                {
					_transform.gameObject.AddComponent<PetAnmitionNew>();
				}
				
				PetAnmitionNew newAnim = _transform.GetComponent<PetAnmitionNew>();
				int level = pD.level/5;
                	Transform t = _transform;
				// Parents the pet first and then resets the local position. Character id 1 is
				// scaled to 75 and every other character to 77, with a z scale of 0.
				_transform.parent = PetTransform[color];
				


                    _transform.localPosition = Vector3.zero;
                if (characterBasicData.id == 1)
                {
                    _transform.localScale = new Vector3(75f, 75f, 0f);
                }
                else
				    _transform.localScale = new Vector3(77f, 77f, 0f);
			}
		}
	}
	
	private void ShowPet(CharacterBasicData _characterBasicData,string _color) {
		// Only forwards to ShowPetSkill.
		ShowPetSkill(_characterBasicData,_color);
	}
	
	private void ShowPetSkill(CharacterBasicData _characterBasicData,string _color) {
		// Routes the colour name to its slot transform. An unknown name does nothing.
		switch (_color) {
		case "PURPLE":
			SetSkillNumber(_characterBasicData, _characterBasicData.skillType, purple);
			break;
		case "RED":
			SetSkillNumber(_characterBasicData, _characterBasicData.skillType, red);
			break;
		case "GREEN":
			SetSkillNumber(_characterBasicData, _characterBasicData.skillType, green);
			break;
		case "BLUE":
			SetSkillNumber(_characterBasicData, _characterBasicData.skillType, blue);
			break;
		case "YELLOW":
			SetSkillNumber(_characterBasicData, _characterBasicData.skillType, yellow);
			break;
		}
	}

	/// <summary>
	/// 选择完成后界面刷新
	/// </summary>
	public void ChooseUpdate(PlayerCharacterData playerCharacterData) {
		// A null or non-fighting character leaves the slots as they are.
		if (playerCharacterData == null || !playerCharacterData.isFighting) {
			return;
		}
		CharacterBasicData _characterBasicData = CharacterBasicList.instance.getOneById(playerCharacterData.id);
		int color = (int)_characterBasicData.color;
		CharacterAvatarData CharacterAvatarDataById = CharacterAvatarList.GetInstance().GetCharacterAvatarDataById(playerCharacterData.avatarID);
		Debuger.Log(CharacterAvatarDataById);
		GameObject PetAnim = PackAgeKeyDataList.GetInstance().GetPetPrefabsObjet(CharacterAvatarDataById.PetPrefab);
		// Clears the pet currently under that colour slot before the newly chosen pet is
		// instantiated.
		for (int i = 0; i < PetTransform[color].childCount; i++) {
				DestroyImmediate(PetTransform[color].GetChild(i).gameObject);
			}

		Transform _transform = Instantiate(PetAnim.transform) as Transform;
		// Unlike PetShow, the sorting order here is raised only when PetAnmitionNew had to be
		// added.
		if (_transform.GetComponent<PetAnmitionNew>() == null)
        {
			_transform.gameObject.AddComponent<PetAnmitionNew>();
			if(curLevelScoreAndDropsData.levelType == LevelScoreAndDropsData.LevelType.Type_CopyLevel)
            {
				_transform.GetComponent<SkeletonAnimation>().renderer.sortingOrder = 2;
			}
			if (curLevelScoreAndDropsData.levelType == LevelScoreAndDropsData.LevelType.Type_TimeLevel)
			{
				_transform.GetComponent<SkeletonAnimation>().renderer.sortingOrder = 2;
			}
		}

		_transform.parent = PetTransform[color];
		


                _transform.localPosition = Vector3.zero;
                if (_characterBasicData.id == 1)
                {
                    _transform.localScale = new Vector3(75f, 75f, 0f);
                }
                else
				    _transform.localScale = new Vector3(77f, 77f, 0f);
		// Converts the colour back to its name so the skill number refreshes, then highlights the
		// slot.
		BlockColorType.BLOCK_COLOR _color = _characterBasicData.color;
		string str = BlockColorType.colorToName(_color);
		ShowPetSkill(_characterBasicData,str);

		SetRoleLight(_characterBasicData.color);
	}

	//玩家选择 高亮显示
	public void SetRoleLight(BlockColorType.BLOCK_COLOR color)
    {
		// Restores any earlier highlight first, so only one clone exists at a time.
		SetRoleNormal();
		int index = (int)color;
		selectColor = color;
		// Clones the slot's parent under the choose panel at y = 748 and shifts it 2 units right
		// of the original x. The choose panel must already exist.
		tempRole = Instantiate(PetTransform[index].transform.parent.gameObject) as GameObject;
		Vector3 parentPos = PetTransform[index].transform.parent.localPosition;
		Transform t = choose.transform;
		tempRole.transform.SetParent(t);
		tempRole.transform.localPosition = new Vector3(parentPos.x + 2,748,parentPos.z);
		tempRole.transform.localEulerAngles = Vector3.zero;
		tempRole.transform.localScale = Vector3.one;

		Image bgImage = tempRole.GetComponent<Image>();
		// Swaps in the colour-specific background, e.g. BLOCK_COLOR.RED loads
		// "Texture/ChooseBg/chooseRED".
		bgImage.sprite = WelrotroSprite.LoadSprite("Texture/ChooseBg/choose" + color.ToString());
		bgImage.SetNativeSize();

		// Depth 4 for the clone and depth 5 for its role make the clone draw above the rest of the
		// dialog.
		UIDepth newDepth = tempRole.gameObject.AddComponent<UIDepth>();
		newDepth.SetOrder(4, true);

		ChooseRoleItem roleItem = tempRole.gameObject.GetComponent<ChooseRoleItem>();
		if (roleItem != null)
        {
			UIDepth newRoleDepth = roleItem.role.gameObject.AddComponent<UIDepth>();
			newRoleDepth.SetOrder(5,false);
		}

		//隐藏布局界面
		PetTransform[index].transform.parent.gameObject.SetActive(false);

	}

	public void SetRoleNormal()
    {
		// Re-shows the slot hidden by SetRoleLight. Calling this with nothing selected only runs
		// DeleteTempRole.
		if(selectColor != BlockColorType.BLOCK_COLOR.NONE)
        {
			PetTransform[(int)selectColor].transform.parent.gameObject.SetActive(true);
			selectColor = BlockColorType.BLOCK_COLOR.NONE;
		}
		DeleteTempRole();
	}

	void DeleteTempRole()
    {
		// DestroyImmediate removes the clone at once, so a SetRoleLight that follows in the same
		// frame never sees two clones.
		if(tempRole != null)
        {
			DestroyImmediate(tempRole);
			tempRole = null;
		}
	}

	public void OnClickPurple()
    {
		// The five OnClick handlers share one pattern. A repeat click on the selected colour, or a
		// locked colour, returns before the sound and the analytics event. SetChoose runs before
		// SetRoleLight so that the choose panel exists to parent the clone.
		Debuger.Log("========OnClickPurple================");
		BlockColorType.BLOCK_COLOR color = BlockColorType.nameToColor("PURPLE");
		if (selectColor == color) return;
		PlayerCharacterData playerCharacterData = PlayerInfo.instance.characterList.getIsFightingCharacterByColor(color);
		if (playerCharacterData == null)  //尚未解锁
		{
			return;
		}
		else
		{
			WelrotroAudioSource.GetInstance().PlaySoundOnName("UI_Click_Yes");
			SetChoose(playerCharacterData);
			SetRoleLight(color);
		}
		TalkDataManager.getInstance().EventWithLevelAndRole("ClickNewCheck_Purple",0);
	}

	public void OnClickRed()
	{
		Debuger.Log ("========OnClickRed================");
		BlockColorType.BLOCK_COLOR color = BlockColorType.nameToColor("RED");
		if (selectColor == color) return;
		PlayerCharacterData playerCharacterData = PlayerInfo.instance.characterList.getIsFightingCharacterByColor(color);
		if (playerCharacterData == null)  //尚未解锁
		{
			return;
		}
		else
		{
			WelrotroAudioSource.GetInstance().PlaySoundOnName("UI_Click_Yes");
			SetChoose(playerCharacterData);
			SetRoleLight(color);
		}
		
		TalkDataManager.getInstance().EventWithLevelAndRole("ClickNewCheck_Red",0);
	}

	public void OnClickGreen()
	{
		Debuger.Log ("========OnClickGreen================");
		BlockColorType.BLOCK_COLOR color = BlockColorType.nameToColor("GREEN");
		if (selectColor == color) return;
		PlayerCharacterData playerCharacterData = PlayerInfo.instance.characterList.getIsFightingCharacterByColor(color);
		if (playerCharacterData == null)  //尚未解锁
		{
			return;
		}
		else
		{
			WelrotroAudioSource.GetInstance().PlaySoundOnName("UI_Click_Yes");
			SetChoose(playerCharacterData);
			SetRoleLight(color);
		}
		TalkDataManager.getInstance().EventWithLevelAndRole("ClickNewCheck_Green",0);
	}

	/// <summary>
	/// Same flow for blue, under this method name and analytics event.
	/// </summary>
	public void OnClickBule()
	{
		Debuger.Log ("========OnClickBule================");
		BlockColorType.BLOCK_COLOR color = BlockColorType.nameToColor("BLUE");
		if (selectColor == color) return;
		PlayerCharacterData playerCharacterData = PlayerInfo.instance.characterList.getIsFightingCharacterByColor(color);
		if (playerCharacterData == null)  //尚未解锁
		{
			return;
		}
		else
		{
			WelrotroAudioSource.GetInstance().PlaySoundOnName("UI_Click_Yes");
			SetChoose(playerCharacterData);
			SetRoleLight(color);
		}
		TalkDataManager.getInstance().EventWithLevelAndRole("ClickNewCheck_Bule",0);
	}

	public void OnClickYellow()
	{
		Debuger.Log ("========OnClickYellow================");
		BlockColorType.BLOCK_COLOR color = BlockColorType.nameToColor("YELLOW");
		if (selectColor == color) return;
		PlayerCharacterData playerCharacterData = PlayerInfo.instance.characterList.getIsFightingCharacterByColor(color);
		if (playerCharacterData == null)  //尚未解锁
		{
			return;
		}
		else
		{
			WelrotroAudioSource.GetInstance().PlaySoundOnName("UI_Click_Yes");
			SetChoose(playerCharacterData);
			SetRoleLight(color);
		}

		TalkDataManager.getInstance().EventWithLevelAndRole("ClickNewCheck_Yellow",0);
	}

	public void SetRoleStateLight(BlockColorType.BLOCK_COLOR color)
    {
		// Highlights by raising the depth of the slot parent and the colour transform in place,
		// without making a clone. Each call adds new UIDepth components.
		selectColor = color;
		int index = (int)color;
		UIDepth depth1 = PetTransform[index].parent.gameObject.AddComponent<UIDepth>();
		depth1.SetOrder(0,true);
		UIDepth depth2 = null;
		switch(color)
        {
			case BlockColorType.BLOCK_COLOR.PURPLE:
				depth2 = purple.gameObject.AddComponent<UIDepth>();
				break;
			case BlockColorType.BLOCK_COLOR.GREEN:
				depth2 = green.gameObject.AddComponent<UIDepth>();
				break;
			case BlockColorType.BLOCK_COLOR.RED:
				depth2 = red.gameObject.AddComponent<UIDepth>();
				break;
			case BlockColorType.BLOCK_COLOR.BLUE:
				depth2 = blue.gameObject.AddComponent<UIDepth>();
				break;
			case BlockColorType.BLOCK_COLOR.YELLOW:
				depth2 = yellow.gameObject.AddComponent<UIDepth>();
				break;
		}
		if(depth2 != null)
        {
			depth2.SetOrder(0, true);
		}
	}

	public void SetRoleStateNormal(BlockColorType.BLOCK_COLOR color)
    {
		int index = (int)color;
		UIDepth depth1 = PetTransform[index].parent.gameObject.GetComponent<UIDepth>();
		Canvas canvas1 = PetTransform[index].parent.gameObject.GetComponent<Canvas>();
		if (depth1 != null)
        {
			Destroy(depth1);
		}
		if(canvas1 != null)
        {
			Destroy(canvas1);
		}

		UIDepth depth2 = null;
		Canvas canvas2 = null;
		switch (color)
		{
			case BlockColorType.BLOCK_COLOR.PURPLE:
				depth2 = purple.gameObject.GetComponent<UIDepth>();
				canvas2 = purple.gameObject.GetComponent<Canvas>();
				break;
			case BlockColorType.BLOCK_COLOR.GREEN:
				depth2 = green.gameObject.GetComponent<UIDepth>();
				canvas2 = green.gameObject.GetComponent<Canvas>();
				break;
			case BlockColorType.BLOCK_COLOR.RED:
				depth2 = red.gameObject.GetComponent<UIDepth>();
				canvas2 = red.gameObject.GetComponent<Canvas>();
				break;
			case BlockColorType.BLOCK_COLOR.BLUE:
				depth2 = blue.gameObject.GetComponent<UIDepth>();
				canvas2 = blue.gameObject.GetComponent<Canvas>();
				break;
			case BlockColorType.BLOCK_COLOR.YELLOW:
				depth2 = yellow.gameObject.GetComponent<UIDepth>();
				canvas2 = yellow.gameObject.GetComponent<Canvas>();
				break;
		}
		if (depth2 != null)
		{
			Destroy(depth2);
		}
	}

	private void SetChoose(PlayerCharacterData playerCharacterDataTmp)
    {
		// A null character does nothing. The panel is created once and reactivated on later calls.
		if (playerCharacterDataTmp != null)
		{
			if (choose == null)
            {
				choose = Instantiate(choosePerfab) as GameObject;
				// The panel's parent and y position depend on the level type: CopyLevelCanvas at
				// -530 for copy levels, CanvasChoose at -536 for time levels, and CanvasChoose at
				// -425 otherwise.
				if (curLevelScoreAndDropsData.levelType == LevelScoreAndDropsData.LevelType.Type_CopyLevel)
				{
					choose.transform.SetParent(GameObject.Find("CopyLevelCanvas").transform);
					choose.transform.localPosition = new Vector3(0,-530,0);
				}
				else if (curLevelScoreAndDropsData.levelType == LevelScoreAndDropsData.LevelType.Type_TimeLevel)
				{
					choose.transform.SetParent(GameObject.Find("CanvasChoose").transform);
					choose.transform.localPosition = new Vector3(0f,-536f,0f);
				}
				else
				{
					GameObject go = GameObject.Find("CanvasChoose");
					choose.transform.SetParent(go.transform);
					choose.transform.localPosition = new Vector3(0f,-425f,0f);
				}
				
				choose.transform.localScale = Vector3.one;
			}
			else
            {
				choose.SetActive(true);
			}
			// Fills the panel for the chosen character when it has a ChooseManager.
			ChooseManager chooseManager = choose.GetComponent<ChooseManager>();
			if (chooseManager != null)
				chooseManager.Init(playerCharacterDataTmp);
		}
		
	}
	
	public void OnCloseChoose()
    {
		Debuger.Log("=============OnCloseChoose============");
		// Hides the panel instead of destroying it, so SetChoose can reuse it.
		if (choose != null)
        {
			choose.gameObject.SetActive(false);
		}
		SetRoleNormal();
	}
	
	/// <summary>
	/// 获得技能的数量
	/// </summary>
	/// <param name="_characterBasicData">宠物信息</param>
	/// <param name="_skillId">技能ID</param>
	/// <param name="_transform">宠物的节点</param>
	private void SetSkillNumber (CharacterBasicData _characterBasicData , int _skillId , Transform _transform) {
		// With no character data, the skill background is hidden. An unknown skill ID leaves the
		// slot unchanged.
		if(_characterBasicData==null)
		{
            if(_transform.FindChild("技能背景") != null){
                _transform.FindChild("技能背景").gameObject.SetActive(false);
            }

            return;
		}
		
		string iconName;
		PetSkillNumber petSkillNumber;
		
		CharacterSkillData cSkillData = null;
            cSkillData = CharacterSkillList.GetInstance().GetPetSkill(_skillId);
		if(cSkillData == null)
        {
			return;
		}
		iconName = cSkillData.skillIcon;
		Transform SkillGo = _transform.FindChild("技能背景");
		Transform SkillNumberTransform = null;
		if(SkillGo != null)
        {
			SkillNumberTransform = SkillGo.FindChild("SkillNumber");
			if (SkillNumberTransform != null)
			{
				// Sets the skill icon and starts the number display at 0 of 0.
				petSkillNumber = SkillNumberTransform.GetComponent<PetSkillNumber>();
				petSkillNumber.InitSkillNumber(iconName);
				petSkillNumber.InitShow(0f, 0f);
			}
		}
	}
	
	/// <summary>
	/// 返回键逻辑
	/// </summary>
	public void XXX()
	{
		// Destroy takes effect at the end of the frame, so the lines below still run. OnDestroy
		// then repeats the flag reset and asset release and pops this escape delegate.
		Big_Map_Main.hasNewCheckpointDialog = false;
		//自身脚本可能会被调两次，所以先在这里移除了
		Destroy (gameObject);
		AssetResources.instance.RemoveUseAsseteName("common/NewCheckpointDialogPrefabs2");
		Resources.UnloadUnusedAssets();
		TalkDataManager.getInstance().EventWithLevelAndRole("ClickNewCheck_Close",0);
	}

	public void GotoCopy()
    {
		// Skips the gold, purchase and energy checks of StartAnimation1 and goes straight to
		// loading the battle.
		GotoBattle();
	}
	
	public void StartAnimation1()
    {
		// Guards against double taps. The flag stays false on every path except the one where gold
		// is insufficient.
		if (!isCanClickStart)
        {
			return;
		}

		isCanClickStart = false;

		Debuger.Log("==============="+itemList.Count);
        if (itemList != null && itemList.Count > 0)
        {
			// The first use of guide trigger 1 on its level, or the main guide at EnterLevel7,
			// skips the price check and server order and proceeds as if the purchase succeeded.
			GuideTriggerData data = GuideTriggerManager.instance.GetGuideTriggerDataByID(1);
			if(data != null){
				if(data.ParameterID == CustomsDataList.GetInstance().levelData.levelManager.levelID && !GuideTriggerManager.instance.ReadGuideDataFromLocal(1)){
					//第一次使用进度球引导
					BattlePreBuyCallBack(true, null);
					return;
				}
			}
			int step = GuideDataManager.instance.GetGuideStep(GuideDataManager.GuideType.MainGuide);
			if(step == (int)GuideDataManager.MainGuideStep.EnterLevel7){
				BattlePreBuyCallBack(true, null);
				return;
			}
			//获取单价
			float price = 0;
			// Sums the listed price of each chosen item. Items without shop data add nothing, e.g.
			// prices 30 and 50 give 80.
			for(int i=0;i<itemList.Count;i++){
				int _itemID = (int)itemList[i];
				ShopData _data =  ShopDataList.GetInstance().GetShopdata(_itemID);
				if(_data != null){
					price +=  _data.Item_SpendData.Value;
				}
			}
			//判断金币是否够
			if(PlayerInfo.instance.playerData.playerGolds < price){
				//加载金币飘字
				GameObject goldTip = Resources.Load("GameDialog/GoldTip") as GameObject;
				GameObject goGoldTip = Instantiate(goldTip) as GameObject;
				GameObject goParent = GameObject.Find("CanvasChoose");
				goGoldTip.transform.SetParent(goParent.transform);
				goGoldTip.transform.localScale = Vector3.one;
				goGoldTip.transform.localPosition = Vector3.zero;
				goGoldTip.transform.localEulerAngles = Vector3.zero;
				isCanClickStart = true;
				return;
			}
		}
		
		// Offline, the chosen items are dropped and the level starts without them.
		if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            //服务器交互，购买
            if (itemList == null|| itemList.Count==0)
            {
				
				AfterStartAnimation1();
            }
            else
            {
				// Only the first start with items sends an order. Its reply arrives in
				// BattlePreBuyCallBack, which continues the flow.
				if (isCanBuyItem) {
					RQOrderBattlePre rq = new RQOrderBattlePre(itemList);
					HttpManager.GetInstance().SendPost(rq, new RPOrderBattlePre(BattlePreBuyCallBack),true);
				}else{
					AfterStartAnimation1();
				}
				isCanBuyItem = false;

            }
		}
        else
        {
            itemList.Clear();
            AfterStartAnimation1();
        }
		TalkDataManager.getInstance().EventWithLevelAndRole("ClickNewCheck_StartGame",0);
	}

	private void AfterStartAnimation1()
    {
		// Sends an analytics event for starting this level.
		int levelId = CustomsDataList.GetInstance().levelData.levelManager.levelID;
		TalkingDataGA.OnEvent("开始第"+levelId.ToString()+"关", null);

		// Continues only when the battle has not already loaded and remaining energy covers the
		// cost, e.g. energy 4 against cost 5 fails.
		if (!loadBattleMapOverCallBack.CheckHaveLoad() && PlayerInfo.instance.playerData.playerRemainEnergy >=lmData.levelCostEnergy)
		{
			WelrotroAudioSource.GetInstance().PlaySoundOnName("UI_OutMatch_Manual");
			MainMap_Change.changeInstance.StartAttackAnimationGameObject.gameObject.SetActive(true);
			_StartButton.transform.localScale = new Vector3 (1.1f, 1.1f, 1.1f);
			PlayerinfoPointcs pp = MainMap_Change.changeInstance.StartAttackAnimationGameObject.GetComponent<PlayerinfoPointcs>();
			//查询无限生命是否开启，
			if(PlayerInfo.instance.playerData.infiniteEneryLeftTime <= 0){
				POISONGameobject.gameObject.SetActive(true);
			}
			else
			{
				StartAnimation();
			}
		}
		else
		{
			//某些战斗资源加载失败 --- 显示加载失败
			loadBattleMapOverCallBack.ChoseAssetsBundle(null);
		}
	}

	public void StartAnimation()
	{
		// Repeats the load and energy check, because it can be reached from outside this class as
		// well as from AfterStartAnimation1.
		if (!loadBattleMapOverCallBack.CheckHaveLoad() && PlayerInfo.instance.playerData.playerRemainEnergy >=lmData.levelCostEnergy)
		{
			MainMap_Change.changeInstance.StartAttackAnimationGameObject.gameObject.SetActive(true);
			_StartButton.transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
			LoadingAnimation();
		}
		else
		{
			//某些战斗资源加载失败 --- 显示加载失败
			loadBattleMapOverCallBack.ChoseAssetsBundle(null);
		}
	}
	
	//战前道具购买回调
	private void BattlePreBuyCallBack(bool issuc, object[] objs){
		// On success, records one analytics purchase per item with quantity 1. On failure, clears
		// the items and shows a prompt. Both paths continue the start, so a failed purchase starts
		// the level without items.
		if (issuc) {
			WelrotroAudioSource.GetInstance().PlaySoundOnName("UI_InMatch_Buy");
			for (int i = 0; i < itemList.Count; i++) {
				TalkDataManager.getInstance().BuyItem((int)itemList [i], 1, "战前道具购买", System.DateTime.Now.ToString());
			}
		}else{
			itemList.Clear();
			SystemPopUpBox.GetInstance().ShowPromptInfoBg("购买失败", "PlayerInfoUICanvas");
		}
		AfterStartAnimation1();
	}
	
	public void LoadingAnimation ()
    {
        // Only forwards to GotoBattle.
        GotoBattle();
	}
	
	private void GotoBattle() {
		// Hands the item list to BattlePreDataManager before the scene change, then hides player
		// info and every assigned pet slot.
		BattlePreDataManager.Instance.SetPreDataList(itemList);
		MainMap_Change.changeInstance.playerInfo.HiddenInfoShow();
		for(int i=0;i<PetTransform.Length;i++){
			if(PetTransform[i] != null){
				PetTransform[i].gameObject.SetActive(false);
			}
		}
		StartCoroutine(ShowLoadingAndGotoBattleScene());
	}
	
	private IEnumerator ShowLoadingAndGotoBattleScene() {
		// Shows the loading screen, waits 0.1 seconds, removes any RankBoard and then starts the
		// game.
		NetLoading.GetInstance().ShowGameLoading(true);

		yield return new WaitForSeconds(0.1f);
		
		if(RankBoard.Instance != null){
			Destroy(RankBoard.Instance.gameObject);
		}
		StartGame();
	}
	
	private bool IsCopyLevel()
	{
		int levelId = CustomsDataList.GetInstance().levelData.levelManager.levelID;
		LevelScoreAndDropsData levelScoreData = LevelScoreAndDropsDataList.GetInstance().GetLevelScoreDataForLevelId(levelId);
		return levelScoreData.levelType == LevelScoreAndDropsData.LevelType.Type_CopyLevel ? true : false;
	}

	
	
	public void StartGame() {
		// The guide step is completed before the load check, so it is recorded even if the start
		// fails below.
		CompletGuideEnterGame();
		if (!loadBattleMapOverCallBack.CheckHaveLoad() && PlayerInfo.instance.playerData.playerRemainEnergy >= lmData.levelCostEnergy )
		{
			StartCoroutine(StartShowBattleScene(0.5f));
		}
		else
		{
			//某些战斗资源加载失败 --- 显示加载失败
			loadBattleMapOverCallBack.ChoseAssetsBundle(null);
		}
		
	}

	public void CompletGuideEnterGame(){
		int levelId = CustomsDataList.GetInstance().levelData.levelManager.levelID;
		// Linear search in the parallel arrays, e.g. level 33 matches index 4 and completes
		// EnterMapLevel33. Other levels complete nothing.
		for(int i=0;i<enterGuideLevels.Length;i++){
			if(levelId == enterGuideLevels[i]){
				GuideDataManager.instance.CompleteGuideStep(GuideDataManager.GuideType.MainGuide,(int)enterGuideSteps[i]);
			}
		}
	}

	private IEnumerator StartShowBattleScene(float time)
    {
		// Builds the bundle list from BattleLogic's index. For index 3 this gives
		// "battleUI/Top_3", "battleUI/BattleGround_3", "battleUI/Block_3" and so on. Indexes of
		// 100 or more leave out RotaMap and RedFlag61.
		AssetResources.instance.ClearBattleAssetList();
        ArrayList _list = new ArrayList();
        int _index = BattleLogic.getBattleBasicUIIndex();
        _list.Add("common/2");
        _list.Add("battleUI/Top_" + _index );
		_list.Add("battleUI/BattleGround_" + _index );
        if (_index < 100)
        {
            _list.Add("battleUI/RotaMap_" + _index);
            _list.Add("battleUI/RedFlag61");
        }

        _list.Add("battleUI/Block_" + _index);
		_list.Add("battleUI/Tittle_" + _index);

        #region 版本二的资源加载

        ArrayList battleElements = BattleSpriteLoader.GetNeedAssets(CustomsDataList.GetInstance().levelData);
        for (int indx = 0; indx < battleElements.Count; indx++)
        {
            _list.Add(battleElements[indx]);
        }
        // Adds each monster icon as a "common/" bundle. The default monster icon is added only
        // when no monster already uses it, so it appears in the list either way.
        IList<MosterData> mosterlevel = CustomsDataList.GetInstance().levelData.levelMoster;
        bool _hasDefault = false;
        string _defaultMonsterIcon = LinesDefine.DefaultLoadMosterIcon;
        if (mosterlevel != null)
        {
            for (int i = 0; i < mosterlevel.Count; i++)
            {
                string monsterIcon = "common/" + mosterlevel[i].mosterIcon;
                if (_defaultMonsterIcon == monsterIcon)
                {
                    _hasDefault = true;
                }
                _list.Add(monsterIcon);
            }
        }

        if (!_hasDefault)
        {
            _list.Add(_defaultMonsterIcon);
        }

        #endregion


		AssetResources.instance.tempBattleAssetList = _list;
		bool isHavaError = false;
		// Loads bundles one after another, polling every frame until each request is done. An
		// error is only flagged, so the remaining bundles still load.
		foreach (string _str in _list)
        {
			AssetResources.instance.AddAssetName(_str);
            AssetResources.instance.LoadAssetBundleByName(_str);
			while (!AssetResources.instance.IsRequestDone(_str))
			{
				if (AssetResources.instance.IsRequestError(_str))
				{
					isHavaError = true;
				}
				yield return 0;
			}
        }
		// Any failed bundle closes the dialog through XXX, restores player info, ends the loading
		// screen and shows a prompt.
		if (isHavaError)
		{
			XXX();
			MainMap_Change.changeInstance.playerInfo.VisibleInfoShow();
			NetLoading.GetInstance().EndGameLoading();
			SystemPopUpBox.GetInstance().ShowPromptInfoBg("资源加载失败","PlayerInfoUICanvas");
			yield break;
		}

        //加载所有的方块和boss的图片
        BattleSpriteLoader.GetInstance().InitAssets(CustomsDataList.GetInstance().levelData);
		loadBattleMapOverCallBack.ChoseAssetsBundle(null);

        yield return null;

    }
	
	//动态获取战斗背景图ID
	public int getBattleBasicUIIndex(){
		// Copy levels return 101. Other levels map by bands of 20: 1 to 20 gives 1, 21 to 40 gives
		// 2, up to 121 to 140 giving 7. For example, 57 gives 3. IDs above 140, such as time level
		// 2015, and IDs of 20 or less give 1.
		int curLevelId = CustomsDataList.GetInstance().levelData.levelManager.levelID;
		LevelScoreAndDropsData levelScoreData = LevelScoreAndDropsDataList.GetInstance().GetLevelScoreDataForLevelId(curLevelId);
		bool isCopyLevel = levelScoreData.levelType == LevelScoreAndDropsData.LevelType.Type_CopyLevel ? true : false;
		if(isCopyLevel)
        {
			return 101;
		}
		int _levelId = 0;
		if (curLevelId <= 20)
		{
			_levelId = 1;
		}
		else if (curLevelId <= 40 && curLevelId > 20)
		{
			_levelId = 2;
		}
		else if (curLevelId <= 60 && curLevelId > 40)
		{
			_levelId = 3;
		}
		else if (curLevelId <= 80 && curLevelId > 60)
		{
			_levelId = 4;
		}
		else if (curLevelId <= 100 && curLevelId > 80)
		{
			_levelId = 5;
		}
		else if (curLevelId <= 120 && curLevelId > 100)
		{
			_levelId = 6;
		}
		else if (curLevelId <= 140 && curLevelId > 120)
		{
			_levelId = 7;
		}
		else
		{
			_levelId = 1;
		}
		return _levelId;
	}
	
	//设置战前道具
	public void SetBattlePreItem(int levelId){
		// battlePreItem is a "|"-separated list of item IDs. With "3|5" and three slots, slots 0
		// and 1 are initialised and slot 2 is hidden.
		LevelScoreAndDropsData levelData = LevelScoreAndDropsDataList.GetInstance().GetLevelScoreDataForLevelId(levelId);
		if (levelData != null)
		{
			if (levelData.battlePreItem != null)
			{
				string[] itemString = levelData.battlePreItem.Split('|');
				// A list longer than preItems leaves every slot untouched. A non-numeric entry
				// throws in int.Parse.
				if(itemString.Length <= preItems.Length){
					for (int i = 0; i < itemString.Length; i++)
					{
						BattlePreItem bpi = preItems[i].GetComponent<BattlePreItem>();
						int _itemID = int.Parse(itemString[i]);
						bpi.Init(_itemID,i,levelId);
					}
					for(int i=itemString.Length;i<preItems.Length;i++){
						preItems[i].SetActive(false);
					}
				}
			}
		}
	}

	public void SetRewards(int levelId){
		LevelScoreAndDropsData levelData = LevelScoreAndDropsDataList.GetInstance().GetLevelScoreDataForLevelId(levelId);
		// Replaces the value Checkpoint set, using the same level ID. Only copy and time levels
		// show rewards, so other levels return here.
		curLevelScoreAndDropsData = levelData;
		if (levelData != null) {
			if(levelData.levelType != LevelScoreAndDropsData.LevelType.Type_CopyLevel && levelData.levelType != LevelScoreAndDropsData.LevelType.Type_TimeLevel)
            {
				return;
			}
			//普通奖励
			if(levelData.normalWinEnum != null){
				string[] rewardArr = levelData.normalWinEnum.Split('|');
				string[] rewardTipArrs = levelData.normalWinEnumRewardsCount.Split('|');
				// Only the first entry of the normal reward list is shown. Its count comes from
				// the same index in normalWinEnumRewardsCount.
				for(int i=0;i<rewardArr.Length;i++){
					if(i == 0){
						PropData _propData = PropDataList.GetInstance().GetPropdata(int.Parse(rewardArr[i]));
						RewardObj.gameObject.SetActive(true);
						RewardObj.Init(_propData,int.Parse(rewardTipArrs[i]));
					}
				}
			}
			//额外奖励
			if(levelData.ExtrasWinEnum != null)
            {
				string[] rewardArr = levelData.ExtrasWinEnum.Split('|');
				string[] rewardTipArrs = levelData.ExtrasWinEnumRewardsCount.Split('|');
				// "-1" marks a locked extra reward, and a missing ExtrasWinEnum also shows the
				// locked state.
				if (rewardArr.Length == 0 || levelData.ExtrasWinEnum == "-1")
				{
					ExtraRewardObj.gameObject.SetActive(true);
					ExtraRewardObj.Lock();
				}
				else
				{
					RewardData rd = null;
					// Copy levels ask CopyBattleManager with the ID minus 1000 as a string. Time
					// levels ask for a random reward for the ID minus 2000. A null result leaves
					// ExtraRewardObj as it was.
					if (levelData.levelType == LevelScoreAndDropsData.LevelType.Type_CopyLevel)
                    {
						rd = CopyBattleManager.GetInstance().GetExtraReward((levelId - 1000).ToString());
					}
					else if(levelData.levelType == LevelScoreAndDropsData.LevelType.Type_TimeLevel)
					{
						rd = TimedChallengeController.instance().data.GetRandomRewardByLevelID(levelId - 2000);
					}
					if(rd != null)
                    {
						PropData propdata = PropDataList.GetInstance().GetPropdata(rd.PropID);
						ExtraRewardObj.gameObject.SetActive(true);
						ExtraRewardObj.Init(propdata, rd.PropNum);
					}
				}
			}
			else
            {
                ExtraRewardObj.gameObject.SetActive(true);
                ExtraRewardObj.Lock();
            }
		}
	}
	
	public void Tips(GameObject obj){
		//播放一个按钮的声音
		WelrotroAudioSource.GetInstance().PlaySoundOnName("UI_InMatch_Buy");
		this.ChooseItem(obj);
	}
	
	/// <summary>
	/// 选择道具开关
	/// </summary>
	/// <param name="obj">按钮对象</param>
	public void ChooseItem(GameObject obj)
    {
		// Without a connection, the toggle is refused and tip 10000 is shown.
		if(!LinesDefine.IsConnnet){
			SystemPopUpBox.GetInstance().ShowPromptInfoBg(PlayerInfo.instance.GetTipbyKey(10000),"PlayerInfoUICanvas");
			return;
		}
		BattlePreItem bpi = obj.GetComponent<BattlePreItem>();

		ShopData shopData = ShopDataList.GetInstance().GetShopdata(bpi.ItemID);
		int _maxOpenLevel = LevelRecordDataList.GetInstance().GetMaxOpenLevel();
		if (shopData != null) {
			PropData proData1 = PropDataList.GetInstance().GetPropdata(shopData.Item_PropID);
			if(proData1 != null){
				// An item locks until the highest open level reaches the prop's unlock level, e.g.
				// unlock level 12 with max open level 10 ignores the tap.
				if (_maxOpenLevel < proData1.Item_Unlock_Level) {
					return;
				}
			}
			// ArrayList compares boxed ints by value, so a second tap on the same item removes it.
			// Analytics are logged only when an item is added.
			if(itemList.Contains(bpi.ItemID))
            {
				itemList.Remove(bpi.ItemID);
				bpi.SetChooseState(false);
			}
			else
			{
				itemList.Add(bpi.ItemID);
				bpi.SetChooseState(true);
				TalkDataManager.getInstance().EventWithLevelAndRole("ClickNewCheckBuyItem_" + bpi.ItemID, 0);
			}
		}
	}

	/// <summary>
	/// Positions a pet icon from the digit at the end of iconName, which must be 1 to 5; a
	/// non-digit throws. Other values keep a zero position and unit scale unless a per-character
	/// override applies.
	/// </summary>
	private void SetPetPos(CharacterBasicData characterBasicData, Image petImage)
	{
		petImage.SetNativeSize();
		string iconName = characterBasicData.iconName;
		iconName = iconName.Substring(iconName.Length - 1);
		int iconID = int.Parse(iconName);

		Vector3 pos = Vector3.zero;
		Vector3 scale = new Vector3(1f, 1f, 1f);
		switch(iconID)
		{
			case 1:
				// y is a base offset plus half the scaled height. For iconID 2 with a sprite
				// height of 300: -134 + 300 × 0.4 / 2 = -74.
				pos = new Vector3(2f, - 142f + CalculatePetSize(petImage, 0.5f), 0f);
				scale = new Vector3(0.5f, 0.5f, 0.5f);
				break;
			case 2:
				pos = new Vector3(0f, - 134f + CalculatePetSize(petImage, 0.4f), 0f);
				scale = new Vector3(0.4f, 0.4f, 0.4f);
				break;
			case 3:
				pos = new Vector3(0f, - 134f + CalculatePetSize(petImage, 0.4f), 0f);
				scale = new Vector3(0.4f, 0.4f, 0.4f);
				break;
			case 4:
				pos = new Vector3(0f, - 134f + CalculatePetSize(petImage, 0.4f), 0f);
				scale = new Vector3(0.4f, 0.4f, 0.4f);
				break;
			case 5:
				pos = new Vector3(-2f, -140f + CalculatePetSize(petImage, 0.4f), 0f);
				scale = new Vector3(0.4f, 0.4f, 0.4f);
				break;
		}

		//快乐天使
		if(characterBasicData.id == 7 && iconID == 1)
		{
			scale = new Vector3(0.42f, 0.42f, 0.42f);
		}

		//特种兵
		if (characterBasicData.id == 11 && iconID == 3)
		{
			scale = new Vector3(0.46f, 0.46f, 0.46f);
		}
		if (characterBasicData.id == 11 && iconID == 4)
		{
			scale = new Vector3(0.45f, 0.45f, 0.45f);
		}
		if (characterBasicData.id == 11 && iconID == 5)
		{
			scale = new Vector3(0.5f, 0.5f, 0.5f);
		}

		//赏金猎人
		if(characterBasicData.id == 10)
		{
			switch (iconID)
			{
				case 1:
					pos = new Vector3(2f, -126f + CalculatePetSize(petImage, 0.5f), 0f);
					break;
				case 2:
					pos = new Vector3(2f, -126f + CalculatePetSize(petImage, 0.4f), 0f);
					break;
				case 3:
					pos = new Vector3(0f, -124f + CalculatePetSize(petImage, 0.4f), 0f);
					break;
				case 4:
					pos = new Vector3(4f, -124f + CalculatePetSize(petImage, 0.4f), 0f);
					break;
				case 5:
					pos = new Vector3(-4f, -122f + CalculatePetSize(petImage, 0.4f), 0f);
					break;
			}
		}

		//暗夜
		if (characterBasicData.id == 14)
		{
			switch (iconID)
			{
				case 1:
					pos = new Vector3(2f, -130f + CalculatePetSize(petImage, 0.5f), 0f);
					break;
				case 2:
					pos = new Vector3(0f, -130f + CalculatePetSize(petImage, 0.4f), 0f);
					break;
				case 3:
					pos = new Vector3(-6f, -126f + CalculatePetSize(petImage, 0.4f), 0f);
					break;
				case 4:
					pos = new Vector3(4f, -124f + CalculatePetSize(petImage, 0.4f), 0f);
					break;
				case 5:
					pos = new Vector3(-2f, -126f + CalculatePetSize(petImage, 0.4f), 0f);
					break;
			}
		}

		//音乐天使
		if (characterBasicData.id == 17)
		{
			switch (iconID)
			{
				case 1:
					pos = new Vector3(8f, -130f + CalculatePetSize(petImage, 0.5f), 0f);
					break;
				case 2:
					pos = new Vector3(16f, -126f + CalculatePetSize(petImage, 0.4f), 0f);
					break;
				case 3:
					pos = new Vector3(4f, -124f + CalculatePetSize(petImage, 0.4f), 0f);
					break;
				case 4:
					pos = new Vector3(4f, -122f + CalculatePetSize(petImage, 0.4f), 0f);
					break;
				case 5:
					pos = new Vector3(6f, -124f + CalculatePetSize(petImage, 0.4f), 0f);
					break;
			}
		}

		//守护天使
		if (characterBasicData.id == 16)
		{
			switch (iconID)
			{
				case 1:
					pos = new Vector3(-2f, -128f + CalculatePetSize(petImage, 0.5f), 0f);
					break;
				case 2:
					pos = new Vector3(0f, -126f + CalculatePetSize(petImage, 0.4f), 0f);
					break;
				case 3:
					pos = new Vector3(0f, -124f + CalculatePetSize(petImage, 0.4f), 0f);
					break;
				case 4:
					pos = new Vector3(2f, -128f + CalculatePetSize(petImage, 0.4f), 0f);
					break;
				case 5:
					pos = new Vector3(4f, -120f + CalculatePetSize(petImage, 0.4f), 0f);
					break;
			}
		}

		//毒术师
		if (characterBasicData.id == 9)
		{
			switch (iconID)
			{
				case 4:
					pos = new Vector3(0f, -128f + CalculatePetSize(petImage, 0.4f), 0f);
					break;
				case 5:
					pos = new Vector3(-2f, -126f + CalculatePetSize(petImage, 0.4f), 0f);
					break;
			}
		}

		
		
		petImage.transform.localPosition = pos;
		petImage.transform.localScale = scale;
	}

	private float CalculatePetSize(Image pet, float sc)
	{
		// Half of the image height after scaling, e.g. 200 × 0.5 / 2 = 50.
		float posYOffset = pet.rectTransform.sizeDelta.y * sc / 2;
		return posYOffset;
	}
	
	public void AnimFinish()
	{
		Debuger.Log("================AnimFinish");
		// Fills the rank board for this level only when one exists.
		if(RankBoard.Instance != null){
			RankBoard.Instance.InitData(lmData.levelID);
		}
	}

	void OnDestroy()
	{
		// Removes the guide targets registered in Start. On level 7 they are removed whether or
		// not the guide step had registered them.
		if(CustomsDataList.GetInstance().levelData.levelManager.levelID == 1){
			GuideViewManager.RemoveGuideObject(GuideDataManager.GuideType.MainGuide,(int)GuideDataManager.MainGuideStep.EnterLevel1);
		}else if(CustomsDataList.GetInstance().levelData.levelManager.levelID == 7){
			GuideViewManager.RemoveGuideObject(GuideDataManager.GuideType.MainGuide,(int)GuideDataManager.MainGuideStep.PreItemLevel7Step1);
			GuideViewManager.RemoveGuideObject(GuideDataManager.GuideType.MainGuide,(int)GuideDataManager.MainGuideStep.EnterLevel7);
		}
		// choose can sit under a separate canvas instead of under this object, so it is destroyed
		// explicitly.
		if(choose != null)
		{
			Destroy(choose);
		}
		Instance = null;
		Big_Map_Main.hasNewCheckpointDialog = false;
		// Releases this dialog's prefab bundle and the related time battle and copy dialog
		// bundles, then unloads unused assets.
		AssetResources.instance.RemoveUseAsseteName("common/NewCheckpointDialogPrefabs2");
		AssetResources.instance.RemoveUseAsseteName("timeBattle/TimeBattleDetail");
		AssetResources.instance.RemoveUseAsseteName("common/EnterCopyDialogPrefab");
		Resources.UnloadUnusedAssets();
		KeyManager.GetInstance().PopEscapeDelegate(XXX);
	}
}
