/*
 * Drives a daily sign-in panel. On Awake it lays out one hidden cell per row of the SignBiaoDan
 * table and shows the loading indicator. Start then asks the PHP endpoint for the player's sign
 * count and today's state. The reply fills singday and attack, or the cached PlayerData values do
 * when the request fails; each cell is then filled from the table, and the button is greyed if
 * attack is 2. A sign click posts playerSign, and a successful reply shows the parsed awards,
 * syncs player info and updates local and PlayerData state through SignChuankou.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using WelroTro.Data.PlayerData;
using WelroTro.HttpCommand;
using LitJson;
using UnityEngine.UI;
using WelroTro;

public class Sign : MonoBehaviour
{
        public ArrayList list;
        /// <summary>
        /// 签到预置
        /// </summary>
        public SignPrefabs[] gameobject;
        /// <summary>
        /// 容器父节点
        /// </summary>
        public Transform SignBG;
        /// <summary>
        /// 按钮贴图
        /// </summary>
        public Image Buttons;
        /// <summary>
        /// 按钮文字
        /// </summary>
        public Text ButtonsText;
        /// <summary>
        /// 已签到图片
        /// </summary>
        public Image yiqinadao;
        public Text ButtonsText1;

        /// <summary>
        /// 签到预置
        /// </summary>
        [HideInInspector]
        public SignPrefabs Silpred;
        public GameObject SilpPlan;//预制
        /// <summary>
        /// 拿到数据
        /// </summary>
        [HideInInspector]
        public SignBiao singbiao;
        /// <summary>
        /// 签到物体
        /// </summary>
        public SignPrefabs sing;
        /// <summary>
        /// 玩家信息
        /// </summary>
        [HideInInspector]
        public WelroTro.Data.PlayerData.PlayerInfo playerinfo;
        /// <summary>
        /// 玩家数据
        /// </summary>
        [HideInInspector]
        public WelroTro.Data.PlayerData.PlayerData playerdata;

        public DateTime DT;//计算机时间
        /// <summary>
        /// 领取奖励界面父节点
        /// </summary>
        public Transform tipstransform;

        public GameObject japanpass;
        public GameObject taiguopass;

        /// <summary>
        /// 签到天数
        /// </summary>
        public int singday;
        /// <summary>
        /// 是否签到
        /// </summary>
        public int attack;
        /// <summary>
        /// 时间
        /// </summary>
        public string time;
        /// <summary>
        /// 是否弹出提示界面
        /// </summary>
        public bool tanchu;
        /// <summary>
        /// 签到集合
        /// </summary>
        public ArrayList signObjects;

        /// <summary>
        /// 单例
        /// </summary>
        static Sign _instance = null;
        /// <summary>
        /// Finds the scene's Sign the first time and caches it. Unity's == treats a destroyed
        /// object as null, so a new search runs after the panel is destroyed; null is returned when
        /// no Sign exists.
        /// </summary>
        public static Sign GetInstance()
        {
                if (_instance == null)
                {
                        _instance = FindObjectOfType<Sign>();
                }
                return _instance;
        }  

        public Button SignButton; //签到按钮
        void Awake()
        {
                // Over is pushed as the escape handler here and popped in OnDestroy, so the push
                // and the pop stay paired for each panel instance.
                KeyManager.GetInstance().PushEscapeDelegate(Over);
                signObjects = new ArrayList();
                // signprefabs must be assigned in the Inspector before Awake, because its
                // SignPrefabs component is the template that RedSilp clones for every cell.
                Silpred = signprefabs.GetComponent<SignPrefabs>();//初始化签到预制
                // Cells are built before the server reply arrives; InitSignprefabs fills them with
                // table data once the reply is handled.
                this.Updata();
        }
        public GameObject signprefabs;//签到预制
        void Start()
        {
                // The reply lands in SignNumberyByPHPCallBack, which also ends the loading
                // indicator shown by Updata.
                SignNumberByPHP(SignCallBack);

                // Guide step 30 points at the sign button; OnDestroy removes the same type and id.
                GuideViewManager.SetGuideObject(GuideSelectObject.GuideSelectObjectType.UIObject, this.Buttons.gameObject, GuideDataManager.GuideType.MainGuide, 30);
                TalkDataManager.getInstance().EventWithLevelAndRole(TalkDataManager.ShowSign, 0);
        }

        void OnDestroy()
        {
                GuideViewManager.RemoveGuideObject(GuideDataManager.GuideType.MainGuide, 30);
                KeyManager.GetInstance().PopEscapeDelegate(Over);
        }
        /// <summary>
        /// 连接PHP 查询签到
        /// </summary>
        /// <param name="gameEventCallBack"></param>
        public void SignNumberByPHP(CommandDelegateGameCallBack gameEventCallBack)
        {
                HttpFormData httpFormData = new HttpFormData();
                httpFormData.AddField("playerID", WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.playerID);//玩家Id
                HttpCommandByPhp httpCommandByPHAPI = new HttpCommandByPhp();
                httpCommandByPHAPI.HttpCommandByPHP(SignNumberyByPHPCallBack, gameEventCallBack, "PlayerSignAction/getPlayerSignNum/", httpFormData);
        }
        /// <summary>
        /// PHP 连接签到后回调
        /// </summary>
        /// <param name="isSuccess"></param>
        /// <param name="result"></param>
        /// <param name="gameEventCallBack"></param>
        public void SignNumberyByPHPCallBack(bool isSuccess, string result, CommandDelegateGameCallBack gameEventCallBack)
        {
                // Both branches leave singday and attack set before the cells are filled: from the
                // reply on success, or from PlayerData when the request failed. A reply whose
                // status is not 1 changes nothing, so the fields keep their previous values.
                if (isSuccess)
                {
                        Debuger.Log("UseShopByPHPCallBack ===" + result);
                        JsonData jd = JsonMapper.ToObject(result);
                        // status, signNum and isSign must be JSON integers and date a string, or
                        // the LitJson casts throw.
                        int status = (int)jd["status"];
                        if (status == 1)
                        {
                                JsonData data = jd["data"];
                                singday = (int)data["signNum"];
                                attack = (int)data["isSign"];
                                time = (string)data["date"];
                                // Writing the reply back into PlayerData gives a later failed
                                // request something to fall back on.
                                WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.sign = this.singday;
                                WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.signDay = this.attack;         
                        }
                }
                else
                {
                        singday = WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.sign;
                        attack = WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.signDay;
                        Debuger.LogError("这是第几天" + singday);
                }
                this.InitSignprefabs();
                NetLoading.GetInstance().EndLoading();
                // Huantu returns at once unless attack is 2, which is why EndLoading is called on
                // the line above.
                this.Huantu();
        }
        /// <summary>
        /// 签到 预设
        /// </summary>
        /// <param name="shu">横向0-3</param>
        /// <param name="silpy">纵向0-2</param>
        /// <returns></returns>
        public GameObject RedSilp(int shu, int silpy)
        {
                // The clone is parented under SignBG, starts inactive and keeps a back reference
                // to this panel in sign1.
                sing = Instantiate(Silpred) as SignPrefabs;//实例化
                sing.transform.SetParent(SignBG);//父节点
                sing.transform.localScale = new Vector3(1f, 1f, 1f);
                // Columns are 192 apart and rows 219 apart, starting at (-286, -111); for example
                // shu 1 and silpy 1 give (-94, -330).
                sing.transform.localPosition = new Vector3(-286 + shu * 192, -111f - 219 * silpy, 0);

                sing.gameObject.SetActive(false);
                sing.sign1 = this;
                return sing.gameObject;
        }

        /// <summary>
        /// 初始化签到
        /// </summary>
        public void InitSignprefabs()
        {
                // Cell i is paired with table ID i + 1, so the table IDs are expected to run 1, 2,
                // 3 in order. A missing ID makes GetSilpDay return null, and that null is passed
                // on to ShowWithData as is.
                for (int i = 0; i < this.signObjects.Count; i++)
                {
                        GameObject item = this.signObjects[i] as GameObject;

                        //获取预设中的 脚本
                        SignPrefabs itemScript = item.GetComponent<SignPrefabs>();
                        SignBiao petData = SignBiaoDan.GetInstance().GetSilpDay(i + 1);
                        itemScript.ShowWithData(petData);
                }
        }



        /// <summary>
        /// 移除旧有签名
        /// </summary>
        public void RemoveOldSigns()
        {
                // Destroys every cell, then empties the list so signObjects no longer refers to
                // them.
                for (int i = signObjects.Count - 1; i >= 0; i--)
                {
                        Destroy((GameObject)this.signObjects[i]);
                }
                this.signObjects.Clear();
        }



        /// <summary>
        /// 更新
        /// </summary>
        public void Updata()
        {
                // The indicator is closed by EndLoading in SignNumberyByPHPCallBack or in Huantu.
                NetLoading.GetInstance().ShowLoading();
                //总的签到数->资源签到表
                int dayNumber1 = SignBiaoDan.GetInstance().dayNumber;
                gameobject = new SignPrefabs[dayNumber1];//数组大小
                for (int i = 0; i < dayNumber1; i++)//总的签到次数7
                {
                        // Four cells per row: i % 4 is the column and i / 4 the row, so 7 table
                        // rows give a 4 + 3 layout; for example i = 5 gives column 1, row 1.
                        int shu = i % 4;
                        int silpy = i / 4;
                        singbiao = SignBiaoDan.GetInstance().GetSilpDay(i + 1);//传入id1-7
                        // The order in which cells are appended decides which table ID each one
                        // shows in InitSignprefabs.
                        this.signObjects.Add(this.RedSilp(shu, silpy));//实例化预设
                }
        }

        private void SignCallBack(bool isSuc)
        {

        }

        /// <summary>
        /// 每日登录
        /// </summary>
        public void Signs()
        {
                // The button stays disabled while the request is in flight, so a second tap cannot
                // send another one; SignDayByPHPCallBack re-enables it as its first step.
                SignButton.enabled = false;
                // attack 2 means the player already signed today; any other value sends the sign
                // request.
                if (attack != 2)//未签到
                {
                        SignDayByPHP(SignCallBack);
                }
                else
                {
                        SignButton.enabled = true;
                        this.SignTips();//提示已经签到过了
                }
        }

        //给用户发放的物品
        public void SignChuankou()
        {
                // Runs only after the server accepted the sign. singday is read back from
                // PlayerData after addSign(1) instead of being counted here, so the two stay
                // equal.
                WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.addSign(1);
                WelroTro.WelrotroAudioSource.GetInstance().PlaySoundOnName("UI_Eject");
                this.singday = WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.sign;
                // attack 2 makes Signs show the tip instead of resending, and makes Huantu grey
                // the button.
                this.attack = 2;
                WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.signDay = this.attack;
                this.InitSignprefabs();
                // Updata calls ShowLoading again, and Huantu below ends it because attack is now
                // 2; this order keeps the indicator from staying up.
                this.Updata();
                SignBiaoDan.GetInstance().day = System.DateTime.Now;//给签到表赋值--当前时间
                this.Huantu();//按钮的转换
                // -1 goes to SignCheckEvent on the same object whose SignCheckCallBack event
                // SignIcon listens to.
                LinesGameHttpByPhp.GetInstance().SignCheckEvent(-1);

        }
        /// <summary>
        /// 按钮的贴图置灰
        /// </summary>
        public void Huantu()
        {
                // Only attack 2 changes the button. Both sprites are loaded from Resources paths,
                // and SetNativeSize resizes each image to its loaded sprite.
                if (this.attack == 2)
                {
                        //按钮置灰
                        this.Buttons.sprite = Resources.Load<Sprite>("UI/Image/Battlestart/gray_button");
                        yiqinadao.sprite = Resources.Load<Sprite>("Texture/PetIcon/PetImage/yiqiandao");
                        yiqinadao.SetNativeSize();
                        Buttons.SetNativeSize();
                        this.Buttons.transform.localScale = new Vector3(1, 1, 1);
                }
                else
                {
                        return;
                }
                NetLoading.GetInstance().EndLoading();
        }
        /// <summary>
        /// 如果时间转变一天签到注掉
        /// </summary>
        public void OneDay()
        {
                if (WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.sign > 0 && SignBiaoDan.GetInstance().day.Month == DT.Month && SignBiaoDan.GetInstance().day.Day != DT.Day)
                {
                }
        }
        /// <summary>
        /// 提示-----暂定
        /// </summary>
        public void SignTips()
        {
                SystemPopUpBox.GetInstance().ShowPromptInfoBg("今天已签到，请明天再来!", "PlayerInfoUICanvas");
        }
        /// <summary>
        /// 签到点击显示界面
        /// </summary>
        public void SinkTips()
        {
                // When tanchu is true, no tip board is loaded.
                if (!tanchu)
                {
                        StartCoroutine(LoadResutBoardAsset("common/SingShowPrefab", "SingShowPrefab"));
                }
        }
        IEnumerator LoadResutBoardAsset(string assetName, string prefabName)
        {

                string copyBattleAssetName = assetName;
                // The asset name is registered before the bundle load starts. The loop then yields
                // one frame at a time until AssetResources reports that the request is done.
                AssetResources.instance.AddAssetName(assetName);
                AssetResources.instance.LoadAssetBundleByName(copyBattleAssetName);
                while (!AssetResources.instance.IsRequestDone(copyBattleAssetName))
                {
                        yield return 0;
                }
                // The prefab named prefabName is taken from the loaded bundle and handed to
                // AddGameResultBoard.
                GameObject copy = AssetResources.instance.GetContentsByMainAssete<GameObject>(copyBattleAssetName, prefabName);
                AddGameResultBoard(copy);
        }

        public void AddGameResultBoard(GameObject signprefabs)
        {
                // The board is parented under this panel at zero local position and unit scale, so
                // it sits over the panel and is destroyed along with it.
                GameObject gameObj = Instantiate(signprefabs) as GameObject;
                gameObj.transform.parent = this.transform;
                gameObj.transform.localPosition = new Vector3(0, 0, 0);
                gameObj.transform.localScale = new Vector3(1, 1, 1);

                SignTips signTip = gameObj.GetComponent<SignTips>();
                // SignTips gets a back reference and the sign count from PlayerData, not the local
                // singday.
                signTip.sign1 = this;
                signTip.SignTip(WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.sign);

        }

        /// <summary>
        /// 关闭界面
        /// </summary>
        public void Over()
        {
                MainMap_Change.changeInstance.bigmapminyesorno = false;
                TalkDataManager.getInstance().EventWithLevel(TalkDataManager.ShowSignClose);
                // Unity's Destroy takes effect at the end of the frame, so the next line still
                // runs on this instance; OnDestroy then removes the escape handler and the guide
                // entry.
                Destroy(gameObject);
                AssetResources.instance.RemoveUseAsseteName("common/Sign");
        }
        /// <summary>
        /// 连接PHP 发物品
        /// </summary>
        /// <param name="gameEventCallBack"></param>
        public void SignDayByPHP(CommandDelegateGameCallBack gameEventCallBack)
        {
                HttpFormData httpFormData = new HttpFormData();
                httpFormData.AddField("playerID", WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.playerID);//玩家Id
                HttpCommandByPhp httpCommandByPHAPI = new HttpCommandByPhp();
                httpCommandByPHAPI.HttpCommandByPHP(SignDayByPHPCallBack, gameEventCallBack, "PlayerSignAction/playerSign/", httpFormData);
                // Loading is shown after the request is issued and closed in SignDayByPHPCallBack
                // on every path.
                NetLoading.GetInstance().ShowLoading();
        }
        /// <summary>
        /// PHP 连接领用物品后回调
        /// </summary>
        /// <param name="isSuccess"></param>
        /// <param name="result"></param>
        /// <param name="gameEventCallBack"></param>
        public void SignDayByPHPCallBack(bool isSuccess, string result, CommandDelegateGameCallBack gameEventCallBack)
        {
                // Re-enabling the button first keeps it usable again whatever the outcome.
                this.SignButton.enabled = true;
                if (isSuccess)
                {
                        Debuger.Log("UseShopByPHPCallBack ===" + result);
                        JsonData jd = JsonMapper.ToObject(result);
                        int status = (int)jd["status"];

                        if (status == 1)
                        {
                                JsonData infoArray = jd["data"];
                                // Each entry of data carries pipe-separated propID and propNum
                                // strings, paired by position; for example "101|102" with "5|1"
                                // gives awards (101, 5) and (102, 1). Every part must parse as an
                                // int, and propNum needs at least as many parts as propID, or the
                                // loop throws.
                                if ((infoArray) != null)
                                {
                                        List<AwardData> awardDataList = new List<AwardData>();
                                        for (int i = 0; i < infoArray.Count; i++)
                                        {
                                                string propID = (string)infoArray[i]["propID"];
                                                string propNum = (string)infoArray[i]["propNum"];
                                                string[] cmPropID = propID.Split('|');
                                                string[] propNumberData = propNum.Split('|');
                                                for (int j = 0; j < cmPropID.Length; j++)
                                                {
                                                        int paramID = int.Parse(cmPropID[j]);
                                                        int paramNum = int.Parse(propNumberData[j]);
                                                        AwardData awardData = new AwardData(paramID, paramNum);
                                                        awardDataList.Add(awardData);
                                                }
                                                Debuger.Log("===============" + propID + "  " + propNum);
                                        }
                                        // The awards from all entries are shown in a single call
                                        // under tipstransform.
                                        AwardManager.GetInstance().ShowAward(awardDataList, tipstransform, 0);
                                        Debuger.Log("@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@");
                                        // Synchronous is started with SysSignCallBack as its
                                        // completion handler, which refreshes cached character
                                        // data; SignChuankou then updates the local sign state.
                                        WelroTro.Data.PlayerData.PlayerInfo.instance.Synchronous(this.SysSignCallBack, false);
                                        SignChuankou();
                                }

                        }
                        else//领取过了
                        {
                                // A status other than 1 carries the server's message under
                                // info.message. isSuccess is set to false so the caller's callback
                                // reports failure even though the request itself went through.
                                string info = (string)jd["info"]["message"];
                                SystemPopUpBox.GetInstance().ShowPromptInfoBg(info, "PlayerInfoUICanvas");
                                isSuccess = false;
                        }
                }
                else
                {
                        SystemPopUpBox.GetInstance().ShowPromptInfoBg("请检查您的网络", "PlayerInfoUICanvas");
                }
                // Reached on every path, closing the loading indicator before the caller's
                // callback runs.
                NetLoading.GetInstance().EndLoading();
                if (gameEventCallBack != null)
                {
                        gameEventCallBack(isSuccess);
                }
        }
        /// <summary>
        /// 同步回调
        /// </summary>
        /// <param name="isSuc"></param>
        public void SysSignCallBack(bool isSuc)
        {
                WelroTro.Data.PlayerData.PlayerInfo.instance.characterList.ShowCacheCharacterData();
        }
}
