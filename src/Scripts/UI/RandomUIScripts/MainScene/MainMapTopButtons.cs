/*
 * Stacks the active buttons of two groups in vertical columns, re-laid out on every fourth Update.
 */
using UnityEngine;

public class MainMapTopButtons : MonoBehaviour {

    public RectTransform[] buttonGroup0;

    public float[] buttonHeightGroup0;

    public float buttonXGroup0;

    public float buttonRootYGroup0;

    public RectTransform[] buttonGroup1;

    public float[] buttonHeightGroup1;

    public float buttonXGroup1;

    public float buttonRootYGroup1;

    private int upDateCount;



	// Update is called once per frame
	void Update () {
        upDateCount++;
        // The count goes 1, 2, 3, 4, and at 4 it resets and repositions.
        if (upDateCount > 3)
        {
            upDateCount = 0;
            CheckButtonPos();
        }
	}

    public void CheckButtonPos()
    {
        SetButtonPos(buttonGroup0, buttonHeightGroup0, buttonXGroup0, buttonRootYGroup0);
        SetButtonPos(buttonGroup1, buttonHeightGroup1, buttonXGroup1, buttonRootYGroup1);
    }

    /// <summary>
    /// Places each active button at the fixed X and steps down by that button's height. Inactive
    /// buttons take no space. The height array is indexed with the buttons, so it needs at least as
    /// many entries. Example: root Y 0, heights [50, 40, 30], button 1 inactive → button 0 at y 0
    /// and button 2 at y -50.
    /// </summary>
    public static void SetButtonPos(RectTransform[] buttonGroup,float[] buttonHeightGroup,float buttonXGroup,float buttonRootYGroup)
    {
        float nowY = buttonRootYGroup;
        for (int i = 0; i < buttonGroup.Length; i++)
        {
            if (buttonGroup[i].gameObject.activeSelf)
            {
                buttonGroup[i].anchoredPosition = new Vector2(buttonXGroup, nowY);
                nowY -= buttonHeightGroup[i];
            }
        }
    }
}
