/*
 * Localizes a social-login panel's five labels on Start. When the close button is pressed, it
 * plays a sound and replaces the panel with a new instance of another prefab under the same
 * parent.
 */
using UnityEngine;
using UnityEngine.UI;
using WelroTro;

public class SetSocialDialog : MonoBehaviour
{
    public GameObject closeBtn;
    public GameObject prefabs;
    public Text biaoti;
    public Text weibo;
    public Text huode;
    public Text chongzhi;
    public Text shangchuan;
    void Start()
    {
        string biaoti1 = WelrotroLanguage.GetInstance().GetText("Social_title");
        // Appending an empty string turns a null lookup result into an empty label.
        biaoti.text = biaoti1 + "";
        string weibo1 = WelrotroLanguage.GetInstance().GetText("Social_login_btn");
        weibo.text = weibo1 + "";
        string huode1 = WelrotroLanguage.GetInstance().GetText("Social_login_details");
        huode.text = huode1 + "";
        string chongzhi1 = WelrotroLanguage.GetInstance().GetText("Social_Restore_Save_btn");
        chongzhi.text = chongzhi1+"";
        string shangchuan1 = WelrotroLanguage.GetInstance().GetText("Social_Upload_Save_btn");
        shangchuan.text = shangchuan1+"";
    }
    public void ButtonClick(GameObject obj)
    {
        // Buttons are told apart by GameObject name, so any object with the close button's name
        // triggers this.
        if (closeBtn.name.Equals(obj.name))
        {
            WelrotroAudioSource.GetInstance().PlaySoundOnName("UI_Close");
            GameObject prefab = Instantiate(prefabs, this.transform.position, this.transform.rotation) as GameObject;
            // The replacement takes this panel's parent before Destroy runs, and its local
            // position and scale are reset so it sits where the panel was.
            prefab.transform.SetParent(this.gameObject.transform.parent);
            prefab.transform.localPosition = new Vector3(0, 0, 0);
            prefab.transform.localScale = new Vector3(1, 1, 1);
            Destroy(this.gameObject);
        }
    }
}
