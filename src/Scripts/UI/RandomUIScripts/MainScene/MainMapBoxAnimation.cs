/*
 * Animates an expandable box of map buttons. nowStatus is 0 before the first click, 1 when open
 * and 2 when closed again. ClickBoxButton toggles between open and closed through the Animator's
 * "boxStatus" integer, then locks the button until ButtonAnimationOver unlocks it. ButtonOut1 to 4
 * pop up buttons 0 to 3, and ButtonDisappear1 to 4 hide them in reverse order, 3 down to 0.
 */
using UnityEngine;

public class MainMapBoxAnimation : MonoBehaviour
{
    public Animator animator;

    public UnityEngine.UI.Button boxButton;

    public UnityEngine.UI.Image boxButtonRed;

    private int nowStatus = 0;

    public MainMapBoxButton[] buttonAnimations;

    private bool characterRed;
    private bool willClickButtonOnEnable;
    /// <summary>
    /// Parallel per-index tables for the first four buttons. In the channel version, index 1 is
    /// hidden.
    /// </summary>
    public static Vector3[] buttonsPositionChannelVersion = new Vector3[] { new Vector3(230f, 2f, 0f), new Vector3(2500f, 2f, 0f), new Vector3(-22f, 2f, 0f), new Vector3(-277f, 2f, 0f) };
    public static Vector3[] buttonsPositionNormal = new Vector3[] { new Vector3(66f, 2f, 0f), new Vector3(230f, 2f, 0f), new Vector3(-104f, 2f, 0f), new Vector3(-277f, 2f, 0f) };
    public static bool[] buttonsVisibleStatueInChannel = new bool[] { true, false, true, true };

    public void Start()
    {
        CheckButtonPonintStatus();
        CheckButtonsStatues();
    }

    private void CheckButtonsStatues()
    {
        for (int i = 0; i < buttonAnimations.Length; i++)
        {
            // Only indices below 4 get a layout; null slots and any extra buttons are left as they
            // are.
            if (buttonAnimations[i] != null && i < buttonsPositionChannelVersion.Length)
            {
                if (LinesDefine.isChannelVersion)
                {
                    buttonAnimations[i].gameObject.SetActive(buttonsVisibleStatueInChannel[i]);
                    buttonAnimations[i].transform.localPosition = buttonsPositionChannelVersion[i];
                }
                else
                {
                    buttonAnimations[i].gameObject.SetActive(true);
                    buttonAnimations[i].transform.localPosition = buttonsPositionNormal[i];
                }
            }
        }
    }

    public void CharacterButtonRedPointStatus(bool hasRed)
    {
        characterRed = hasRed;
        CheckButtonPonintStatus();
    }

    /// <summary>
    /// The red point shows only while the box is open and characterRed is set. It is hidden again
    /// if its material's _ColorIsGray int is 1.
    /// </summary>
    public void CheckButtonPonintStatus()
    {
        if (nowStatus == 0 || nowStatus == 2)
        {
            boxButtonRed.gameObject.SetActive(false);
        }
        else 
        {
            if (characterRed)
            {
                boxButtonRed.gameObject.SetActive(true);
                if (boxButtonRed.material != null && boxButtonRed.material.GetInt("_ColorIsGray") == 1)
                {
                    boxButtonRed.gameObject.SetActive(false);
                }
            }
            else
            {
                boxButtonRed.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Only acts while open: it unlocks the button and schedules a click on the next Update. Since
    /// nowStatus is 1, that click closes the box.
    /// </summary>
    public void ShowButtons()
    {
        if (nowStatus == 1)
        {

            buttonEnable = true;
            willClickButtonOnEnable = true;
        }
    }

    void Update()
    {
        if (willClickButtonOnEnable)
        {
            ClickBoxButton();
            willClickButtonOnEnable = false;
        }
    }

    private bool buttonEnable = true;

    public void ClickBoxButton()
    {
        if (buttonEnable)
        {
            if (nowStatus == 0 || nowStatus == 2)
            {
                TalkDataManager.getInstance().EventWithLevelAndRole(TalkDataManager.CloseMapButtonTable, 0);
                animator.SetInteger("boxStatus", 1);
                nowStatus = 1;
                CheckButtonPonintStatus();
            }
            else
			{
                animator.SetInteger("boxStatus", 2);
                nowStatus = 2;
                boxButtonRed.gameObject.SetActive(false);
            }
            // Further clicks are ignored until ButtonAnimationOver runs.
            buttonEnable = false;
            boxButton.interactable = false;
        }
    }


    public void ButtonAnimationOver()
    {
        buttonEnable = true;
        boxButton.interactable = true;
    }

    public void ButtonOut1()
    {
        buttonAnimations[0].PopUp();
    }

    public void ButtonOut2()
    {
        buttonAnimations[1].PopUp();
    }

    public void ButtonOut3()
    {
        buttonAnimations[2].PopUp();
    }

    public void ButtonOut4()
    {
        if (buttonAnimations.Length >= 4)
        {
            buttonAnimations[3].PopUp();
        }
    }

    public void ButtonDisappear1()
    {
        if (buttonAnimations.Length >= 4)
        {
            buttonAnimations[3].DoDisappear();
        }
    }

    public void ButtonDisappear2()
    {
        buttonAnimations[2].DoDisappear();
    }

    public void ButtonDisappear3()
    {
        buttonAnimations[1].DoDisappear();
    }

    public void ButtonDisappear4()
    {
        buttonAnimations[0].DoDisappear();
    }
}
