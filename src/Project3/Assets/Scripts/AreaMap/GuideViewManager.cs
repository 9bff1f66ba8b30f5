/*
 * Tracks the objects registered for each guide step and shows a guide animation on the one whose
 * step matches the player's current progress in GuideDataManager. Registrations go into a
 * dictionary keyed by guide type and step. When a registered step is reached, StartGuideInShow
 * makes it the current guide, loads a step-specific prefab under the target and hooks the target's
 * Button. Clicking that button records the step as complete, tears down the animation and looks up
 * the object registered for the new progress value, so steps chain one after another. The scene
 * instance assigned in Awake backs all the static entry points, which do nothing or return null
 * before it exists.
 */
using UnityEngine;
using System.Collections.Generic;
using WelroTro.Data.PlayerData;
using UnityEngine.UI;

public class GuideViewManager : MonoBehaviour {
    /// <summary>
    /// Assigned in Awake; every static method below returns early or returns null while this is
    /// still null.
    /// </summary>
    private static GuideViewManager _instance = null;
    public static GuideViewManager instance {
        get {
            return _instance;
        }
    }

    public Image UIGuideBackGroundPrefab;

    static int WorldGuideOrder = 12;//使用世界空间投影时，引导层的Order

    static int UIGuideOrder = 3;//使用UI空间投影时，引导层的Order

    private Camera guideCamera;//引导相机

    //使用世界坐标系时添加的引导对象
    private GameObject guide3DObject;

    //使用UI坐标系时添加的引导对象
    private GameObject guideUIObject;
    public GameObject guideUIBackground;

    /// <summary>
    /// Keyed by GuideSelectObject.guideKey, so registering the same key again replaces the earlier
    /// entry.
    /// </summary>
    Dictionary<string, GuideSelectObject> guideObject;//当前所有的引导对象
    private GuideSelectObject nowGuideObject;//正在引导的对象

    public MainMapBoxAnimation mainMapBoxAnimation;

    [HideInInspector]
	public MainMap mainMap;

    public ChangeGameObjectShowlayer changeShowLayer;//改变对象层类

    public GuideMainCanvas guideMainCanvas;

    private GameObject firstGuideCameraAddChild;
    /// <summary>
    /// The animation instance shown under the current target; it is destroyed whenever the guide is
    /// completed, removed, skipped or replaced.
    /// </summary>
    private RectTransform guideUIAddChild;//主镜头引导时添加的UI对象

    static private Vector3 firstGuideCameraPosition = new Vector3(0, 12, -10);//主镜头引导时相机的初始位置

    public bool callStatShowWhenOnShow;
    // 是否应该将引导对象设为 MainCanvas,此Flag是防止多次设置
    private bool hasSetMainCanvasGuideObject = false;

    private int guideNewCharacter = -1;//有新的引导角色需要引导固定步数后弹出详情框
    public static int guideSynchronousstatus = -1;//引导时调用同步时使用的状态

	void Awake () {
		_instance = this;

		guideObject = new Dictionary<string, GuideSelectObject>();
	}

    // A guide level passed already: the guide in progress is jumped.
    public static void ShowOneMessage()
    {
        // Drops the current guide without recording completion, so the step stays pending and its
        // dictionary entry is kept for a later CheckGuideStep.
        if (_instance != null)
        {
            if (_instance.guideUIAddChild != null)
            {
                Destroy(_instance.guideUIAddChild.gameObject);
                _instance.guideUIAddChild = null;
            }
            _instance.nowGuideObject = null;
        }
    }

    public void SetMainCanvasGuideObject()
    {
        // The flag is set only once a canvas is assigned, so a call made while guideMainCanvas is
        // null can succeed later; after one successful call, every other call returns here.
        if (hasSetMainCanvasGuideObject || guideMainCanvas == null)
        {
            return;
        }
        hasSetMainCanvasGuideObject = true;
        guideMainCanvas.SetMainCanvasGuideObject();
    }

    public static GuideSelectObject GetNowGuideObject()
    {
        if(_instance == null)
        {
            return null;
        }

        if(_instance.nowGuideObject == null)
        {
            return null;
        }

        return _instance.nowGuideObject;
    }

    /// <summary>
    /// 供外部调用设置指定的引导对象
    /// </summary>
    public static void SetGuideObject(GuideSelectObject.GuideSelectObjectType type_, GameObject selectObject_, GuideDataManager.GuideType guideType_, int guideStep_)
    {
        if (_instance == null)
        {
            return;
        }


		int stepTemp = GuideDataManager.instance.GetGuideStep(guideType_);

		//引导进度超过时，不再添加此步引导，避免引导发生倒退
		if(stepTemp > guideStep_)
		{
			return;
		}

        // For example, with recorded progress 5, registering step 3 stops above, while steps 5 and
        // 7 are both stored and only step 5 is shown at once.
        _instance.AddGuideObject(type_, selectObject_, guideType_, guideStep_);
    }

