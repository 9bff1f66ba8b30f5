/*
 * Moves a horizontal panel of pages with drag and clicks. A drag moves it by the pointer's
 * movement. On release, the total travel picks the next or previous page. MoveToIndex sets the
 * target x and clears moveOver, and Update then eases the panel to that target. The shared
 * moveOver flag decides whether Update eases, and dragging sets it so easing never fights the
 * finger. The marker for the chosen page is refreshed by hiding every marker and showing one.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using WelroTro;
public class PropSlidingBrowe : MonoBehaviour,  IBeginDragHandler, IDragHandler, IEndDragHandler
{
	//当前拖拽
	public Canvas canvas;
	//初始位置

	private float floStartPositionX;
	//轮播速度
	public float smooth = 5f;
	private GameObject apple;
	private GameObject cabbage;
	private GameObject mushroom;
	private GameObject lemon;
	private GameObject radish;
	private GameObject map;
	//初始化初始值
	private Vector3 slidingtransform;
	//拖拽后值
	private Vector3 endtransform;
	//两个值相差多少
	private float differencetransform;
	private Image appleimg;
	private Image cabbageimg;
	private Image mushroonimg;
	private Image lemonimg;
	private Image radishimg;
	public Color color1;
	public Color color2;
	public Image appl;
	public Image cabbag;
	public Image mushroon;
	public Image lemo;
	public Image radis;

	private WelroTro.Data.PlayerData.PlayerCharacterData characterData;
	public CanvasGroup Group;
	public Animator ani1 ;
	//控制轮播
	public bool sliding = true;
	//滑动的位置（以数字表示）
	public int nowIndex;
	//滑动百分比
	public float chazhi;
	//当前目标位置
	public Vector3 nowTargetPos = Vector3.zero;
	//标记滑动结束
	public bool moveOver = true;
	//拖动情况值
	public ArrayList arrlist = new ArrayList();

	// Use this for initialization
	void Start ()
	{
		WelrotroAssetBundleManager.LoadAssetBunld("PetShowUI");
	  	// The canvas is found four parents up, replacing any inspector value; OnDrag divides by
	  	// its scaleFactor.
	  	canvas = gameObject.transform.parent.parent.parent.parent.GetComponent<Canvas>();

	}

	public void OnBeginDrag (PointerEventData eventData)
	{
		//开始拖拽记录下开始位置
		floStartPositionX = eventData.position.x;
		// This start position lets OnEndDrag measure how far the panel moved over the whole drag.
		slidingtransform = this.transform.localPosition;

	}


	public void OnDrag (PointerEventData eventData)
	{
		//拖拽中实时移动道具背景的位置
		float dragOffset = eventData.position.x - floStartPositionX;
		// Resetting the start x each event makes dragOffset a per-event delta; dividing by
		// scaleFactor turns screen pixels into local units, e.g. 20 px at scale 2 moves 10.
		floStartPositionX = eventData.position.x;
		transform.localPosition += new Vector3 (dragOffset / canvas.scaleFactor, 0, 0);
		moveOver = true;
	}

	public void OnEndDrag (PointerEventData eventData)
	{
		endtransform = transform.localPosition;
	    differencetransform = endtransform.x - slidingtransform.x;
		//移动道具动画
		CheckMoveOfDragOver ();

	}

	void Update ()
	{
		UpDatePostion();

	}
	//刷新滑动
	public void UpDatePostion ()
	{
		if (moveOver)
			return;
	
		// Each frame covers deltaTime*smooth of the gap, about 0.083 at 60 fps with smooth 5;
		// within 5 units it snaps exactly.
		transform.localPosition = Vector3.Lerp (transform.localPosition, nowTargetPos, Time.deltaTime * smooth);

		if (Mathf.Abs (transform.localPosition.x - nowTargetPos.x) < 5) {
			moveOver = true;
			transform.localPosition = nowTargetPos;
		}
	}

	public void CheckMoveOfDragOver ()
	{
		// This is cleared even when the page does not change, so a short drag eases back to the
		// current nowTargetPos. Travel -30 goes to the next page, +30 to the previous, and +10
		// springs back.
		moveOver = false;
		//移动上下级
		if (differencetransform < -25) {
			MoveToIndex (nowIndex + 1);

		} else if (differencetransform > 25) {
			MoveToIndex(nowIndex-1);

		} else {
	

		}
	
	}

	public void MoveToIndex (int newIndex)
	{

		if (nowIndex == newIndex) {
			return;
	
		}

		// An index out of range returns here, but the caller has already cleared moveOver, so the
		// panel springs back.
		if (newIndex < 0 || newIndex > ThePlaneInstance.Number - 1) {

			return;

		}

		
		nowIndex = newIndex;

		// Pages are 552 units apart, so index 2 targets x -1104.
		nowTargetPos= new  Vector3 (-552 *nowIndex, 
		                                        0f, 0);
	
		moveOver = false;
		SetUiButtonState (nowIndex);

	}
	/// <summary>
	/// 更新是当前选中的项
	/// </summary>
	public void SetUiButtonState (int index)
	{
		go ();
		for (int i = 0; i < ThePlaneInstance.fanlist.Count; i++) {
			if (i == index) {
				GameObject gb = ThePlaneInstance.fanyelist[i] as GameObject;
				GameObject sg = gb.transform.FindChild ("Image").gameObject;
				sg.SetActive (true);
			}
		}
	}
	//点击事件
	public void ButtonOnClick (GameObject obj)
	{
		
		// Each button name maps to a page, with radish mapped to 0; map loads "MapScene" instead.
		if (apple.name.Equals (obj.name)) {
			MoveToIndex(1);

		}
		if (cabbage.name.Equals (obj.name)) {

			MoveToIndex(2);
			
		}
		if (mushroom.name.Equals (obj.name)) {
			MoveToIndex(3);
			
		}
		if (lemon.name.Equals (obj.name)) {
			MoveToIndex(4);
			
		}
		if (radish.name.Equals (obj.name)) {
			MoveToIndex(0);
			
		}

		if (map.name.Equals (obj.name)) {
			Debuger.Log ("退出");
			Application.LoadLevel("MapScene");

			
		}
	
	}

	/// <summary>  
	/// 隐藏所有选中标记
	/// </summary>  
	public void go ()
	{
		for (int i = 0; i < ThePlaneInstance.fanlist.Count; i++) {
			GameObject gb = ThePlaneInstance.fanyelist [i] as GameObject;
			GameObject sg = gb.transform.FindChild ("Image").gameObject;
			
			sg.SetActive (false);
		}
		
	}
}
