/*
 * Drives the energy panel: it shows current and max energy as text and on a slider, counts down to
 * the end of infinite energy, the end of double recovery, or a full refill, and animates energy
 * gains. Start binds child BuyEnergyItem and SpecialEnergyItem components to fixed shop ids and
 * publishes the board through the static instance they call back into. Update re-evaluates the
 * countdown every frame, but text is rebuilt only when the second value changes.
 * BuyEnergyItem.OnClickUse calls PlaySpineAnim, which starts the slider fill and a Spine animation
 * whose event spawns the floating gain number.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using LitJson;
using WelroTro.Data.Shop;
using WelroTro.Data.PlayerData;

public class BuyEnergyBoard : MonoBehaviour
{
    /// <summary>
    /// Shop ids handed, by position, to the SpecialEnergyItem children found in Start: the first
    /// child gets 7, the second 31, the third 32.
    /// </summary>
    int[] BuySpecialIds = { 7, 31, 32 };
    //购买体力Ids
    int[] BuyEneryIds = { 22, 23, 24 };
    private RectTransform rectTransform;
    public Text Info;
    public Text EnergyNum;
    public BuyBattleItem BuyPrefab;
    public GameObject Anim;
    public GameObject Anim1;
    private SkeletonAnimation spineAnim;
    private SkeletonAnimation spineAnim1;
    public static BuyEnergyBoard instance;
    // 体力倒数时间
    string time;
    /// <summary>
    /// Last countdown value rendered; starting at -1 lets the first real value pass the equality
    /// check in changeNum.
    /// </summary>
    int lastTimeNum = -1;
    /// <summary>
    /// Gain amount (1, 3 or 5) set in PlaySpineAnim and shown by SetEneryAnim when the Spine event
    /// fires.
    /// </summary>
    int AddEnergyType;
    public Slider slider;
    public GameObject AddAnimPrefab;

    /// <summary>
    /// True while the fill coroutine started by UpdateProgress runs, so UpdateAllEnery does not
    /// snap the slider to its target mid-animation.
    /// </summary>
    bool ishaveAnim;
    // 游戏暂停时间
    float timeScal = 1f;
    void Awake()
    {
        // Close is registered for the escape key here and popped again in OnDestroy.
        KeyManager.GetInstance().PushEscapeDelegate(Close);
        // Saves the current time scale and forces 1, so WaitForSeconds in SetProgress and the
        // animations run even if the game was paused; OnDestroy restores the saved value.
        timeScal = Time.timeScale;
        Time.timeScale = 1f;
        spineAnim = Anim.transform.GetComponent<SkeletonAnimation>();
        Anim.SetActive(false);
        spineAnim1 = Anim1.transform.GetComponent<SkeletonAnimation>();
        Anim1.SetActive(false);
    }
    void Start()
    {
        // Set after Awake so child items and BuyEnergyItem can reach the board; cleared in
        // OnDestroy.
        instance = this;

        InitItem();

        SpecialEnergyItem[] specialItems = transform.GetComponentsInChildren<SpecialEnergyItem>();

        for (int i = 0; i < specialItems.Length; i++)
        {
            specialItems[i].Init(BuySpecialIds[i]);
        }

        SetInfoState();
        // Initial fill is remain over max, e.g. 3 of 5 energy gives 0.6.
        slider.value = (float)PlayerInfo.instance.playerData.playerRemainEnergy / (float)PlayerInfo.instance.playerData.playerMaxEnergy;
    }
    /// <summary>
    /// Formats a seconds count as hh:mm:ss and refreshes the panel, skipping the work when the
    /// value equals the last one rendered, so per-frame calls redraw only when the second changes.
    /// Example: 3725 seconds gives 01:02:05.
    /// </summary>
    void changeNum(int timeNum,int type)
    {
        if (timeNum == lastTimeNum)
        {
            return;
        }
        lastTimeNum = timeNum;

        TimeSpan st = new TimeSpan(0, 0, timeNum);

        time = st.Hours.ToString("d2") + ":" + st.Minutes.ToString("d2") + ":" + st.Seconds.ToString("d2");

        UpdateAllEnery(type);
    }

    void Update()
    {
        SetInfoState();
    }
    /// <summary>
    /// Picks the countdown by priority: infinite-energy time (type 1), then double-recovery time
    /// (type 2), otherwise the time until energy is full (type 3).
    /// </summary>
    void SetInfoState()
    {
        if (PlayerInfo.instance.playerData.infiniteEneryLeftTime > 0)
            changeNum(PlayerInfo.instance.playerData.infiniteEneryLeftTime, 1);
        else if (PlayerInfo.instance.playerData.doubleEneryLeftTime > 0)
            changeNum(PlayerInfo.instance.playerData.doubleEneryLeftTime, 2);
        else
            changeNum(PlayerInfo.instance.GetNextGiveEnergyTime() + addLeftTime(), 3);
    }
    /// <summary>
    /// Adds the time for the refill points after the next one: with 2 of 5 energy, 5 - 2 - 1 = 2
    /// further points, each taking flashRefillTimer, are added to GetNextGiveEnergyTime. At or
    /// above max it adds nothing.
    /// </summary>
    int addLeftTime()
    {
        // 如果当前体力不足上限
        if (PlayerInfo.instance.playerData.playerRemainEnergy < PlayerInfo.instance.playerData.playerMaxEnergy)
        {
            int leftNum = PlayerInfo.instance.playerData.playerMaxEnergy - PlayerInfo.instance.playerData.playerRemainEnergy - 1;
            return leftNum * PlayerInfo.instance.playerData.flashRefillTimer;
        }

        return 0;
    }

    /// <summary>
    /// Places the second animation along the bar at the fill reached, hiding it below 0.15; x
    /// starts at -270 and moves 530 per unit past 0.15, so 0.65 gives -270 + 530 * 0.5 = -5.
    /// </summary>
    void setAnim1Pos(float percent)
    {
        if(percent<0.15f)
        {
            Anim1.SetActive(false);
            return;
        }
        Anim1.SetActive(true);
        spineAnim1.enabled = true;
        spineAnim1.Reset();
        Vector3 curPos = Anim1.transform.localPosition;
        float x = (-270 + 530 * (percent - 0.15f));
        Anim1.transform.localPosition = new Vector3(x, curPos.y, curPos.z);
        spineAnim1.AnimationName = "animation";
        spineAnim1.state.Event += SpineAnim1Finish;
    }

    void SpineAnim1Finish(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
        // Only an event whose string is "stop" hides the second animation; other events are
        // ignored.
        if (e.Data != null && e.String.Equals("stop"))
        {
            spineAnim1.enabled = false;
            Anim1.SetActive(false);
        }
    }

    void InitItem()
    {
        // BuyEnergyItem children are matched to ids 22, 23 and 24 by position, so there must be no
        // more such children than ids.
        BuyEnergyItem[] buyItems = GetComponentsInChildren<BuyEnergyItem>();

        for (int i = 0; i < buyItems.Length; i++)
        {
            buyItems[i].Init(BuyEneryIds[i]);
        }
    }

    /// <summary>
    /// Type comes from SetInfoState; for type 3 the text shows the refill countdown while energy is
    /// below max and a full message otherwise.
    /// </summary>
    public void UpdateAllEnery(int type)
    {
        EnergyNum.text = PlayerInfo.instance.playerData.playerRemainEnergy + "/" + PlayerInfo.instance.playerData.playerMaxEnergy;
        if (!ishaveAnim)
        {
            slider.value = (float)PlayerInfo.instance.playerData.playerRemainEnergy / (float)PlayerInfo.instance.playerData.playerMaxEnergy;
        }        

        if (type ==1)
        {
           Info.text = "<color=#129900>无限体力</color>将在<color=#129900>" + time + "</color>后结束";
             Info.transform.localPosition = new Vector3(0, 0, 0);
        }
        else if(type ==2)
        {
           Info.text = "<color=#129900>体力恢复双倍</color>将在<color=#129900>" + time + "</color>后结束";
           Info.transform.localPosition = new Vector3(0, 0, 0);
        }
        else if (PlayerInfo.instance.playerData.playerRemainEnergy < PlayerInfo.instance.playerData.playerMaxEnergy)
        {
           Info.text = "<color=#129900>" + time + "</color>后恢复到<color=#129900>" + PlayerInfo.instance.playerData.playerMaxEnergy + "</color>点体力";
            Info.transform.localPosition = new Vector3(0, 0, 0);
        }
        else
        {
           Info.text = "<color=#ffffff>体力已满</color>";
            // The full-energy message sits 30 units left of the other messages.
            Info.transform.localPosition = new Vector3(-30, 0, 0);
        }
    }

    public void BuyEnergy()
    {
        Close();
    }

    void SpineAnimFinish(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
        // Reacts only to the Spine event named "jiashuzi", compared case-insensitively.
        if (e.Data != null && e.Data.Name.ToLower().Equals("jiashuzi"))
        {
            SetEneryAnim(AddEnergyType);
        }
    }

    /// <summary>
    /// Spawns AddAnimPrefab under the board at its origin with unit scale and no rotation; zero or
    /// negative amounts spawn nothing.
    /// </summary>
    public void SetEneryAnim(int num)
    {
        if (num <= 0)
        {
            return;
        }
        GameObject tempObj = Instantiate(AddAnimPrefab) as GameObject;

        tempObj.transform.SetParent(transform);
        tempObj.transform.localScale = Vector3.one;
        tempObj.transform.localPosition = Vector3.zero;
        tempObj.transform.localEulerAngles = Vector3.zero;

        AddEneryAnim addAnim = tempObj.GetComponent<AddEneryAnim>();
        addAnim.Init(num);
    }

    public void UpdateProgress()
    {
        ishaveAnim = true;
        StartCoroutine(SetProgress());
    }
    /// <summary>
    /// Steps the slider by 0.02 every 0.02 seconds toward remain/max (0.4 to 0.6 takes about ten
    /// steps), then sets the exact target, waits a frame, clears ishaveAnim and places the second
    /// animation at the value the loop reached. If the slider already is at or above the target, no
    /// step runs.
    /// </summary>
    IEnumerator SetProgress()
    {
        EnergyNum.text = PlayerInfo.instance.playerData.playerRemainEnergy + "/" + PlayerInfo.instance.playerData.playerMaxEnergy;

        float next = (float)PlayerInfo.instance.playerData.playerRemainEnergy / (float)PlayerInfo.instance.playerData.playerMaxEnergy;
        float cur = slider.value;
        while (cur < next)
        {
            slider.value += 0.02f;
            yield return new WaitForSeconds(0.02f);
            cur = slider.value;
        }
        slider.value = next;
        yield return null;
        ishaveAnim = false;
        setAnim1Pos(cur);
    }

    public void PlaySpineAnim(int type)
    {
        // Starts the fill without setting ishaveAnim; SetProgress still clears it at its end.
        StartCoroutine(SetProgress());

        if (!Anim.activeSelf)
        {
            Anim.SetActive(true);
        }

        // Type 1, 2, 3 maps to gains of 1, 3, 5; any other type keeps the previous gain.
        switch (type)
        {
            case 1:
                AddEnergyType = 1;
                break;
            case 2:
                AddEnergyType = 3;
                break;
            case 3:
                AddEnergyType = 5;
                break;
        }

        spineAnim.Reset();


        // The animation name is built from type, e.g. type 2 plays "tilihuifu+2".
        string animName = "tilihuifu+" + type;
        spineAnim.AnimationName = animName;
        spineAnim.state.Event += SpineAnimFinish;
    }



    public void GoToGame()
    {
        Debuger.Log("===============GoToGame=================");
        Close();
    }

    public void Cancle()
    {
        Close();
    }

    void Close()
    {
        // Destroy takes effect at the end of the frame, so the close event below is still logged.
        Destroy(gameObject);
        TalkDataManager.getInstance().EventWithLevel("AddEnergy_Close");
    }
    /// <summary>
    /// Pops the escape delegate, clears the static instance, restores the saved time scale and
    /// calls RemoveUseAsseteName for the three energy dialog asset paths.
    /// </summary>
    void OnDestroy()
    {
        KeyManager.GetInstance().PopEscapeDelegate(Close);
        instance = null;
        Time.timeScale = timeScal; 
        AssetResources.instance.RemoveUseAsseteName("common/InviteEnergy");
        AssetResources.instance.RemoveUseAsseteName("common/AskEnergy");
        AssetResources.instance.RemoveUseAsseteName("common/EnergyBoard");
    }
}
