using UnityEngine;

/// <summary>
/// The "waiting for the server" mask over the whole screen, and the bigger game loading
/// mask shown while the game goes between the map and a battle.
/// </summary>
public class NetLoading {

	static NetLoading _instance = null;

	public static NetLoading GetInstance(){
		if (_instance == null) {
			_instance = new NetLoading ();
		}
		return _instance;
	}

	GameObject loading;

	GameObject gameLoading;

	// shows the waiting mask; it stays until EndLoading
	public void ShowLoading()
	{
		if (loading == null) {
			loading = CreateMask ("Prefabs/NetLoading");
		}
		loading.SetActive (true);
	}

	public void EndLoading()
	{
		if (loading != null) {
			Object.Destroy (loading);
		}
		loading = null;
	}

	// the waiting mask while it shows, else null
	public GameObject GetLoading()
	{
		return loading;
	}

	// shows the game loading mask; showAnimation: play its waiting animation
	public void ShowGameLoading(bool showAnimation)
	{
		if (gameLoading == null) {
			gameLoading = CreateMask ("Prefabs/GameLoading");
		}
		gameLoading.SetActive (true);
		LoadingAnim loadingAnim = gameLoading.GetComponentInChildren<LoadingAnim> ();
		if (loadingAnim != null) {
			loadingAnim.SetLoadingAnim (showAnimation);
		}
	}

	public void EndGameLoading()
	{
		if (gameLoading != null) {
			Object.Destroy (gameLoading);
		}
		gameLoading = null;
	}

	// the masks carry their own canvas and outlive a scene change
	GameObject CreateMask(string path)
	{
		GameObject prefab = (GameObject)Resources.Load (path);
		GameObject mask = (GameObject)Object.Instantiate (prefab);
		mask.name = prefab.name;
		Object.DontDestroyOnLoad (mask);
		return mask;
	}
}
