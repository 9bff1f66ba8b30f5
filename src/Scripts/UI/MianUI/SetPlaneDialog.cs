/*
 * Acts as the settings panel. Start fills the localized labels and copies the player's music and
 * sound flags into Qmusic and Qvoice, showing the StopMusic and StopVoice overlays when a flag is
 * off. ButtonClick matches the clicked object by name. Close destroys the panel. The credits,
 * support, social and languages buttons each replace the panel with their prefab. The music and
 * voice buttons toggle the audio and write the new state back to playerData.
 */
using UnityEngine;
using UnityEngine.UI;
using WelroTro;

public class SetPlaneDialog : MonoBehaviour {
    public GameObject CloseBtn;
    public GameObject Credits;
    public GameObject Support;
    public GameObject Social;
    public GameObject Languages;
    public GameObject music;
    public GameObject voice;
    public GameObject StopMusic;
    public GameObject StopVoice;
    public GameObject CreditsPrefab;
    public GameObject SupportPrefab;
    public GameObject LanguagesPrefab;
    public GameObject SocialPrefab;


    public bool Qmusic;
    public bool Qvoice;
    public Text seting;
    public Text Creditname;
    public Text Supporname;
    public Text Socialname;
    public Text langename;

    // Use this for initialization   
    public void Start()
    {

        string set = WelrotroLanguage.GetInstance().GetText("Settings_name");
        seting.text = set + string.Empty;

        string Credit = WelrotroLanguage.GetInstance().GetText("Credits_btn");
        Creditname.text = Credit + string.Empty;

        string Support = WelrotroLanguage.GetInstance().GetText("Support_btn");
        Supporname.text = Support + string.Empty;

        // The locals named Support and Social shadow the fields of the same name only inside
        // Start; ButtonClick uses the fields.
        string Social = WelrotroLanguage.GetInstance().GetText("Social_btn");
        Socialname.text = Social + string.Empty;

        string Language = WelrotroLanguage.GetInstance().GetText("Languages_btn");
        langename.text = Language + string.Empty;


        // Qmusic and Qvoice mirror playerData so that ButtonClick can toggle without reading the
        // flags again; each overlay is active exactly when its flag is false.
        if (WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.playerMusic)
        {

            Qmusic = true;
            StopMusic.SetActive(false);

        }
        else
        {
            Qmusic = false;
            StopMusic.SetActive(true);
        }
        if (WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.playerSound)
        {

            Qvoice = true;
            StopVoice.SetActive(false);

        }
        else
        {
            Qvoice = false;
            StopVoice.SetActive(true);
        }

    }


    /// <summary>
    /// The checks are independent ifs, not else-ifs, and Destroy only takes effect at the end of
    /// the frame, so the remaining name checks still run after a match.
    /// </summary>
    public void ButtonClick(GameObject obj)
    {
        if (CloseBtn.name.Equals(obj.name))
        {
            WelrotroAudioSource.GetInstance().PlaySoundOnName("UI_Close");
            Destroy(this.gameObject);
        }
        if (Credits.name.Equals(obj.name))
        {
            GameObject go = Instantiate(CreditsPrefab, this.transform.position, this.transform.rotation) as GameObject;
            go.transform.SetParent(this.gameObject.transform.parent);
            // Sub-dialogs are spawned as siblings of this panel at local origin with 1.05 scale on
            // x and y, and this panel is then removed.
            go.transform.localScale = new Vector3(1.05f, 1.05f, 1);
            go.transform.localPosition = new Vector3(0, 0, 0);
            Destroy(this.gameObject);
        }

        if (Support.name.Equals(obj.name))
        {
            GameObject go = Instantiate(SupportPrefab, this.transform.position, this.transform.rotation) as GameObject;
            go.transform.SetParent(this.gameObject.transform.parent);
            go.transform.localScale = new Vector3(1.05f, 1.05f, 1);
            go.transform.localPosition = new Vector3(0, 0, 0);
            Destroy(this.gameObject);
        }
        if (Social.name.Equals(obj.name))
        {
            GameObject go = Instantiate(SocialPrefab, this.transform.position, this.transform.rotation) as GameObject;
            go.transform.SetParent(this.gameObject.transform.parent);
            go.transform.localScale = new Vector3(1.05f, 1.05f, 1);
            go.transform.localPosition = new Vector3(0, 0, 0);
            Destroy(this.gameObject);
        }

        if (Languages.name.Equals(obj.name))
        {
            GameObject go = Instantiate(LanguagesPrefab, this.transform.position, this.transform.rotation) as GameObject;
            go.transform.SetParent(this.gameObject.transform.parent);
            go.transform.localScale = new Vector3(1.05f, 1.05f, 1);
            go.transform.localPosition = new Vector3(0, 0, 0);
            Destroy(this.gameObject);
        }

        // Each click flips Qmusic, the overlay, DynamicMusic and playerMusic together, so all four
        // stay in step.
        if (music.name.Equals(obj.name))
        {
            if (Qmusic == true)
            {
                WelrotroAudioSource.GetInstance().PlaySoundOnName("UI_Click_Yes");
                StopMusic.SetActive(true);
                WelrotroAudioSource.GetInstance().DynamicMusic(false);
                WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.playerMusic = false;
                WelrotroLog.Debug("musicStop");
                Qmusic = false;
            }
            else
            {
                StopMusic.SetActive(false);
                WelrotroAudioSource.GetInstance().PlaySoundOnName("UI_Click_Yes");
                WelrotroAudioSource.GetInstance().DynamicMusic(true);
                WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.playerMusic = true;
                WelrotroLog.Debug("musiccontine");
                Qmusic = true;
            }

        }

        // Sound is toggled through DynamicSound with 0 for off and 1 for on, and the same value is
        // saved to playerSound.
        if (voice.name.Equals(obj.name))
        {
            if (Qvoice == true)
            {
                WelrotroAudioSource.GetInstance().PlaySoundOnName("UI_Click_Yes");
                StopVoice.SetActive(true);
                WelrotroAudioSource.GetInstance().DynamicSound(0f);
                WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.playerSound = false;
                WelrotroLog.Debug("soundStop");
                Qvoice = false;

            }
            else
            {
                WelrotroAudioSource.GetInstance().PlaySoundOnName("UI_Click_Yes");
                StopVoice.SetActive(false);
                WelrotroAudioSource.GetInstance().DynamicSound(1f);
                WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.playerSound = true;
                WelrotroLog.Debug("soundContine");
                Qvoice = true;
            }

        }
    }



}
