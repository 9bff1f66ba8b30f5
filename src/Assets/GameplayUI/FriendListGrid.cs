/*
 * Recycles a fixed pool of row objects so that a long vertical list needs only a few children.
 * Awake sizes the pool from the parent's visible height. Each frame, Update first runs InitSlide:
 * once the pool is full and the content has moved more than one row, it moves the top row to the
 * bottom (or the reverse), shifts the content back one row and gives that row its new data index
 * through ScrollCell.IndexChange. InitGrid then fits the cell width and, when the child count
 * changes, resizes and offsets the content.
 */
using UnityEngine;
using UnityEngine.UI;


public class FriendListGrid : MonoBehaviour {
	
	[HideInInspector]public GridLayoutGroup grid;
	[HideInInspector]public RectTransform rectTrans;
	
	private ScrollViewText scrollView;
	/// <summary>
	/// Child count seen by the previous InitGrid pass; while it stays the same, InitGrid stops
	/// right after the pool-size check.
	/// </summary>
	private int lastChildLenght=0;
	private float firstGridY = 0;
	private float firstGridX = 0;
	
	//当前在列表的位置
	private int maxIndex=0;
	/// <summary>
	/// Together with maxIndex, these are the data indices held by the first and last pooled row.
	/// </summary>
	private int minIndex=0; 
	
	/// <summary>
	/// Total item count; downward recycling stops once maxIndex reaches showMaxNum - 1.
	/// </summary>
	[HideInInspector]
	public int showMaxNum;
	
	public int maxChild = 0;
	
	private Vector3 lastRectVec;
	void Awake()
	{
		grid=transform.GetComponent<GridLayoutGroup>();
		rectTrans=transform.GetComponent<RectTransform>();
		scrollView=transform.GetComponent<ScrollViewText>();
		
		firstGridY=rectTrans.parent.GetComponent<RectTransform>().rect.height;
		firstGridX=rectTrans.parent.GetComponent<RectTransform>().rect.width;
		
		lastRectVec=rectTrans.localPosition;
		
		RectTransform parentRect=transform.parent.GetComponent<RectTransform>();
		
		// Rows that fit in the parent, plus three spare. For example, a height of 600 with cell
		// 100 and spacing 20 gives 5 + 3 = 8; a larger inspector value wins.
		int  num = (int)(parentRect.rect.height / (grid.cellSize.y + grid.spacing.y))    + 3;
		maxChild = Mathf.Max(num, maxChild);
		
		minIndex=0;
		
		
		
		maxIndex=maxChild-1;		
		
	}
	// Use this for initialization
	void Start () {
		
		
	}
	
