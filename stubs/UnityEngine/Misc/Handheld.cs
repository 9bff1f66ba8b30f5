// Stand-in for UnityEngine.Handheld and FullScreenMovieControlMode (Unity's phone features): there is no movie player here, so a movie is not shown.
namespace UnityEngine
{
    public enum FullScreenMovieControlMode
    {
        CancelOnInput = 2
    }

    public static class Handheld
    {
        public static void PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode)
        {
        }
    }
}