    /// <summary>
    /// 移除指定引导对象
    /// </summary>
    public static void RemoveGuideObject(GuideDataManager.GuideType guideType_, int guideStep_)
    {
        if (_instance == null)
        {
            return;
        }

        // Removes the dictionary entry and, if it is the guide on screen, destroys its animation
        // too.
        _instance.RemoveGuideObjectFormCach(guideType_, guideStep_);
            
    }

    /// <summary>
    /// 返回指定类型和步骤的引导UI动画对象
    /// </summary>
    /// <param name="guideType_"></param>
    /// <param name="guideStep_"></param>
    public static RectTransform GetGuideUIAnimation(GuideDataManager.GuideType guideType_, int guideStep_)
    {
        string guideStepString = guideStep_.ToString();

        //只有主引导特殊处理成步骤的枚举值
        if(guideType_ == GuideDataManager.GuideType.MainGuide)
        {
            // For MainGuide the step number is cast to MainGuideStep and its enum name is used;
            // other types use the digits, so step 2 of another type loads a path ending in that
            // type's name followed by "_2".
            guideStepString = ((GuideDataManager.MainGuideStep)guideStep_).ToString();
        }

        string guideUIAnimationPath = "Prefabs/Guide/Guide_" + guideType_.ToString() + "_" + guideStepString;


        // With no prefab at that path the result is null; StartUIGuide then shows no animation but
        // still hooks the button.
        GameObject guideUIAnimationPrefab = Resources.Load(guideUIAnimationPath) as GameObject;
        if (guideUIAnimationPrefab == null)
        {
            return null;
        }

        // The instance is created at the scene root; callers parent it themselves.
        return (GameObject.Instantiate(guideUIAnimationPrefab) as GameObject).GetComponent<RectTransform>();
    }

	void Start () {
	}

    void OnEnable()
    {
        if (callStatShowWhenOnShow)
        {
            StartGuideInShow(nowGuideObject);
        }

        // Runs the first check of every registered GuideTriggerCheck each time this object is
        // enabled; reading GuideTriggerManager.instance creates and loads that manager if it does
        // not exist yet.
        for (int index = 0;index < GuideTriggerManager.instance.GuideTriggerCheckList.Count;index++)
        {
            GuideTriggerManager.instance.GuideTriggerCheckList[index].FristTrigger();
        }
    }


