/*
 * Toggles this GameObject's active state: HiddenInfoShow turns it off and VisibleInfoShow turns it
 * on again.
 */
using UnityEngine;

/// <summary>
/// 左上角玩家池
/// </summary>
public class PlayerInfoManager : MonoBehaviour {

    public Canvas PlayerInfoCanvas;

    public void HiddenInfoShow()
    {
        this.gameObject.SetActive(false);
    }

    public void VisibleInfoShow()
    {
        this.gameObject.SetActive(true);
    }
}
