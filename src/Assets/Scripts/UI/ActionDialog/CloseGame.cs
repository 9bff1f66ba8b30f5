/*
 * Button handler that quits the application; the editor ignores Application.Quit.
 */
using UnityEngine;
using WelroTro;

public class CloseGame : MonoBehaviour
{

    public void QuitGame()
    {
        Application.Quit();
    }
}
