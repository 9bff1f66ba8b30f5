// Stand-in for UnityEngine.Bounds (Unity's axis-aligned box): keeps its center and size.
namespace UnityEngine
{
    public struct Bounds
    {
        internal readonly Vector3 center;

        internal Bounds(Vector3 center, Vector3 size)
        {
            this.center = center;
            this.size = size;
        }

        public Vector3 size { get; }
    }
}
