// Stand-in for UnityEngine.RenderSettings (the scene's render settings): keeps what is set.
namespace UnityEngine
{
    public static class RenderSettings
    {
        public static bool fog { get; set; }
    }
}
