// Stand-in for UnityEngine.UI.GraphicRaycaster: marks a canvas as receiving pointer events.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class GraphicRaycaster : UIBehaviour
    {
    }
}
