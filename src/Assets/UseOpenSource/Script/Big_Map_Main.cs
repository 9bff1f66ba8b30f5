/*
 * Turns taps on the world map into actions. Update runs ButtouOnClick each frame unless a
 * checkpoint dialog is open. While the pointer is down, it raycasts into the scene and records
 * what was hit in buttonNumber and a set of flags; on release it dispatches to the matching
 * handler. A level tap goes through ClickMapButton, StatBattleAfterClick and AttackPrepare, which
 * may wait for a story to end. CreateAttackPrepare then either stops on a pending guide trigger or
 * loads the level data and opens the checkpoint dialog, while map box taps load a board asset
 * through a coroutine.
 */
using System;
using System.Collections;
using WelroTro;
using WelroTro.Data.Customs;
using WelroTro.Data.Level;
using WelroTro.Data.PlayerData;
using UnityEngine;
using UnityEngine.EventSystems;

public class Big_Map_Main : MonoBehaviour
{
	public bool enableEnterGame = true;

	public Camera sakuraCamera;

	public MapRoller mapRoller;

	private int now;

	private float x;

	public Canvas CheckpointDialogCanvas;

	public EventSystem eventsystem;

	private float angle;

	private int customsID;

	private int mapID;

	private GameObject CheckpointDialogPrefabs;

	public LevelManagerData levelManager;

	[HideInInspector]
	public GameObject buttonDown;

	private int hitGameObject;

	private int buttonNumber;

	private bool isButtouOnClick;

	private bool touchIn;

	private bool isClickIcon;

	private bool isClickMapElement;

	private bool isClickMapBox;

	/// <summary>
	/// Set in Awake, so it holds the most recently woken instance.
	/// </summary>
	public static Big_Map_Main big_Map_Main;

	/// <summary>
	/// Cleared in Start; while it is true, Update ignores all map input.
	/// </summary>
	public static bool hasNewCheckpointDialog;

	private void Awake()
	{
		Big_Map_Main.big_Map_Main = this;
		this.eventsystem = EventSystem.current;
	}

	private void Start()
	{
		this.sakuraCamera.active = true;
		Big_Map_Main.hasNewCheckpointDialog = false;
	}

	private void Update()
	{
		if (!Big_Map_Main.hasNewCheckpointDialog)
		{
			this.ButtouOnClick();
		}
	}

