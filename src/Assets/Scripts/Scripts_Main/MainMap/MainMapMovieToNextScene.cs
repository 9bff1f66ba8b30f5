/*
 * Replaces the current scene with the named one through Application.LoadLevel.
 */
using UnityEngine;

public class MainMapMovieToNextScene : MonoBehaviour
{
    public void ToNextScene(string sceneName)
    {
        Application.LoadLevel (sceneName);
    }
}
