// Stand-in for UnityEngine.UI.Slider: keeps its value within its range (0 to 1, which src never changes).
namespace UnityEngine.UI
{
    public class Slider : Selectable
    {
        float valueKept;

        public float value
        {
            get { return valueKept; }
            set { valueKept = System.Math.Clamp(value, 0f, 1f); }
        }
    }
}
