/*
 * Registers the main map's UI objects with GuideViewManager so guide steps can target them. It
 * also hides or shows objects around story scenes and enables feature buttons by unlock level.
 * Awake reads the unlock levels, and Start and OnEnable refresh the buttons from them.
 * SetMainCanvasGuideObject registers the story steps, the guideObjects and the ManekiNeko step,
 * and OnDestroy removes the same registrations.
 */
using UnityEngine;
using UnityEngine.UI;

using WelroTro.Data.PlayerData;

public class GuideMainCanvas : MonoBehaviour {
	public GameObject[] hiddenObjects;
	public Transform mapGuideCanvasParent;
	public Transform mainMapCamera;
	public Transform ManekiNekoCanvasParent;
	
	//Guide object and its steps. The types of consistent guide
	public GameObject[] guideObjects;
	/// <summary>
	/// guideObjectTypes, guideTypes and guideSteps are read at the same index as guideObjects, so
	/// each needs at least as many entries.
	/// </summary>
	public GuideSelectObject.GuideSelectObjectType[] guideObjectTypes;
	public GuideDataManager.GuideType[] guideTypes;
	public GuideDataManager.MainGuideStep[] guideSteps;
	
	//Open button-level guide requested (but the button can still be clickable)
	public GameObject[] functionButtons;
	//In this button is lit, a function requirements are not met gray button appears
	public GameObject[] functionButtonsUnables;
	//方式灰按钮的话，会显示关闭等级
	public Text[] functionButtonsUnableTexts;
	/// <summary>
	/// One unlock level per function button, filled in Awake in the order Character, Sign, CopyUI,
	/// MoneyCat. Index i lines up with functionButtons, functionButtonsUnables and
	/// functionButtonsUnableTexts.
	/// </summary>
	private int[] functionUnLockLevel;
	
	/// <summary>
	/// Every story step is registered against mapGuideCanvasParent, so whichever story fires
	/// targets that same object.
	/// </summary>
	private static GuideDataManager.MainGuideStep[] StoryInMapGuideSteps = new GuideDataManager.MainGuideStep[]
	{
		//不管是爬塔还是副本，主线关程还是隐藏关，都有可能碰到亲子互动
		GuideDataManager.MainGuideStep.StoryMother,
		
		//主线关程中，有故事引导
		GuideDataManager.MainGuideStep.StoryHamsters,
		GuideDataManager.MainGuideStep.StoryXiaoyu,
		GuideDataManager.MainGuideStep.StoryBinqi,
		GuideDataManager.MainGuideStep.StoryDog,
		GuideDataManager.MainGuideStep.StoryWanwei,
		GuideDataManager.MainGuideStep.StoryMonkey,
		GuideDataManager.MainGuideStep.StoryCat,
		GuideDataManager.MainGuideStep.StoryParrot,
		GuideDataManager.MainGuideStep.StoryCrocodile,
		GuideDataManager.MainGuideStep.StoryElephant,
		GuideDataManager.MainGuideStep.StoryBees,
		GuideDataManager.MainGuideStep.StoryHippo,
		GuideDataManager.MainGuideStep.StoryRhino,
	};
	
	void Awake(){
		//获取解锁等级
		string unlockLevels = AssetResources.instance.guideConfig;
		// The guideConfig value above is replaced by this comma-separated list, one level per
		// function ID. int.Parse throws if an entry is not an integer, and
		// functionButtonsUnableTexts needs at least as many slots as there are entries. Example:
		// "4,11,41,31" yields levels 4, 11, 41 and 31, and the label "4关开启" on the first button.
		unlockLevels = FunctionLevelLimit.GetInstance().GetFunctionLevelLimit(new FunctionLevelLimit.FunctionID[]{
			FunctionLevelLimit.FunctionID.FunctionCharacter,
			FunctionLevelLimit.FunctionID.FunctionSign,
			FunctionLevelLimit.FunctionID.FunctionCopyUI,
			FunctionLevelLimit.FunctionID.FunctionMoneyCat,
		});
		string[] levels = unlockLevels.Split(new char[]{','});
		functionUnLockLevel = new int[levels.Length];
		for(int i = 0; i < levels.Length; i ++){
			functionUnLockLevel[i] = int.Parse(levels[i]);
			if(functionButtonsUnableTexts[i] != null){
				functionButtonsUnableTexts[i].text = functionUnLockLevel[i] + "关开启";
			}
		}
	}
	// Use this for initialization
	void Start () {
		CheckFunctionButtonEnable();
	}
	
	
	/// <summary>
	/// Refreshing on enable as well as in Start keeps the buttons current when the canvas is shown
	/// again after more levels have opened.
	/// </summary>
	void OnEnable(){
		CheckFunctionButtonEnable();
	}
	
