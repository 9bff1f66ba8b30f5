// Stand-in for UnityEngine.Sprite (Unity's 2D image cut from a texture): keeps the texture and area it was made from.
namespace UnityEngine
{
    public class Sprite : Object
    {
        internal Texture2D texture;
        internal Rect rect;
        internal Vector2 pivot;

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture, rect = rect, pivot = pivot, name = string.Empty };
        }
    }
}
