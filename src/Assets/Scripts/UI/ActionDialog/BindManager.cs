/*
 * Lazily created singleton that decides whether the bind dialog is due and spawns it from a
 * Resources prefab. ChenckAndShow ties the two: the dialog appears when isBindTimeExpire finds the
 * stored bind deadline empty or already past.
 */
using WelroTro.Data.PlayerData;
using System;
using UnityEngine;

public class BindManager
{
    private static BindManager instance = null;
    public static BindManager GetInstance()
    {
        if (instance == null)
        {
            instance = new BindManager();
        }
        return instance;
    }
    public void ChenckAndShow()
    {
        if (isBindTimeExpire())
        {
            ShowBindDialog();
        }
    }
    public void ShowBindDialog(Transform parent = null)
    {
        GameObject article = Resources.Load("GameDialog/BindDialog") as GameObject;
        GameObject activity = GameObject.Instantiate(article) as GameObject;
        if (parent == null)
        {
            // Falls back to a canvas found by name; the transform reset below is then relative to
            // whichever parent was set.
            parent = GameObject.Find("PlayerInfoUICanvas").transform;
        }
        if (parent != null)
        {
            activity.transform.SetParent(parent);
        }
        activity.transform.localScale = Vector3.one;
        activity.transform.localPosition = Vector3.zero;
        activity.transform.localEulerAngles = Vector3.zero;
    }

    public bool isBindTimeExpire()
    {
        string endTime = PlayerInfo.instance.playerData.bindLeftTime;
        Debuger.Log("=======isBindTimeExpire========="+endTime);
        if (endTime != string.Empty)
        {
            // A null bindLeftTime also reaches here, and Convert.ToDateTime(null) gives
            // DateTime.MinValue, so it counts as expired.
            DateTime end = Convert.ToDateTime(endTime);
            // Formatting and reparsing the local time drops fractions of a second: end 12:00:00
            // against now 12:00:00.7 gives 0 seconds, which is not expired.
            string serverTimeStr = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            DateTime serverTime = Convert.ToDateTime(serverTimeStr);
            TimeSpan result = end - serverTime;
            if (result.TotalSeconds < 0)
            {
                return true;
            }
        }
        else
        {
            return true;
        }
        return false;
    }

}
