/*
 * Popup that, on exchange, closes any open checkpoint dialog and itself, then asks the main map to
 * go to gold.
 */
using UnityEngine;
using UnityEngine.UI;

public class GoldTip : MonoBehaviour {

	public Text info;
	void Start () {
	
	}

	public void OnClickClose()
	{
		Destroy(gameObject);
	}

	public void OnClickExChange()
	{

		if (NewCheckpointDialog.Instance != null) {
			Destroy (NewCheckpointDialog.Instance.gameObject);
		}

		Destroy(gameObject);
		MainMap_Change.changeInstance.GotoGold();
	}
}
