/*
 * Builds the shop's three pages at Start by cloning SlidingPanel under this object at x = 0, 555
 * and 1110, with each page at unit scale.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopItemPanel : MonoBehaviour
{
    public Transform SlidingPanel;
    public GameObject buy;
    public GameObject blackBg;
    [HideInInspector]
    public MainMap_Change mainMap_Change;

    private void Start()
    {
        float x = 0.0f;
        for (int i = 0; i < 3; i++)
        {
            Transform sliding = Instantiate(SlidingPanel) as Transform;
            sliding.transform.parent = this.transform;
            sliding.transform.localScale = Vector3.one;
            if (i == 0)
            {
                sliding.transform.localPosition = Vector3.zero;
            }
            else
            {
                sliding.transform.localPosition = new Vector3(x, 0, 0);
            }
            x += 555;

        }
    }



    private void Update()
    {

    }

}
