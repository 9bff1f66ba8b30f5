/*
 * Fills bag slots, held as parallel image and text arrays, with the player's virus count split
 * into stacks of 999, once at Start. ShowBagData receives a window of up to 20 items from the list
 * BackPackPanl builds.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using WelroTro.Data;
using WelroTro.Data.PlayerData;

public class BackPackWt : MonoBehaviour {
    public Image[] image;
    private enum ID
    {
        GERMS=0,
        VIRUS=1,
        ONE=2,
        TWO=3,
        THREE=4,
        FOUR=5,
        FIVE=6,
        SIX=7,
    };
    public Text[] text;
    public Sprite[] sprt;
    BackPackAdd Backlist = new BackPackAdd();
    // Use this for initialization
    void Start () {
        Adds();
    }
	
	// Update is called once per frame
	void Update () {
	}
   public void ShowBagData(ArrayList DataList, int StartIndex)//显示背包道具
    {
        // At most 20 items, fewer on the last page.
        int ItemCount = Mathf.Min(20, DataList.Count - StartIndex);
        for (int index = 0; index < ItemCount; ++index)
        {
           
        }

    }

    public void Adds()
    {
        int i = 0;
        int a = 0;
        int germs=PlayerInfo.instance.playerData.playerGerms;
        a = i+1;
        int virus = PlayerInfo.instance.playerData.playerVirus;
        if (virus > 0) 
        {
            // Full stacks go in slots a through num1-1 and any remainder in slot num1, all with
            // sprt[1]. For 2100, num2 is 2 and num1 is 3, so slots 1 and 2 show 999 and slot 3
            // shows 102. Slot 0 is left as it is.
            int num1 = virus / 999;
            int num2 = num1;
            num1 += a;
            if (virus - (num2 * 999) > 0)
            {
                image[num1].sprite = sprt[1];
                text[num1].text = (virus - (num2 * 999))+"";
            }
            for (int index = a; index < num1; index++)
            {
                image[index].sprite = sprt[1];
                text[index].text = 999 + "";
            }
        }
    }
}

public class BackPackAdd
{
    public int ID;
    public int SUM;
    public ArrayList BackPack;
}
