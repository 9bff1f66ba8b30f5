/*
 * Reapplies a stored override sorting to the object's Canvas every frame. Nothing is applied until
 * SetGuideUICanvasStatue has cached the Canvas.
 */
using UnityEngine;

public class GuideUIObjectSetCanvasLayer : MonoBehaviour {
	
	private Canvas guideUICanvas;
	
	private bool overrideSorting = true;
	
	private int sortingOrder = 1;
	
	public void SetGuideUICanvasStatue(bool _overrideSorting, int _sortingOrder)
	{
		// The Canvas is captured at call time; if there is none yet, Update does nothing.
		guideUICanvas = GetComponent<Canvas>();
		overrideSorting = _overrideSorting;
		sortingOrder = _sortingOrder;
	}
	
	// Update is called once per frame
	void Update () {
		if (guideUICanvas != null) {
			guideUICanvas.overrideSorting = overrideSorting;
			guideUICanvas.sortingOrder = sortingOrder;
		}
	}
}
