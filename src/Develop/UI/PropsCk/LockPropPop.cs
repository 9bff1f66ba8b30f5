/*
 * Confirms unlocking an item slot. Start parses the ItemPosOpen config into the static
 * PropAppearData.arrlist. Sure deducts OpenNumber diamonds from the entry at index 1, saves
 * PROPS_SECOND as 1, and calls the parent's PropsCk to unlock before closing. The close and cancel
 * buttons only destroy the popup.
 */
using UnityEngine;
using UnityEngine.UI;
using WelroTro;
using WelroTro.Data.PlayerData;

public class LockPropPop : MonoBehaviour {
    public GameObject Surebtn;

    public GameObject Closebtn;


    public GameObject Quxiaobtn;

    public GameObject jiesuo;

    public Text biaoti;

    public Text bt2;

    public GameObject nowProp;
    public PropsCk browe;
    private string choe;

    // Use this for initialization
    void Start()
    {
        PropAppearData b = new PropAppearData();
        b.pupData("ItemPosOpen");
        choe = WelrotroLanguage.GetInstance().GetText("Item_choose_title");
    }

    public void ButtonOnClick(GameObject obj)
    {
        
        if (Surebtn.name.Equals(obj.name))
        {
            // Reads the list that Start filled, and index 1 needs at least two comma-separated
            // entries in ItemPosOpen.
            PropApearData data= (PropApearData)PropAppearData.arrlist[1];
            PlayerInfo.instance.playerData.addPlayerDiamonds(-data.OpenNumber);
            WelrotroSave.SetInt("PROPS_SECOND", 1,true);
            // Looks up PropsCk on the direct parent only, so this popup must sit directly under
            // that object.
            browe = this.gameObject.transform.parent.GetComponent<PropsCk>();
            browe.jiesuodiaoyong();
             
            DestroyPrefab();
		}
		if (Closebtn.name.Equals(obj.name))
		{
          
            DestroyPrefab();
        }
		if (Quxiaobtn.name.Equals(obj.name))
		{
           
            DestroyPrefab();
        }
    }
    public void DestroyPrefab() {
        Destroy(this.gameObject);
    }
}
