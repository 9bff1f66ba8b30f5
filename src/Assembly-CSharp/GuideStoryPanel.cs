/*
 * Steps the player through story cells, one visible at a time. Start hides every cell and asks
 * GuideViewManager to hide objects for the story, then shows the first cell. Each pointer press
 * does one of two things: it finishes the current cell's typing, or, once typing is done and
 * CellLiveTimeMin milliseconds have passed since the cell appeared, it moves to the next cell.
 * After the last cell, the hidden objects are shown again and the guide's type and step are marked
 * complete. If no guide object was found at Start, nothing is completed.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System;

public class GuideStoryPanel : MonoBehaviour, IPointerDownHandler {

    DateTime nowCellLiveTime;
    public static float CellLiveTimeMin = 0;

    int nowStoryIndex = -1;
    public GuideStoryCell[] storyCells;

    GuideSelectObject guideObject;
	// Use this for initialization
	void Start () {
        for (int i = 0; i < storyCells.Length; i++)
        {
            storyCells[i].gameObject.SetActive(false);
        }

        guideObject = GuideViewManager.GetNowGuideObject();
        if (guideObject == null)
        {
            ComplepteGuideStory();
            return;
        }

        GuideViewManager.instance.HiddenForStoryGuide();

        ToNextIndex();
    }
    
    void ComplepteGuideStory()
    {
        if (guideObject == null)
        {
            return;
        }
        Debuger.Log("guideObject.type = " + guideObject.type);
        GuideViewManager.instance.ShowHiddenObjectForStoryGuide();
        GuideViewManager.instance.CompleteGuideWithTypeAndStep(guideObject.guideType, guideObject.guideStep);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // An index outside the array, including -1 before the first cell is shown, ends the story
        // at once.
        if (nowStoryIndex < 0 || storyCells == null || nowStoryIndex >= storyCells.Length)
        {
            ComplepteGuideStory();
            return;
        }
        if (!storyCells[nowStoryIndex].isStoryOver)
        {
            storyCells[nowStoryIndex].StoryOver();

        }
        else
        {
            if ((DateTime.Now - nowCellLiveTime).TotalMilliseconds >= CellLiveTimeMin)
            {
                ToNextIndex();
                return;
            }
        }
    }


    public void ToNextIndex()
    {
        nowStoryIndex++;
        if (storyCells == null || nowStoryIndex >= storyCells.Length)
        {
            ComplepteGuideStory();
            return;
        }
        nowCellLiveTime = DateTime.Now;
        storyCells[nowStoryIndex].StartStory();
        storyCells[nowStoryIndex].gameObject.SetActive(true);
        if (nowStoryIndex > 0)
        {
            // Only the previous cell is hidden, which is enough because each step shows a single
            // cell.
            storyCells[nowStoryIndex-1].gameObject.SetActive(false);
        }

    }
}
