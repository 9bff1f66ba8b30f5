// Stand-in for UnityEngine.UI.ScrollRect: a scroll view; only switched on and off by src.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ScrollRect : UIBehaviour
    {
    }
}
