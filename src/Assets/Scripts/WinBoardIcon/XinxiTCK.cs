/*
 * Popup that explains prop slot unlocking. xinxi stores the calling PropsCk, loads prop appearance
 * data, and picks a slot count of 2 or 3 for the message from the player's max level and a saved
 * flag. ButtoNClick passes a matching button press back to the PropsCk and closes the popup.
 */
using LitJson;
using UnityEngine;
using UnityEngine.UI;
using WelroTro;
using WelroTro.Data.PlayerData;



public class XinxiTCK : MonoBehaviour {
    public Text text;
    public GameObject Btn;
    public PropsCk ck;
    private PropApearData ApData;
    private PropApearData apData;
    
    // Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    public void xinxi(PropsCk a)
    {
        ck = a;
        PropAppearData prop = new PropAppearData();
        // pupData must fill the static PropAppearData.arrlist before its entries are read below.
        prop.pupData("ItemPosOpen");
        ApData = (PropApearData)PropAppearData.arrlist[2];
        apData = (PropApearData)PropAppearData.arrlist[1];
        string ss = WelrotroLanguage.GetInstance().GetText("Item_prop_select_tip1");
        string dd = WelrotroLanguage.GetInstance().GetText("Item_prop_select_tip2");
        // Below ApData's open level with PROPS_SECOND set gives 2; above it with the flag 0 also
        // gives 2; above it with the flag set gives 3. In any other case the text keeps its
        // previous value.
        if (PlayerInfo.instance.playerData.maxLevel < ApData.OpenNumber && WelrotroSave.GetInt("PROPS_SECOND") != 0)
        {
            text.text = ss + "2" + dd;
        }
        else if (PlayerInfo.instance.playerData.maxLevel > ApData.OpenNumber && WelrotroSave.GetInt("PROPS_SECOND") == 0)
        {
            text.text = ss + "2" + dd;
        }
        else if (PlayerInfo.instance.playerData.maxLevel > ApData.OpenNumber && WelrotroSave.GetInt("PROPS_SECOND") != 0)
        {
            text.text = ss + "3" + dd;
        }
       
    }
    public void ButtoNClick(GameObject obj)
    {
        // Acts only when the clicked object's name equals Btn's name; it calls kitte on the stored
        // PropsCk and then destroys this popup.
        if (Btn.name.Equals(obj.name))
        {
            ck.kitte();
            Destroy(this.gameObject);
        }
    }
}
