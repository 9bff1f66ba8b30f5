// Stand-in for UnityEngine.UI.ContentSizeFitter: its fit modes are left unconstrained, so laying out changes nothing.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ContentSizeFitter : UIBehaviour
    {
        public void SetLayoutHorizontal()
        {
        }

        public void SetLayoutVertical()
        {
        }
    }
}
