/*
 * Sizes a row of health segments to show a fraction from 0 to 1, split evenly across hpCells.
 * Awake sets each segment's share.
 */
using UnityEngine;
using LitJson;

public class MosterHpShowCell : MonoBehaviour {
    public RectTransform[] hpCells;
    //血条一格的默认宽度
    public static float DefaultHpWidth = 12f;
    //血条一格填满的最大宽度
    public static float DefaultHpMaxWidth = 38f;
    //血条一格增大的宽度
    public static float DefaultHpAddWidth = 26f;
    float nowPersent;
    float eachCellPersent = 0.2f;
	// Use this for initialization
    void Awake()
    {
        eachCellPersent = 1 / (float)hpCells.Length;
    }
	
    public void ShowPersent(float persent)
    {
        nowPersent = persent;
        float persentTemp = persent;
        // With five cells and 0.5, the widths are 38, 38 and 25 (12 + 26*0.1*5), and the last two
        // cells are hidden. A cell whose remaining share is exactly 0 stays visible at width 12.
        for (int i = 0; i < hpCells.Length;i++ )
        {
            if(persentTemp < 0)
            {
                hpCells[i].gameObject.SetActive(false);
            }
            else
            {
                hpCells[i].gameObject.SetActive(true);
                hpCells[i].SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, DefaultHpWidth + DefaultHpAddWidth * Mathf.Min(eachCellPersent, persentTemp) * 5);
            }
            persentTemp -= eachCellPersent;
        }
    }
}
