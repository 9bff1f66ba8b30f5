/*
 * Types a label's text out one character at a time. StartStory saves the label's text and clears
 * the label. Update then reveals one more character every labelOutTimeInterval seconds. StoryOver
 * shows the whole text and sets isStoryOver, either when the text runs out or when called early.
 */
using UnityEngine;
using UnityEngine.UI;

public class GuideStoryCell : MonoBehaviour {

    public Text messageLabel;

    string messageString;
    int messageNowIndex;

    [HideInInspector]
    public bool isStoryOver = false;

    private float labelOutTime;
    public static float labelOutTimeInterval = 0.1f;

    public void DesSet(string des)
    {
        if (messageString == null)
        {
            messageString = messageLabel.text;
        }
    }

    public void StartStory()
    {
        isStoryOver = false;
        if (messageLabel == null) { StoryOver(); return; }
        if (messageString == null)
        {
            messageString = messageLabel.text;
        }
        messageNowIndex = 0;
        labelOutTime = 0;
        messageLabel.text = string.Empty;
    }

    public void StoryOver()
    {
        if (messageLabel != null && messageString != null)
        {
            messageLabel.text = messageString;
        }
        isStoryOver = true;
    }

    void Update()
    {
        if (!isStoryOver)
        {
            if (messageNowIndex >= messageString.Length)
            {
                StoryOver();
                return;
            }

            labelOutTime += Time.deltaTime;
            if (labelOutTime >= labelOutTimeInterval)
            {
                // Subtracting the interval instead of zeroing it keeps leftover time. With the
                // 0.1s default, a 0.25s frame reveals one character and carries 0.15s to the next
                // frame.
                labelOutTime -= labelOutTimeInterval;
                messageNowIndex++;
                messageLabel.text = messageString.Substring(0, messageNowIndex);
            }
        }
    }
}
