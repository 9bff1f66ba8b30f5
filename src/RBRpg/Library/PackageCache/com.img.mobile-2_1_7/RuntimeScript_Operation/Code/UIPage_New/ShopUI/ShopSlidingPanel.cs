/*
 * Fills one shop page with nine item cells at Start, laid out as a 3 by 3 grid that begins at
 * beginPos; each cell is a clone of shopItemPrefab parented under this page.
 */
using WelroTro.Data;
using WelroTro.HttpCommand;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

public class ShopSlidingPanel : MonoBehaviour
{

    /// <summary>
    /// 预设体
    /// </summary>
    public Transform shopItemPrefab;
    public Transform beginPos;

    private void Start()
    {
        Vector3 position = beginPos.transform.localPosition;
        for (int i = 0; i < 9; i++)
        {
            if (i == 0)
            {
                CreateItem(position);
            }
            else
            {
                // Within a row each cell sits 180 to the right of the previous one; every third
                // index starts a new row back at beginPos.x and 220 lower, so i = 3 lands at
                // (begin.x, begin.y - 220).
                if (i % 3 != 0)
                {
                    position = new Vector3(position.x + 180, position.y, position.z);
                }
                else
                {
                    position = new Vector3(beginPos.transform.localPosition.x, position.y - 220, position.z);
                }
                CreateItem(position);
            }
        }

    }

    /// <summary>
    /// 产生元素
    /// </summary>
    /// <param name="position"></param>
    public void CreateItem(Vector3 position)
    {
        Transform shopitem = Instantiate(shopItemPrefab) as Transform;
        shopitem.transform.parent = this.transform;
        shopitem.transform.localScale = Vector3.one;
        // Set after parenting, so the position is relative to this page.
        shopitem.transform.localPosition = position;

        InitData(shopitem);
    }

    /// <summary>
    /// 初始化元素
    /// </summary>
    /// <param name="shopItem"></param>
    public void InitData(Transform shopItem)
    {
        ShopItem itemScript = shopItem.gameObject.GetComponent<ShopItem>();

        int itemNumber = UnityEngine.Random.Range(1, 6);
    }



    private void Update()
    {

    }

}
