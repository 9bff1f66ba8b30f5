/*
 * Lists the cumulative-spend reward tiers. Init requests the current list from the server, then
 * ShowConsumerDataByVertical rebuilds one ActivityCumulativeItem row per tier from the first
 * Type_CumulativeConsumer activity. A row's button claims its tier; on success the row shows as
 * claimed and RedTagEventCallback learns whether any tier is still claimable.
 */
using UnityEngine;
using UnityEngine.UI;

using WelroTro.HttpCommand;
using WelroTro.Data.PlayerData;

public class ActivityCumulativeConsumerSmallPanel : MonoBehaviour
{
	Button btn;
	Text btnText;
	public ActivityCumulativeConsumerData data;
	UIGridPanel gridPanel;
	string _name;

	public delegate void ActivityRedTagEvent (int state);

	public ActivityRedTagEvent RedTagEventCallback;

	void Awake ()
	{
	}

	void OnDestroy ()
	{
		AssetResources.instance.RemoveUseAsseteName (_name);
	}

	public void Init (ActivityCumulativeConsumerData data)
	{
		this.data = data; 

		NetLoading.GetInstance ().ShowLoading ();
		// _name is used only to release the asset name in OnDestroy.
		_name = "activity/" + data.Activity_PrefabFilaName;

		gridPanel = GetComponentInChildren<UIGridPanel> ();
		LinesGameHttpByPhp.GetInstance ().GetActivityCumulativeConsumerListByPhp (InitConsumerData, this.data.Activity_ID);
	}

	void InitConsumerData (bool isSuccess)
	{
		// The list is drawn whether or not the request succeeded.
		NetLoading.GetInstance ().EndLoading ();
		ShowConsumerDataByVertical ();
	}

	public void ShowConsumerDataByVertical ()
	{
		
		ActivityData tmp = null;
		for (int i = 0; i < ActivityDataList.GetInstance().ActivityList.Count; i++) {
			tmp = ActivityDataList.GetInstance ().ActivityList [i];
			if (tmp.Activity_Type == ActivityData.ActivityType.Type_CumulativeConsumer)
				break;
		}

		if (tmp != null) {
			ActivityCumulativeConsumerData cumulativeConsumerData = (ActivityCumulativeConsumerData)tmp;
			CumulativeData tmpData;
			Transform tmpElement = null;

			gridPanel.CleanElement (false);
			for (int i = 0; i < cumulativeConsumerData.dataList.Count; i++) {
				tmpData = cumulativeConsumerData.dataList [i];

				tmpElement = gridPanel.AddElementHeight ();
				ActivityCumulativeItem item = tmpElement.GetComponent<ActivityCumulativeItem> ();
				item.init (tmpData, cumulativeConsumerData.nowValue);

				// item is declared inside the loop, so each listener claims its own row.
				item.btn.onClick.AddListener (delegate() {
					ReceiveFinish (item);
				});

			}

		}
	}

	//领取奖励
	void ReceiveFinish (ActivityCumulativeItem item)
	{
		// Only state 1, reached but not yet claimed, proceeds; states 0 and 2 are ignored.
		if (item.data.CurState != 1) {
			return;
		}

		// Kept in a field because ReceiveSuccess receives only a bool. The server identifies the
		// tier by its MaxValue.
		tmpItem = item;
		LinesGameHttpByPhp.GetInstance ().ReceiveConsumerByPhp (ReceiveSuccess, data.Activity_ID, item.data.MaxValue);
		NetLoading.GetInstance ().ShowLoading ();
	}

	ActivityCumulativeItem tmpItem;

	void ReceiveSuccess (bool isSuccess)
	{
		NetLoading.GetInstance ().EndLoading ();
		if (isSuccess) {
			SystemPopUpBox.GetInstance ().ShowPromptInfoBg ("领取成功", "PlayerInfoUICanvas");				
			tmpItem.OnFinishState ();
			// Marks the tier claimed locally, so the red-dot check and later clicks see state 2.
			tmpItem.data.CurState = 2;

			CheckReadTest ();
		}
	}

	/// <summary>
	/// 检测红点
	/// </summary>
	void CheckReadTest ()
	{
		// Sends 1 when any tier is still in state 1, else 2. For example, states 2,1,0 give 1,
		// while 2,2,0 give 2.
		int redTemp = 2;
		CumulativeData tmp = null;
		for (int i = 0; i < data.dataList.Count; i++) {
			tmp = data.dataList [i];
			if (tmp.CurState == 1) {
				redTemp = 1;
			}
		}
			
		if (RedTagEventCallback != null)
			RedTagEventCallback (redTemp);
	}
}