	private void ButtouOnClick()
	{
		// Runs on every frame the pointer is held, so the raycast repeats while dragging, and only
		// while the map's On_Off switch is on.
		if ((Input.GetMouseButton(0) || Input.touchCount > 0) && ChangeScene.GetMapMove().On_Off)
		{
			if (Camera.main == null)
			{
				return;
			}
			Ray ray;
			if (Input.touchCount == 1)
			{
				// For a single touch, the ray uses the touch position plus its movement since the
				// last frame.
				Vector2 vector = Input.GetTouch(0).position + Input.GetTouch(0).deltaPosition;
				Vector3 position = new Vector3(vector.x, vector.y, 0f);
				ray = Camera.main.ScreenPointToRay(position);
			}
			else
			{
				ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			}
			this.touchIn = true;
			RaycastHit raycastHit;
			if (Physics.Raycast(ray, out raycastHit))
			{
				if (raycastHit.collider.gameObject.name.StartsWith("HeadBoardIcon"))
				{
					if (HeadInfoManager.Instance.isClickHead)
					{
						return;
					}
					// The level number comes from the name of the icon's grandparent; map element
					// sprites sit one level deeper, so they read the great-grandparent.
					this.buttonNumber = int.Parse(raycastHit.collider.gameObject.transform.parent.parent.name);
					this.isClickIcon = true;
				}
				else if (raycastHit.collider.gameObject.name.StartsWith("MapElementGuideBackSprite"))
				{
					if (HeadInfoManager.Instance.isClickHead)
					{
						return;
					}
					this.buttonNumber = int.Parse(raycastHit.collider.gameObject.transform.parent.parent.parent.name);
					this.isClickMapElement = true;
				}
				else if (raycastHit.collider.gameObject.name.StartsWith("BX_") && raycastHit.collider.gameObject.name.Length > 3)
				{
					// The number is the part of the name after the BX_ prefix. For example, BX_12
					// gives Substring(3, 2) = "12" and buttonNumber 12; the Length > 3 check keeps
					// a bare BX_ out.
					string s = raycastHit.collider.gameObject.name.Substring(3, raycastHit.collider.gameObject.name.Length - 3);
					this.buttonNumber = int.Parse(s);
					this.isClickMapBox = true;
				}
				// Levels are objects tagged Customs whose name is the level number. Only the first
				// one hit during a press is kept in buttonDown, and only if it is not above the
				// highest open level. Hitting a different object later in the same press, or
				// hitting nothing, clears isButtouOnClick.
				if (raycastHit.collider.gameObject.tag.Equals("Customs"))
				{
					if (this.buttonDown == null)
					{
						int num = int.Parse(raycastHit.collider.gameObject.name);
						if (num <= LevelRecordDataList.GetInstance().GetMaxOpenLevel())
						{
							this.buttonDown = raycastHit.collider.gameObject;
							this.buttonNumber = int.Parse(raycastHit.collider.gameObject.name);
							if (this.buttonDown != null)
							{
								this.isButtouOnClick = true;
								// Tapping the newest open level also starts the map character's
								// battle animation.
								if (this.buttonNumber == LevelRecordDataList.GetInstance().GetMaxOpenLevel())
								{
									MainMapCell mainMapCell = ChangeScene.GetMainMapCell();
									if (mainMapCell != null)
									{
										mainMapCell.mapMaruko.GetComponent<MarukoAnimation>().StartMarukoGotoBattle(null);
									}
								}
							}
						}
						else
						{
							this.isButtouOnClick = false;
						}
					}
					else if (raycastHit.collider.gameObject != this.buttonDown)
					{
						this.isButtouOnClick = false;
					}
				}
				else
				{
					this.isButtouOnClick = false;
				}
			}
			else
			{
				this.isButtouOnClick = false;
			}
		}
		// A release is when neither the mouse nor any touch is down after a press. Each handler
		// needs enableEnterGame and no UI element selected by the event system. All flags and
		// buttonDown are reset afterwards so the next press starts clean.
		if (!Input.GetMouseButton(0) && this.touchIn && Input.touchCount == 0)
		{
			if (this.touchIn)
			{
				this.touchIn = false;
				if (this.isButtouOnClick && this.enableEnterGame && this.eventsystem.currentSelectedGameObject == null)
				{
					this.ClickMapButton(this.buttonNumber);
				}
				this.buttonDown = null;
				if (this.isClickIcon && this.enableEnterGame && this.eventsystem.currentSelectedGameObject == null)
				{
					this.OnClickHeadIcon();
				}
				this.isClickIcon = false;
				if (this.isClickMapElement && this.enableEnterGame && this.eventsystem.currentSelectedGameObject == null)
				{
					this.OnClickMapElementIcon();
				}
				this.isClickMapElement = false;
				if (this.isClickMapBox && this.enableEnterGame && this.eventsystem.currentSelectedGameObject == null)
				{
					this.OnClickMapBox();
				}
				this.isClickMapBox = false;
			}
		}
	}

	public void ClickMapButton(int number)
	{
		// Touch is turned off here and back on in StatBattleAfterClick, and every branch below
		// ends there.
		ChangeScene.TurnOffTouch();
		this.isButtouOnClick = false;
		MainMapCell mainMapCell = ChangeScene.GetMainMapCell();
		if (this.buttonNumber < LevelRecordDataList.GetInstance().GetMaxOpenLevel())
		{
			this.StatBattleAfterClick();
			return;
		}
		if (mainMapCell == null)
		{
			this.StatBattleAfterClick();
			return;
		}
		this.StatBattleAfterClick();
	}

	public void StatBattleAfterClick()
	{
		WelrotroAudioSource.GetInstance().PlaySoundOnName("UI_Click_In");
		ChangeScene.TurnOnTouch();
		this.AttackPrepare(this.buttonNumber);
		if (this.buttonNumber == 1)
		{
			// Tapping level 1 completes step 1 of the main guide.
			GuideViewManager.instance.CompleteGuideWithTypeAndStep(GuideDataManager.GuideType.MainGuide, 1);
		}
	}

	public void AttackPrepare(int number)
	{
		this.buttonNumber = number;
		// Story event 1001 is raised with the level number. If it starts a story,
		// CreateAttackPrepare is queued to run when the story ends, and the level-36 guide step
		// below is not completed on that path.
		StoryDataManager.GetInstance().OnEvent(1001, number.ToString());
		if (StoryDataManager.GetInstance().isShowStoryNow())
		{
			StoryDataManager.GetInstance().AddStoryOverCallBack(new StoryDataManager.StoryOverCallback(this.CreateAttackPrepare));
			return;
		}
		if (this.buttonNumber == 36)
		{
			GuideDataManager.instance.CompleteGuideStep(GuideDataManager.GuideType.MainGuide, 59);
		}
		this.CreateAttackPrepare();
	}

