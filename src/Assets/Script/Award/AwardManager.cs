/*
 * Lazily created single instance that loads reward popups from Resources, instantiates them and
 * fills their item slots from AwardData lists. Both show methods overwrite the shared prefab
 * field, so DestroyAward removes only the most recently shown popup. Num, set by ShowAward,
 * decides whether DestroyAward passes ShowSignOK to TalkDataManager.
 */
using UnityEngine;
using System.Collections.Generic;

public class AwardManager
{
    private static AwardManager _instance = null;

    public static AwardManager GetInstance()
    {
        if (_instance == null)
        {
            _instance = new AwardManager();
        }
        return _instance;
    }

    public int Num;
    GameObject prefab;
    //奖励展示框
    /// <summary>
    /// 展示框
    /// </summary>
    /// <param name="list">item的信息集合</param>
    /// <param name="parent">展示框的父物体</param>
    public void ShowAward(List<AwardData> list, Transform parent, int number = 0)
    {
        if (list == null || list.Count == 0)
        {
            return;
        }
        Num = number;
        // The item count picks the prefab variant, for example three items load
        // "GameDialog/AwardTip3".
        int count = list.Count;

        //加载预制体
        GameObject temp = Resources.Load("GameDialog/AwardTip" + count) as GameObject;
        prefab = GameObject.Instantiate(temp) as GameObject;
        prefab.transform.parent = parent;
        prefab.transform.localScale = Vector3.one;
        prefab.transform.localPosition = Vector3.zero;
        prefab.transform.localEulerAngles = Vector3.zero;

        AwardTip awardTip = prefab.gameObject.GetComponent<AwardTip>();
        awardTip.Init(number);

        // Slot i receives list[i], so the chosen prefab must hold no more AwardItem slots than the
        // list has entries.
        AwardItem[] array = prefab.GetComponentsInChildren<AwardItem>();
        for (int i = 0; i < array.Length; i++)
        {
            array[i].Init(list[i]);
        }
    }

    public void ShowAwardAnimation(List<AwardData> list, Transform parent)
    {
        GameObject temp = Resources.Load("GameDialog/AwardTipAnimation") as GameObject;
        prefab = GameObject.Instantiate(temp) as GameObject;
        prefab.transform.localScale = Vector3.one;
        prefab.transform.localPosition = Vector3.zero;
        prefab.transform.localEulerAngles = Vector3.zero;

        AwardTipAnimation awardTip = prefab.gameObject.GetComponent<AwardTipAnimation>();
        awardTip.InitWithData(list);
    }

    public void DestroyAward()
    {
        // Num keeps the number from the last ShowAward call; the default of zero triggers the
        // event.
        if (Num == 0)
        {
            TalkDataManager.getInstance().EventWithLevel(TalkDataManager.ShowSignOK);
        }
        if (prefab != null)
        {
            GameObject.Destroy(prefab);
        }
    }
}
