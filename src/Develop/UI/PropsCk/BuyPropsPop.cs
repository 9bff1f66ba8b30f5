/*
 * Purchase popup for a single item. Accept receives the PropData and the owning PropsPrefabDialog,
 * and must be called before Start, because check reads data. The player picks a quantity in mum
 * with the plus and minus buttons, and Diamond shows mum times Item_Cost_Diamond. Confirming
 * records the quantity, then either opens the diamond-purchase panel when diamonds are short, or
 * deducts the cost, notifies the owning dialog and closes.
 */
using UnityEngine;
using WelroTro.Data.PlayerData;
using UnityEngine.UI;
using WelroTro;

public class BuyPropsPop : MonoBehaviour {
    public Text biaoTi;
    public Sprite jian1;
    public Sprite jian2;
    public Sprite jia1;
    public Sprite jia2;
    public Text Diamond;
    public GameObject buyPlane;
    /// <summary>
    /// Chosen quantity. It starts at 1 and can go down to 0 with the minus button.
    /// </summary>
    private int mum=1;
	// Use this for initialization
	void Start () {
        string a= WelrotroLanguage.GetInstance().GetText("Item_is_buy");

        this.biaoTi.text = a;
        mum = 1;
        check();
	}


    void OnMouseDown()
    {
        jian.sprite = jian1;
        jia.sprite = jia1;
        Debuger.Log("down");
    }

    void OnMouseUp()
    {

        jian.sprite = jian2;
        jia.sprite = jia2;
        Debuger.Log("up");
    }

    void Update()
    {

        // Example: 50 diamonds, a cost of 20 and mum 3 give 50 - 60 < 0, so the cost turns red.
        if (PlayerInfo.instance.playerData.playerDiamonds - data.Item_Cost_Diamond * mum < 0)
        {
            Diamond.color = Color.red;
        }
        else {
            Diamond.color = Color.white;
        }
	}
    public Text number;
    public PropData data;

    public void Accept(PropData pro, PropsPrefabDialog dialog)
    {
        this.data = pro;
        this.propdialog = dialog;
    }
    public Image jian;
    public Image jia;

    public PropsPrefabDialog propdialog;

    public void check()
    {
        // Resets the shown count to 1 only when PropCkDataList has no stored count for this item.
        if (PropCkDataList.GetInstance().GetBuyNumber(data.Item_ID) == 0)
        {
            this.number.text = 1 + "";
        }
        Diamond.text = this.data.Item_Cost_Diamond+"";
    }

    /// <summary>
    /// 增加购买数
    /// </summary>
    public void AddOnClick()
    {
        // Tests the current quantity before adding one. With 50 diamonds and a cost of 20, mum 2
        // passes and becomes 3, while at 3 this test opens the purchase panel instead.
        if (PlayerInfo.instance.playerData.playerDiamonds - data.Item_Cost_Diamond * mum < 0)
        {
            BuyDiamod();
            return;
        }

        mum++;
        number.text= mum + "";
        Diamond.text = mum* data.Item_Cost_Diamond+"";
    }

    /// <summary>
    /// 减少购买数
    /// </summary>
    public void AjjOnClick()
    {

        // At 0 the label is rewritten and mum stays at 0.
        if (mum == 0)
        {
            number.text = 0 + "";
            return;
        }
        mum--;
        number.text = mum + "";
        Diamond.text = (mum * data.Item_Cost_Diamond) + "";
    }

    /// <summary>
    /// 退出弹出窗口
    /// </summary>
    public void exit()
    {


        Destroy(this.gameObject);
    }


    public void BuyDiamod()
    {
        GameObject gameObject = (GameObject)GameObject.Instantiate(buyPlane) as GameObject;
        // Attached to this popup's parent, so it appears beside the popup rather than inside it.
        gameObject.transform.SetParent(this.gameObject.transform.parent);
        gameObject.transform.localPosition = new Vector3(0, 0, 0);
        gameObject.transform.localScale = new Vector3(1, 1, 1);
    }
    public void  destry()
    {
       
        // The quantity is stored before the affordability test, so it is recorded even when the
        // purchase panel opens instead.
        PropCkDataList.GetInstance().SetBuyNum(this.data.Item_ID, this.mum);

        if (PlayerInfo.instance.playerData.playerDiamonds - data.Item_Cost_Diamond * mum < 0)
        {
            BuyDiamod();
            return;
        }

        // A negative amount is passed so that addPlayerDiamonds deducts the total cost.
        PlayerInfo.instance.playerData.addPlayerDiamonds(-this.data.Item_Cost_Diamond * mum);
        
        propdialog.buypropback();
        Destroy(this.gameObject);
    }

}
