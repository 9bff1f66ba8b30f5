// Stand-in for UnityEngine.UI.Button: a click on an active, interactable button invokes onClick.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Button : Selectable, IPointerClickHandler
    {
        UnityEvent onClickEvent = new UnityEvent();

        public UnityEvent onClick
        {
            get { return onClickEvent; }
            set { onClickEvent = value; }
        }

        // The click path of the pointer: calls the listeners unless the button is off or not interactable.
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (!isActiveAndEnabled || !IsInteractable())
            {
                return;
            }
            onClickEvent.Invoke();
        }
    }
}
