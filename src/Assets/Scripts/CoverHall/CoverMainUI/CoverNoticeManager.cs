/*
 * Fetches the notice and shows it on the board through a chain of callbacks. The chain runs native
 * encrypted string, then native channel ID, then a server-address lookup over the PHP layer, then
 * a JSON notice download in a coroutine. The parsed notice goes into GameNoticeDataManager, and
 * GetNoticeBack reads it back from there to decide whether to show the board. Any failure, an
 * empty body, or closing the board ends in DestroyNotice. DestroyNotice removes this object and
 * clears the shared notice data.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
using System.Net.Sockets;
using LitJson;
using WelroTro;
using WelroTro.Data.PlayerData;
using WelroTro.HttpCommand;
using static WelroTro.HttpCommand.LinesGameHttp;

public class CoverNoticeManager : MonoBehaviour {
    public CoverNoticeBoard noticeBoard;

    // Use this for initialization
    void Start() {
        // The notice chain starts only once the native layer calls back. The game loading screen
        // ends right away either way.
        NativeManager.Instance.GetNativeEncryStr(StartCheckNotice);
        NetLoading.GetInstance().EndGameLoading();
    }

    public void StartCheckNotice() {
        //开始请求公告
        StartGetNotice();
    }

    public void StartGetNotice() {
        NativeManager.Instance.GetNativeChannelID(GetChannelIdCallBack);
    }

    public void GetChannelIdCallBack() {
        NetLoading.GetInstance().ShowLoading();
        LinesGameHttpByPhp.GetInstance().GetGameSeverDressByPHP(GetGameSeverDressSuccess);
    }

    /// <summary>
    /// If the server-address lookup fails, no notice request is made and the whole notice object is
    /// torn down.
    /// </summary>
    public void GetGameSeverDressSuccess(bool isSuccess) {
        if (!isSuccess) {
            DestroyNotice();
            return;
        }

        StartCoroutine(GetNoticeData());
    }

    IEnumerator GetNoticeData() {
        // An empty saved "ADDRESS_NOTICE" falls back to the built-in host. The path is appended
        // directly, so the host must end with a slash.
        string host = WelrotroSave.GetString("ADDRESS_NOTICE");
        if (host.Equals(string.Empty))
            host = "http://m.game.weibo.cn/";
        string url = host + "api/sdk/app/showgamenotification.json?appkey=YOUR_APP_KEY&version=1.1.3&platform=Android&channelID=" + PlayerInfo.instance.playerData.channelID.ToString();
        WWW www = new WWW(url);
        yield return www;

        if (www.error == null) {
            try {
                JsonData json = JsonMapper.ToObject(www.text);
                CoverNoticeData noticeData = new CoverNoticeData();

                // Each key is copied only when present. A value that is not a JSON string makes
                // the cast throw, which lands in the catch and reports failure.
                if (((IDictionary)json).Contains("id")) {
                    noticeData.noticeId = (string)json["id"];
                }
                if (((IDictionary)json).Contains("appkey")) {
                    noticeData.appkey = (string)json["appkey"];
                }
                if (((IDictionary)json).Contains("title")) {
                    noticeData.noticeTitle = (string)json["title"];
                }
                if (((IDictionary)json).Contains("content")) {
                    noticeData.noticeContent = (string)json["content"];
                }
                if (((IDictionary)json).Contains("link")) {
                    noticeData.noticeLink = (string)json["link"];
                }
                if (((IDictionary)json).Contains("signature")) {
                    noticeData.noticeInfo = (string)json["signature"];
                }

                // Stored before GetNoticeBack, which reads the notice from the manager rather than
                // from a parameter.
                GameNoticeDataManager.GetInstance().noticeData = noticeData;

                GetNoticeBack(true);
            }
            catch (Exception e) {
                GetNoticeBack(false);
                WelrotroLog.Debug(e.ToString());
            }
        } else {
            GetNoticeBack(false);
            Debuger.Log("www.error=" + www.error);
        }

        // Destroy in GetNoticeBack takes effect at the end of the frame, so this line still runs
        // after it.
        NetLoading.GetInstance().EndLoading();
    }

    public void GetNoticeBack(bool isSuccess) {
        NetLoading.GetInstance().EndLoading();
        // && short-circuits on failure, so the notice data is not read then. A notice with a title
        // but an empty body is discarded.
        if (isSuccess && GameNoticeDataManager.GetInstance().noticeData.noticeContent != null && GameNoticeDataManager.GetInstance().noticeData.noticeContent != string.Empty) {
            noticeBoard.gameObject.SetActive(true);

            // Closing the board leads to CloseNoticeBoard, which destroys this manager's object.
            noticeBoard.SetCloseCall(CloseNoticeBoard);
            noticeBoard.SetNotice(GameNoticeDataManager.GetInstance().noticeData);
        } else {
            DestroyNotice();
        }
    }

    /// <summary>
    /// 结束显示View
    /// </summary>
    public void CloseNoticeBoard() {
        DestroyNotice();
    }

    public void DestroyNotice() {
        NetLoading.GetInstance().EndLoading();
        // Destroy is deferred, so the next line still runs. Later readers of GameNoticeDataManager
        // then see null.
        Destroy(gameObject);
        GameNoticeDataManager.GetInstance().noticeData = null;
    }
}