    /// <summary>
    /// 添加引导时背景
    /// </summary>
    /// <param name="canvas"></param>
    /// <returns></returns>
    public GameObject AddGuideBackGround(Canvas canvas)
    {
        if(canvas == null)
        {
            return null;
        }

        // A copy of UIGuideBackGroundPrefab is parented to the given canvas, scaled by 2 and
        // centred.
        Image ui = Instantiate(UIGuideBackGroundPrefab) as Image;
        ui.gameObject.name = "GuideUIBackground";
        ui.rectTransform.SetParent(canvas.transform);
        ui.rectTransform.localScale = new Vector3(2, 2, 2);
        ui.rectTransform.localPosition = Vector3.zero;
        Rect rect1 = (canvas.transform as RectTransform).rect;


        // Anchors the image to the parent's bottom edge with height 1920 and to its left edge with
        // width 1080, both with zero inset, whatever the canvas size is.
        ui.rectTransform.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Bottom, 0, 1920);
        ui.rectTransform.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Left, 0, 1080);


        return ui.gameObject;
    }

    void SetFirstGuide()
    {
    }


    void SetFirstCameraGuide()
    {
    }

    void FinishFirstGuide()
    {
    }

    public void HiddenForStoryGuide()
    {
        guideMainCanvas.HiddenForStoryGuide();
    }

    public void ShowHiddenObjectForStoryGuide()
    {
        guideMainCanvas.ShowHiddenObjectForStoryGuide();
    }
    

    void AddUIButtonCickCallBack(GameObject uiObject)
    {
        if (uiObject == null)
        {
            return;
        }
        Button uiButton = uiObject.GetComponent<Button>();
        if (uiButton == null)
        {
            return;
        }
        // Removing before adding leaves exactly one UIGuideObjectOnClick listener, even when the
        // same button is guided more than once.
        uiButton.onClick.RemoveListener(UIGuideObjectOnClick);
        uiButton.onClick.AddListener(UIGuideObjectOnClick);
    }

    public void CompleteGuideWithTypeAndStep(GuideDataManager.GuideType guideType_, int guideStep_)
    {
        // When CompleteGuideStep returns a negative value, nothing is torn down and the current
        // guide stays on screen.
        if (GuideDataManager.instance.CompleteGuideStep(guideType_, guideStep_) < 0)
        {
            return;
        }
        if (guideUIAddChild != null)
        {
            Destroy(guideUIAddChild.gameObject);
            guideUIAddChild = null;
        }
        // The listener is taken off before nowGuideObject is cleared, because after that the
        // button can no longer be reached.
        if (nowGuideObject != null && nowGuideObject.selectObject != null && nowGuideObject.selectObject.GetComponent<Button>() != null)
        {
            //完成的引导按钮不再完成别的引导
            nowGuideObject.selectObject.GetComponent<Button>().onClick.RemoveListener(UIGuideObjectOnClick);
        }
        nowGuideObject = null;
        // Reads progress after completion and shows the object registered for that step; if
        // progress now reads 4, a registered step-4 object is shown at once, otherwise the chain
        // waits until AddGuideObject registers one.
        CheckGuideStep(guideType_, GuideDataManager.instance.GetGuideStep(guideType_));
    }

    public void UIGuideObjectOnClick()
    {
        CompleteNowShowGuide();
    }

    void CompleteNowShowGuide()
    {
        if (nowGuideObject == null)
        {
            return;
        }
        CompleteGuideWithTypeAndStep(nowGuideObject.guideType, nowGuideObject.guideStep);
    }

    public void AddGuideObject(GuideSelectObject.GuideSelectObjectType type_, GameObject selectObject_, GuideDataManager.GuideType guideType_, int guideStep_)
    {
        GuideSelectObject selectObject = new GuideSelectObject(type_, selectObject_, guideType_, guideStep_);
        guideObject[selectObject.guideKey] = selectObject;
        // Only the step equal to current progress is shown immediately; later steps wait in the
        // dictionary for CheckGuideStep.
        if (GuideDataManager.instance.GetGuideStep(guideType_) == guideStep_)
        {
            StartGuideInShow(selectObject);
        }
    }

    void RemoveGuideObjectFormCach(GuideDataManager.GuideType guideType_, int guideStep_)
    {
        // The key is the enum name followed by the step digits, e.g. MainGuide and 3 give
        // "MainGuide3"; removal and lookup find an entry only if GuideSelectObject.guideKey uses
        // this same format.
        string guideKey = "" + guideType_ + "" + guideStep_;
        guideObject.Remove(guideKey);
        if (nowGuideObject != null && nowGuideObject.guideKey == guideKey)
        {
            if (guideUIAddChild != null)
            {
                Destroy(guideUIAddChild.gameObject);
                guideUIAddChild = null;
            }
            nowGuideObject = null;
        }
    }

    public static void CheckGuideStepStatic(GuideDataManager.GuideType type, int step)
    {
        // Static wrapper that ignores calls made before the instance exists.
        if (instance != null)
        {
            instance.CheckGuideStep(type, step);
        }
    }

    public void CheckGuideStep(GuideDataManager.GuideType type, int step)
    {
        GuideSelectObject selectObject;
        if (guideObject.TryGetValue("" + type + "" + step, out selectObject))
        {
            StartGuideInShow(selectObject);
        }
    }

    public void StartGuideInShow(GuideSelectObject selectObject)
    {
        // Showing the guide that is already current does nothing, so repeated registration or
        // lookup of the same object does not rebuild its animation.
        if (selectObject == null || selectObject == nowGuideObject)
        {
            return;
        }
        // Set before dispatch so that a click on the hooked button completes this guide's type and
        // step.
        nowGuideObject = selectObject;
        if (selectObject.type == GuideSelectObject.GuideSelectObjectType.UIObject)
        {
            StartUIGuide(selectObject);
        }
        else
        {
            StartWorldGuide(selectObject);
        }
    }

    public void StartUIGuide(GuideSelectObject selectObject)
    {
        if (guideUIAddChild != null)
        {
            // The old animation is destroyed here, and the field is overwritten just below, with
            // null if the new step has no prefab.
            Destroy(guideUIAddChild.gameObject);
        }
        guideUIAddChild = GetGuideUIAnimation(selectObject.guideType, selectObject.guideStep);
        if (guideUIAddChild != null && selectObject.selectObject != null)
        {
            // Passing false keeps the prefab's local position, rotation and scale relative to the
            // new parent.
            guideUIAddChild.SetParent(selectObject.selectObject.transform, false);
        }
        AddUIButtonCickCallBack(selectObject.selectObject);
    }

    public Transform StartGuildItemLevel8(GuideSelectObject selectObject)
    {
        return null;
    }

    public void StartWorldGuide(GuideSelectObject selectObject)
    {
        // World-type guides take the same path as UI guides: an animation under the object and a
        // hook on its button.
        StartUIGuide(selectObject);
    }

    public void GetNewGuideCharacter()
    {
    }

    public void GetNewGuideCharacterResult(bool isSucess)
    {
    }

    public void GetNewGuideCharacterSynchronousResult(bool isSucess)
    {
    }

    public void GetCharacterWithGuideNoNet()
    {
    }

    public void HiddenGuideUIForMapUnlock()
    {
    }

    public void ShowGuideUIForMapUnlock()
    {
    } 
}
