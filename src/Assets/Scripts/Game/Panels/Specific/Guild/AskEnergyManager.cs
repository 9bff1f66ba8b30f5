/*
 * Opens either the invite-energy window or the ask-energy window under a given parent, choosing by
 * friend data. With no friends it loads the invite window at once. Otherwise it asks the server
 * for send marks, and on success loads the ask window if some friends remain unasked, or the
 * invite window if none do. Loading runs as a coroutine on MainMap_Change.changeInstance, since
 * this class is not a MonoBehaviour. The loading overlay shown at the start ends once the window
 * is placed or the request fails.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using WelroTro.HttpCommand;

/// <summary>
/// [索要体力管理类]
/// </summary>
public class AskEnergyManager
{
    static AskEnergyManager _instance;
    Transform EnergyParent;
    public static AskEnergyManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new AskEnergyManager();
            }
            return _instance;
        }
    }

    public void AskForEnergy(Transform parent)
    {
        List<FriendData> items = FriendDataList.GetInstance().GetFriendDataList();
        GameObject go = null;
        // Stored so the coroutine started later, possibly after the server reply, knows where to
        // attach the window.
        EnergyParent = parent;
        //打开邀请体力界面
        if (items.Count == 0)
        {
            NetLoading.GetInstance().ShowLoading();
            MainMap_Change.changeInstance.StartCoroutine(LoadResutBoardAsset("common/InviteEnergy", "InviteEnergy", 1));
        }
        else
        {
            NetLoading.GetInstance().ShowLoading();
            LinesGameHttpByPhp.GetInstance().GetSendMailMarkByPHP(SetFriendData);
        }
    }

    void SetFriendData(bool isSuc)
    {
        if (isSuc)
        {
            GameObject go = null;
            var friends = FriendDataList.GetInstance().GetNotAskEneryFriendDataList();
            if (friends.Count == 0)
            {
                MainMap_Change.changeInstance.StartCoroutine(LoadResutBoardAsset("common/InviteEnergy", "InviteEnergy", 2));
            }
            else
            {
                MainMap_Change.changeInstance.StartCoroutine(LoadResutBoardAsset("common/AskEnergy", "AskEnergy", 0));
            }
        }
        else
        {
            NetLoading.GetInstance().EndLoading();
        }
    }

    IEnumerator LoadResutBoardAsset(string assetName, string prefabName, int type)
    {
        string EAssetName = assetName;
        AssetResources.instance.AddAssetName(EAssetName);
        AssetResources.instance.LoadAssetBundleByName(EAssetName);
        // Polls once per frame until the bundle request finishes.
        while (!AssetResources.instance.IsRequestDone(EAssetName))
        {
            yield return 0;
        }
        GameObject go = AssetResources.instance.GetContentsByMainAssete<GameObject>(EAssetName, prefabName);
        GameObject obj = Object.Instantiate(go) as GameObject;
        obj.transform.SetParent(EnergyParent);
        obj.transform.localScale = Vector3.one;
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localEulerAngles = Vector3.zero;
        // A non-zero type is passed to the invite window's Init: 1 when there are no friends at
        // all, 2 when every friend has already been asked.
        if (type != 0)
        {
            var board = obj.GetComponent<InviteEnergyBoard>();
            if (board != null)
            {
                board.Init(type);
            }
        }
        NetLoading.GetInstance().EndLoading();
    }
}
