/*
 * Shows a list of awards in a grid and closes when DestroyPopup is called. SetData first makes the
 * number of grid children equal the list length, removing children from the front or adding copies
 * of AwardItem. It then fills each child's Icon image and NumBg/Text label from the prop data.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using WelroTro.Data.PlayerData;

public class AwardPopup : MonoBehaviour
{
    public Image BG;
    public Button ConfirmButton;
    public GridLayoutGroup ItemGroup;
    public GameObject AwardItem;    //预制Item


    public void SetData(List<AwardData> reward)
    {
        if (reward == null)
        {
            return;
        }
        while (ItemGroup.transform.childCount > reward.Count)
        {
            // DestroyImmediate is needed because the loop tests childCount. A deferred Destroy
            // would not lower childCount until the end of the frame, so the loop would never end.
            DestroyImmediate(ItemGroup.transform.GetChild(0).gameObject);
        }

        while (reward.Count > ItemGroup.transform.childCount)
        {
            GameObject item = (GameObject)Instantiate(this.AwardItem.gameObject);
            item.transform.parent = ItemGroup.transform;
            item.transform.localPosition = Vector3.zero;
            item.transform.localScale = Vector3.one;
        }

        for (int i = 0; i < reward.Count; i++)
        {
            // Each ItemId must resolve to prop data, because its icon file name forms the
            // Resources path.
            WelroTro.Data.PlayerData.PropData tmp = PropDataList.GetInstance().GetPropdata(reward[i].ItemId);
            string imgUrl = "Texture/PropIcon/" + tmp.Item_IconFileName;

            Transform child = ItemGroup.transform.GetChild(i).Find("Icon");
            Image img = child.GetComponent<Image>();
            img.overrideSprite = Resources.Load<Sprite>(imgUrl);

            child = ItemGroup.transform.GetChild(i).Find("NumBg/Text");
            Text num = child.GetComponent<Text>();
            num.text = reward[i].Num.ToString();
            ItemGroup.transform.GetChild(i).gameObject.SetActive(true);
        }
    }

    //删除弹出面板
    public void DestroyPopup()
    {
        GameObject.Destroy(this.gameObject);
    }
}
