/*
 * Handles the dialog's two buttons by matching the clicked object's name. Confirm saves
 * PLAYER_CLICK_PREFERENTIAL as 1, which stops PopUpDialog and ShareDialog from spawning the sale
 * popup again. Both buttons play a sound and destroy the dialog.
 */
using UnityEngine;
using WelroTro;

public class BuydiscountDialog : MonoBehaviour {
    public GameObject SureBtn;
    public GameObject CancelBtn;
    public void ButtonClick(GameObject obj)
    {
        if (SureBtn.name.Equals(obj.name))
        {
            WelrotroAudioSource.GetInstance().PlaySoundOnName("UI_Click_Yes");
            WelrotroSave.SetInt("PLAYER_CLICK_PREFERENTIAL", 1, true);
            Destroy(this.gameObject);
        }

        if (CancelBtn.name.Equals(obj.name))
        {
            WelrotroAudioSource.GetInstance().PlaySoundOnName("UI_Close");
            Destroy(this.gameObject);
        }
    }
}
