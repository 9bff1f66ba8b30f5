// Stand-in for UnityEngine.UI.Text (Unity's UI text component): keeps its values.
namespace UnityEngine.UI
{
    public class Text : Graphic
    {
        string textValue = "";

        // Unity keeps an empty string, never null.
        public string text
        {
            get { return textValue; }
            set { textValue = value ?? ""; }
        }

        public Font font { get; set; }

        public int fontSize { get; set; } = 14;

        public int resizeTextMaxSize { get; set; } = 40;

        // No font is drawn here, so the text is measured simply: a full-width character
        // (CJK and beyond) is fontSize wide, any other half of that; the widest line counts.
        public float preferredWidth
        {
            get
            {
                float widest = 0f;
                float width = 0f;
                foreach (char ch in textValue)
                {
                    if (ch == '\n')
                    {
                        widest = System.Math.Max(widest, width);
                        width = 0f;
                        continue;
                    }
                    width += ch >= '\u2E80' ? fontSize : fontSize * 0.5f;
                }
                return System.Math.Max(widest, width);
            }
        }

        // One fontSize per line.
        public float preferredHeight
        {
            get
            {
                if (textValue.Length == 0)
                {
                    return 0f;
                }
                return textValue.Split('\n').Length * (float)fontSize;
            }
        }

        // Would rebuild the text mesh after the font texture changed; nothing is drawn here.
        public void FontTextureChanged()
        {
        }
    }
}
