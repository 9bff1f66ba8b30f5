/*
 * Runs a cumulative-recharge panel with a target of 168. Init caches bg and btn and calls Reck,
 * which posts playerID and activityID to getActivityUserStatus. RechargeNumberyByPHPCallBack
 * stores the server's data.status in typle, or 1 if the request failed. StartShow then draws the
 * typle-2 layout, a progress bar toward 168, or the reached layout. MeetRequirements either shows
 * a prompt (typle 2) or loads ActivityRechargeSmallPanelPrefabs onto PlayerInfoUICanvas and hands
 * it this panel. GoToRecharge opens the diamond shop with Reck as its callback, so the status is
 * fetched again.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

using LitJson;

using WelroTro.HttpCommand;
using WelroTro.Data.PlayerData;

public class ActivityRechargeSmallPanel : MonoBehaviour {
    public delegate void ActivityRedTagEvent(int state);

    private Image bg;
    private Button btn;
    public Image TipsImage;
    public Image BtnImage;
    public Text btnText;
    public Text btnText1;
    public SkeletonAnimation ButtonAnimator;

    public ActivityRechargeData data;

    public Image Button;
    public Image Progress;
    public Text Money;
    public GameObject Accumulated;
    public GameObject AccumulatedYes;
    /// <summary>
    /// Copied from VipDataList.CurExValue on each StartShow call.
    /// </summary>
    public float MoneyNumber;

    /// <summary>
    /// Holds the server's data.status. It is set to 1 when the request fails and left unchanged
    /// when the response status is not 1.
    /// </summary>
    public int typle;
    public ActivityRechargeSmallPanel.ActivityRedTagEvent RedTagEventCallback;


    private void Awake() {
        this.bg = GetComponentInChildren<Image>();
        this.btn = GetComponentInChildren<Button>();
    }

    public void Reck() {
        // The game callback passed here is the empty SignCallBack. The display is refreshed by
        // RechargeNumberyByPHPCallBack itself.
        RechargeNumberByPHP(SignCallBack, this.data.Activity_ID);
    }

    public void StartShow()
    {
        MoneyNumber = VipDataList.GetInstance().CurExValue;

        // typle 2 is checked first, so it overrides the amount.
        if (typle == 2)
        {
            UIChange();
        }
        else if (MoneyNumber < 168)
        {
            AccumulatedYes.SetActive(false);
            Accumulated.SetActive(true);
            // For example, 84 displays "84/168".
            Money.text = MoneyNumber + "/168";
            // Maps 0..168 onto a width of 0..770; 84 gives 84 * 770 / 168 = 385, with the height
            // fixed at 28.
            float ProgressNumber = MoneyNumber * (679+91) / 168;
            RectTransform rect0 = Progress.gameObject.transform.GetComponent<RectTransform>();
            rect0.sizeDelta = new Vector2(ProgressNumber, 28);

        }
        else
        {
            Accumulated.SetActive(false);
            AccumulatedYes.SetActive(true);
        }
    }

    public void RechargeNumberByPHP(CommandDelegateGameCallBack gameEventCallBack, int activityID)
    {

        HttpFormData data = new HttpFormData();
        data.AddField("playerID", PlayerInfo.instance.playerData.playerID);
        data.AddField("activityID", activityID);

        HttpCommandByPhp httpCommandByPhp = new HttpCommandByPhp();
        // The HTTP command hands the raw result and the passed-in gameEventCallBack to
        // RechargeNumberyByPHPCallBack.
        httpCommandByPhp.HttpCommandByPHP(RechargeNumberyByPHPCallBack, gameEventCallBack, "PlayerActivityUserAction/getActivityUserStatus/", data, null, null);
    }

    public void RechargeNumberyByPHPCallBack(bool isSuccess, string result, CommandDelegateGameCallBack gameEventCallBack)
    {
        if (isSuccess)
        {
            Debuger.Log("UseShopByPHPCallBack ===" + result);
            JsonData responseData = JsonMapper.ToObject(result);
            // The explicit int casts need these JSON fields to hold integers; LitJson throws on
            // other types.
            int status = (int)responseData["status"];

            if (status == 1)
            {
                JsonData datas = responseData["data"];//通过键值取数据
                typle = (int)datas["status"];

            }
        }
        else
        {
            typle = 1;
        }
        // StartShow runs whether or not the request succeeded, and the loading indicator is closed
        // afterwards.
        StartShow();
        NetLoading.GetInstance().EndLoading();
    }

    public void UIChange() {
        // Both sprites come from Resources paths and must exist there.
        BtnImage.sprite = Resources.Load<Sprite>("UI/Image/Battlestart/gray_button");
        TipsImage.sprite = Resources.Load<Sprite>("Texture/ActivityIcon/CongratulationsToGetAround");
        TipsImage.SetNativeSize();
        Accumulated.SetActive(false);
        AccumulatedYes.SetActive(true);
        btnText.gameObject.SetActive(false);
        ButtonAnimator.gameObject.SetActive(false);
        btnText1.gameObject.SetActive(true);
        // Each time the typle-2 layout is applied, the prompt state is also reported.
        CheckReadTest();
    }

    private void SignCallBack(bool isSuc) {
    }
    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="data"></param>
    public void Init(ActivityRechargeData data) {
        this.data = data;
        this.bg = GetComponentInChildren<Image>();
        this.btn = GetComponentInChildren<Button>();

        Reck();
        
    }

    /// <summary>
    /// Waits for the image bundle to finish loading; nothing is applied afterwards.
    /// </summary>
    private IEnumerator LoadSpriteAndShow() {
        string _name = "activity/" + data.Activity_ImageFileName;
        AssetResources.instance.LoadAssetBundleByName(_name);// 保险
        while (!AssetResources.instance.IsRequestDone(_name)) {
            yield return 0;
        }
        if (this.bg != null && this.bg.sprite != null) {
        }
    }

    public void MeetRequirements() {
        if (typle == 2)
        {
            SystemPopUpBox.GetInstance().ShowPromptInfoBg("您已经成功提交,请静候佳音", "PlayerInfoUICanvas");
        }
        else
        {
            NetLoading.GetInstance().ShowLoading();
            // The loading indicator stays up until AddAddSweepstakePass1 has placed the instance.
            StartCoroutine(LoadResutAddSweepstakePass1("activity/ActivityRechargeSmallPanelPrefabs", "ActivityRechargeSmallPanelPrefabs"));
        }
        
    }

    private IEnumerator LoadResutAddSweepstakePass1(string assetName, string prefabName){ // ActivityRechargeSmallPanelPrefabs
        string copyBattleAssetName = assetName;
        // The name is counted before loading; the main asset is then fetched with an empty
        // sub-asset name.
        AssetResources.instance.AddAssetName(assetName);
        AssetResources.instance.LoadAssetBundleByName(copyBattleAssetName);
        while (!AssetResources.instance.IsRequestDone(copyBattleAssetName)) {
            yield return 0;
        }
        GameObject copy = AssetResources.instance.GetContentsByMainAssete<GameObject>(copyBattleAssetName, string.Empty);
        AddAddSweepstakePass1(copy);
    }

    private void OnDestroy() {
        AssetResources.instance.RemoveUseAsseteName("activity/ActivityRechargeSmallPanel");
    }

    public void AddAddSweepstakePass1(GameObject Sweepstakepass1) {
        GameObject panel = Instantiate(Sweepstakepass1) as GameObject;
        ActivityRechargeSmallPanelPrefabs panel1 = panel.GetComponent<ActivityRechargeSmallPanelPrefabs>();
        // A GameObject named PlayerInfoUICanvas must exist, otherwise Find returns null and this
        // line throws.
        panel.transform.SetParent(GameObject.Find("PlayerInfoUICanvas").transform);
        // SetParent keeps the world transform by default, so position and scale are reset to
        // centre the panel at unit scale.
        panel.transform.localPosition = new Vector3(0, 0, 0);
        panel.transform.localScale = new Vector3(1, 1, 1);
        // Gives the spawned panel a reference back to this one.
        panel1.activel = this;
        NetLoading.GetInstance().EndLoading();
    }

    public void GoToRecharge()
    {
        // Reck is the shop's callback, so the status is fetched again after the shop.
        VipShopMain.OpenShopPanel("PlayerInfoUICanvas", WelroTro.Data.Shop.ShopType.Type_Diamond, Reck, PropData.PropID.ID_None);
    }


    public void CheckReadTest() {
        int state = 2;
        // For example, CurExValue 200 with Activity_IsFinish 0 gives 1; the same value with
        // Activity_IsFinish 2 stays 2.
        if (VipDataList.GetInstance().CurExValue >= 168 && this.data.Activity_IsFinish != 2)
        {
            state = 1;

        }
        if (RedTagEventCallback != null) {
            RedTagEventCallback(state);
        }
    }
}
