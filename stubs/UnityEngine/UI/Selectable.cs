// Stand-in for UnityEngine.UI.Selectable: the base of the UI controls (interactable, pressed state, target graphic).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        public enum Transition
        {
            None,
            ColorTint,
            SpriteSwap,
            Animation
        }

        Graphic targetGraphicRef;
        bool pointerDown;

        public bool interactable { get; set; } = true;

        public Transition transition { get; set; } = Transition.ColorTint;

        // Unity takes the control's own Graphic when none was set.
        public Graphic targetGraphic
        {
            get
            {
                if (targetGraphicRef == null)
                {
                    targetGraphicRef = GetComponent<Graphic>();
                }
                return targetGraphicRef;
            }
            set { targetGraphicRef = value; }
        }

        // The target graphic as an Image (a placeholder control is given its Image here).
        public Image image
        {
            get
            {
                if (targetGraphic == null)
                {
                    targetGraphicRef = GetComponent<Image>();
                }
                return targetGraphicRef as Image;
            }
            set { targetGraphicRef = value; }
        }

        public virtual bool IsInteractable()
        {
            return interactable;
        }

        protected bool IsPressed()
        {
            return isActiveAndEnabled && IsInteractable() && pointerDown;
        }

        // A press selects the control and holds it pressed until the pointer is released.
        public virtual void OnPointerDown(PointerEventData eventData)
        {
            if (IsInteractable())
            {
                EventSystem.current.SetSelectedGameObject(gameObject);
            }
            pointerDown = true;
        }

        public virtual void OnPointerUp(PointerEventData eventData)
        {
            pointerDown = false;
        }
    }
}
