/*
 * Keeps one shared instance of this component, reusing the cached one, else one found in the
 * scene, else one on a new GameObject.
 */
using UnityEngine;

public class BlockSmatSelectManager : MonoBehaviour {
	private	BlockManager	blockManager;
	private	BlockEvent		blockEvent;

	private static BlockSmatSelectManager _instance = null;
	public static BlockSmatSelectManager GetInstance()
	{
		if (_instance == null) {
			_instance = FindObjectOfType<BlockSmatSelectManager> ();
			if (_instance == null) {
				_instance = new GameObject ("BlockSmatSelectManager").AddComponent<BlockSmatSelectManager> ();
			}
		}
		return _instance;
	}
}
