/*
 * Handles the share popup's buttons by matching the clicked object's name. Confirm plays a sound
 * and saves PLAYER_CLICK_SHARE as 1, so PopUpDialog stops offering this popup. It then runs the
 * same sale-popup test as PopUpDialog before destroying itself. Cancel plays a sound and closes.
 */
using UnityEngine;
using WelroTro;
using WelroTro.Data.PlayerData;

public class ShareDialog : MonoBehaviour {

    public GameObject BuydiscountPrefabs;
    public GameObject SureBtn;
    public GameObject CancelBtn;
    public int[] listBuy;

    public void ButtonClick(GameObject obj)
    {
        if (SureBtn.name.Equals(obj.name))
        {
            WelrotroAudioSource.GetInstance().PlaySoundOnName("UI_Click_Yes");
            WelrotroSave.SetInt("PLAYER_CLICK_SHARE", 1, true);
            check();
            Destroy(this.gameObject);
        }

        if (CancelBtn.name.Equals(obj.name))
        {
            WelrotroAudioSource.GetInstance().PlaySoundOnName("UI_Close");
            Destroy(this.gameObject);
        }
    }


    public void salePrefabs()
    {
        GameObject gameObject = (GameObject)GameObject.Instantiate(BuydiscountPrefabs, this.transform.position, this.transform.rotation);
        // Parents the sale popup to this dialog's parent rather than to the dialog, so it outlives
        // the Destroy that follows in ButtonClick.
        gameObject.transform.SetParent(this.gameObject.transform.parent);
        gameObject.transform.localScale = new Vector3(1, 1, 1);
        gameObject.transform.localPosition = new Vector3(0, 0, 0);
    }

    public void check()
    {
        if (WelrotroSave.GetInt("PLAYER_CLICK_PREFERENTIAL") == 0)
        {
            PopupData datax = new PopupData();
            datax.pupData("SaleAvailable");
            listBuy = datax.levels;
            if (datax.appear == 1)
            {
                for (int i = 0; i < listBuy.Length; i++)
                {
                    // Spawns one sale popup for each levels entry equal to maxLevel.
                    if (PlayerInfo.instance.playerData.maxLevel == datax.levels[i])
                    {
                        salePrefabs();
                    }
                }
            }
        }
    }
}
