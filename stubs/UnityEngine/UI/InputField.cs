// Stand-in for UnityEngine.UI.InputField: keeps its text and shows it in its text component (a Text of the prefab, given in a
// prefab's shape by its serialized name m_TextComponent), as Unity's does; onEndEdit is invoked by whoever ends the editing.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class InputField : Selectable
    {
        string textValue = "";
        Text m_TextComponent;
        UnityEvent<string> onEndEditEvent = new UnityEvent<string>();

        public string text
        {
            get { return textValue; }
            set
            {
                textValue = value ?? "";
                if (m_TextComponent != null)
                {
                    m_TextComponent.text = textValue;
                }
            }
        }

        public UnityEvent<string> onEndEdit
        {
            get { return onEndEditEvent; }
            set { onEndEditEvent = value; }
        }
    }
}