	public void CreateAttackPrepare()
	{
		// Triggers 17 to 20 block the dialog when their parameter equals the highest open level
		// and they are not yet recorded locally. Trigger 21 blocks when purchases of prop 21 reach
		// its parameter and character 0 has star level 0. Trigger 22 blocks when purchases of prop
		// 27 reach its parameter and character 11 is not in the character list. Any block returns
		// without loading the level.
		GuideTriggerData guideTriggerDataByID = GuideTriggerManager.instance.GetGuideTriggerDataByID(17);
		if (guideTriggerDataByID != null && guideTriggerDataByID.ParameterID == LevelRecordDataList.GetInstance().GetMaxOpenLevel() && !GuideTriggerManager.instance.ReadGuideDataFromLocal(17))
		{
			return;
		}
		guideTriggerDataByID = GuideTriggerManager.instance.GetGuideTriggerDataByID(18);
		if (guideTriggerDataByID != null && guideTriggerDataByID.ParameterID == LevelRecordDataList.GetInstance().GetMaxOpenLevel() && !GuideTriggerManager.instance.ReadGuideDataFromLocal(18))
		{
			return;
		}
		guideTriggerDataByID = GuideTriggerManager.instance.GetGuideTriggerDataByID(19);
		if (guideTriggerDataByID != null && guideTriggerDataByID.ParameterID == LevelRecordDataList.GetInstance().GetMaxOpenLevel() && !GuideTriggerManager.instance.ReadGuideDataFromLocal(19))
		{
			return;
		}
		guideTriggerDataByID = GuideTriggerManager.instance.GetGuideTriggerDataByID(20);
		if (guideTriggerDataByID != null && guideTriggerDataByID.ParameterID == LevelRecordDataList.GetInstance().GetMaxOpenLevel() && !GuideTriggerManager.instance.ReadGuideDataFromLocal(20))
		{
			return;
		}
		guideTriggerDataByID = GuideTriggerManager.instance.GetGuideTriggerDataByID(21);
		int buyNumber = PropCkDataList.GetInstance().GetPropCkdata(21).BuyNumber;
		if (guideTriggerDataByID != null && guideTriggerDataByID.ParameterID <= buyNumber && PlayerInfo.instance.characterList.getOneByID(0).starLevel == 0 && !GuideTriggerManager.instance.ReadGuideDataFromLocal(21))
		{
			return;
		}
		guideTriggerDataByID = GuideTriggerManager.instance.GetGuideTriggerDataByID(22);
		buyNumber = PropCkDataList.GetInstance().GetPropCkdata(27).BuyNumber;
		if (guideTriggerDataByID != null && guideTriggerDataByID.ParameterID <= buyNumber && PlayerInfo.instance.characterList.getOneByID(11) == null && !GuideTriggerManager.instance.ReadGuideDataFromLocal(22))
		{
			return;
		}
		// Loads the chosen level's data and keeps its level manager; then the map camera is hidden
		// and the dialog prefab is loaded under CheckpointDialogCanvas.
		CustomsDataList.GetInstance().ReadLevelData(this.buttonNumber);
		LevelData levelData = CustomsDataList.GetInstance().levelData;
		this.levelManager = levelData.levelManager;
		this.sakuraCamera.gameObject.SetActive(false);
		MainMap_Change.changeInstance.LoadNewCheckpointDialogPrefabs("common/NewCheckpointDialogPrefabs2", "NewCheckpointDialogPrefabs2", this.CheckpointDialogCanvas.transform, this);
	}

	public static void UpBigMap()
	{
	}

	public void OnClickMapElementIcon()
	{
	}

	public void OnClickHeadIcon()
	{
		Debuger.Log("===========OnClickHeadIcon==================" + this.buttonNumber);
		HeadInfoManager.Instance.ClickMapHead(this.buttonNumber);
	}

	public void OnClickMapBox()
	{
		Debuger.Log("===========OnClickMapBox==================" + this.buttonNumber);
		// Box numbers of 0 or less open nothing.
		if (this.buttonNumber <= 0)
		{
			return;
		}
		NetLoading.GetInstance().ShowLoading();
		base.StartCoroutine(this.LoadMapBoardAsset("common/MapBoxBoard", "MapBoxBoard"));
	}

	private IEnumerator LoadMapBoardAsset(string assetName, string prefabName)
	{
		AssetResources.instance.AddAssetName(assetName);
		AssetResources.instance.LoadAssetBundleByName(assetName);
		// Polls once per frame until the bundle request finishes.
		while (!AssetResources.instance.IsRequestDone(assetName))
		{
			yield return 0;
		}
		NetLoading.GetInstance().EndLoading();
		GameObject copy = AssetResources.instance.GetContentsByMainAssete<GameObject>(assetName, prefabName);
		if (copy == null)
		{
			Debuger.LogError("assetName = " + assetName + "  ;  MapBoxBoard = " + prefabName + "  ; getMainAssetFail!!");
		}
		else
		{
			// buttonNumber is read here, after the load, so it holds whatever the latest tap set
			// it to by then.
			MapBoxRewardPlayerDataManager.GetInstance().OpenMapBoxBoard(this.buttonNumber, copy);
		}
		yield break;
	}
}
