/*
 * Keeps the player's side of the map treasure boxes: one record per configured box, a JSON map of
 * box ID to server state, and the player's star total. Two server requests fetch box state and
 * claim a reward. Each passes the caller's callback through to a response handler that shows the
 * server message when the status is not 1. CheckPlayerStarNumber refreshes the star total.
 * SetBoxState then combines it with boxState to set each record's status and push that status to
 * the MapBoxItem objects spawned by InitMapBoxs.
 */
using LitJson;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class MapBoxRewardPlayerDataManager
{
    private static MapBoxRewardPlayerDataManager _instance = null;

    /// <summary>
    /// Parallel to MapBoxRewardDataList's elementList: same length and index, with null left
    /// wherever the source entry is null.
    /// </summary>
    public MapBoxRewardPlayerData[] elementList;

    int playerStarNumber_;

    /// <summary>
    /// Keyed by box ID text; in SetBoxState a value of 1 makes the box depend on the star total,
    /// any other value marks it received, and a missing ID marks it unable.
    /// </summary>
    public JsonData boxState;

    public MapBoxRewardPlayerDataManager()
    { 
    }

    public static MapBoxRewardPlayerDataManager GetInstance()
    {
        if (_instance == null)
        {
            _instance = new MapBoxRewardPlayerDataManager();
            // Building the records here means every caller of GetInstance sees a filled
            // elementList.
            _instance.CreateEmptyData();
        }
        return _instance;
    }

    public int playerStarNumber
    {
        get 
        {
            return playerStarNumber_;
        }
    }

    public void CreateEmptyData()
    {
        elementList = new MapBoxRewardPlayerData[MapBoxRewardDataList.GetInstance().elementList.Length];
        for (int i = 0; i < MapBoxRewardDataList.GetInstance().elementList.Length; i++)
        {
            MapBoxRewardData mapBoxRewardData = MapBoxRewardDataList.GetInstance().elementList[i];
            // Null source slots stay null in elementList, so every loop over it skips nulls.
            if (mapBoxRewardData == null) continue;
            MapBoxRewardPlayerData rewardPlayerData = new MapBoxRewardPlayerData();
            rewardPlayerData.SetIndex(mapBoxRewardData.boxID, mapBoxRewardData);
            // Every box starts unable until SetBoxState applies server state.
            rewardPlayerData.boxStatue = MapBoxRewardPlayerData.MapBoxRewardStatue.MapBoxRewardStatueUnable;
            elementList[i] = rewardPlayerData;
        }
    }

    public void boxStateNum(int id, int state)
    {
        // IDs of 0 or below are ignored.
        if (id <= 0) return;
        // Any exception from the write, such as when boxState is still null, is swallowed and the
        // value is dropped.
        try
        {
            boxState[id.ToString()] = state;
        }
        catch (Exception)
        { 
        
        }
        
    }
    /// <summary>
    /// 获取玩家宝箱开启状态
    /// </summary>
    /// <param name="gameEventCallBack"></param>
    public void GetPlayerBoxStatues(WelroTro.HttpCommand.CommandDelegateGameCallBack gameEventCallBack)
    {
        HttpFormData httpFormData = new HttpFormData();
        httpFormData.AddField("playerID", WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.playerID);
        WelroTro.HttpCommand.HttpCommandByPhp httpCommandByPhp = new WelroTro.HttpCommand.HttpCommandByPhp();
        // The response goes to GetStatuesCallBack, which forwards the outcome to
        // gameEventCallBack.
        httpCommandByPhp.HttpCommandByPHP(GetStatuesCallBack, gameEventCallBack, "PlayerPayAction/smsPay/", httpFormData);
    }

    public void GetStatuesCallBack(bool isSuccess, string result, WelroTro.HttpCommand.CommandDelegateGameCallBack gameEventCallBack)
    {
        Debuger.Log("PlayerPayAction/smsPay/ isSuccess = " + isSuccess + "\nresult = " + result);
        if (isSuccess)
        {
            JsonData jsonData = JsonMapper.ToObject(result);
            int status = (int)jsonData["status"];
            // Only a status of 1 counts as success; otherwise the server's info.message is shown
            // on PlayerInfoUICanvas and the caller is told it failed.
            if (status != 1)
            {
                string info = (string)jsonData["info"]["message"];
                SystemPopUpBox.GetInstance().ShowPromptInfoBg(info, "PlayerInfoUICanvas");
                isSuccess = false;
            }
        }

        if(gameEventCallBack != null)
            gameEventCallBack(isSuccess);
    }

    /// <summary>
    /// 领取玩家宝箱奖励
    /// </summary>
    /// <param name="gameEventCallBack"></param>
    public void ReceviedPlayerBoxReward(WelroTro.HttpCommand.CommandDelegateGameCallBack gameEventCallBack,int boxID)
    {
        HttpFormData httpFormData = new HttpFormData();
        httpFormData.AddField("playerID", WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.playerID);
        httpFormData.AddField("boxID", boxID);
        // The loading overlay shown here is closed by ReceviedPlayerBoxRewardCallBack.
        NetLoading.GetInstance().ShowLoading();
        WelroTro.HttpCommand.HttpCommandByPhp httpCommandByPhp = new WelroTro.HttpCommand.HttpCommandByPhp();
        httpCommandByPhp.HttpCommandByPHP(ReceviedPlayerBoxRewardCallBack, gameEventCallBack, "playerLevelAction/getLevelBox/", httpFormData);
    }

    public void ReceviedPlayerBoxRewardCallBack(bool isSuccess, string result, WelroTro.HttpCommand.CommandDelegateGameCallBack gameEventCallBack)
    {
        // Closing the overlay before parsing lets it close even when the response cannot be
        // parsed.
        NetLoading.GetInstance().EndLoading();
        Debuger.Log("PlayerPayAction/getLevelBox/ isSuccess = " + isSuccess + "\nresult = " + result);
        if (isSuccess)
        {
            JsonData jsonData = JsonMapper.ToObject(result);
            int status = (int)jsonData["status"];
            // A status of 1 triggers a player data sync before the callback runs.
            if (status == 1)
            {
                //领取成功
                //刷新数据
                WelroTro.Data.PlayerData.PlayerInfo.instance.Synchronous();
            }
            else
            {
                string info = (string)jsonData["info"]["message"];
                SystemPopUpBox.GetInstance().ShowPromptInfoBg(info, "PlayerInfoUICanvas");
                isSuccess = false;
            }
        }

        if (gameEventCallBack != null)
            gameEventCallBack(isSuccess);
    }

    /// <summary>
    /// 初始化宝箱在地图的位置
    /// </summary>
    /// <param name="parent"></param>
    /// <param name="area"></param>
    public void InitMapBoxs(Transform parent,int area)
    {
        Debuger.Log("xxxxxxxxxxxxxxxxxxxxxxxxxxx" + parent +"  "+area);
        List<MapBoxRewardData>  list = MapBoxRewardDataList.GetInstance().GetAreaDataList(area);
       
        for (int i = 0; i < list.Count; i++)
        {
            // Every box in the area is built from the same GameDialog/MapBox prefab.
            GameObject gameObject =Resources.Load("GameDialog/MapBox") as GameObject;

            GameObject boxILi = UnityEngine.Object.Instantiate(gameObject) as GameObject;
            // The name is BX_ plus the box ID, for example BX_12.
            boxILi.name = "BX_" + list[i].boxID;

            boxILi.transform.parent = parent;

            // Scale, position and rotation are applied as local values after parenting, so they
            // are relative to the parent.
            boxILi.transform.localScale = list[i].Scale;
            boxILi.transform.localPosition = list[i].Pos;
            boxILi.transform.localEulerAngles = list[i].Rotation;

            MapBoxItem box = boxILi.gameObject.GetComponent<MapBoxItem>();
            if (box != null)
            {
                // The ID lets SetBoxState(int, int) find this object later; an instance without
                // MapBoxItem gets no ID.
                box.boxID = list[i].boxID;
            }
        }
        
        
    }
    /// <summary>
    /// 检测玩家目前的总星数来更改宝箱的状态
    /// </summary>
    public void CheckPlayerStarNumber()
    {
        // The star total is read before SetBoxState, which compares it with each box's needStar.
        playerStarNumber_ = LevelRecordDataList.GetInstance().GetPlayerStarNumber();
        SetBoxState();
    }

    /// <summary>
    /// Linear scan skipping null slots; returns null when no record has the ID.
    /// </summary>
    public MapBoxRewardPlayerData GetData(int boxID_)
    {
        for (int i = 0; i < elementList.Length; i++)
        { 
            if(elementList[i] == null)continue;
            if (elementList[i].boxID == boxID_)
                return elementList[i];
        }

        return null;
    }

    public void OpenMapBoxBoard(int boxID,GameObject prefab)
    {
        GameObject canvasMainMap = GameObject.Find("CanvasMainMap");

        // Without CanvasMainMap nothing is created.
        if (canvasMainMap == null) return;

        Transform TF_CanvasMainMap = canvasMainMap.transform;

        GameObject gameObject = UnityEngine.Object.Instantiate(prefab) as GameObject;
        gameObject.transform.SetParent(TF_CanvasMainMap);

        // Local transform is reset after SetParent so the board sits at the canvas origin with
        // unit scale; the prefab must carry a MapBoxReward component.
        gameObject.transform.localScale = Vector3.one;
        gameObject.transform.localPosition = Vector3.zero;
        gameObject.transform.localEulerAngles = Vector3.zero;
        gameObject.GetComponent<MapBoxReward>().InitWithID(boxID);
    }

    public void SetBoxState()
    {
        // Nothing changes until boxState holds at least one entry.
        if (boxState == null || boxState.Count == 0) return;
        
        for (int i = 0; i < elementList.Length; i++)
        {
            MapBoxRewardPlayerData playerBox = elementList[i];
            if (playerBox == null) continue;
            // Example: with needStar 30, a state of 1 with 25 stars gives unable, with 30 stars
            // gives enable, and a state of 2 gives received regardless of stars.
            if (!((IDictionary)boxState).Contains(playerBox.boxID.ToString()))
            {
                playerBox.SetStatue(MapBoxRewardPlayerData.MapBoxRewardStatue.MapBoxRewardStatueUnable);
                SetBoxState(playerBox.boxID, (int)playerBox.boxStatue);
            }
            else
            { 
                int bState = (int)boxState[playerBox.boxID.ToString()];
                if (bState == 1)
                {
                    if (playerStarNumber >= playerBox.boxRewardData.needStar)
                    {
                        playerBox.SetStatue(MapBoxRewardPlayerData.MapBoxRewardStatue.MapBoxRewardStatueEnable);
                        
                    }
                    else
                    {
                        playerBox.SetStatue(MapBoxRewardPlayerData.MapBoxRewardStatue.MapBoxRewardStatueUnable);
                    }
                }
                else
                {
                    playerBox.SetStatue(MapBoxRewardPlayerData.MapBoxRewardStatue.MapBoxRewardStatueReceived);
                }

                // Each status is pushed to the matching map objects right after it is set.
                SetBoxState(playerBox.boxID, (int)playerBox.boxStatue);
            }
        }
    }

    /// <summary>
    /// 设置宝箱状态图片
    /// </summary>
    /// <param name="boxid"></param>
    /// <param name="state"></param>
    public void SetBoxState(int boxid,int state)
    {
        // Does nothing when no main map cell is present.
        MainMapCell mainMapCell = ChangeScene.GetMainMapCell();
        if (mainMapCell != null)
        {
            // GetComponentsInChildren skips inactive objects by default; every active item with
            // the ID is updated, not just the first.
            MapBoxItem[] mapItems = mainMapCell.transform.GetComponentsInChildren<MapBoxItem>();
            for (int i = 0; i < mapItems.Length; i++)
            { 
                if(mapItems[i].boxID == boxid)
                    mapItems[i].SetBoxState(state);
            }
        }
    }

}
