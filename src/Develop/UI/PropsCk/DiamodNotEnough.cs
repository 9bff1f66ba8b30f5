/*
 * Offers a diamond package when the player lacks diamonds. Check fills the title and button with
 * localized text and shows the diamond and price values of store entry 7. Sure adds that entry's
 * diamonds to the player and closes, and Close only closes.
 */
using UnityEngine;
using WelroTro.Data.PlayerData;
using UnityEngine.UI;
using WelroTro;

public class DiamodNotEnough : MonoBehaviour {

	// Use this for initialization

    public Text RmbText;

    public Text DiamodText;

    public Text BiaoTiText;

    public Text BtnText;

    private StoreData data;
	void Start () 
	{
        Check();
	}

	// Update is called once per frame
	void Update () {
	
	}

    public void Check()
    {
        string ktl = WelrotroLanguage.GetInstance().GetText("Item_no_gold_tip");
        string mmm = WelrotroLanguage.GetInstance().GetText("Item_buy");
        this.BtnText.text = mmm;

        this.BiaoTiText.text = ktl;

        data = StoreDataList.GetInstance().GetStoreData(7);
        this.DiamodText.text = data.Diamond+"";
        this.RmbText.text = data.Rmb + "";
    
    }

    public void Close()
    {
        Destroy(this.gameObject);
    }

    public void Sure()
    {

      // Uses the store entry loaded by Check in Start, so Sure relies on Start having run.
      PlayerInfo.instance.playerData.addPlayerDiamonds(data.Diamond);

        Destroy(this.gameObject);
    }
}
