/*
 * Shows or hides the share entry each time this object is enabled, according to the player's
 * isOpenWeixinShare flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShareAwardActive : MonoBehaviour {

    public  GameObject share;

    void Start()
    {
    }

    void OnEnable()
    {
        SetShareState(WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.isOpenWeixinShare);
    }

    public void SetShareState(bool status)
    {
        if (status)
        {
            share.SetActive(true);
        }
        else
        {
            share.SetActive(false);
        }
    }
}
