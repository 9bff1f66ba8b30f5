// Stand-in for UnityEngine.CanvasGroup: src only holds references to it.
namespace UnityEngine
{
    public sealed class CanvasGroup : Behaviour
    {
    }
}
