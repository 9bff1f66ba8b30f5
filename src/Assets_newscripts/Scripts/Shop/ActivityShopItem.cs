/*
 * Stores an activity shop entry and shows its line image, loaded through WelrotroSprite.LoadSprite
 * with the "Activity" argument.
 */
using UnityEngine;
using UnityEngine.UI;
using WelroTro.Data.Shop;
using WelroTro;


public class ActivityShopItem : MonoBehaviour
{
    public ActivityShopData data;
    public Image Line;
    public Button btn;
    void Start()
    {

    }

    void Update()
    {

    }

    public void InitItemData(ActivityShopData data)
    {
        this.data = data;
        Line.sprite =  WelrotroSprite.LoadSprite(data.Item_LineFileName, "Activity");
    }
}
