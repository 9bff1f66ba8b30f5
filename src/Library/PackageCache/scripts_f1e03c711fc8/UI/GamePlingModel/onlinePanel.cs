/*
 * Builds the online-reward list. OnlinePanel asks the server for the reward list on Start, then
 * creates one OnlineItem per entry from OnlineRewardDataList using the current minutes value. Each
 * item shows its reward icons, a progress count and one of three states: 0 not reached, 1
 * claimable, 2 claimed. Clicking a claimable item sends a claim request and, on success, marks it
 * claimed.
 */
using UnityEngine;
using UnityEngine.UI;
using WelroTro.Data.PlayerData;
using WelroTro;
using WelroTro.HttpCommand;

public class OnlineItem : MonoBehaviour
{
	public Button btn;
	public Image UnFinishGO;
	public Image FinishIcon;
	public Text ProgressLabel;
	public Text DesLabel;

	public CumulativeData data;
   public Material Graymaterial;

	UIGridPanel gridPanel;

	public void init(CumulativeData data,int curValue)
	{
		this.data = data;
		gridPanel = GetComponentInChildren<UIGridPanel>();
		// Clears reward icons left from an earlier init so reused rows do not accumulate them.
		gridPanel.CleanElement(false);

		for(int i=0;i<data.rewardDatas.Count;i++)
		{
			RewardData rewardData = data.rewardDatas[i];

			PropData propData = PropDataList.GetInstance().GetPropdata(rewardData.PropID);
			Transform obj = gridPanel.AddElementWidth();

			OnlineRewardItem item = obj.GetComponent<OnlineRewardItem>();
			item.InitRewardItem(propData.Item_IconFileName,rewardData.PropNum);
		}
		DesLabel.text = data.Des;

		// The count is green once the target is reached and red before. Mathf.Min caps the first
		// number, so 75 minutes against 60 shows (60/60).
		if(curValue >= data.MaxValue){
            ProgressLabel.text = "<color=#00A64F>("+Mathf.Min(curValue,data.MaxValue)+"/"+data.MaxValue+")</color>";
		}
		else{
            ProgressLabel.text = "<color=#D72900>(" + Mathf.Min(curValue, data.MaxValue) + "/" + data.MaxValue + ")</color>";
		}

		// A state other than 0, 1 or 2 leaves the visuals as they were.
		if(data.CurState == 0){
			UnFinishState();
		}
		else if(data.CurState == 1){
			FinishState();
		}
		else if(data.CurState == 2){
			OnFinishState();
		}
	}

	public void UnFinishState()
	{
		btn.gameObject.SetActive(false);
		UnFinishGO.gameObject.SetActive(true);
       UnFinishGO.material = Graymaterial;
		FinishIcon.gameObject.SetActive(false);
	}

	public void FinishState()
	{
		btn.gameObject.SetActive(true);
		UnFinishGO.gameObject.SetActive(false);
		FinishIcon.gameObject.SetActive(false);
	}

	public void OnFinishState()
	{
		btn.gameObject.SetActive(false);
		UnFinishGO.gameObject.SetActive(false);
		FinishIcon.gameObject.SetActive(true);
	}
}

public class OnlinePanel : MonoBehaviour
{
	public GameObject OnlineGridPanel;
	UIGridPanel OnlineGrid;
	/// <summary>
	/// The item whose claim is in flight, so ReceiveSuccess knows which row to update.
	/// </summary>
	OnlineItem tmpItem;

	void Start () {
	    OnlineGrid = OnlineGridPanel.GetComponentInChildren<UIGridPanel>();
		KeyManager.GetInstance().PushEscapeDelegate(BackMapsences);

		InitPanel();
	}
	void OnDestroy(){
        AssetResources.instance.RemoveUseAsseteName("common/OnlinePanel");
		KeyManager.GetInstance().PopEscapeDelegate(BackMapsences);
	}

	public void InitPanel()
	{
		LinesGameHttpByPhp.GetInstance().GetOnlineRewardListByPHP(new CommandDelegateGameCallBack(InitOnlineRewardData));
		NetLoading.GetInstance().ShowLoading();
	}

	public void InitOnlineRewardData(bool isSuccess)
	{
		// The list is rebuilt whatever isSuccess is, from whatever OnlineRewardDataList holds.
		NetLoading.GetInstance().EndLoading();
		InitOnlineRewardUILayout();
	}

	public void InitOnlineRewardUILayout()
	{
		OnlineGrid.CleanElement(true);
		for(int i=0;i<OnlineRewardDataList.GetInstance().dataList.Count;i++)
		{
			CumulativeData data = OnlineRewardDataList.GetInstance().dataList[i];
			Transform obj = OnlineGrid.AddElementHeight(true);
			OnlineItem item = obj.GetComponent<OnlineItem>();
			item.init(data, OnlineRewardDataList.GetInstance().curTimeValue_min);

			// item is declared inside the loop, so each listener captures its own row.
			item.btn.onClick.AddListener(()=>{
				ReceiveFinish(item);
			});
		}
	}

	void ReceiveFinish(OnlineItem item)
	{
		// Only claimable items send a request; clicks in other states do nothing.
		if(item.data.CurState != 1)
			return;
		
		tmpItem = item;
		LinesGameHttpByPhp.GetInstance().ReceiveOnlineRewardByPhp(ReceiveSuccess,-1,item.data.MaxValue);
		NetLoading.GetInstance().ShowLoading();
	}

	void ReceiveSuccess(bool isSuccess)
	{
		NetLoading.GetInstance().EndLoading();
		if(isSuccess){
			SystemPopUpBox.GetInstance().ShowPromptInfoBg("领取成功","PlayerInfoUICanvas");
			tmpItem.OnFinishState();
			// Setting CurState to 2 makes the check in ReceiveFinish ignore later clicks on this
			// row.
			tmpItem.data.CurState = 2;
		}
	}

	public void BackMapsences()
	{
		// OnDestroy then releases the panel's asset and pops this escape handler.
		MainMap_Change.changeInstance.bigmapminyesorno = false;
		Destroy(gameObject);
	}
}
