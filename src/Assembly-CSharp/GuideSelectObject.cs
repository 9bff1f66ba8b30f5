/*
 * Holds one target a guide points at: a world or UI object, the guide type and step it belongs to,
 * and fields for a UI target's canvas and raycaster settings.
 */
using UnityEngine;

public class GuideSelectObject {
	public enum GuideSelectObjectType
	{
		WorldObject = 0,
		UIObject,

		Max
	}

	public GuideSelectObjectType type;
	public GameObject selectObject;
    public GuideDataManager.GuideType guideType;
    public int guideStep;
    public string guideKey;
    public bool guideUIHasGraphRaycaster;
    public bool guideUIHasCanvas;
    public bool guideUICanvasOverrideSorting;
    public int guideUICanvasSortingOrder;


    public GuideSelectObject(GuideSelectObjectType type_, GameObject selectObject_, GuideDataManager.GuideType guideType_, int guideStep_)
    {
        this.type = type_;
        this.selectObject = selectObject_;
        this.guideType = guideType_;
        this.guideStep = guideStep_;
        // The key joins the enum's name and the step number with no separator, so a type named Foo
        // at step 3 gives "Foo3".
        this.guideKey = "" + guideType + "" + guideStep;
    }

}
