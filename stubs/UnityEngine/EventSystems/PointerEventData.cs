// Stand-in for UnityEngine.EventSystems.PointerEventData: where the pointer is, handed to the handlers.
namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public PointerEventData(EventSystem eventSystem)
        {
        }

        public Vector2 position { get; set; }
    }
}
