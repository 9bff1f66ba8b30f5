/*
 * Turns vertical drags into a two-page snap. While dragging, the object follows the pointer. On
 * release, a total move of more than 25 units picks the neighbouring page index, clamped to 0 or
 * 1. Update then eases the local position toward that page's target and snaps once it is close.
 */
using UnityEngine;
using UnityEngine.EventSystems;


public class SignPlan : MonoBehaviour,IBeginDragHandler, IDragHandler, IEndDragHandler
{


	public UnityEngine.Canvas sizeCan;
	public float Changescreen;
	float floStartPositionY;
	Vector3 slidingtransform;
	Vector3 endtransform;
	float differencetransform;
	public int nowIndex;
	public bool moveOver = true;
	private float smooth = 5.0f;
	public UnityEngine.Vector3 nowTargetPos = UnityEngine.Vector3.zero;



	// Use this for initialization
	void Start()
	{
		//屏幕规格
		sizeCan = transform.parent.parent.parent.GetComponent<Canvas>();
		Check();

	}

	// Update is called once per frame
	void Update()
	{
		if (moveOver) return;
		transform.localPosition = Vector3.Lerp(
			transform.localPosition, nowTargetPos, Time.deltaTime * smooth);
		// The easing factor is deltaTime × 5, about 0.083 of the remaining distance per frame at
		// 60 fps; the position snaps once it is within 2 units in y.
		if (Mathf.Abs(transform.localPosition.y - nowTargetPos.y) < 2.0f)
		{
			moveOver = true;
			transform.localPosition = nowTargetPos;
		}
	}

	void Check()
	{
		// Pages are 100 local units apart: page 0 is at y = 0 and page 1 is at y = −100.
		Changescreen = 100;
	}

	//开始拖拽
	public void OnBeginDrag(PointerEventData eventData)
	{
		floStartPositionY = eventData.position.y;
		slidingtransform = transform.localPosition;

	}
	//拖拽关闭
	public void OnDrag(PointerEventData eventData)
	{
		var change = eventData.position.y - floStartPositionY;
		floStartPositionY = eventData.position.y;
		// Dividing by the canvas scaleFactor turns the pointer's screen-pixel delta into canvas
		// units. Setting moveOver stops any easing while dragging.
		transform.localPosition = transform.localPosition + new Vector3(0, change / sizeCan.scaleFactor, 0);
		moveOver = true;
	}

	//操作结束
	public void OnEndDrag(PointerEventData eventData)
	{
		endtransform = transform.localPosition;
		differencetransform = endtransform.y - slidingtransform.y;
		CheckMoveOfDragOver();
	}



	public void CheckMoveOfDragOver()
	{
		// Easing is enabled even when the index stays the same, so a short drag slides back to the
		// current page's target.
		moveOver = false;
		if (differencetransform < -25)
			MoveToIndex(nowIndex + 1);
		else if (differencetransform > 25)
			MoveToIndex(nowIndex - 1);
	}


	public void MoveToIndex(int newIndex)
	{
		if (nowIndex == newIndex) return;

		if (newIndex < 0 || newIndex > 1) return;

		nowIndex = newIndex;
		nowTargetPos = new Vector3(0, -Changescreen * nowIndex, 0);
		moveOver = false;
		Debuger.Log(nowIndex + string.Empty);
	}

}