	void Update()
	{
		InitSlide();
		InitGrid();		
	}
	
	
	public void InitGrid()
	{
		int len=grid.transform.childCount;
		if(grid.transform.childCount>maxChild)
		{
			DeleteCell();
		}
		if(lastChildLenght==len)
		{
			return;
		}
		float x=rectTrans.rect.width-grid.padding.left-grid.padding.right;		
		grid.cellSize=new Vector2(x,grid.cellSize.y);		
		
		
		float minHH= grid.cellSize.y*(len)+grid.spacing.y*(len-1)+grid.padding.top+grid.padding.bottom;
		float minWW= grid.cellSize.x*(len)+grid.spacing.x*(len-1)+grid.padding.left+grid.padding.right;
		
		minWW=Mathf.Max(firstGridX,minWW);
		
		
		
		if(grid.startAxis==GridLayoutGroup.Axis.Horizontal)		
		{
			lastChildLenght=len;
			return;
		}
		
		float dis=0;
		// If the rows overflow the parent, the content moves by half the height of the rows added
		// or removed. For example, going from 5 to 8 rows with a pitch of 120 moves it down 180.
		// Otherwise it is pinned at y = 0.
		if(minHH >firstGridY)
		{
			if(lastChildLenght >= len)
			{
				
				dis=(grid.cellSize.y+grid.spacing.y)*(lastChildLenght-len);
				rectTrans.localPosition=new Vector3(rectTrans.localPosition.x,rectTrans.localPosition.y+dis/2f,rectTrans.localPosition.z);
			}else{
				dis=(grid.cellSize.y+grid.spacing.y)*(len-lastChildLenght);
				rectTrans.localPosition=new Vector3(rectTrans.localPosition.x,rectTrans.localPosition.y-dis/2f,rectTrans.localPosition.z);
				
				
			}
			
		}else{
			
			rectTrans.localPosition=new Vector3(rectTrans.localPosition.x,0,rectTrans.localPosition.z);
			
		}
		
		minHH=Mathf.Max(firstGridY,minHH);
		
		// A zero width delta keeps the width given by the anchors; the height never drops below
		// the parent's.
		rectTrans.sizeDelta=new Vector2(0,minHH);
		
		lastChildLenght=len;
		
		
	}
	
	
	public void InitSlide()
	{
		if(grid.transform.childCount <maxChild)
		{
			return;
		}
		
		if(grid.startAxis==GridLayoutGroup.Axis.Horizontal)		
		{
			return;
			
		}
		
		float dis=(grid.cellSize.y+grid.spacing.y);
		
		// The content has been pushed up past one row pitch, so the top row becomes the next item
		// below. With 8 rows and 20 items, the window 0..7 becomes 1..8, and recycling ends at
		// 12..19.
		if(transform.localPosition.y>dis)
		{
			
			if(maxIndex==showMaxNum-1)
			{
				return;
			}
			
			//往下滑
			
			transform.GetChild(0).SetSiblingIndex(transform.childCount-1);
			// Moving the content down one row offsets the reorder, so the visible rows stay where
			// they were.
			transform.localPosition=new Vector3(transform.localPosition.x,transform.localPosition.y-dis,transform.localPosition.z);
			
			minIndex++;
			maxIndex++;
			transform.GetChild( transform.childCount-1).name=""+maxIndex;
			ScrollCell scroll= transform.GetChild( transform.childCount-1).GetComponent<ScrollCell>();
			if(scroll==null)
			{
				transform.GetChild( transform.childCount-1).gameObject.AddComponent<ScrollCell>();
				scroll= transform.GetChild( transform.childCount-1).GetComponent<ScrollCell>();
			}
			scroll.IndexChange(maxIndex);
			
			
			Vector3 vec=new Vector3(0,-dis,0);
			scrollView.SetTargetPos(vec);
			// Turning the layout group off and on makes it lay out the children again in their new
			// sibling order.
			grid.GetComponent<GridLayoutGroup>().enabled=false;
			grid.GetComponent<GridLayoutGroup>().enabled=true;
		}
		
		
		if(transform.localPosition.y<-dis)
		{
			
			
			if(minIndex==0)
			{
				return;
			}
			//往上滑		
			transform.GetChild(transform.childCount-1).SetSiblingIndex(0);
			transform.localPosition=new Vector3(transform.localPosition.x,transform.localPosition.y+dis,transform.localPosition.z);
			
			minIndex--;
			maxIndex--;
			transform.GetChild( 0).name=""+minIndex;
			
			
			ScrollCell scroll= transform.GetChild( 0).GetComponent<ScrollCell>();
			if(scroll==null)
			{
				transform.GetChild( 0).gameObject.AddComponent<ScrollCell>();
				scroll= transform.GetChild( 0).GetComponent<ScrollCell>();
			}
			scroll.IndexChange(minIndex);
			
			
			
			Vector3 vec=new Vector3(0,dis,0);
			scrollView.SetTargetPos(vec);
			grid.GetComponent<GridLayoutGroup>().enabled=false;
			grid.GetComponent<GridLayoutGroup>().enabled=true;
			
		}
		
		
		
	}
	private void DeleteCell()
	{
		for (int i = maxChild; i < grid.transform.childCount; i++)
		{
			Destroy(grid.transform.GetChild(maxChild).gameObject);
			
		}
		
	}
	
	
}
