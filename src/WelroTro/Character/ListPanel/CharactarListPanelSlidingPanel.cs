/*
 * Pages a five-page character list sideways, each page one screen width wide. A drag moves the
 * panel with the pointer. On release, a drag of more than 25 units picks the next or previous
 * page, and Update eases the panel to that page's position. Five color buttons jump straight to
 * pages 0 through 4 and raise talk events. SetUiButtonState highlights the current page's tab
 * after go resets all tabs. The panel starts on page 2.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace WelroTro.Character.ListPanel
{
	public class CharactarListPanelSlidingPanel : MonoBehaviour, IEventSystemHandler, IBeginDragHandler, IDragHandler, IEndDragHandler
	{
		public Canvas sizeCan;

		public GameObject[] viewGroup;

		private float floStartPositionX;

		private float smooth = 5f;

		private float differencetransform;

		private Vector3 endtransform;

		private int index;

		private float StartPoint;

		private float EndPoint;

		private bool isLeft;

		private int maxIndex;

		/// <summary>
		/// True while nothing is easing. Dragging sets it true to stop the easing, and choosing a
		/// target page sets it false.
		/// </summary>
		public bool moveOver = true;

		public Vector3 nowTargetPos = Vector3.zero;

		public Sprite sprite1;

		public Canvas canvas;

		public Sprite sprite2;

		private Vector3 slidingtransform;

		public Image[] image;

		public Image[] Anniu;

		public Color color1;

		public Color color2;

		/// <summary>
		/// Page width taken from ScreenManager.ScreenWidth. Page n sits at x = -n × this width.
		/// </summary>
		public float Changescreen;

		public int nowIndex;

		private void Start()
		{
			image[2].sprite = sprite1;
			Canvas obj = sizeCan;
			Check();
		}

		/// <summary>
		/// If nowIndex is already 2, MoveToIndex does nothing. The position is then snapped
		/// directly, e.g. a width of 1080 gives x -2160.
		/// </summary>
		private void Check()
		{
			Changescreen = ScreenManager.ScreenWidth;
			MoveToIndex(2);
			base.transform.localPosition = new Vector3((0f - Changescreen) * (float)nowIndex, 0f, 0f);
		}

		public void Pro()
		{
		}

		/// <summary>
		/// Closes every stone-info popup under this panel so none stays open while paging.
		/// </summary>
		public void SetStoneInfo()
		{
			CharacterStoneInfo[] componentsInChildren = base.gameObject.GetComponentsInChildren<CharacterStoneInfo>();
			for (int i = 0; i < componentsInChildren.Length; i++)
			{
				componentsInChildren[i].OnClickBg();
			}
		}

		public void OnBeginDrag(PointerEventData eventData)
		{
			SetStoneInfo();
			floStartPositionX = eventData.position.x;
			slidingtransform = base.transform.localPosition;
		}

		public void OnDrag(PointerEventData eventData)
		{
			float num = eventData.position.x - floStartPositionX;
			floStartPositionX = eventData.position.x;
			// Each drag event adds only the movement since the previous event. Dividing by the
			// canvas scale factor turns screen pixels into local units.
			base.transform.localPosition += new Vector3(num / sizeCan.scaleFactor, 0f, 0f);
			moveOver = true;
		}

		public void OnEndDrag(PointerEventData eventData)
		{
			endtransform = base.transform.localPosition;
			differencetransform = endtransform.x - slidingtransform.x;
			CheckMoveOfDragOver();
			WelrotroAudioSource.GetInstance().PlaySoundOnName("UI_Flip");
		}

		private void Update()
		{
			UpDatePostion();
		}

		/// <summary>
		/// Lerp with t = deltaTime × 5 closes a fraction of the remaining gap each frame. It snaps
		/// to the target once within 2 units.
		/// </summary>
		public void UpDatePostion()
		{
			if (!moveOver)
			{
				base.transform.localPosition = Vector3.Lerp(base.transform.localPosition, nowTargetPos, Time.deltaTime * smooth);
				if (Mathf.Abs(base.transform.localPosition.x - nowTargetPos.x) < 2f)
				{
					moveOver = true;
					base.transform.localPosition = nowTargetPos;
				}
			}
		}

		public void CheckMoveOfDragOver()
		{
			// Set even when no page change happens, so a short drag eases back to the current
			// page.
			moveOver = false;
			// Dragging left (negative) moves to the next page. Past page 4 or before page 0,
			// MoveToIndex rejects the index and the panel springs back.
			if (differencetransform < -25f)
			{
				MoveToIndex(nowIndex + 1);
			}
			else if (differencetransform > 25f)
			{
				MoveToIndex(nowIndex - 1);
			}
		}

		public void MoveToIndex(int newIndex)
		{
			// Ignores the current page and anything outside 0 through 4.
			if (nowIndex != newIndex && newIndex >= 0 && newIndex <= 4)
			{
				nowIndex = newIndex;
				nowTargetPos = new Vector3((0f - Changescreen) * (float)nowIndex, 0f, 0f);
				moveOver = false;
				SetUiButtonState(nowIndex);
			}
		}

		/// <summary>
		/// Assumes image and Anniu hold at least five entries, and that Anniu is at least as long
		/// as image, since go indexes both by image.Length.
		/// </summary>
		public void SetUiButtonState(int index)
		{
			this.go();
			if (index == 0)
			{
				Anniu[0].color = color2;
				this.image[0].sprite = sprite1;
			}
			if (index == 1)
			{
				Anniu[1].color = color2;
				this.image[1].sprite = sprite1;
			}
			if (index == 2)
			{
				Anniu[2].color = color2;
				this.image[2].sprite = sprite1;
			}
			if (index == 3)
			{
				Anniu[3].color = color2;
				this.image[3].sprite = sprite1;
			}
			if (index == 4)
			{
				Anniu[4].color = color2;
				this.image[4].sprite = sprite1;
			}
		}

		public void Apple()
		{
			MoveToIndex(2);
			TalkDataManager.getInstance().EventWithLevel("ClickRoleRed");
		}

		public void Zise()
		{
			MoveToIndex(0);
			TalkDataManager.getInstance().EventWithLevel("ClickRoleZiSe");
		}

		public void Green()
		{
			MoveToIndex(1);
			TalkDataManager.getInstance().EventWithLevel("ClickRoleGreen");
		}

		public void Blue()
		{
			MoveToIndex(3);
			TalkDataManager.getInstance().EventWithLevel("ClickRoleBlue");
		}

		public void Yellow()
		{
			MoveToIndex(4);
			TalkDataManager.getInstance().EventWithLevel("ClickRoleYellow");
		}

		public void Exit()
		{
			WelrotroLog.Debug("退出");
			// Destroys the object three parents up, then reopens the main map's UI window.
			UnityEngine.Object.Destroy(base.gameObject.transform.parent.parent.parent.gameObject);
			MainMap_Change.OpenUIWindow();
		}

		public void go()
		{
			for (int i = 0; i < this.image.Length; i++)
			{
				this.image[i].sprite = sprite2;
				Anniu[i].color = color1;
			}
		}
	}
}
