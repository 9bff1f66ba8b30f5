/*
 * Popup exposing Sure and Cancel buttons; Close destroys it.
 */
using UnityEngine;
using UnityEngine.UI;

public class SureOrCencal : MonoBehaviour
{
	public Button Sure ;
	public Button Cancel;

	public void Close()
	{
		Destroy(gameObject);
	}

}
