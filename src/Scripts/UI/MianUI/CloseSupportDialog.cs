/*
 * Shows the localized support text. When ButtonClick gets an object with the close button's name,
 * it plays the close sound and spawns `prefabs` in this dialog's place, as a sibling at local
 * origin and unit scale. It then destroys this dialog.
 */
using UnityEngine;
using UnityEngine.UI;
using WelroTro;

public class CloseSupportDialog : MonoBehaviour {
    public GameObject closeBtn;
    public GameObject prefabs;
    public Text biaoti;
    public Text neirong;

	// Use this for initialization
	void Start () {

        string str = WelrotroLanguage.GetInstance().GetText("Support_details");
        neirong.text =  str + string.Empty ;

    }

    public void ButtonClick(GameObject obj)
    {
        // Buttons are matched by name, not by reference.
        if (closeBtn.name.Equals(obj.name))
        {
            WelrotroAudioSource.GetInstance().PlaySoundOnName("UI_Close");
            GameObject go = Instantiate(prefabs, this.transform.position, this.transform.rotation) as GameObject;
            go.transform.SetParent(this.gameObject.transform.parent);
            go.transform.localPosition = new Vector3(0, 0, 0);
            go.transform.localScale = new Vector3(1, 1, 1);
            Destroy(this.gameObject);
        }
       
    }
}
