/*
 * Runs a lucky-draw panel: Start registers an escape handler, fills the prop slots and counts the
 * remaining vouchers (prop 19) into s. StartSweepStake locks the buttons and picks one path in
 * order: free draw, voucher draw, or a 50-diamond draw. It then posts a request whose handler
 * records the first returned item as the prize and plays the run animation. The Spine "huidiao"
 * event switches to the idle animation and opens a Sweepstakeup result panel holding a reference
 * back to this component. iamgehuifu unlocks the buttons, removes the cat animation object and
 * credits the prize. The field sss carries the chosen path between these steps.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using WelroTro;
using WelroTro.Data.PlayerData;
using WelroTro.HttpCommand;
using LitJson;
using System.Collections.Generic;
using Spine;

public class sweepstake : MonoBehaviour
{
    public Text text1;
    public SkeletonAnimation skeleanimation;
    public Button sweepstakebutton;
    public GameObject hourtransform;
    public Text golds;
    public Image shopbutton;
    public GameObject[] proptransform;
    public GameObject Hospitalityvolume;
    public Image Hospitalityvolumeimage;
    public Text Hospitalityvolumetext;
    /// <summary>
    /// Count record for prop 19; propInstance reloads it, and PlayerAnimatior lowers its BuyNumber
    /// when a voucher is spent.
    /// </summary>
    public PropCkData Hospitalityvolumedata;
    public GameObject shopzuanshi;
    public GameObject Hospitalityvolumeparent;
    public Image ShopButtonImage;
    [HideInInspector]
    public GameObject prefab;
    public Animator AnimatorParent;
    public UIButtonAnimation uibutton;
    public Button exitbutton;
    public Button showbutton;

    [HideInInspector]
    public PropData propdata;
    /// <summary>
    /// Remaining vouchers, BuyNumber minus UseNumber of the prop 19 record; it chooses the voucher
    /// path and the button label.
    /// </summary>
    [HideInInspector]
    int s;
    public GameObject stateprefabs2;
    [HideInInspector]
    public GameObject stateprefabs;
    public GameObject Animator1;
    [HideInInspector]
    public GameObject AnimatorParent1;
    public GameObject stateprefabs1;
    private int number = 3;
    /// <summary>
    /// Emptied after each result panel opens.
    /// </summary>
    private List<AwardData> awardList = new List<AwardData>();
    /// <summary>
    /// Path marker: 0 for a free draw, 100 for a voucher draw, -100 once the buttons are restored;
    /// PlayerAnimatior adds one after each draw.
    /// </summary>
    int sss = 1;
    [HideInInspector]
    public int IconID = 2;
    [HideInInspector]
    public int number1 = 2000;

    void Start()
    {
        // Escape calls DestoryThis; OnDestroy pops the same delegate, so the push and the pop must
        // stay paired.
        KeyManager.GetInstance().PushEscapeDelegate(DestoryThis);
        propInstance();
        // EventDelegate1 finishes the draw when the run animation fires its "huidiao" event.
        skeleanimation.state.Event += EventDelegate1;
    }

    void Update()
    {
        if (PlayerInfo.instance.playerData.sweepstakeGiveTime == 0)
        {
        }
        else
        {
            return;
        }
    }

    public void propInstance()
    {
        // Reset first so that a missing record shows zero vouchers.
        s = 0;
        PropData Hospitalityvolumedatas = PropDataList.GetInstance().GetPropdata(19);
        Hospitalityvolumedata = PropCkDataList.GetInstance().GetPropCkdata(19);
        if (Hospitalityvolumedata != null)
        {
            // For example, BuyNumber 5 and UseNumber 3 leave s = 2.
            s = Hospitalityvolumedata.BuyNumber - Hospitalityvolumedata.UseNumber;
        }
        Hospitalityvolumetext.text = string.Empty + s;


            // A free draw, meaning LuckyFreeGiveTime is 0, wins over vouchers. With neither, the
            // start label and the diamond cost icon are shown.
            if (PlayerInfo.instance.playerData.LuckyFreeGiveTime == 0)
            {
                shopbutton.sprite = Resources.Load<Sprite>("Texture/SweepStakemade/textbencimianfei");
                shopbutton.SetNativeSize();
            }
            else if (s > 0)
            {
                Hospitalityvolume.gameObject.SetActive(true);
                shopbutton.sprite = Resources.Load<Sprite>("Texture/SweepStakemade/textbencimianfei");
                shopbutton.SetNativeSize();
                hourtransform.gameObject.SetActive(false);
            }
            else
            {
            shopzuanshi.gameObject.SetActive(true);
            shopbutton.sprite = Resources.Load<Sprite>("Texture/SweepStakemade/textkaishi");
                shopbutton.SetNativeSize();
            }
        // Each prop in the global list fills the slot with the same index through
        // State.Addinstance, and props past the last slot are skipped.
        for (int i = 0; i < PropDataList.GetInstance().Proplist.Count; i++)
        {
            if (i > proptransform.Length)
            {
                return;
            }
            PropData propData = PropDataList.GetInstance().Proplist[i] as PropData;
            if (propData.Item_ID > 99 && propData.Item_ID < 10)
            {
                continue;
            }
            if (i < proptransform.Length)
            {
                proptransform[i].GetComponent<State>().Addinstance(propData);
            }
        }
        NetLoading.GetInstance().EndLoading();
    }

    //政策按钮
    public void state()
    {
        // Opens a copy of stateprefabs2 under PlayerInfoUICanvas, at the local origin and unit
        // scale.
        stateprefabs = Instantiate(stateprefabs2) as GameObject;
        stateprefabs.transform.SetParent(GameObject.Find("PlayerInfoUICanvas").transform);
        stateprefabs.transform.localPosition = new Vector3(0, 0, 0);
        stateprefabs.transform.localScale = new Vector3(1, 1, 1);
    }

    public void free()
    {

    }

    public void AnimationOver(bool a)
    {
    }

    public void AnimatorHold()
    {

        // The hour display shows only when no vouchers remain.
        if (s > 0)
        {
            hourtransform.gameObject.SetActive(false);
        }
        else
        {
            hourtransform.gameObject.SetActive(true);
        }
    }

    public void StartSweepStake()
    {
        ShopButtonImage.sprite = Resources.Load<Sprite>("UI/Image/Battlestart/gray_button(da)");
        ShopButtonImage.SetNativeSize();
        // After 0.2 s uibutton is turned off, unless the diamond check has already set sss to -100
        // and restored it.
        StartCoroutine(screenshot1(0.2f));
        if (s > 0)
        {
            shopbutton.sprite = Resources.Load<Sprite>("Texture/SweepStakemade/textbencimianfei_gray");
            shopbutton.SetNativeSize();
        }
        else
        {
            shopbutton.sprite = Resources.Load<Sprite>("Texture/SweepStakemade/textkaishi_gray");
            shopbutton.SetNativeSize();
        }


        // DestoryThis checks exitbutton.enabled, so escape is also ignored while a draw is
        // running.
        sweepstakebutton.enabled = false;
        exitbutton.enabled = false;
        showbutton.enabled = false;

        // The free path sets sss to 0 so that PlayerAnimatior starts the free-draw timer instead
        // of spending a voucher.
        if (PlayerInfo.instance.playerData.LuckyFreeGiveTime == 0)
        {
            sss = 0;
            LinesGameHttpByPhp.GetInstance().CatCheckEvent(1);
            berewardedwith0(AnimationOver);//持续进行一些动画
            return;

        }
        else if (s > 0)
        {
            // The voucher is not deducted here; PlayerAnimatior deducts it after a successful
            // response.
            sss = 100;
            TalkDataManager.getInstance().EventWithLevelAndRole(TalkDataManager.ShowFortuneCatFree, 0);
            berewardedwith0(AnimationOver);//持续进行一些动画
            return;
        }

        else if (PlayerInfo.instance.playerData.playerDiamonds < 50)
        {
            // Below 50 diamonds no request is sent, and the buttons are restored just as
            // RestoreButtons does.
            SystemPopUpBox.GetInstance().ShowPromptInfoBg("钻石不足请及时充值", "PlayerInfoUICanvas");
            sss = -100;
            sweepstakebutton.enabled = true;
            exitbutton.enabled = true;
            showbutton.enabled = true;
            ShopButtonImage.sprite = Resources.Load<Sprite>("UI/Image/Battlestart/yellow_button(da)");
            ShopButtonImage.SetNativeSize();
            uibutton.enabled = true;
            return;
        }
        else
        {
            // The 50 diamonds come off the local balance before the request is sent. Only this
            // path spawns the shaking cat animation.
            PlayerInfo.instance.playerData.playerDiamonds -= 50;
            AnimaionInstance();
            TalkDataManager.getInstance().EventWithLevelAndRole(TalkDataManager.ShowortuneCat, 0);
            berewardedwith0(AnimationOver);//持续进行一些动画
            return;
        }
    }

    //动画效果，对身体晃动
    public void AnimaionInstance()
    {
        // The clone is parented under this object and later destroyed by iamgehuifu.
        AnimatorParent1 = Instantiate(Animator1) as GameObject;
        AnimatorParent = AnimatorParent1.GetComponentInChildren<Animator>();
        // Assigning transform.parent keeps the world position, so the local position and scale are
        // reset afterwards.
        AnimatorParent1.gameObject.transform.parent = this.gameObject.transform;
        AnimatorParent1.transform.localPosition = new Vector3(0, 0, 0);
        AnimatorParent1.transform.localScale = new Vector3(1, 1, 1);
        AnimatorParent.name = "catsmall";
    }

    //抽到的东西
    public void berewardedwith0(CommandDelegateGameCallBack gameEventCallBack)
    {
        // Posts the playerID to the luckDraw2 endpoint. berewardedwithhome0 is passed as the
        // result handler, and the caller's callback is passed along.
        HttpFormData fromdata = new HttpFormData();
        fromdata.AddField("playerID", PlayerInfo.instance.playerData.playerID);
        HttpCommandByPhp cmd = new HttpCommandByPhp();
        cmd.HttpCommandByPHP(berewardedwithhome0, gameEventCallBack, "PlayerLuckDrawAction/luckDraw2/", fromdata);
    }

    //抽奖获得到道具或者钻石金币等
    public void berewardedwithhome0(bool isSuccess, string result, CommandDelegateGameCallBack gameEventCallBack)
    {
        // A transport failure restores the buttons and reports to the callback. A status other
        // than 1 shows the server's message and restores the buttons.
        if (isSuccess)
        {
            JsonData jsonData = JsonMapper.ToObject(result);
            int status = (int)jsonData["status"];

            if (status == 1)
            {
                JsonData itemsList = jsonData["data"];
                Debuger.Log("返回的使得很慢的东西呢？" + itemsList);
                if (itemsList != null)
                {
                    // An empty data list awards nothing and just unlocks the panel.
                    if (itemsList.Count == 0)
                    {
                        RestoreButtons();
                        return;
                    }
                    // The first entry becomes the displayed prize and is credited later in
                    // iamgehuifu; later entries are added to inventory at once. For example,
                    // [{12,"30"},{19,"1"}] gives IconID 12 and number1 30, and adds 1 to prop 19
                    // now. Ids and counts arrive as strings and are parsed.
                    for (int i = 0; i < itemsList.Count; i++)
                    {
                        int ChouID = int.Parse((string)itemsList[i]["propID"]);
                        int ChouNumber = int.Parse((string)itemsList[i]["propNum"]);
                        if (i == 0)
                        {
                            IconID = ChouID;
                            number1 = ChouNumber;
                            propdata = PropDataList.GetInstance().GetPropdata(IconID);
                        }
                        else
                        {
                            PropCkData Chou = PropCkDataList.GetInstance().GetPropCkdata(ChouID);
                            Chou.BuyNumber += ChouNumber;
                        }
                    }
                    UiimageScale();
                    PlayerAnimatior();
                }
            }
            else
            {
                string message = (string)jsonData["info"]["message"];
                SystemPopUpBox.GetInstance().ShowPromptInfoBg(message, "PlayerInfoUICanvas");
                RestoreButtons();
            }
        }
        else
        {
            RestoreButtons();
            if (gameEventCallBack != null)
                gameEventCallBack(isSuccess);
        }
    }

    public void UiimageScale()
    {
    }

    /// <summary>
    /// Setting sss to -100 stops a pending screenshot1 from disabling uibutton, and the label again
    /// follows s.
    /// </summary>
    private void RestoreButtons()
    {
        sss = -100;
        sweepstakebutton.enabled = true;
        exitbutton.enabled = true;
        showbutton.enabled = true;
        uibutton.enabled = true;
        ShopButtonImage.sprite = Resources.Load<Sprite>("UI/Image/Battlestart/yellow_button(da)");
        ShopButtonImage.SetNativeSize();
        shopbutton.sprite = Resources.Load<Sprite>(s > 0 ? "Texture/SweepStakemade/textbencimianfei" : "Texture/SweepStakemade/textkaishi");
        shopbutton.SetNativeSize();
    }

    //结果弹出之后收起 
    public void PlayerAnimatior()
    {
        //弹出得到的东西
        if (number1 > 0)
        {
            skeleanimation.enabled = false;
            skeleanimation.enabled = true;
            skeleanimation.loop = false;
            skeleanimation.AnimationName = "zhaocaimao_run";
            // For a non-free draw, one voucher is taken by lowering BuyNumber while both s and the
            // record show a balance. propInstance then recomputes s and refreshes the labels and
            // slots.
            if (sss != 0)
            {
                if (s != 0 && Hospitalityvolumedata.BuyNumber - Hospitalityvolumedata.UseNumber > 0)
                {
                    Hospitalityvolumedata.BuyNumber -= 1;
                    propInstance();
                }
            }
            else
            {
                //计算下次免费的时间。

                PlayerInfo.instance.playerData.LuckyFreeGiveTime = 60 * 60 * 24;
                hourtransform.gameObject.SetActive(true);
            }
            // For example, 0 becomes 1 and 100 becomes 101; screenshot1 only compares sss with
            // -100.
            sss += 1;
        }
    }

    //抽樂結果圖片動畫返回普通狀態
    public void iamgehuifu()
    {
        sweepstakebutton.enabled = true;
        ShopButtonImage.sprite = Resources.Load<Sprite>("UI/Image/Battlestart/yellow_button(da)");
        ShopButtonImage.SetNativeSize();
        exitbutton.enabled = true;
        showbutton.enabled = true;
        uibutton.enabled = true;
        // Removes the cat animation created by AnimaionInstance, when the diamond path made one.
        if (this.AnimatorParent1 != null)
        {
            GameObject.Destroy(this.AnimatorParent1.gameObject);
        }
        if (s > 0)
        {
            shopbutton.sprite = Resources.Load<Sprite>("Texture/SweepStakemade/textbencimianfei");
            shopbutton.SetNativeSize();
            hourtransform.gameObject.SetActive(false);
        }
        else
        {
            shopbutton.sprite = Resources.Load<Sprite>("Texture/SweepStakemade/textkaishi");
            shopbutton.SetNativeSize();
            hourtransform.gameObject.SetActive(true);
        }
        // Ids 11, 12, 14 and 15 go into player totals, and any other id goes into its inventory
        // record. For example, IconID 12 with number1 30 adds 30 diamonds.
        if (IconID == 11)
        {
            PlayerInfo.instance.playerData.playerGolds += number1;
        }

        else if (IconID == 12)
        {
            PlayerInfo.instance.playerData.playerDiamonds += number1;
        }

        else if (IconID == 14)
        {
            PlayerInfo.instance.playerData.playerGerms += number1;
        }

        else if (IconID == 15)
        {
            PlayerInfo.instance.playerData.playerVirus += number1;
        }
        else
        {
            PropCkData propTaozht = PropCkDataList.GetInstance().GetPropCkdata(IconID);
            propTaozht.BuyNumber += number1;
        }

    }

    IEnumerator screenshot(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        foundprefabs();
        awardList.Clear();
    }

    /// <summary>
    /// 抽奖结果显示panel
    /// </summary>
    public void foundprefabs()
    {
        // Both branches create a fresh panel from stateprefabs1 under
        // PlayerInfoUI/PlayerInfoUICanvas, pass it this component and the first prize's data and
        // count, then play the reward sound.
        if (prefab == null)
        {
            prefab = Instantiate(stateprefabs1) as GameObject;
            prefab.gameObject.transform.parent = GameObject.Find("PlayerInfoUI/PlayerInfoUICanvas").transform;
            prefab.transform.localPosition = new Vector3(0, 0, 0);
            prefab.transform.localScale = new Vector3(1, 1, 1);
            Sweepstakeup st = prefab.GetComponent<Sweepstakeup>();
            st.sweeps = this;
            st.transform(propdata, number1);
        }

        else
        {
            prefab = null;
            prefab = Instantiate(stateprefabs1) as GameObject;
            prefab.gameObject.transform.parent = GameObject.Find("PlayerInfoUI/PlayerInfoUICanvas").transform;
            prefab.transform.localPosition = new Vector3(0, 0, 0);
            prefab.transform.localScale = new Vector3(1, 1, 1);
            Sweepstakeup st = prefab.GetComponent<Sweepstakeup>();
            st.sweeps = this;
            st.transform(propdata, number1);
        }

        //抽奖获得奖励音效
        WelrotroAudioSource.GetInstance().PlaySoundOnName("UI_Pet_LevelUp");
    }

    public void EventDelegate1(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
        // The run animation reaches its "huidiao" event, so the looping idle animation starts and
        // the result panel opens through a zero-wait coroutine.
        if (e.String == "huidiao")
        {
            skeleanimation.loop = true;
            skeleanimation.AnimationName = "zhaocaimao_stop";
            StartCoroutine(screenshot(0f));
        }
        return;
    }

    //防止抱怨重复点击事件。
    IEnumerator screenshot1(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        // -100 means the draw was already aborted or finished, so the button animation stays on.
        if (sss != -100)
        {
            uibutton.enabled = false;
        }
    }

    public void DestoryThis()
    {
        // Escape and exit do nothing while a draw holds exitbutton disabled.
        if (!exitbutton.enabled)
        {
            return;
        }
        Destroy(this.gameObject);
        TalkDataManager.getInstance().EventWithLevelAndRole(TalkDataManager.ShowortuneCatClose, 0);
        AssetResources.instance.RemoveUseAsseteName("common/SweepstakePass");
    }

    void OnDestroy()
    {
        KeyManager.GetInstance().PopEscapeDelegate(DestoryThis);
    }
}
