// Stand-in for UnityEngine.UI.GridLayoutGroup: keeps its cell size, spacing, padding and axis.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class GridLayoutGroup : UIBehaviour
    {
        public enum Axis
        {
            Horizontal,
            Vertical
        }

        public RectOffset padding { get; set; } = new RectOffset();

        public Vector2 cellSize { get; set; } = new Vector2(100f, 100f);

        public Vector2 spacing { get; set; } = Vector2.zero;

        public Axis startAxis { get; set; } = Axis.Horizontal;

        public int constraintCount { get; set; } = 2;
    }
}
