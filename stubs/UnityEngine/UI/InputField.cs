// Stand-in for UnityEngine.UI.InputField: keeps its text; onEndEdit is invoked by whoever ends the editing.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class InputField : Selectable
    {
        string textValue = "";
        UnityEvent<string> onEndEditEvent = new UnityEvent<string>();

        public string text
        {
            get { return textValue; }
            set { textValue = value ?? ""; }
        }

        public UnityEvent<string> onEndEdit
        {
            get { return onEndEditEvent; }
            set { onEndEditEvent = value; }
        }
    }
}
