/*
 * Snaps a dragged strip of pages to whole pages. The drag handlers measure the horizontal distance
 * moved and CheckPageIndex turns it into a page change. Update then eases TargetPageTransform
 * toward nowTargetPos until it lands. A page's x is minus pageWidth times its index.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UIPage : MonoBehaviour,
					IBeginDragHandler,
					IDragHandler,
					IEndDragHandler
{
	public int nowIndex;
	public RectTransform TargetPageTransform; 
	public float pageWidth;
	float differencetransform;
	Vector3 slidingtransform;
	Vector3 endtransform;
	bool isAutoMove;
	public Vector3 nowTargetPos=Vector3.zero;
	float smooth=5;
	public float pageMax;
	public Text page;

	void Awake(){
		this.isAutoMove=false;
	}
	public void SetPageText(){
		if(page!=null){
			// pageMax is a float, so a whole value such as 3 prints as 3.
			page.text=(nowIndex+1).ToString()+"/"+pageMax.ToString();
		}	
	}
	public void OnBeginDrag(PointerEventData eventData){
		this.slidingtransform = TargetPageTransform.localPosition;
	}
	public void OnDrag(PointerEventData eventData){
		// Dragging stops any easing in progress so it does not fight the finger.
		isAutoMove=false;
	}
	public void OnEndDrag(PointerEventData eventData){
		endtransform = TargetPageTransform.localPosition;
		differencetransform = endtransform.x - slidingtransform.x;
		CheckPageIndex();
	}
	void Update(){
		UpDatePostion();
	}
	//滚动
	public void UpDatePostion(){
		if(this.isAutoMove&&pageMax!=0){
			// Covers a share of deltaTime times smooth of the remaining gap each frame, so the
			// motion slows near the target.
			this.TargetPageTransform.anchoredPosition=Vector2.Lerp(this.TargetPageTransform.anchoredPosition,this.nowTargetPos,Time.deltaTime*this.smooth);
			// Within one unit the strip is placed exactly on the target and easing stops.
			if(Mathf.Abs(TargetPageTransform.anchoredPosition.x-this.nowTargetPos.x)<1f){
				this.isAutoMove=false;
				this.TargetPageTransform.anchoredPosition=this.nowTargetPos;
			}
		}
	}


	public void CheckPageIndex(){
		// Aims at the current page first, so a short drag or a blocked move snaps back.
		nowTargetPos=new Vector3(-this.pageWidth*this.nowIndex,this.TargetPageTransform.anchoredPosition.y,0);
		this.isAutoMove=true;
		// Dragging more than 25 units left goes to the next page; more than 25 units right goes to
		// the previous one.
		if(this.differencetransform<-25f){
			MoveToNext();
		}else if(this.differencetransform>25f){
			MoveToLast();
		}else{

		}
	}
	public void MoveToIndex(int newIndex){
		if(nowIndex==newIndex){
			return;
		}
		// Indexes outside 0 to pageMax minus one are ignored, so the first and last pages snap
		// back.
		if(newIndex<0||newIndex>=pageMax){
			return;
		}
		this.nowIndex=newIndex;
		// Keeps the current y and sets x for the page: pageWidth 600 at index 2 gives -1200.
		nowTargetPos=new Vector3(-this.pageWidth*this.nowIndex,this.TargetPageTransform.anchoredPosition.y,0);

		this.isAutoMove=true;
		SetPageText();
	}
	public void MoveToNext(){
		MoveToIndex(nowIndex+1);
	}
	public void MoveToLast(){
		MoveToIndex(nowIndex-1);
	}
}
