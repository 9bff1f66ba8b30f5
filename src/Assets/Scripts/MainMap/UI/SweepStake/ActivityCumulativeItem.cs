/*
 * Renders one cumulative-spend tier: init fills the horizontal reward grid with LoginRewardItem
 * entries and writes the description and progress. It then picks one of three looks from CurState,
 * and only state 1 shows the claim button.
 */
using UnityEngine;
using UnityEngine.UI;

using WelroTro.HttpCommand;
using WelroTro.Data.PlayerData;

public class ActivityCumulativeItem : MonoBehaviour
{
	public Button btn;
	public Image UnFinishGO;
	public Image FinishIcon;
	public Text ProgressLabel;
	public Text DesLabel;
	public CumulativeData data;
	public Image BG;

	public Sprite NormalBG;
	public Sprite FinishBG;

	UIGridPanel gridPanel;

	/// <summary>
	/// 根据数据填充组件
	/// </summary>
	/// <param name="data">Data.</param>
	/// <param name="curValue">Current value.</param>
	public void init (CumulativeData data, int curValue)
	{
		this.data = data;

		//奖品
		gridPanel = GetComponentInChildren<UIGridPanel> ();
		gridPanel.CleanElement (false);

		RewardData tmpRewardData = null;
		Transform tmpElement = null;
		for (int i = 0; i < data.rewardDatas.Count; i++) {
			tmpRewardData = data.rewardDatas [i];
			tmpElement = gridPanel.AddElementWidth ();

			LoginRewardItem item = tmpElement.GetComponent<LoginRewardItem> ();
			item.Init (tmpRewardData);
		}

		DesLabel.text = data.Des;
		// Progress is capped at MaxValue and turns green once reached, red otherwise. With
		// MaxValue 300, curValue 350 shows (300/300) in green and 120 shows (120/300) in red.
		if (curValue >= data.MaxValue) {
			ProgressLabel.text = "<color=#3EFD4E>(" + data.MaxValue + "/" + data.MaxValue + ")</color>";
		} else {
			ProgressLabel.text = "<color=#D72900>(" + curValue + "/" + data.MaxValue + ")</color>";
		}

		// A CurState outside 0 to 2 leaves the previous look in place.
		if (data.CurState == 0) {
			UnFinishState ();
		} else if (data.CurState == 1) {			
			FinishState ();
		} else if (data.CurState == 2) {			
			
			OnFinishState ();
		}
	}


	/// <summary>
	/// 未完成时的状态
	/// </summary>
	public void UnFinishState ()
	{
		btn.gameObject.SetActive (false);
		UnFinishGO.gameObject.SetActive (true);
		FinishIcon.gameObject.SetActive (false);
		BG.sprite = NormalBG;
	}

	/// <summary>
	/// 已完成、可领取奖品时的状态
	/// </summary>
	public void FinishState ()
	{
		btn.gameObject.SetActive (true);
		UnFinishGO.gameObject.SetActive (false);
		FinishIcon.gameObject.SetActive (false);
		BG.sprite = FinishBG;

	}

	/// <summary>
	/// 已经领取奖品后的状态
	/// </summary>
	public void OnFinishState ()
	{
		// ActivityCumulativeConsumerSmallPanel also calls this after a successful claim.
		btn.gameObject.SetActive (false);
		UnFinishGO.gameObject.SetActive (false);
		FinishIcon.gameObject.SetActive (true);
		BG.sprite = FinishBG;
	}
}
