// Stand-in for UnityEngine.RectOffset: the padding of a layout group, four edges in pixels.
namespace UnityEngine
{
    public class RectOffset
    {
        public int left { get; set; }

        public int right { get; set; }

        public int top { get; set; }

        public int bottom { get; set; }
    }
}
