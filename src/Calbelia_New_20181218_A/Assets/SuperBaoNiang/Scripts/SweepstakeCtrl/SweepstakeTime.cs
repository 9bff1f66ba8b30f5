/*
 * Shows a countdown as hh:mm:ss from playerData.sweepstakeGiveTime, a count of seconds read every
 * frame. The text is rebuilt only when the value changes, and the text and image are hidden when
 * the value is zero or less.
 */
using UnityEngine;
using UnityEngine.UI;
using WelroTro.Data.PlayerData;

public class SweepstakeTime : MonoBehaviour
{
    public Image image;
    public Text text;
    /// <summary>
    /// Starting at -1 makes the first positive value from Start always differ and get drawn.
    /// </summary>
    public int lastTimeNum = -1;

    void Start()
    {
        changeNum(PlayerInfo.instance.playerData.sweepstakeGiveTime);
    }

    private void changeNum(int timeNum)
    {
        if (timeNum == lastTimeNum)
        {
            return;
        }
        lastTimeNum = timeNum;
        if (timeNum <= 0)
        {
            text.gameObject.SetActive(false);
            image.gameObject.SetActive(false);
        }
        else
        {
            if (!text.gameObject.activeSelf)
            {
                text.gameObject.SetActive(true);
            }
            if (!image.gameObject.activeSelf)
            {
                image.gameObject.SetActive(true);
            }
            // For example, 45296 gives hour 12, minute 2096/60 = 34 and second 56, so the text is
            // "12:34:56". A value of 100 hours or more puts more than two digits in front of the
            // first colon.
            int hour = timeNum / 3600;

            int second = timeNum % 60;
            int minute = timeNum % 3600 / 60;
            string second_str = (second >= 10 ? string.Empty + second : "0" + second).ToString();

            int hour_S = hour / 10;
            int hour_G = hour % 10;

            int minute_S = minute / 10;
            int minute_G = minute % 10;
            text.text = hour_S + string.Empty + hour_G + ":" + minute_S + string.Empty + minute_G + ":" + second_str;
        }

    }

    void Update()
    {
        changeNum(PlayerInfo.instance.playerData.sweepstakeGiveTime);

    }
}
