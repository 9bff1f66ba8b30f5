using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Test screen of the Weibo SDK: shows the last answer the SDK sent back.
/// </summary>
public class TestSNG : MonoBehaviour {

	public Text debugText;

	static TestSNG _instance = null;

	void Awake () {
		_instance = this;
	}

	void OnDestroy () {
		if (_instance == this) {
			_instance = null;
		}
	}

	public static void DebugText (string text) {
		WelrotroLog.Debug ("TestSNG : " + text);
		if (_instance != null) {
			_instance.debugText.text = text;
		}
	}
}
