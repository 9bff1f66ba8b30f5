/*
 * Applies the login reply to global state. It adopts the server's playerID, fills LinesDefine with
 * payment, asset and difficulty settings, records the optional binding fields and sets the start
 * ad index. Status 1 and -20 both run this path; -20 also opens the GameVersion dialog and reports
 * false even though the data was applied. Any other status shows the server message and reports
 * false. A missing reply reports false with no prompt.
 */
using LitJson;
using System;
using System.Collections;
using UnityEngine;

public class RPOrderLogin : RPOrderBase
{
    public RPOrderLogin() { }

    public RPOrderLogin(WelroTro.WelrotroGameLayerDelegate gameCallBack)
    {
        this.gameCallBack = gameCallBack;
    }

    public override void ParseJson()
    {
        bool result = true;
        if (error == null && this.result != null)
        {
            JsonData jsonData = JsonMapper.ToObject(this.result);
            int status = (int)jsonData["status"];
            if (status == 1 || status == -20)
            {
                JsonData datas = jsonData["data"];
                WelroTro.Data.PlayerData.PlayerData playerData = WelroTro.Data.PlayerData.PlayerInfo.instance.playerData;
                Int64 preClientPlayerID = playerData.playerID;
                Int64 serverPlayerId = Int64.Parse((string)datas["playerID"]);
                // Local data is cleared only when the stored ID is neither 0 nor -1 and differs
                // from the server's. Example: local 1001 and server 1002 clear it, while local 0
                // and server 1002 do not. The check must precede the overwrite below, since it
                // needs the old value.
                if (preClientPlayerID != 0 && preClientPlayerID != -1 && preClientPlayerID != serverPlayerId)
                {
                    //清掉本地缓存的数据（如果曾经有缓存数据的话）
                    WelroTro.Data.PlayerData.PlayerInfo.instance.ClearLocalData();
                }
                playerData.playerID = serverPlayerId;
                //播币还是微博支付
                try
                {
                    // payType is the only field read inside try/catch. A missing or non-integer
                    // value is just logged, and IsPayChoose keeps its earlier value.
                    LinesDefine.IsPayChoose = (int)datas["payType"];
                }
                catch (System.Exception e )
                {
                    WelrotroLog.Debug(e.ToString());
                }
                

                LinesDefine.AssetInfoUrlAndroid = (string)datas["assetInfoUrlAndroid"];
                LinesDefine.AssetInfoUrlIphone = (string)datas["assetInfoUrlIphone"];
                LinesDefine.AssetResourceUrl = (string)datas["assetResourceUrl"];
                LinesDefine.isSecond = (bool)datas["isSecondDayLogin"];
                int serverDifficulty = (int)datas["levelRage"];
                // PlayerPrefs keeps this across sessions, so the server's levelRage replaces any
                // stored difficulty on every accepted login.
                PlayerPrefs.SetInt(LinesDefine.LevelRecordKey, serverDifficulty);
                LinesDefine.PayEnvironment = (string)datas["payEnvironment"];
                LinesDefine.isOpenLevelDifficulty = (bool)datas["isOpenLevelDifficulty"];
                //是否绑定
                if (((IDictionary)datas).Contains("isBinding") == true)
                {
                    // Only the value 2 counts as bound. Example: 1 or 0 leaves isHaveBind false.
                    WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.isHaveBind = (int)datas["isBinding"] == 2 ? true : false;
                }
                //绑定的微博账号id
                if (((IDictionary)datas).Contains("bindSuid") == true)
                {
                    WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.bindSuid = (string)datas["bindSuid"];
                }
                //绑定的微博名字
                if (((IDictionary)datas).Contains("bindName") == true)
                {
                    WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.bindName = (string)datas["bindName"];
                }
                //绑定的微博token
                if (((IDictionary)datas).Contains("bindToken") == true)
                {
                    WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.bindToken = (string)datas["bindToken"];
                }
                //功能开放等级， 体力池，1代表没开。
                if (((IDictionary)datas).Contains("functionLevelLimit") == true)
                {
                    JsonData datasFunctionLevelLimit = datas["functionLevelLimit"];
                    FunctionLevelLimit.GetInstance().ReceiveServerData(datasFunctionLevelLimit);
                }

                // Placed after the server values so that, when OpenTestAssetUrl is set, the fixed
                // test locations win. The current DateTime ticks appended to each info query make
                // every login's URL distinct.
                if(LinesDefine.OpenTestAssetUrl)
                {
                    LinesDefine.AssetInfoUrlAndroid = "http://assets.example/game/20160601/asset_info/asset_info_android.json?version=" + System.DateTime.Now.Ticks.ToString();
                    LinesDefine.AssetInfoUrlIphone = "http://assets.example/game/20160601/asset_info/asset_info_iphone.json?version=" + System.DateTime.Now.Ticks.ToString();
                    LinesDefine.AssetResourceUrl = "http://assets.example/game/20160601/unity/";
                }
                LinesGameHttpByPhp.GetInstance().CheckServelMessage(null);
                // DateTime.Parse uses the current culture and throws FormatException on text it
                // cannot read, which skips the callback.
                playerData.registerTime = System.DateTime.Parse((string)datas["registerTime"]);
                if (status == -20)
                {
                    //弹出版本未通过提示框，并走网页版
                    string url = (string)jsonData["info"]["message"]["url"];
                    Debuger.Log("=========================url=" + url);

                    int status1 = int.Parse((string)jsonData["info"]["message"]["status"]);

                    GameObject loadedGameDialog = Resources.Load("GameDialog/GameVersion") as GameObject;
                    GameObject LoginDialog = GameObject.Instantiate(loadedGameDialog) as GameObject;
                    LoginDialog.transform.localPosition = new Vector3(0, 0, -100);
                    LoginDialog.transform.localScale = Vector3.one;
                    GameVersion dialog = LoginDialog.GetComponent<GameVersion>();
                    dialog.Init(url, status1);

                    result = false;
                }

                // Read after the -20 block, so the ad index is applied for both accepted statuses.
                int serverAdIndex = (int)datas["openAD"];
                GameStartManager.SetStartAdIndex(serverAdIndex);
            }
            else
            {
                string msg = (string)jsonData["info"]["message"];
                SystemPopUpBox.GetInstance().ShowPromptInfoBg(msg, "PlayerInfoUICanvas");
                result = false;
            }
        }
        else
        {
            result = false;
        }

        if (gameCallBack != null)
        {
            gameCallBack(result, null);
        }
    }
}
