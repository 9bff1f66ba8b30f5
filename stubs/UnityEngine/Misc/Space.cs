// Stand-in for UnityEngine.Space (world or local coordinates).
namespace UnityEngine
{
    public enum Space
    {
        World,
        Self
    }
}