	void OnDestroy(){
		RemoveMainCanvasGuideObject();
	}
	public void RemoveMainCanvasGuideObject(){
		for(int i = 0; i < StoryInMapGuideSteps.Length; i ++){
			GuideViewManager.RemoveGuideObject(GuideDataManager.GuideType.MainGuide,(int)StoryInMapGuideSteps[i]);
		}
		
		for(int i = 0; i < guideObjects.Length; i ++){
			if(guideObjects[i] != null){
				GuideViewManager.RemoveGuideObject(guideTypes[i],(int)guideSteps[i]);
			}
		}

		// Matches the extra StoryManekiNeko registration made in SetMainCanvasGuideObject.
		GuideViewManager.RemoveGuideObject(GuideDataManager.GuideType.MainGuide,(int)GuideDataManager.MainGuideStep.StoryManekiNeko);
	}
	
	public void SetMainCanvasGuideObject(){
		
		for(int i = 0; i < StoryInMapGuideSteps.Length; i ++){
			GuideViewManager.SetGuideObject(GuideSelectObject.GuideSelectObjectType.UIObject,
				this.mapGuideCanvasParent.gameObject,
				GuideDataManager.GuideType.MainGuide,
				(int)StoryInMapGuideSteps[i]);
		}
		
		for(int i = 0; i < guideObjects.Length; i ++){
			if(guideObjects[i] != null){
				GuideViewManager.SetGuideObject( guideObjectTypes[i],
				                                                        guideObjects[i],
				                                 						guideTypes[i],
				                                 						(int)guideSteps[i]);
			}
		}
		//猫狗招财
		GuideViewManager.SetGuideObject(GuideSelectObject.GuideSelectObjectType.UIObject,
		                                                      ManekiNekoCanvasParent.gameObject,
		                                                      GuideDataManager.GuideType.MainGuide,
		                                                      (int)GuideDataManager.MainGuideStep.StoryManekiNeko);
		
		if(mainMapCamera == null){
			// Falls back to the main camera when none is assigned.
			mainMapCamera = Camera.main.transform;
		}
	}
	
	public void HiddenForStoryGuide(){
		for(int i = 0; i < hiddenObjects.Length; i ++){
			if(hiddenObjects[i] != null){
				hiddenObjects[i].SetActive(false);
			}
		}
	}
	
	public void ShowHiddenObjectForStoryGuide(){
		for(int i = 0; i < hiddenObjects.Length; i ++){
			if(hiddenObjects[i] != null){
				hiddenObjects[i].SetActive(true);
			}
		}
	}
	
	//Function reaches the required buttons displayed according to the number of levels
	public void CheckFunctionButtonEnable(){
		//获取最大已经通关的等级的副本ID
		int maxPassLevel = LevelRecordDataList.GetInstance().GetMaxOpenLevel();
		for(int i = 0; i < functionButtons.Length; i ++){
			if(functionButtons[i] != null){
				UIButtonAnimation button = functionButtons[i].GetComponent<UIButtonAnimation>();
				// A button that has UIButtonAnimation and no gray object stays visible and is
				// toggled only through buttonEnable and its level label. Otherwise the normal and
				// gray objects swap visibility. Example: a GetMaxOpenLevel of 10 against an unlock
				// level of 11 disables or hides the button, while 11 enables it.
				if(button != null&&functionButtonsUnables[i] == null){
					
					if(maxPassLevel >= functionUnLockLevel[i]){
						button.buttonEnable = true;
						if(functionButtonsUnableTexts[i] != null){
							functionButtonsUnableTexts[i].gameObject.SetActive(false);
						}
					}else{
						button.buttonEnable = false;
						if(functionButtonsUnableTexts[i] != null){
							functionButtonsUnableTexts[i].gameObject.SetActive(true);
						}
					}

				}else{
					if(maxPassLevel >= functionUnLockLevel[i]){
						functionButtons[i].SetActive(true);
						if(functionButtonsUnables[i] != null){
							functionButtonsUnables[i].SetActive(false);
						}
					}else{
						functionButtons[i].SetActive(false);
						if(functionButtonsUnables[i] != null){
							functionButtonsUnables[i].SetActive(true);
						}
					}
				}
				
				
				
			}
		}
	}
}
