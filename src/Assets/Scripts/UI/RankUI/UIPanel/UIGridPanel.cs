/*
 * Builds a scrolling grid by spawning children and resizing its own RectTransform to fit them, so
 * a parent scroll view can reach every cell. Each Add method instantiates a copy, parents it here
 * with scale one at the local origin, and sets the size from cell size plus spacing times a count.
 * CleanElement empties the grid and zeroes the size, and it fetches the components itself when
 * Awake has not run.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIGridPanel : MonoBehaviour {
	public Transform SlidingGrid;
	private GridLayoutGroup group;
	private RectTransform groupRectTransform;
	private void Awake() {
		group=GetComponent<GridLayoutGroup>();
		groupRectTransform=GetComponent<RectTransform>();
	}

	public void CleanElement(bool isResetPosition=true){
		// Walking from the last child down keeps indexes valid while children are removed.
		for(int i=this.transform.childCount-1;i>=0;i--){
			GameObject obj=this.transform.GetChild(i).gameObject;
			// Immediate destruction lowers childCount at once, so an Add made right after counts
			// only new children.
			DestroyImmediate(obj);
		}
		// These components are fetched again here in case this runs before Awake.
		if(group==null){
			group=GetComponent<GridLayoutGroup>();
		}
		if(groupRectTransform==null){
			groupRectTransform=GetComponent<RectTransform>();
		}
		groupRectTransform.sizeDelta=Vector2.zero;
		if(isResetPosition){
			groupRectTransform.anchoredPosition=Vector2.zero;
		}
	}
	
	public Transform AddElementWidth(){
		Transform t=Instantiate(SlidingGrid) as Transform;
		t.transform.SetParent(transform);
		t.transform.localScale=Vector3.one;
		t.transform.localPosition=Vector3.zero;
		// The count includes the child just added: cell width 100, spacing 10 and three children
		// give a width of 330.
		ResetGroupSizeWidth(groupRectTransform.childCount);
		return t;
	}

	private void ResetGroupSizeWidth(int elementCount){
		groupRectTransform.sizeDelta=new Vector2((group.cellSize.x+group.spacing.x)*elementCount,group.cellSize.y);
	}

	/// <summary>
	/// Passing false skips the resize, for callers that set the size themselves.
	/// </summary>
	public Transform AddElementHeight(bool isResetSize=true){
		Transform t=Instantiate(SlidingGrid) as Transform;
		t.transform.SetParent(transform);
		t.transform.localScale=Vector3.one;
		t.transform.localPosition=Vector3.zero;
		if(isResetSize){
		ResetGroupSizeHeight(groupRectTransform.childCount);
		}
		return t;
	}

	public Transform AddElementHeightByPrefab(Transform prefab){
		Transform t=Instantiate(prefab) as Transform;
		t.transform.SetParent(transform);
		t.transform.localScale=Vector3.one;
		t.transform.localPosition=Vector3.zero;
		ResetGroupSizeHeight(groupRectTransform.childCount);
		return t;
	}

	private void ResetGroupSizeHeight(int elementCount){
		// Every row counts its spacing, so 4 rows of height 50 with spacing 5 give a height of
		// 220.
		groupRectTransform.sizeDelta=new Vector2(group.cellSize.x,(group.cellSize.y+group.spacing.y)*elementCount);
	}

	/// <summary>
	/// The size comes from the counts given, not from the child count.
	/// </summary>
	public Transform AddElementWidthAndHeight(int WidthCount,int HeightCount){
		Transform t=Instantiate(SlidingGrid) as Transform;
		t.transform.SetParent(transform);
		t.transform.localScale=Vector3.one;
		t.transform.localPosition=Vector3.zero;
		groupRectTransform.sizeDelta=new Vector2((group.cellSize.x+group.spacing.x)*WidthCount,(group.cellSize.y+group.spacing.y)*HeightCount);
		return t;
	}

	/// <summary>
	/// Null before Awake unless CleanElement has already fetched it.
	/// </summary>
	public GridLayoutGroup GetGroup(){
		return group;
	}
}
