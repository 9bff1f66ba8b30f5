using UnityEngine;
using UnityEngine.UI;
using WelroTro;
using WelroTro.Data;
using WelroTro.Data.PlayerData;

/// <summary>
/// One task in a task list: what to do, how far it is, its reward and the receive button
/// </summary>
public class TaskItem : MonoBehaviour
{
    public Text Describe;
    public Text Progress;
    public Image RewardIcon;
    public Text RewardNum;
    public Button btn;
    public Text btnText;
    public MyTaskData data;

    public void InitItemData(MyTaskData data)
    {
        this.data = data;
        TaskData task = TaskDataList.GetInstance().GetTaskData(data.taskID);
        if (task != null)
        {
            Describe.text = task.Describe;
            Progress.text = Mathf.Min(data.CurProgressValue, task.MaxValue) + "/" + task.MaxValue;
        }
        PropData prop = PropDataList.GetInstance().GetPropdata(data.rewardID);
        if (prop != null)
        {
            RewardIcon.sprite = WelrotroSprite.LoadSprite("Texture/PropIcon/" + prop.Item_IconFileName);
        }
        RewardNum.text = "x" + data.rewardNum;

        if (data.CurStart == 3)
        {
            OnFinishState();
        }
        else
        {
            btn.interactable = data.CurStart == 2;
            btnText.text = data.CurStart == 2 ? "领取" : "未完成";
        }
    }

    //the reward has been received
    public void OnFinishState()
    {
        btn.interactable = false;
        btnText.text = "已领取";
    }
}
