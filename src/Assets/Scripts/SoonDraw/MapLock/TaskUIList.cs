using System.Collections.Generic;
using UnityEngine;
using WelroTro.Data.PlayerData;

/// <summary>
/// The daily task list: asks the server for the player's tasks, shows them and receives their rewards.
/// </summary>
public class TaskUIList : MonoBehaviour
{
	// the main map that opened it (MainMap_Change.GotoTask); set when opened, not held by the prefab
	[System.NonSerialized]
	public MainMap_Change mainmap;

	public delegate void CloseTaskBack();
	public CloseTaskBack closeCallBack;

	private UIGridPanel TaskGrid;
	private TaskItem tmpItem;

	void Start()
	{
		TaskGrid = GetComponentInChildren<UIGridPanel>();
		KeyManager.GetInstance().PushEscapeDelegate(Close);
		NetLoading.GetInstance().ShowLoading();
		LinesGameHttpByPhp.GetInstance().GetTaskListByPhp(InitTaskData);
	}

	void OnDestroy()
	{
		KeyManager.GetInstance().PopEscapeDelegate(Close);
	}

	private void InitTaskData(bool isSuccess)
	{
		NetLoading.GetInstance().EndLoading();
		TaskGrid.CleanElement(true);
		List<MyTaskData> list = TaskDataList.GetInstance().MyTaskList;
		for (int i = 0; i < list.Count; i++)
		{
			TaskItem item = TaskGrid.AddElementHeight(true).GetComponent<TaskItem>();
			item.InitItemData(list[i]);
			item.btn.onClick.AddListener(() =>
			{
				TaskFinish(item);
			});
		}
	}

	// receive the reward of a finished task
	private void TaskFinish(TaskItem item)
	{
		if (item.data.CurStart != 2)
		{
			return;
		}
		tmpItem = item;
		NetLoading.GetInstance().ShowLoading();
		LinesGameHttpByPhp.GetInstance().ReceiveTaskByPhp(TaskFinishSuccess, item.data.taskID, 1, -1);
	}

	private void TaskFinishSuccess(bool isSuccess)
	{
		NetLoading.GetInstance().EndLoading();
		if (isSuccess)
		{
			tmpItem.data.CurStart = 3;
			tmpItem.OnFinishState();
			PlayerInfo.instance.AddInfoDataByPropID(tmpItem.data.rewardID, tmpItem.data.rewardNum);
			SystemPopUpBox.GetInstance().ShowPromptInfoBg("领取成功", "PlayerInfoUICanvas");
		}
	}

	public void Close()
	{
		if (mainmap != null)
		{
			mainmap.bigmapminyesorno = false;
		}
		if (closeCallBack != null)
		{
			closeCallBack();
			closeCallBack = null;
		}
		Destroy(gameObject);
	}
}
