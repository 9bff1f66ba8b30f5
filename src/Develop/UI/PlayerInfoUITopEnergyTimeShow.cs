/*
 * Shows a countdown in the top player bar and picks one of three panels every frame from
 * PlayerInfo: infiniteEneryLeftTime first, then doubleEneryLeftTime, then GetNextGiveEnergyTime,
 * with all panels hidden when none is positive. Update re-runs SetInfoState on each frame.
 * SetInfoState toggles the panels and passes a value with a type code to changeNum, which rewrites
 * text only when the value differs from the last one shown.
 */
using UnityEngine;
using UnityEngine.UI;
using WelroTro.Data.PlayerData;

public class PlayerInfoUITopEnergyTimeShow : MonoBehaviour {

    public GameObject typeNoraml;

    public GameObject typeDouble;

    public GameObject typeInfinite;

    public Text text;

    public Text textdouble;

    public Text textInfinite;

    /// <summary>
    /// Last value passed to changeNum. The starting value of -1 makes the first call write text.
    /// All three type codes share this one field.
    /// </summary>
    public int lastTimeNum = -1;

    // Use this for initialization
    void Start()
    {
        SetInfoState();
    }

    void changeNum(int timeNum,int type)
    {

        if (timeNum == lastTimeNum)
        {
            return;
        }
        lastTimeNum = timeNum;
        // Splits seconds into minutes and seconds. For example, 125 gives 2 and 5, which is shown
        // as 02:05. A minute count of 100 or more prints three digits.
        int min = timeNum / 60;
        int sec = timeNum % 60;
        if (type == 1)
        {
            textInfinite.text = string.Empty + (min >= 10 ? string.Empty + min : "0" + min) + ":" + (sec >= 10 ? string.Empty + sec : "0" + sec);
        }
        else if (type == 2) {

            // For type 2 the caller has already converted the value to hours, so it is printed
            // as-is with the 小时 suffix.
            textdouble.text = string.Empty + timeNum + "小时";
        } else
        {
            text.text = string.Empty + (min >= 10 ? string.Empty + min : "0" + min) + ":" + (sec >= 10 ? string.Empty + sec : "0" + sec);
        }
    }

    void SetInfoState()
    {
        if (PlayerInfo.instance.playerData.infiniteEneryLeftTime > 0)
        {
            typeNoraml.SetActive(false);
            typeDouble.SetActive(false);
            typeInfinite.SetActive(true);
            changeNum(PlayerInfo.instance.playerData.infiniteEneryLeftTime,1);
        }
        else if (PlayerInfo.instance.playerData.doubleEneryLeftTime > 0) {

            typeNoraml.SetActive(false);
            typeDouble.SetActive(true);
            typeInfinite.SetActive(false);
            // Turns seconds into hours plus one. For example, 7199 / 3600 + 1 = 2, and exactly
            // 3600 also gives 2.
            changeNum(PlayerInfo.instance.playerData.doubleEneryLeftTime/3600+1, 2);
            PlayerInfo.instance.GetNextGiveEnergyTime();

        }
        else if (PlayerInfo.instance.GetNextGiveEnergyTime() > 0)
        {
            typeDouble.SetActive(false);
            typeInfinite.SetActive(false);
            typeNoraml.SetActive(true);
            // GetNextGiveEnergyTime is called twice in this branch: once for the test above and
            // once for the value shown here.
            changeNum(PlayerInfo.instance.GetNextGiveEnergyTime(),3);
        } else
        {
            typeDouble.SetActive(false);
            typeInfinite.SetActive(false);
            typeNoraml.SetActive(false);
        }
    }

	// Update is called once per frame
	void Update () 
	{
		SetInfoState();
	}
}
