/*
 * Shows the stone count on an unowned character's card, taking the icon from the prop data. When
 * enough stones are held, one "held / needed" label is used; otherwise split labels nums[0] and
 * nums[1] are shown, with held as 0 when no count record exists.
 * CharacterListCharacterPanel.SetStone calls Init.
 */
using UnityEngine;
using UnityEngine.UI;
using WelroTro.Data.CharacterData;
using WelroTro.Data.PlayerData;

public class CharacterStone : MonoBehaviour {

    public Text num;
    public Image icon;

    public Text[] nums;



	// Use this for initialization
	void Start () {
	
	}

    public void Init(CharacterBasicData basic)
    {
        PropData Pdata = PropDataList.GetInstance().GetPropdata(basic.StoneID);
        PropCkData data = PropCkDataList.GetInstance().GetPropCkdata(basic.StoneID);
        if (Pdata != null)
        {
            icon.sprite = UnityEngine.Resources.Load("Texture/PropIcon/" + Pdata.Item_IconFileName, typeof(Sprite)) as Sprite;
        }
        if (data != null)
        {
            // For example, 25 held and 20 needed gives "25 / 20" in num, while 5 held gives "5"
            // and "/ 20".
            if (data.BuyNumber >= basic.StoneNum)
            {
                nums[1].gameObject.SetActive(false);
                num.gameObject.SetActive(true);
                num.text = data.BuyNumber + " / " + basic.StoneNum;
            }
            else
            {
                nums[1].gameObject.SetActive(true);
                num.gameObject.SetActive(false);
                nums[0].text = data.BuyNumber.ToString();
                nums[1].text = "/ " + basic.StoneNum.ToString();
            }
            
        }
        else
        {
            nums[1].gameObject.SetActive(true);
            num.gameObject.SetActive(false);
            nums[0].text = "0";
            nums[1].text = "/ " + basic.StoneNum.ToString();
        }
    }
}
