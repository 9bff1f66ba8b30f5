/*
 * Shows one battle prop icon on the left or the right side. Init looks up the prop by item id,
 * switches the white highlight and the animation on or off, and loads the prop's icon sprite into
 * the image for the chosen side.
 */
using UnityEngine;
using UnityEngine.UI;
using WelroTro.Data.PlayerData;
using WelroTro.Data;

public class PropBattleIcon : MonoBehaviour {

    public Image LeftIcon;
    public Image RightIcon;
    public Image whiteIcon;

    public GameObject animation;

    public void Init(int type, int itemid)
    {
        PropData data = PropDataList.GetInstance().GetPropdata(itemid);
        
        if (data != null)
        {
            // Item ids 2 and 3 hide the highlight and the animation, and every other known id
            // shows them. An unknown id changes nothing.
            if (itemid == 3 || itemid == 2)
            {
                whiteIcon.gameObject.SetActive(false);
                animation.gameObject.SetActive(false);
            }
            else
            {
                whiteIcon.gameObject.SetActive(true);
                animation.gameObject.SetActive(true);
            }
            // Type 1 shows only the left panel and type 2 only the right one. Any other type
            // leaves both panels and both sprites as they were.
            if (type == 1)
            {
                LeftIcon.transform.parent.gameObject.SetActive(true);
                RightIcon.transform.parent.gameObject.SetActive(false);
                LeftIcon.sprite = WelroTro.WelrotroSprite.LoadSprite("Texture/PropIcon/" + data.Item_IconFileName); 
            }
            else if (type == 2)
            {
                LeftIcon.transform.parent.gameObject.SetActive(false);
                RightIcon.transform.parent.gameObject.SetActive(true);
                RightIcon.sprite = WelroTro.WelrotroSprite.LoadSprite("Texture/PropIcon/" + data.Item_IconFileName);
            }
        }

    }

}
