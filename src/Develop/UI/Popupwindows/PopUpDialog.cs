/*
 * Decides which promotional popup to spawn under this object, based on saved flags and the
 * player's highest cleared level. Check reads each popup's config through PopupData, and an entry
 * triggers its popup when appear is 1 and the levels list contains maxLevel. The share popup takes
 * priority and returns early. Otherwise the sale popup spawns once for each levels entry equal to
 * maxLevel.
 */
using UnityEngine;
using WelroTro;
using WelroTro.Data.PlayerData;

public class PopUpDialog : MonoBehaviour {
    public GameObject StarPrefabs;
    public GameObject SharePrefabs;
    public GameObject BuydiscountPrefabs;
    public int[] listlevel;
    public int[] listBuy;

    public bool k = false;
    public static bool kongzhi = false;


    private PopupData shareData;

    public int a;

	// Update is called once per frame
	void Update ()
    {

	}

    public void Check()
    {
        if (WelrotroSave.GetInt("PLAYER_CLICK_FIVESTAR") == 0)
        {
            PopupData datax = new PopupData();
            datax.pupData("FiveStarFeedbackAvailable");

            if (datax.appear == 1 && PlayerInfo.instance.playerData.maxLevel >= datax.levels[0])
            {

            }
        }

        // ShareDialog's confirm button saves PLAYER_CLICK_SHARE as 1, which turns this check off.
        if (WelrotroSave.GetInt("PLAYER_CLICK_SHARE") == 0)
        {
            shareData = new PopupData();
            shareData.pupData("ShareAvailable");
            listlevel = shareData.levels;
            if (shareData.appear == 1)
            {
                for (int i = 0; i < listlevel.Length; i++)
                {
                    if (PlayerInfo.instance.playerData.maxLevel == shareData.levels[i])
                    {
                        sharePrefabs();
                        // Returning here skips the sale test. ShareDialog.check runs the same sale
                        // test when the share popup is confirmed.
                        return;
                    }
                }
            }
        }
        if (WelrotroSave.GetInt("PLAYER_CLICK_PREFERENTIAL") == 0)
        {
            PopupData datax = new PopupData();
            datax.pupData("SaleAvailable");
            listBuy = datax.levels;
            if (datax.appear == 1)
            {
                for (int i = 0; i < listBuy.Length; i++)
                {
                    // This loop has no return, so every matching levels entry spawns its own copy.
                    if (PlayerInfo.instance.playerData.maxLevel == datax.levels[i])
                    {
                        salePrefabs();
                    }
                }
            }
        }
    }

    public void starPrefabs()
    {
        // Instantiates at this object's world pose, then reparents the copy and resets its local
        // scale and position. The popup ends up centred at unit scale in this object's space, and
        // the two methods below repeat the same steps.
        GameObject gameObject = (GameObject)GameObject.Instantiate(StarPrefabs, this.transform.position, this.transform.rotation);
        gameObject.transform.SetParent(this.gameObject.transform);
        gameObject.transform.localScale = new Vector3(1, 1, 1);
        gameObject.transform.localPosition = new Vector3(0, 0, 0);
    }
    public void sharePrefabs()
    {
        GameObject gameObject = (GameObject)GameObject.Instantiate(SharePrefabs, this.transform.position, this.transform.rotation);
        gameObject.transform.SetParent(this.gameObject.transform);
        gameObject.transform.localScale = new Vector3(1, 1, 1);
        gameObject.transform.localPosition = new Vector3(0, 0, 0);
    }
    public void salePrefabs()
    {
        GameObject gameObject = (GameObject)GameObject.Instantiate(BuydiscountPrefabs, this.transform.position, this.transform.rotation);
        gameObject.transform.SetParent(this.gameObject.transform);
        gameObject.transform.localScale = new Vector3(1, 1, 1);
        gameObject.transform.localPosition = new Vector3(0, 0, 0);
    }
}
