/*
 * Shows one task-type activity. Init sets the background, shows the loading indicator and starts a
 * coroutine that waits for the activity's asset bundle, reveals the background and then asks the
 * server for the task list. When the list arrives, InitTaskData closes the indicator and
 * ShowTaskDataByVertical fills the grid: task 100 goes to the fixed first item and each other task
 * gets a grid row. TaskFinish and FristTaskFinish keep the clicked item in a field. The matching
 * success callback then marks it claimed, credits and shows the reward, and sends a recomputed
 * red-dot state to RedTagEventCallback.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using WelroTro;
using WelroTro.Data;
using WelroTro.HttpCommand;
using WelroTro.Data.PlayerData;

public class ActivityTaskSmallPanel : MonoBehaviour
{
    private Image bg;
    private Button btn;
    private Text btnText;

    public ActivityTaskData data;
    public delegate void ActivityRedTagEvent(int state);
    public ActivityRedTagEvent RedTagEventCallback;
    private string _name;
    private TaskFristItem fristItem;

    private UIGridPanel TaskGrid;
    public Transform FristTaskPrefab;
    private TaskItem tmpItem;
    private TaskFristItem fristTmpItem;


    void Awake()
    {
        // Requires a child named BGImage that has an Image, and a TaskFristItem somewhere under
        // this object.
        bg = transform.FindChild("BGImage").GetComponent<Image>();
        fristItem = GetComponentInChildren<TaskFristItem>();
        bg.gameObject.SetActive(false);
    }

    void OnDestroy()
    {
        AssetResources.instance.RemoveUseAsseteName(_name);
    }

    public void Init(ActivityTaskData data)
    {
        this.data = data;

        bg.sprite = WelrotroSprite.LoadSprite(data.Activity_ImageFileName, "ActivityBg");


        //在这里执行动态加载图片逻辑，是否显示逻辑判断
        NetLoading.GetInstance().ShowLoading();
        StartCoroutine(LoadSpriteAndShow());
    }

    IEnumerator LoadSpriteAndShow()
    {
        _name = "activity/" + data.Activity_ImageFileName;
        AssetResources.instance.AddAssetName(_name);
        AssetResources.instance.LoadAssetBundleByName(_name);
        // Polls once per frame until the request for _name completes; OnDestroy releases the same
        // name.
        while (!AssetResources.instance.IsRequestDone(_name))
        {
            yield return 0;
        }
        if (bg != null)
        {
            bg.sprite = WelrotroSprite.LoadSprite(data.Activity_ImageFileName, "ActivityBg");
            bg.gameObject.SetActive(true);
        }

        /////////从这里开始是否显示的判断
        TaskGrid = GetComponentInChildren<UIGridPanel>();
        // The grid is looked up before the request so that ShowTaskDataByVertical, reached through
        // the InitTaskData callback, can fill it.
        LinesGameHttpByPhp.GetInstance().GetTaskListByPhp(InitTaskData, data.Activity_ID);
    }

    //init task data 
    private void InitTaskData(bool isSuccess)
    {
        NetLoading.GetInstance().EndLoading();
        ShowTaskDataByVertical();
    }

    public void ShowTaskDataByVertical()
    {
        TaskGrid.CleanElement(true);
        for (int i = 0; i < TaskDataList.GetInstance().MyTaskList.Count; i++)
        {
            var tmpData = TaskDataList.GetInstance().MyTaskList[i];
            // Task ID 100 is shown in the fixed first item instead of in a grid row.
            if (tmpData.taskID == 100)
            {
                fristItem.InitItemData(tmpData);
                fristItem.btn.onClick.AddListener(() =>
                {
                    FristTaskFinish(fristItem);
                });
                continue;
            }
            var tmp = TaskGrid.AddElementHeight(true);
            // This local tmpItem hides the field of the same name, so each row's lambda captures
            // its own item.
            var tmpItem = tmp.GetComponent<TaskItem>();
            tmpItem.InitItemData(tmpData);
            tmpItem.btn.onClick.AddListener(() =>
            {
                TaskFinish(tmpItem);
            });
        }
    }

    //finish task
    private void TaskFinish(TaskItem item)
    {
        // Only tasks with CurStart 2 can be claimed. A successful claim sets it to 3, so a second
        // click on the same row returns here.
        if (item.data.CurStart != 2)
        {
            return;
        }
        // The item is kept in a field because TaskFinishSuccess receives only a success flag.
        tmpItem = item;
        // Task ID 0 is sent with 2 as the third argument and every other task with 1.
        if (item.data.taskID == 0)
        {
            LinesGameHttpByPhp.GetInstance().ReceiveTaskByPhp(TaskFinishSuccess, item.data.taskID, 2, data.Activity_ID);
        }
        else
        {
            LinesGameHttpByPhp.GetInstance().ReceiveTaskByPhp(TaskFinishSuccess, item.data.taskID, 1, data.Activity_ID);
        }

        NetLoading.GetInstance().ShowLoading();
    }
    private void TaskFinishSuccess(bool isSuccess)
    {
        NetLoading.GetInstance().EndLoading();

        if (isSuccess)
        {
            SystemPopUpBox.GetInstance().ShowPromptInfoBg("领取成功", "PlayerInfoUICanvas");

            tmpItem.OnFinishState();
            tmpItem.data.CurStart = 3;
            // The reward is added to the local player data as well as shown in the award popup
            // under CanvasMainMap.
            WelroTro.Data.PlayerData.PlayerInfo.instance.AddInfoDataByPropID(tmpItem.data.rewardID, tmpItem.data.rewardNum);

            List<AwardData> list = new List<AwardData>();
            AwardData tmp = new AwardData(tmpItem.data.rewardID, tmpItem.data.rewardNum);
            list.Add(tmp);
            AwardManager.GetInstance().ShowAward(list, GameObject.Find("CanvasMainMap").transform, 0);

            ////检查红点
            CheckReadTest();
        }
    }

    private void FristTaskFinish(TaskFristItem item)
    {
        // The first item is sent with 2 as the third argument, and no CurStart check is made
        // before the request.
        fristTmpItem = item;
        LinesGameHttpByPhp.GetInstance().ReceiveTaskByPhp(FristTaskFinishSuccess, item.data.taskID, 2, data.Activity_ID);

        NetLoading.GetInstance().ShowLoading();
    }
    private void FristTaskFinishSuccess(bool isSuccess)
    {
        NetLoading.GetInstance().EndLoading();

        if (isSuccess)
        {
            SystemPopUpBox.GetInstance().ShowPromptInfoBg("领取成功", "PlayerInfoUICanvas");

            fristTmpItem.OnFinishState();
            fristTmpItem.data.CurStart = 3;
            WelroTro.Data.PlayerData.PlayerInfo.instance.AddInfoDataByPropID(fristTmpItem.data.rewardID, fristTmpItem.data.rewardNum);

            List<AwardData> list = new List<AwardData>();
            AwardData tmp = new AwardData(fristTmpItem.data.rewardID, fristTmpItem.data.rewardNum);
            list.Add(tmp);
            AwardManager.GetInstance().ShowAward(list, GameObject.Find("CanvasMainMap").transform, 0);

            ////检查红点
            CheckReadTest();
        }
    }

    //检查红点
    private void CheckReadTest()
    {
        // State starts at 2 and becomes 1 as soon as any task still has CurStart 2. For example,
        // states {3, 2, 0} give 1 and {3, 3} give 2.
        int state = 2; //小活动状态

        MyTaskData tmpData = null;
        for (int i = 0; i < TaskDataList.GetInstance().MyTaskList.Count; i++)
        {
            tmpData = TaskDataList.GetInstance().MyTaskList[i];
            if (tmpData.CurStart == 2)
            {
                state = 1;    //小活动状态
                break;
            }
        }

        if (RedTagEventCallback != null)
        {
            RedTagEventCallback(state);
        }
    }
}
