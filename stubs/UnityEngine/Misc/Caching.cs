// Stand-in for UnityEngine.Caching (Unity's cache of downloaded asset packs): nothing is cached here, so nothing is found in it.
namespace UnityEngine
{
    public static class Caching
    {
        public static bool ready
        {
            get { return true; }
        }

        public static bool CleanCache()
        {
            return true;
        }

        public static bool IsVersionCached(string url, int version)
        {
            return false;
        }

        public static bool MarkAsUsed(string url, int version)
        {
            return false;
        }
    }
}
