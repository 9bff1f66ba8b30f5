using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The board's touch area: places cells on the board and turns the player's touches into cells for the BlockManager.
/// Cell (x, y): x from the left, y from the bottom; beginPos is the left edge of the board at the height of the bottom row.
/// </summary>
public class BlockEvent : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler
{
	// set by the BlockManager that owns the board
	public BlockManager blockManager { get; set; }
	public Vector2 beginPos = new Vector2(-2.625f, -2.25f);
	public Vector2 blockSize = new Vector2(0.75f, 0.75f);

	private bool touching = false;

	/// <summary>
	/// Local position (under the blocks' parent) of the centre of a cell.
	/// </summary>
	public Vector2 GetPositionOfBlockPosition(Vector2 blockPosition)
	{
		return new Vector2(beginPos.x + blockSize.x * (blockPosition.x + 0.5f), beginPos.y + blockSize.y * blockPosition.y);
	}

	/// <summary>
	/// Local position of the lower left corner of a cell.
	/// </summary>
	public Vector3 GetPositionOfConerPosition(int x, int y)
	{
		return new Vector3(beginPos.x + blockSize.x * x, beginPos.y + blockSize.y * (y - 0.5f), 0);
	}

	Vector2 GetBlockPositionOfScreen(Vector2 screenPosition)
	{
		Camera cam = blockManager.battleLogic.downCamera;
		if (cam == null)
		{
			cam = Camera.main;
		}
		Vector3 world = cam.ScreenToWorldPoint(new Vector3(screenPosition.x, screenPosition.y, 0));
		return GetBlockPositionOfPosition(blockManager.blocksParent.InverseTransformPoint(world));
	}

	/// <summary>
	/// The cell at a local position under the blocks' parent.
	/// </summary>
	public Vector2 GetBlockPositionOfPosition(Vector3 local)
	{
		int x = (int)System.Math.Floor((local.x - beginPos.x) / blockSize.x);
		int y = (int)System.Math.Round((local.y - beginPos.y) / blockSize.y);
		return new Vector2(x, y);
	}

	public void OnPointerDown(PointerEventData eventData)
	{
		Vector2 pos = GetBlockPositionOfScreen(eventData.position);
		touching = blockManager.TouchBlockBegin((int)pos.x, (int)pos.y);
	}

	public void OnDrag(PointerEventData eventData)
	{
		Vector2 pos = GetBlockPositionOfScreen(eventData.position);
		if (touching)
		{
			blockManager.TouchBlockMove((int)pos.x, (int)pos.y);
		}
		else
		{
			touching = blockManager.TouchBlockBegin((int)pos.x, (int)pos.y);
		}
	}

	public void OnPointerUp(PointerEventData eventData)
	{
		if (touching)
		{
			touching = false;
			blockManager.TouchBlockEnd();
		}
	}
}
