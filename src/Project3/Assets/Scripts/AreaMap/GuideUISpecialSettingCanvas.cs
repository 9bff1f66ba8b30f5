/*
 * Each time it is enabled, makes the parent's Canvas, if there is one, override sorting at order
 * 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class GuideUISpecialSettingCanvas : MonoBehaviour
{
	void OnEnable ()
	{
		if (transform.parent == null) {
			return;
		}

		Canvas canvas = transform.parent.GetComponent <Canvas>();
		if (canvas == null) {
			return;
		}

		canvas.overrideSorting = true;canvas.sortingOrder = 1;
	}
}
