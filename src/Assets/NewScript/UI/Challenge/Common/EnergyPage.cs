/*
 * Snaps a horizontally dragged page strip to whole pages. A drag records the strip's local x at
 * its start and end, and CheckPageIndex turns that difference into next, previous or stay.
 * MoveToIndex sets the target x, refreshes the page label and the AskEnergyBoard buttons, and
 * raises UpdateCallBack. Update then eases the strip toward the target each frame until it is
 * within one unit, then snaps it there.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using WelroTro;
using WelroTro.Data.PlayerData;
using WelroTro.HttpCommand;

public class EnergyPage : MonoBehaviour,IBeginDragHandler,IDragHandler,IEndDragHandler
{
	public delegate void UpdateEvent(int nowIndex);
	/// <summary>
	/// Lerp factor per second: at 60 frames per second each step closes about 5/60 of the remaining
	/// gap.
	/// </summary>
	private float smooth = 5f;
	public int nowIndex=0;
	
	public RectTransform TargetPageTransform;
	public float pageWidth;
	private float differencetransform=0;
	private Vector3 slidingtransform;
	private Vector3 endtransform;
	public Vector3 nowTargetPos = Vector3.zero;
	private bool isAutoMove=false;
	public event UpdateEvent UpdateCallBack;
	void Awake()
	{
		isAutoMove = false;
	}
	public float pageMax;
	public Text page;
	/// <summary>
	/// 显示第几页
	/// </summary>
	public void SetPageText()
	{
		if (page!=null)
		{
			// Shows a one-based page number, e.g. nowIndex 1 with pageMax 3 gives "2/3".
			page.text = (nowIndex + 1) + "/" + pageMax;
			
		}
		if (AskEnergyBoard.instace!=null)
		{
			AskEnergyBoard.instace.SetButtonState(nowIndex+1);
		}
	}

	public void OnBeginDrag (PointerEventData eventData)
	{
		Debuger.Log("================eventData11111=============");
		slidingtransform = TargetPageTransform.localPosition;
    }
 
    public void OnDrag (PointerEventData eventData)
	{
		Debuger.Log("================eventData111112222=============");
		// Stops any easing so the strip follows the finger without the lerp pulling against it.
		isAutoMove=false;
    }
 
    public void OnEndDrag (PointerEventData eventData)
	{
		Debuger.Log("================eventData============="+endtransform.x+"   "+slidingtransform.x);
		endtransform = TargetPageTransform.localPosition;
		differencetransform = endtransform.x - slidingtransform.x;
		CheckPageIndex();
    }
	void Update()
	{
		UpDatePostion();
	}
	public void UpDatePostion()
	{
		// Nothing moves until a drag or page change has started easing and the page count is
		// known.
		if (!isAutoMove||pageMax==0)
		{
			return;
		}
		TargetPageTransform.anchoredPosition = Vector2.Lerp(TargetPageTransform.anchoredPosition, nowTargetPos, Time.deltaTime * smooth);
		
		if(Mathf.Abs(TargetPageTransform.anchoredPosition.x-nowTargetPos.x)<1f)
		{
			isAutoMove=false;
			TargetPageTransform.anchoredPosition=nowTargetPos;
		}
	}
	/// <summary>
	/// 判断翻页
	/// </summary>
	public void CheckPageIndex()
	{
		// Aims first at the current page, so a short drag, or a swipe past either end that
		// MoveToIndex rejects, springs back. For example, pageWidth 600 and nowIndex 2 give x =
		// -1200.
		nowTargetPos = new Vector3(-pageWidth * nowIndex, TargetPageTransform.anchoredPosition.y, 0);
		isAutoMove = true;
		// A drag of more than 25 units to the left (negative difference) goes to the next page,
		// and a drag to the right goes to the previous one.
		if (differencetransform < -25)
		{
			MoveToNext();
		}
		else if (differencetransform > 25)
		{
			MoveToLast();
		}
		else
		{
			MoveToIndex(nowIndex);
			isAutoMove = true;
		}
	}
	/// <summary>
	/// 跳转到指定页
	/// </summary>
	public void MoveToIndex(int newIndex)
	{
		if (nowIndex == newIndex) return;
		// Valid indices run from 0 to pageMax - 1; repeated or out-of-range requests leave the
		// index, text and callback untouched.
		if (newIndex < 0 || newIndex >= pageMax) return;
		nowIndex = newIndex;
		nowTargetPos = new Vector3(-pageWidth * nowIndex, TargetPageTransform.anchoredPosition.y, 0);
		isAutoMove = true;
		SetPageText();
		if (UpdateCallBack!=null)
		{
			UpdateCallBack(newIndex);
		}
	}
	/// <summary>
	/// 向右翻页
	/// </summary>
	public void MoveToNext()
	{
		MoveToIndex(nowIndex + 1);
		
		// The analytics event is sent even when the index could not advance.
		TalkDataManager.getInstance().EventWithLevel("ClickAskEnergy_RightButton");
	}
	/// <summary>
	/// 向左翻页
	/// </summary>
	public void MoveToLast()
	{
		MoveToIndex(nowIndex - 1);

		TalkDataManager.getInstance().EventWithLevel("ClickAskEnergy_LeftButton");
    }
}
