using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Hands the pointer events of a UI object to the delegates set on it: EventTriggerListener.Get(go).onClick = ...
/// </summary>
public class EventTriggerListener : MonoBehaviour, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler, IBeginDragHandler
{
	public delegate void VoidDelegate(GameObject go);

	public VoidDelegate onClick;
	public VoidDelegate onDown;
	public VoidDelegate onUp;
	public VoidDelegate onBegin;

	public static EventTriggerListener Get(GameObject go)
	{
		EventTriggerListener listener = go.GetComponent<EventTriggerListener>();
		if (listener == null)
		{
			listener = go.AddComponent<EventTriggerListener>();
		}
		return listener;
	}

	public void OnPointerClick(PointerEventData eventData)
	{
		if (onClick != null)
			onClick(gameObject);
	}

	public void OnPointerDown(PointerEventData eventData)
	{
		if (onDown != null)
			onDown(gameObject);
	}

	public void OnPointerUp(PointerEventData eventData)
	{
		if (onUp != null)
			onUp(gameObject);
	}

	public void OnBeginDrag(PointerEventData eventData)
	{
		if (onBegin != null)
			onBegin(gameObject);
	}
}
