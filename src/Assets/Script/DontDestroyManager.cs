/*
 * Keeps a static list of objects marked DontDestroyOnLoad, so they can be destroyed one by one or
 * all at once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DontDestroyManager {

	private static IList<GameObject> dontDestroyList = new List<GameObject>();

	public static void AddDontDestroy(GameObject gameObject)
	{
		if (gameObject == null) {
			return;
		}
		dontDestroyList.Add(gameObject);
		GameObject.DontDestroyOnLoad(gameObject);
	}

	public static void RemoveDontDestroy(GameObject gameObject, bool destroy = true)
	{
		if (gameObject == null) {
			return;
		}

		// Removing does not undo DontDestroyOnLoad; with destroy false, the object stays
		// persistent but is no longer tracked.
		dontDestroyList.Remove(gameObject);
		if (destroy) {
			GameObject.Destroy(gameObject);
		}
	}

	public static void ClearDontDestroys(bool destroy = true)
	{
		// Walks backwards so RemoveAt keeps the remaining indices valid; entries already destroyed
		// are skipped but still removed.
		for (int i = dontDestroyList.Count - 1; i >= 0; --i) {
			if (destroy && dontDestroyList[i] != null) {
				GameObject.Destroy(dontDestroyList[i]);
			}
			dontDestroyList.RemoveAt(i);
		}
		dontDestroyList.Clear();
	}
}
