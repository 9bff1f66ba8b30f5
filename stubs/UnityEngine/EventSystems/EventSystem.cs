// Stand-in for UnityEngine.EventSystems.EventSystem: the scene's input event system and its selection.
namespace UnityEngine.EventSystems
{
    public class EventSystem : UIBehaviour
    {
        static EventSystem currentSystem;

        // A Unity scene holds one; here one is made when first asked for.
        public static EventSystem current
        {
            get
            {
                if (currentSystem == null)
                {
                    currentSystem = new GameObject("EventSystem").AddComponent<EventSystem>();
                }
                return currentSystem;
            }
        }

        public GameObject currentSelectedGameObject { get; private set; }

        // The input side (a press on a Selectable, or elsewhere) changes the selection through this.
        public void SetSelectedGameObject(GameObject selected)
        {
            currentSelectedGameObject = selected;
        }

        void OnEnable()
        {
            currentSystem = this;
        }

        void OnDisable()
        {
            if (currentSystem == this)
            {
                currentSystem = null;
            }
        }
    }
}
