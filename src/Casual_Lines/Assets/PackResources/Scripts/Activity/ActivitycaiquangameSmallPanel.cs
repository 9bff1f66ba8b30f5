/*
 * Runs a small activity panel that opens an H5 game and lets the player claim a reward. Init
 * requests the activity list from the PHP service. Each reply goes through InitCaiquanGameData to
 * updataData, which shows nowValue/maxValue progress and picks one of three looks from the
 * caiquangame entry in ActivityDataList. Playing opens the H5 game through NativeManager, whose
 * callback syncs the player and requests the list again. Claiming is allowed only in state 1 and
 * switches to the claimed look on success.
 */
using UnityEngine;
using UnityEngine.UI;
using WelroTro.Data.PlayerData;
using LitJson;

public class ActivitycaiquangameSmallPanel : MonoBehaviour
{
    public delegate void ActivityRedTagEvent(int state);

    /// <summary>
    /// 空白按钮
    /// </summary>
    public Button btn;

    /// <summary>
    /// 没有领取图片
    /// </summary>
    public Button UnReceive;



    /// <summary>
    /// 未完成状态显示的控件
    /// </summary>
    public Image UnFinishGO;

    /// <summary>
    /// 已领取状态显示控件//领取奖励的时候需要显示的物体
    /// </summary>
    public Image FinishIcon;

    public Text FinishNums;

    /// <summary>
    /// 存放活动数据的结构体
    /// </summary>
    public ActivitycaiquangameData data;

    /// <summary>
    /// Asset key built in Init and released in OnDestroy.
    /// </summary>
    private string _name;

    public ActivityRedTagEvent RedTagEventCallback;

    private void Awake()
    {

    }

    private void OnDestroy()
    {
        AssetResources.instance.RemoveUseAsseteName(_name);

    }

    public void Init(ActivitycaiquangameData data)
    {
        this.data = data;
        // The loading indicator is closed in InitCaiquanGameData, whatever the outcome.
        NetLoading.GetInstance().ShowLoading();
        _name = "activity/" + data.Activity_PrefabFilaName;
        LinesGameHttpByPhp.GetInstance().GetActivitycaiquangameListByPhp(InitCaiquanGameData, this.data.Activity_ID);
    }

    void InitCaiquanGameData(bool isSuccess)
    {
        NetLoading.GetInstance().EndLoading();
        // The display is rebuilt even when the request failed, using whatever values data already
        // holds.
        ShowCaiquanDataByVertical();
    }

    /// <summary>
    /// 根据数据设置垂直界面的数据
    /// </summary>
    public void ShowCaiquanDataByVertical()
    {
        updataData();
        // This runs after every list reply, so removing before adding keeps exactly one listener
        // on each button.
        btn.onClick.RemoveListener(PlayGame);
        btn.onClick.AddListener(PlayGame);
        UnReceive.onClick.RemoveListener(ReceiveFinish);
        UnReceive.onClick.AddListener(ReceiveFinish);


    }


    public void InvokeupdateData()
    {
        // Passed as the H5 game's callback. It syncs player info and requests the activity list
        // again, so the panel redraws from the new reply.
        PlayerInfo.instance.Synchronous();
        LinesGameHttpByPhp.GetInstance().GetActivitycaiquangameListByPhp(InitCaiquanGameData, data.Activity_ID);
        NetLoading.GetInstance().ShowLoading();
    }

    /// <summary>
    /// 设置显示的数据
    /// </summary>
    void updataData()
    {
        ActivityData activityData = null;

        // Takes the first caiquangame entry in the shared list.
        for (int i = 0; i < ActivityDataList.GetInstance().ActivityList.Count; i++)
        {
            activityData = ActivityDataList.GetInstance().ActivityList[i];
            if (activityData.Activity_Type == ActivityData.ActivityType.Type_CaiQuanGame)
            {
                break;
            }
        }

        if (activityData != null)
        {
            // The look comes from the list entry: 0 unfinished, 1 claimable, 2 claimed. Any other
            // value leaves the widgets as they are. The progress text below comes from this
            // panel's own data.
            ActivitycaiquangameData caiQuanGameData = (ActivitycaiquangameData)activityData;

            FinishNums.gameObject.SetActive(true);

            // At or above the goal, the whole "now/max" is yellow, e.g. 5/5. Below it, now is
            // white and "/max" is yellow, e.g. 2/5.
            if (data.nowValue >= data.maxValue)
            {
                FinishNums.text = "<color=#FFEB00>" + data.nowValue + "/" + data.maxValue + "</color>";
            }
            else
            {
                FinishNums.text = "<color=#FFFFFF>" + data.nowValue + "</color>" + "<color=#FFEB00>" + "/" + data.maxValue + "</color>";
            }

            //初始化状态
            if (caiQuanGameData.CurState == 0)
            {
                UnFinishState();
            }
            else if (caiQuanGameData.CurState == 1)
            {
                FinishState();
            }
            else if (caiQuanGameData.CurState == 2)
            {
                OnFinishState();
            }
        }


    }

    
    /// <summary>
    /// 打开H5小游戏
    /// </summary>
    private void PlayGame()
    {
        NativeManager.Instance.LoadH5Game(data.Url, InvokeupdateData);
    }


    /// <summary>
    /// 领取奖励
    /// </summary>
    private void ReceiveFinish()
    {
        // Only state 1 may claim. The check reads this panel's data, not the list entry used for
        // display.
        if (data.CurState != 1)
        {
            return;
        }


        LinesGameHttpByPhp.GetInstance().ReceiveCaiQuanGameByPhp(ReceiveSuccess, data.Activity_ID);
        NetLoading.GetInstance().ShowLoading();

    }

    /// <summary>
    /// 领取成功的回调
    /// </summary>
    /// <param name="isSuccess"></param>
    void ReceiveSuccess(bool isSuccess)
    {
        NetLoading.GetInstance().EndLoading();
        if (isSuccess)
        {
            // Switches to the claimed look locally. Neither the progress text nor data.CurState is
            // updated here.
            OnFinishState();
        }
    }


    /// <summary>
    /// 未完成状态
    /// 义务是初始化的时候正确显示当前状态信息
    /// </summary>
    public void UnFinishState()
    {
        // Each of the three look methods shows exactly one of UnReceive, UnFinishGO and
        // FinishIcon. The claim button UnReceive is visible only in the claimable look.
        UnReceive.gameObject.SetActive(false);
        UnFinishGO.gameObject.SetActive(true);
        FinishIcon.gameObject.SetActive(false);
    }

    /// <summary>
    /// 已完成，没领取出的状态
    /// </summary>
    public void FinishState()
    {
        UnReceive.gameObject.SetActive(true);
        UnFinishGO.gameObject.SetActive(false);
        FinishIcon.gameObject.SetActive(false);
    }

    /// <summary>
    /// 已完成状态
    /// </summary>
    public void OnFinishState()
    {
        UnReceive.gameObject.SetActive(false);
        UnFinishGO.gameObject.SetActive(false);
        FinishIcon.gameObject.SetActive(true);
    }
}
