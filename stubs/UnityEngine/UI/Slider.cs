// Stand-in for UnityEngine.UI.Slider: keeps its value within its range (0 to 1, which src never changes); a change calls
// onValueChanged (which a prefab wires).
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float>
        {
        }

        float valueKept;

        SliderEvent onValueChangedEvent = new SliderEvent();

        public SliderEvent onValueChanged
        {
            get { return onValueChangedEvent; }
        }

        public float value
        {
            get { return valueKept; }
            set
            {
                float old = valueKept;
                valueKept = System.Math.Clamp(value, 0f, 1f);
                if (valueKept != old)
                {
                    onValueChangedEvent.Invoke(valueKept);
                }
            }
        }
    }
}
