/*
 * Destroys destroyGameObject when it is set, and its own GameObject otherwise.
 */
using UnityEngine;

public class OnceAni : MonoBehaviour {
	
	public GameObject destroyGameObject;
	
	public void DestroySelf()
	{
		if (destroyGameObject == null) {
			Destroy(gameObject);
		} else {
			Destroy(destroyGameObject);
		}
	}
}
