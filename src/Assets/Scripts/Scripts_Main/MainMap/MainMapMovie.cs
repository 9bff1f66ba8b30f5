/*
 * Each pointer press on this object starts or stops moving moveTransform along local z at
 * moveSpeed units per second.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MainMapMovie : MonoBehaviour, IPointerDownHandler
{
    public Transform moveTransform;

    public static float moveSpeed = 10.0f;

    private bool isMoving;

    public void OnPointerDown(PointerEventData eventData)
    {
        isMoving = !isMoving;
    }
	
    void Update () {
        if (isMoving)
        {
            moveTransform.localPosition += new Vector3 (0, 0, moveSpeed * Time.deltaTime);
        }
    }
}
