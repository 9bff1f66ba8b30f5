/*
 * Lazily created singleton that places friend avatars (HeadBoard) above the level markers on the
 * current map page and keeps them in step with the friend data. goList maps each level number to
 * its board. cacheList holds boards hidden by CompareFriend so they can be reused instead of
 * instantiated again. SetMapHead builds the boards from scratch, CompareFriend reconciles them
 * later, and UpdateHeadInfo hides boards on chosen levels. ClickMapHead opens the popup for one
 * level and sets isClickHead, which HeadInfo.OnClickClose resets.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HeadInfoManager
{
    public static HeadInfoManager _instance;
    /// <summary>
    /// Level number to the board currently shown above it; each level has at most one board.
    /// </summary>
    private Dictionary<int, GameObject> goList = new Dictionary<int, GameObject>();
    private List<GameObject> cacheList = new List<GameObject>();

    public bool isClickHead = false;

    public static HeadInfoManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new HeadInfoManager();
            }
            return _instance;
        }
    }

    /// <summary>
    /// 设置地图头像
    /// </summary>
    public void SetMapHead()
    {
        // Both collections are emptied without destroying the boards they held.
        cacheList.Clear();
        goList.Clear();
        int index = ChangeScene.GetNowSceneIndex();
        // Level range for the page: index 0 covers levels 1 to 60, and index 1 covers levels 2 to
        // 120.
        int endNum = (index + 1) * 60 + 1;
        int startNum = index + 1;

        for (int i = startNum; i < endNum; i++)
        {
            Transform tran = ChangeScene.GetMainMapCell().GetLevelTransfrom(i);

            // Levels with no marker on this map are skipped.
            if (tran == null)
                continue;

            List<FriendData> friendList = FriendDataList.GetInstance().GetFriendDataByLevel(i);

            if (friendList.Count > 0)
            {
                GameObject prefab = Resources.Load("GameDialog/HeadBoard1") as GameObject;
                GameObject go = GameObject.Instantiate(prefab) as GameObject;

                if (tran != null)
                {
                    go.transform.SetParent(tran);
                }

                go.transform.localScale = new Vector3(0.325f, 0.35f, 0f);
                go.transform.localPosition = new Vector3(0, 0.6f, 0);
                go.transform.localEulerAngles = new Vector3(20, 0, 0);
                // Only the first friend in the level's list is shown on the board.
                go.GetComponent<HeadBoard>().Init(friendList[0].Item_Suid.ToString(), friendList[0].Item_IconFileName);
                goList.Add(i, go);
            }
        }
    }

    /// <summary>
    /// 对比
    /// </summary>
    public void CompareFriend()
    {
        int index = ChangeScene.GetNowSceneIndex();
        int endNum = (index + 1) * 60 + 1;
        int startNum = index + 1;

        for (int i = startNum; i < endNum; i++)
        {
            Transform tran = ChangeScene.GetMainMapCell().GetLevelTransfrom(i);

            if (tran == null)
                continue;

            List<FriendData> friendList = FriendDataList.GetInstance().GetFriendDataByLevel(i);

            if (friendList.Count > 0)
            {
                if (goList.ContainsKey(i))
                {
                    HeadBoard hb = goList[i].GetComponent<HeadBoard>();

                    if (hb != null && !hb.suid.Equals(friendList[0].Item_Suid.ToString()))
                    {
                        hb.Init(friendList[0].Item_Suid.ToString(), friendList[0].Item_IconFileName);
                    }
                }
                else
                {
                    GameObject go = null;

                    // Reuses the oldest cached board before loading the prefab again.
                    if (cacheList.Count > 0)
                    {
                        go = cacheList[0];
                        go.SetActive(true);
                        cacheList.RemoveAt(0);
                    }
                    else
                    {
                        GameObject prefab = Resources.Load("GameDialog/HeadBoard1") as GameObject;
                        go = GameObject.Instantiate(prefab) as GameObject;
                    }

                    if (tran != null)
                    {
                        go.transform.SetParent(tran);
                    }

                    go.transform.localScale = new Vector3(0.325f, 0.35f, 0f);
                    go.transform.localPosition = new Vector3(0, 0.6f, 0);
                    go.transform.localEulerAngles = new Vector3(20, 0, 0);
                    go.GetComponent<HeadBoard>().Init(friendList[0].Item_Suid.ToString(), friendList[0].Item_IconFileName);
                    goList.Add(i, go);
                }
            }
            else
            {
                // The board is hidden and kept for reuse rather than destroyed.
                if (goList.ContainsKey(i))
                {
                    GameObject go = goList[i];
                    go.SetActive(false);
                    cacheList.Add(go);
                    goList.Remove(i);
                }
            }
        }
    }

    /// <summary>
    /// 设置地图头像显示状态
    /// </summary>
    /// <param name="level"></param>
    public void UpdateHeadInfo(int level)
    {
        ArrayList list = null;
        MainMapCell mapCell = ChangeScene.GetMainMapCell();

        if (mapCell != null)
        {
            list = mapCell.GetShowGuideFunctionLevels();
        }

        foreach (int key in goList.Keys)
        {
            if (key == level)
            {
                goList[key].SetActive(false);
            }
            else if (list != null && list.Contains(key))
            {
                goList[key].SetActive(false);
            }
            else
            {
                goList[key].SetActive(true);
            }
        }
    }

    /// <summary>
    /// 清除保存头像列表
    /// </summary>
    public void ClearList()
    {
        goList.Clear();
    }

    /// <summary>
    /// 点击地图头像处理
    /// </summary>
    /// <param name="num"></param>
    public void ClickMapHead(int num)
    {
        // The flag is set before the empty check, so it stays true even when no popup opens.
        isClickHead = true;

        Debuger.Log("=================num=" + num);

        List<FriendData> list = FriendDataList.GetInstance().GetFriendDataByLevel(num);
        int count = list.Count;

        if (count <= 0)
        {
            return;
        }

        GameObject prefab = null;

        // One to three friends load HeadInfo1 to HeadInfo3; more than three load HeadInfo4, for
        // example 5 friends give "GameDialog/HeadInfo4".
        if (count > 0 && count <= 3)
        {
            prefab = Resources.Load("GameDialog/HeadInfo" + count) as GameObject;
        }
        else if (count > 3)
        {
            prefab = Resources.Load("GameDialog/HeadInfo" + 4) as GameObject;
        }

        GameObject go = GameObject.Instantiate(prefab) as GameObject;
        Transform parent = GameObject.Find("CanvasMainMap").transform;

        if (parent != null)
        {
            go.transform.SetParent(parent);
        }

        // The popup is reset to the canvas centre at unit scale after parenting.
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = Vector3.zero;
        go.transform.localEulerAngles = Vector3.zero;
        HeadInfo headInfo = go.GetComponent<HeadInfo>();
        headInfo.SetItem(list);
    }

    /// <summary>
    /// 点击机关头像处理
    /// </summary>
    /// <param name="num"></param>
    public void ClickMapElement(int num)
    {
        // Opens the one-slot popup centred on CanvasMainMap without calling SetItem, so it gets no
        // rows; num is not read.
        isClickHead = true;

        GameObject prefab = Resources.Load("GameDialog/HeadInfo1") as GameObject;
        GameObject go = GameObject.Instantiate(prefab) as GameObject;
        Transform parent = GameObject.Find("CanvasMainMap").transform;

        if (parent != null)
        {
            go.transform.SetParent(parent);
        }

        go.transform.localScale = Vector3.one;
        go.transform.localPosition = Vector3.zero;
        go.transform.localEulerAngles = Vector3.zero;
    }
}
