/*
 * Runs a prize wheel panel. A draw checks the free-draw timer, diamonds and remaining count, locks
 * the buttons and posts a draw request. The server's multiplier and gold reward pick a target
 * angle, and Update turns the wheel image along an AnimationCurve while two Spine skeletons play.
 * A Spine event ends the spin and opens a result popup. NetCallBack returns the panel to idle
 * after a failure; CloseSweepstakeup does the same and credits the gold. The field sss marks a
 * free draw (0), a paid one, or a refusal for no draws left (-100).
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using Spine.Unity;
using WelroTro.HttpCommand;
using WelroTro.Data.PlayerData;
using WelroTro.Character.LevelUp;
using LitJson;

public class sweepstake1 : MonoBehaviour {

    public Image numberimage;

    public Image numberimage2;

    public GameObject skeleanimation;

    public GameObject skelenationzhuanpanguang;

    [HideInInspector]
    public SkeletonAnimation skeleanimation1;
            
    [HideInInspector]
    public CharacterLevelUpBoard character;

    [HideInInspector]
    public SkeletonAnimation skelenationzhuanpanguang1;

  

    //抽奖按钮
    public Button sweepstakebutton;

    public GameObject _transform;

    public Text golds;

    public Image shopbutton;

    public Image shopzuanshi;

    public Image shopnumberImage;


    /// <summary>
    /// PlayerAnimatior reloads this from ShakeTreeNumber before using it, so the initial 3 is
    /// replaced on the first draw.
    /// </summary>
    [HideInInspector]
    private int number = 3;//可摇奖次数

    /// <summary>
    /// Filled from the server reply and cleared by screenshot right after the result popup is
    /// created.
    /// </summary>
    private  List<AwardData> awardList = new List<AwardData>();//奖励项列表数据

    //0→true  -100→false
    private int sss = 1;

    //转盘倍数
    public int beishu = 5;

    //转盘获取的金币数目
    public int number1 = 2000;

    //由于要回弹所以无法用icurve实现运动效果，所以只好先朝着目标加速转。用来实现加速旋转的速度
    public float addSpeed = 1;

    /// <summary>
    /// Seconds one spin lasts: free() divides elapsed time by this to get the curve position.
    /// </summary>
    private static float maxTime = 6.733333f;

    public Image turntableimage;

    public GameObject prefab;

    [HideInInspector]
    public GameObject stateprefabs;

    public Button exitbutton;

    public Button showbutton;

    public GameObject midles;

    public Image ShopButtonImage;

    public UIButtonAnimation UiButtonanimation;

    private float s;//开始角度

    private float e;//结束角度

    public bool zhuanpan;//是否开始动画

    private CloseGoldUI closeUI;

    public GameObject stateprefabs2;

    //消失曲线
    public AnimationCurve curve;

    public float whittimae;

    /// <summary>
    /// Seconds since the current spin began; zeroed in Awake and foundprefabs so each spin samples
    /// curve from its start.
    /// </summary>
    private float addSpeedTime;

    private float tmpZ;

    private int Xuanzhaun;

    /// <summary>
    /// Final wheel angle in degrees. It keeps its previous value when beishu matches none of the
    /// six handled multipliers.
    /// </summary>
    private float targetRota;

    public GameObject stateprefabs1;//预制体

    public GameObject Animator1;//免费动画预制体

    [HideInInspector]
    public GameObject AnimatorParent1;//免费动画实例化出来的对象

    [HideInInspector]
    public Animator AnimatorParent;//免费Animator


    private void Start()
    {
        // The handler pushed here is popped in OnDestroy. skeleanimation1 must be fetched before
        // the Spine event is hooked.
        KeyManager.GetInstance().PushEscapeDelegate(DestoryThis);
        UiButtonanimation = sweepstakebutton.GetComponent<UIButtonAnimation>();
        skeleanimation1 = skeleanimation.GetComponent<SkeletonAnimation>();
        skeleanimation1.state.Event += EventDelegate1;
        // This overrides the inspector value; berewardedwithhome0 replaces it with the server's
        // multiplier.
        beishu = 6;
        TimeOver();
        numberimagescale();
        TalkDataManager.getInstance().EventWithLevelAndRole(TalkDataManager.ShowShopGold, 0);

    }
    /// <summary>
    /// DestoryThis invokes this callback at most once.
    /// </summary>
    public void InitDelegate(CloseGoldUI closeUI)
    {
        this.closeUI = closeUI;
    }

    //摇钱树字体大小判断调节
    public void numberimagescale()
    {
        // Shows the paid draws left, plus one while the free draw is still available
        // (sweepstakeGiveTime of 0), as digit sprites.
        int number = PlayerInfo.instance.playerData.ShakeTreeNumber;

        if (PlayerInfo.instance.playerData.sweepstakeGiveTime == 0)
        {
            number += 1;
        }
        

        // For two digits, the tens go to numberimage and the units to numberimage2, so 12 loads
        // sprites named 1 and 2. A units digit of 0 puts the second image at x 130 instead of 126.
        if (number > 9)
        {
            numberimage.sprite = Resources.Load<Sprite>("Texture/Sweepstake/Catsmall/" + number / 10);
            numberimage.SetNativeSize();

            numberimage2.gameObject.SetActive(true);
            numberimage2.sprite = Resources.Load<Sprite>("Texture/Sweepstake/Catsmall/" + number % 10);
            numberimage2.SetNativeSize();
            if (number % 10 == 0)
            {
                numberimage.transform.localPosition = new Vector3(89, 8, 0);
                numberimage2.transform.localPosition = new Vector3(130, 8, 0);
            }
            else
            {
                numberimage.transform.localPosition = new Vector3(89, 8, 0);
                numberimage2.transform.localPosition = new Vector3(126, 8, 0);
            }
               
                
      
        }
        else
        {
            // A single digit uses one image at x 108 and hides the second.
            numberimage.sprite = Resources.Load<Sprite>("Texture/Sweepstake/Catsmall/" + number);
            numberimage.transform.localPosition = new Vector3(108, 8, 0);
            numberimage2.gameObject.SetActive(false);
            numberimage.SetNativeSize();
        }
    }
    /// <summary>
    /// Spawns stateprefabs2 under the object named PlayerInfoUICanvas, at local origin with unit
    /// scale.
    /// </summary>
    public void state()
    {
        //实例化提示移除道具是否成功的动画
        stateprefabs = Instantiate(stateprefabs2) as GameObject;
        stateprefabs.transform.SetParent(GameObject.Find("PlayerInfoUICanvas").transform);
        stateprefabs.transform.localPosition = new Vector3(0, 0, 0);
        stateprefabs.transform.localScale = new Vector3(1, 1, 1);
    }

	private void Update () {
        // While the free draw is available, this runs every frame: it shows the free label (gray
        // while sss is 0) and hides the diamond icon and price. The spin in free() therefore
        // advances only after PlayerAnimatior sets sweepstakeGiveTime non-zero.
        if (PlayerInfo.instance.playerData.sweepstakeGiveTime == 0)
        {
            if (sss == 0)
            {
                shopbutton.sprite = Resources.Load<Sprite>("Texture/Sweepstake/Catsmall/text_bencimianfei_gray");
            }
            else
            {
                shopbutton.sprite = Resources.Load<Sprite>("Texture/Sweepstake/Catsmall/text_bencimianfei");//改变提示字
            }
            shopbutton.transform.localPosition = new Vector3(0, 2f, 0);
            shopzuanshi.gameObject.SetActive (false);//改变钻石图片显示状态
            shopnumberImage.gameObject.SetActive (false);
        }
        else
        {
            if (zhuanpan)//开始移动的时间就走 
            {
                free();
            }
        }
	}
    

    void Awake(){
        addSpeedTime = 0;
        s = turntableimage.transform.localEulerAngles.z;//获取开始角度
        zhuanpan = false;
        e = turntableimage.transform.localEulerAngles.z - 720;//结束角度
    }

    public void free()
    {
        // For example, halfway through maxTime, a curve value of 0.5 with targetRota -2250 puts
        // the wheel at z -1125. If the curve ends at 1, the wheel comes to rest at targetRota.
        addSpeedTime += Time.deltaTime;//当前加速速度时间恒定。当前加速速率由targetrota决定，通过目标旋转速率与时间和旋转倍数来相乘，得出当前加速度。
        float z = curve.Evaluate(addSpeedTime / maxTime) * targetRota;
        turntableimage.transform.localEulerAngles= new Vector3(0f,0f,z);
    }
     
    public void turntable()
    {
       
    }

    public void AnimationOver(Boolean a)
    { 
     
    }


    /// <summary>
    /// 摆渡人抽奖接口__转盘开始入口
    /// </summary>
    public void StartSweepStake()
    {
        // The buttons lock first so clicks or exit cannot interrupt a draw; each refusal branch
        // below unlocks them again.
        sweepstakebutton.enabled=false;
        exitbutton.enabled = false;
        showbutton.enabled = false;

        // After 0.2 s this stops the draw button's animation unless sss is -100. The no-draws-left
        // branch sets -100 before that delay ends, so its button keeps animating.
        StartCoroutine(screenshot1(0.2f));
        ShopButtonImage.sprite = Resources.Load<Sprite>("UI/Image/Battlestart/gray_button(da)");
        shopzuanshi.color = new Color(255, 255, 255, 0.68f);
        shopnumberImage.color = new Color(255, 255, 255, 0.6f);
        shopbutton.sprite = Resources.Load<Sprite>("Texture/Sweepstake/Catsmall/text_kaishiduihuan_gray");

        // sss 0 marks the free draw, so PlayerAnimatior charges no diamonds and sets the timer
        // instead of using up a count.
        if (PlayerInfo.instance.playerData.sweepstakeGiveTime == 0)//现在为免费
        {
            sss = 0;
            TalkDataManager.getInstance().EventWithLevelAndRole(TalkDataManager.ShowTurntableFree, 0);
            berewardedwith0(AnimationOver);
        shopbutton.sprite = Resources.Load<Sprite>("Texture/Sweepstake/Catsmall/text_bencimianfei_gray");

        }
        else
        {
            // A paid draw needs 50 diamonds; below that, the panel is restored and no request is
            // sent.
            if (PlayerInfo.instance.playerData.playerDiamonds < 50)
            {
                SystemPopUpBox.GetInstance().ShowPromptInfoBg("钻石不足请及时充值", "PlayerInfoUICanvas");
                ShopButtonImage.sprite = Resources.Load<Sprite>("UI/Image/Battlestart/yellow_button(da)");
                shopzuanshi.color = new Color(255, 255, 255, 1);
                shopnumberImage.color = new Color(255, 255, 255, 1);
                shopbutton.sprite = Resources.Load<Sprite>("Texture/Sweepstake/Catsmall/text_kaishiduihuan");
                sweepstakebutton.enabled = true;
                exitbutton.enabled = true;
                showbutton.enabled = true;
            }
            else if (PlayerInfo.instance.playerData.ShakeTreeNumber > 0)//钻石够且次数大于0能播放
            {
                // The cat animation is created before the request, and NetCallBack destroys it.
                AnimaionInstance();
                berewardedwith0(AnimationOver);
                TalkDataManager.getInstance().EventWithLevelAndRole(TalkDataManager.ShowTurntable, 0);
            }
            else
            {
                SystemPopUpBox.GetInstance().ShowPromptInfoBg("本日兑换次数已用光", "PlayerInfoUICanvas");
                ShopButtonImage.sprite = Resources.Load<Sprite>("UI/Image/Battlestart/yellow_button(da)");
                sss = -100;
                shopzuanshi.color = new Color(255, 255, 255, 1);
                shopnumberImage.color = new Color(255, 255, 255, 1);
                shopbutton.sprite = Resources.Load<Sprite>("Texture/Sweepstake/Catsmall/text_kaishiduihuan");
                sweepstakebutton.enabled = true;
                exitbutton.enabled = true;
                showbutton.enabled = true;
            }
        }


    }

    /// <summary>
    /// 抽奖主体转盘动画
    /// </summary>
    public void Skelenationas()
    {
        // Starts a spin from the current beishu without a server request.
        zhuanpan = true;
        shopbutton.sprite = Resources.Load<Sprite>("Texture/Sweepstake/Catsmall/text_kaishiduihuan_gray");

        ShopButtonImage.sprite = Resources.Load<Sprite>("UI/Image/Battlestart/gray_button(da)");
        shopzuanshi.color = new Color(255, 255, 255, 0.5f);
        shopnumberImage.color = new Color(255, 255, 255, 0.6f);


        // Each multiplier owns a 40-degree window, 60 degrees apart: 1 at 10–49, 10 at 70–109, 3
        // at 130–169, 5 at 190–229, 2 at 250–289 and 20 at 310–349 (the integer Random.Range
        // excludes its max). Subtracting 2520 adds seven full turns, so a roll of 270 gives -2250,
        // which rests where 270 does.
        if (beishu == 2)
        {
            targetRota = (UnityEngine.Random.Range(250,290) - 360 - 720 * 3);
        }
        else if (beishu == 10)
        {
            targetRota = (UnityEngine.Random.Range(70, 110) - 360 - 720 * 3);
        }
        else if (beishu == 3)
        {
            targetRota = (UnityEngine.Random.Range(130, 170) - 360 - 720 * 3);
        }
        else if (beishu == 5)
        {
            targetRota = (UnityEngine.Random.Range(190, 230) - 360 - 720 * 3);
        }
        else if (beishu == 1)
        {
            targetRota = (UnityEngine.Random.Range(10, 50) - 360 - 720 * 3);
        }
        else if (beishu == 20)
        {
            targetRota = (UnityEngine.Random.Range(310, 350) - 360 - 720 * 3);
        }
        // Every call creates another cat instance, and AnimatorParent1 holds only the latest.
        AnimaionInstance();
        PlayerAnimatior();

    }




    //////////////////////////////////////////// 网络接口 //////////////////////////////////////////

    /// <summary>
    /// 摆渡人免费参加抽奖
    /// </summary>
    /// <param name="gameEventCallBack">回调函数</param>
    public void berewardedwith0(CommandDelegateGameCallBack gameEventCallBack)
    {
        // 调用抽奖后台接口  摆渡人抽奖（包括远古兽人）
        HttpFormData data = new HttpFormData();
        // Only the player ID is sent; the multiplier and reward come back from the server.
        // gameEventCallBack is passed on to berewardedwithhome0.
        data.AddField("playerID", PlayerInfo.instance.playerData.playerID);
        HttpCommandByPhp commadByPhp = new HttpCommandByPhp();
        commadByPhp.HttpCommandByPHP(berewardedwithhome0, gameEventCallBack, "PlayerLuckDrawAction/luckDraw/", data, null, null);
    }

    public void berewardedwithhome0(Boolean isSuccess, string result, CommandDelegateGameCallBack gameEventCallBack)
    {

        if (isSuccess)
        {
            JsonData jd = JsonMapper.ToObject(result);
            int status = (int)jd["status"];

            // 不成功不允许播放动画
            if (status == 1)
            {
                JsonData log = jd["data"];

            	Debuger.Log("返回的使得很慢的东西呢？"+log);
                if (log != null)
                {

                    // An empty data object means no draw: the panel unlocks and the wheel does not
                    // spin.
                    if (log.Count == 0)
                    {
                        NetCallBack();
                        return;
                    }
                    // multiple becomes beishu, which selects the sector. reward becomes number1,
                    // which the popup shows and CloseSweepstakeup credits. The award is queued
                    // with type 11.
                    int Glodsabage = (int)log["multiple"];
                    int awardCount = (int)log["reward"];

                    beishu = Glodsabage;
                    number1 = awardCount;

                    // 金币对象
                    AwardData awardData = new AwardData(11, awardCount);
                    awardList.Add(awardData);

               
            if (beishu == 2)
            {
                targetRota = (UnityEngine.Random.Range(250,290) - 360 - 720 * 3);
            }
            else if (beishu == 10)
            {
                targetRota = (UnityEngine.Random.Range(70, 110) - 360 - 720 * 3);
            }
            else if (beishu == 3)
            {
                targetRota = (UnityEngine.Random.Range(130, 170) - 360 - 720 * 3);
            }
            else if (beishu == 5)
            {
                targetRota = (UnityEngine.Random.Range(190, 230) - 360 - 720 * 3);
            }
            else if (beishu == 1)
            {
                targetRota = (UnityEngine.Random.Range(10, 50) - 360 - 720 * 3);
            }
            else if (beishu == 20)
            {
                targetRota = (UnityEngine.Random.Range(310, 350) - 360 - 720 * 3);
            }

                    
                    // A spin starts only when the reward is above 1. zhuanpan is set before
                    // PlayerAnimatior, so Update starts turning once sweepstakeGiveTime is
                    // non-zero.
                    if (awardCount > 1)
                    {
                        zhuanpan = true;
                        PlayerAnimatior();
                    }
                }

            }
            else
            {
                // For any status other than 1, the server's message is shown and the panel
                // unlocks.
                string Info = (string)jd["info"]["message"];

                SystemPopUpBox.GetInstance().ShowPromptInfoBg(Info, "PlayerInfoUICanvas");
                NetCallBack();
            }
        }
        else
        {
            // This failure path is the only one that calls gameEventCallBack, and it passes false.
            SystemPopUpBox.GetInstance().ShowPromptInfoBg("请检查您的网络", "PlayerInfoUICanvas");
            NetCallBack();
            if (gameEventCallBack != null)
                gameEventCallBack(isSuccess);
        }

    }

    /// <summary>
    /// 免费抽奖播放动画
    /// </summary>
    public void PlayerAnimatior()
    {
        // The count is read before it is decreased. A paid draw deducts 50 diamonds locally
        // whenever count is above 0.
        number = PlayerInfo.instance.playerData.ShakeTreeNumber;

        if (number > 0 && sss != 0)
        {
            PlayerInfo.instance.playerData.playerDiamonds = PlayerInfo.instance.playerData.playerDiamonds - 50;
        }


        // skelenationzhuanpanguang1 is first assigned here, so EventDelegate1 and
        // CloseSweepstakeup rely on this method having run.
        skelenationzhuanpanguang1 = skelenationzhuanpanguang.GetComponent<SkeletonAnimation>();

        skelenationzhuanpanguang1.AnimationName = "zhuanpantexiao";
        skeleanimation1.AnimationName = "zhuanpan";
        skeleanimation1.loop = false;
        skelenationzhuanpanguang1.loop = false;
        // A free draw keeps the count and gives sweepstakeGiveTime a non-zero value, which ends
        // the free label in Update. A paid draw uses up one count.
        if (sss != 0)
        {
            number--;
        }
        else
        {
            PlayerInfo.instance.playerData.sweepstakeGiveTime = 86400;
        }
        // This moves a free draw's sss from 0 to 1, so the next draw is paid.
        sss++;
        PlayerInfo.instance.playerData.ShakeTreeNumber = number;
        numberimagescale();
        // With no draws left, the draw button stays disabled.
        if (number == 0)
        {
            sweepstakebutton.enabled = false;
        }



    }


    public void UiimageScale()
    {

        //判断ui布局变化
        shopbutton.sprite = Resources.Load<Sprite>("Texture/Sweepstake/Catsmall/text_kaishiduihuan");
        shopbutton.transform.localPosition = new Vector3(-86, 2, 0);
        shopzuanshi.gameObject.SetActive(true);
        shopzuanshi.transform.localPosition = new Vector3(114, 8, 0);
        shopnumberImage.gameObject.SetActive(true);
        shopnumberImage.transform.localPosition = new Vector3(232, 0, 0);
    }



    //对奖励数据进行处理
    private IEnumerator screenshot(float waitTime)
    {
        // WaitForSeconds(0) still yields, so the popup is built on a later frame than the Spine
        // event.
        yield return new WaitForSeconds(waitTime);
        //实例化奖励提示的预制体
        foundprefabs();
        awardList.Clear();
    }

    public void foundprefabs()
    {
        Sweepstakeup a;
        // Both branches build the same popup, and any earlier prefab reference is dropped.
        if (prefab == null)
        {
            prefab = Instantiate(stateprefabs1) as GameObject;
            prefab.gameObject.transform.parent = GameObject.Find("PlayerInfoUI/PlayerInfoUICanvas").transform;
            prefab.transform.localPosition = new Vector3(0, -93, 0);
            prefab.transform.localScale = new Vector3(1, 1, 1);

            a = prefab.GetComponent<Sweepstakeup>();
            a.sweeps1 = this;
        }
        else
        {
            prefab = null;
            prefab = Instantiate(stateprefabs1) as GameObject;
            prefab.gameObject.transform.parent = GameObject.Find("PlayerInfoUI/PlayerInfoUICanvas").transform;
            prefab.transform.localPosition = new Vector3(0, -93, 0);
            prefab.transform.localScale = new Vector3(1, 1, 1);

            a = prefab.GetComponent<Sweepstakeup>();
            a.sweeps1 = this;
        }
        // Stops the spin and zeroes the elapsed time, so the next spin begins at the start of the
        // curve.
        zhuanpan = false;
        addSpeedTime = 0;
        Xuanzhaun = 0;


        a.Onetransform(beishu,number1);

    }

    public void TimeOver()
    {
        // Moves _transform out of this panel's hierarchy, so destroying the panel leaves it alive;
        // DestoryThis destroys it separately.
        _transform.transform.parent = GameObject.Find("PlayerInfoUI/PlayerInfoUICanvas").transform;
        _transform.transform.localPosition = new Vector3(0, 0, 0);
        _transform.transform.localScale = Vector3.one;
    }


    public void EventDelegate1(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
        // The huidiao event ends the spin: both skeletons switch to their loop animations and the
        // result popup opens.
        if (e.String == "huidiao")
        {
            skeleanimation1.AnimationName = "zhuanpanxunhuan";
            skelenationzhuanpanguang1.AnimationName = "zhuanpantexiao_xunhuan";
            StartCoroutine(screenshot(0));
        }
    }

    /// <summary>
    /// 实例化摇钱树
    /// </summary>
    public void AnimaionInstance()
    {
        
                    // Places the cat prefab under the canvas at (0,-40) and renames the GameObject
                    // that holds its Animator to catsmall.
                    AnimatorParent1 = Instantiate(Animator1) as GameObject;
                    AnimatorParent = AnimatorParent1.GetComponentInChildren<Animator>();
                    AnimatorParent1.gameObject.transform.parent = GameObject.Find("PlayerInfoUI/PlayerInfoUICanvas").transform;

                    AnimatorParent1.transform.localPosition = new Vector3(0, -40, 0);
                    AnimatorParent1.transform.localScale = new Vector3(1, 1, 1);
                    AnimatorParent.name = "catsmall";
                

    }

    public void DestoryThis()
    {
        // Escape and close are ignored while the exit button is disabled, which is the case during
        // a draw.
        if (exitbutton.enabled == false)
        {
            return;
        }
        // Destroy takes effect at the end of the frame, so the cleanup below still runs.
        Destroy(gameObject);
        //关闭抽奖打点
        TalkDataManager.getInstance().EventWithLevelAndRole(TalkDataManager.ShowTurntableClose, 0);

        // 移除动态包
        AssetResources.instance.RemoveUseAsseteName("common/SweepstakePass1");

        // 销毁摇钱树实例化对象
        if (_transform.gameObject != null)
            Destroy(_transform.gameObject);
        // closeUI is cleared after the call, so it fires at most once.
        if (closeUI!=null)
        {
            closeUI();
            closeUI = null;
        }
    }

    public void NetCallBack()

    {
        // Returns the panel to idle: the main skeleton loops its still animation, the buttons and
        // the button animation come back, the cat instance is destroyed, and the paid label is
        // restored.
        UiButtonanimation.enabled = true;
        skeleanimation1.loop = true;
        skeleanimation1.AnimationName = "zhuanpanjingzhi";
        sweepstakebutton.enabled = true;
        exitbutton.enabled = true;
        showbutton.enabled = true;
        if (AnimatorParent1 != null)
        {
            Destroy(AnimatorParent1.gameObject);
        }

        ShopButtonImage.sprite = Resources.Load<Sprite>("UI/Image/Battlestart/yellow_button(da)");
        shopbutton.sprite = Resources.Load<Sprite>("Texture/Sweepstake/Catsmall/text_kaishiduihuan");
        shopbutton.transform.localPosition = new Vector3(-86, 2, 0);
        shopzuanshi.gameObject.SetActive(true);
        shopnumberImage.gameObject.SetActive(true);
        shopzuanshi.color = new Color(255, 255, 255, 1);
        shopnumberImage.color = new Color(255, 255, 255, 1);

        prefab = null;
    }

    public void CloseSweepstakeup()
    {
        NetCallBack();
        skelenationzhuanpanguang1.loop = true;
        skelenationzhuanpanguang1.AnimationName = "zhuanpantexiao_jingzhi";


        // Adds number1 gold to the local total.
        PlayerInfo.instance.playerData.playerGolds = PlayerInfo.instance.playerData.playerGolds + number1;  //增加金币数量

    }

    private IEnumerator screenshot1(float waitTime)
    {
        
        yield return new WaitForSeconds(waitTime);
        // Only the no-draws-left branch of StartSweepStake sets -100.
        if (sss != -100)
        {
            UiButtonanimation.enabled = false;
        }


    }
    void OnDestroy()
    {
        // Removes the escape handler pushed in Start.
        KeyManager.GetInstance().PopEscapeDelegate(DestoryThis);
    }

    /// <summary>
    /// Signature of the close callback stored by InitDelegate.
    /// </summary>
    public delegate void CloseGoldUI();
}
