using UnityEngine;

/// <summary>
/// Holds the main map of the world map screen: one map scene per 60 levels,
/// taken away while a battle runs and put back when the player returns.
/// </summary>
public class ChangeScene
{
	// levels on one map scene (MainMapCell.mapRootIndex = index * 60 + 1)
	public const int LevelsPerScene = 60;

	// the map scene prefabs, one per scene index
	public const string MainMapPath = "BigMap/Bigmap/MainMap_";

	private static int nowSceneIndex = -1;
	private static GameObject mainMapPrefab;
	private static int prefabSceneIndex = -1;
	private static GameObject nowMainMap;
	private static MainMapCell mainMapCell;
	private static TestMapMove mapMove;
	// a level record changed while the map was away
	private static bool levelDataChanged;

	public static int GetSceneIndexOfLevel(int levelID)
	{
		return Mathf.Max(levelID - 1, 0) / LevelsPerScene;
	}

	// the map scene shown now; at first the one holding the highest open level
	public static int GetNowSceneIndex()
	{
		if (nowSceneIndex < 0)
		{
			nowSceneIndex = GetSceneIndexOfLevel(LevelRecordDataList.GetInstance().GetMaxOpenLevel());
		}
		return nowSceneIndex;
	}

	public static MainMapCell GetMainMapCell()
	{
		if (nowMainMap == null)
		{
			return null;
		}
		return mainMapCell;
	}

	// the drag control of the map camera
	public static TestMapMove GetMapMove()
	{
		if (mapMove == null)
		{
			mapMove = Object.FindObjectOfType<TestMapMove>();
		}
		return mapMove;
	}

	// loads the prefab of the current map scene; refreshLevel: the level records may have changed (after a win)
	public static void LoadNowMainMapStatic(bool refreshLevel = true)
	{
		int index = GetNowSceneIndex();
		if (mainMapPrefab == null || prefabSceneIndex != index)
		{
			mainMapPrefab = Resources.Load(MainMapPath + index) as GameObject;
			prefabSceneIndex = index;
		}
		if (refreshLevel)
		{
			levelDataChanged = true;
		}
	}

	// puts the current map scene back on screen
	public static void AddNowMainMapStatic()
	{
		// the map back on screen ends the loading mask that covered the way back (a battle's close shows it first)
		NetLoading.GetInstance().EndGameLoading();
		// and takes away the win screen a won battle left over it (a root of its own, with its new-function panel), as the
		// battle scene that holds the failed screen is taken away on the way back from a loss
		MapLevelWin win = Object.FindObjectOfType<MapLevelWin>();
		if (win != null)
		{
			Object.Destroy(win.transform.root.gameObject);
		}
		if (nowMainMap == null)
		{
			LoadNowMainMapStatic(false);
			if (mainMapPrefab == null)
			{
				Debuger.LogError("main map not found: " + MainMapPath + prefabSceneIndex);
				return;
			}
			// made inactive and shown once held: the map cell's OnEnable looks the map up (its star boxes)
			mainMapPrefab.SetActive(false);
			nowMainMap = Object.Instantiate(mainMapPrefab) as GameObject;
			mainMapPrefab.SetActive(true);
			nowMainMap.name = mainMapPrefab.name;
			mainMapCell = nowMainMap.GetComponentInChildren<MainMapCell>(true);
			mapMove = null;
			// a new map sets its buttons up itself
			levelDataChanged = false;
			nowMainMap.SetActive(true);
			return;
		}
		nowMainMap.SetActive(true);
		if (levelDataChanged)
		{
			RefreshLevelData();
		}
	}

	// takes the map away (before a battle or another scene)
	public static void RemoveNowMainMapStatic()
	{
		if (nowMainMap != null)
		{
			Object.Destroy(nowMainMap);
		}
		nowMainMap = null;
		mainMapCell = null;
		mapMove = null;
	}

	public static void ShowMainMap()
	{
		if (nowMainMap == null)
		{
			AddNowMainMapStatic();
			return;
		}
		nowMainMap.SetActive(true);
	}

	public static void HiddenMainMap()
	{
		if (nowMainMap != null)
		{
			nowMainMap.SetActive(false);
		}
	}

	// moves on to the next map scene once its first level is open
	public static void TryToAfterScene()
	{
		int index = GetSceneIndexOfLevel(LevelRecordDataList.GetInstance().GetMaxOpenLevel());
		if (index <= GetNowSceneIndex())
		{
			return;
		}
		RemoveNowMainMapStatic();
		nowSceneIndex = index;
		LoadNowMainMapStatic(false);
		AddNowMainMapStatic();
	}

	// one level's record changed: redraw its button and the level it opens
	public static void ChangeLevelData(int levelID)
	{
		MainMapCell cell = GetMainMapCell();
		if (cell == null)
		{
			levelDataChanged = true;
			return;
		}
		int index = levelID - cell.mapRootIndex;
		cell.SetButtonStatus(index);
		cell.SetButtonStatus(index + 1);
		cell.CheckMaxLevelStatus();
	}

	// redraws every level button of the map
	public static void RefreshLevelData()
	{
		MainMapCell cell = GetMainMapCell();
		if (cell == null)
		{
			levelDataChanged = true;
			return;
		}
		levelDataChanged = false;
		cell.RefreshButtonStatus();
		cell.CheckMaxLevelStatus();
	}

	public static void TurnOffTouch()
	{
		TestMapMove move = GetMapMove();
		if (move != null)
		{
			move.On_Off = false;
			move.enabled = false;
		}
	}

	public static void TurnOnTouch()
	{
		TestMapMove move = GetMapMove();
		if (move != null)
		{
			move.enabled = true;
		}
	}

	// on logout: forget the map and the scene reached
	public static void ClearChangeScnene()
	{
		RemoveNowMainMapStatic();
		nowSceneIndex = -1;
		mainMapPrefab = null;
		prefabSceneIndex = -1;
		levelDataChanged = false;
	}
}
