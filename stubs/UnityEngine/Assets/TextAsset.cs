// Stand-in for UnityEngine.TextAsset (Unity's text file asset): holds the file's text.
namespace UnityEngine
{
    public class TextAsset : Object
    {
        public TextAsset() : this(string.Empty)
        {
        }

        public TextAsset(string text)
        {
            this.text = text ?? string.Empty;
        }

        public string text { get; }

        // As in Unity, a TextAsset prints as its text; the game's CSV reader relies on it.
        public override string ToString()
        {
            return text;
        }
    }
}
