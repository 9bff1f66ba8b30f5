/*
 * Hides its own GameObject when a pointer click reaches it through the EventSystem.
 */
using UnityEngine;
using UnityEngine.EventSystems;


public class UIBoardHiddenOnClick : MonoBehaviour, IPointerClickHandler {
	
	public void OnPointerClick(PointerEventData eventData) {
		gameObject.SetActive(false);
	}
}
