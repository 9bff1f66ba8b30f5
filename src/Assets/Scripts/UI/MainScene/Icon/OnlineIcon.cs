/*
 * Drives the online reward icon: shows it while a countdown of remaining seconds runs and turns on
 * a red dot once any unclaimed reward's time has passed. The remaining time lives in
 * OnlineRewardDataList, which calls TimeUpdate through timeDownUpdate, while UpdateOnce copies the
 * child TimeDown's value back into it every tick.
 */
using UnityEngine;
using WelroTro.HttpCommand;
using WelroTro.Data.PlayerData;

public class OnlineIcon : MonoBehaviour {
	private ReadTag readTag;
	private TimeDown timeDown;
	private TextBG textBG;
	
	private void Awake() {
		readTag = GetComponentInChildren<ReadTag>();
		timeDown = GetComponentInChildren<TimeDown>();
		textBG = GetComponentInChildren<TextBG>();
	}

	void Start () {
		// Hidden first; the TimeUpdate call below shows it again when the remaining time is zero
		// or more.
		gameObject.SetActive (false);
		TimeUpdate (OnlineRewardDataList.GetInstance ().residualTimeValue_s);//秒
		OnlineRewardDataList.GetInstance ().timeDownUpdate += TimeUpdate;
		// The red dot is checked again once the server returns the online reward list.
		LinesGameHttpByPhp.GetInstance ().GetOnlineRewardListByPHP(ReadTagTestShow);
	}  
	private void OnDestroy(){
		OnlineRewardDataList.GetInstance ().timeDownUpdate -= TimeUpdate;
	}

	public void ReadTagTestShow(bool isSuccess){
		int flag = 0;
		if (OnlineRewardDataList.GetInstance ().dataList.Count != 0) {
			int flag2 = 0;
			foreach (CumulativeData c in OnlineRewardDataList.GetInstance ().dataList) {
				// A reward's time has passed when elapsed seconds reach MaxValue minutes: with
				// AllTimeValue_s 3600 and MaxValue 10, any remaining time of 3000 or less
				// qualifies.
				if (OnlineRewardDataList.GetInstance ().residualTimeValue_s <= OnlineRewardDataList.GetInstance ().AllTimeValue_s - c.MaxValue * 60
					&& c.CurState != (int)RewardState.Pick)
                {
                    flag2 = 1;
                    break;
                }
			}
			flag=flag2;
		}
		if (flag == 1) {
			readTag.gameObject.SetActive (true);
		} else {
			readTag.gameObject.SetActive (false);
		}
	}
	private void OnEnable(){
	}
	
	private void CheckOver(bool isSuccess){
		TimeUpdate (OnlineRewardDataList.GetInstance ().residualTimeValue_s);

	}

	//时间更新
	public void TimeUpdate(int value){
		if (LinesDefine.IsConnnet == false){
			gameObject.SetActive(false);
		}
		// Negative hides the icon; zero shows it with the timer label off; a positive value starts
		// a countdown that calls UpdateOnce each second and UpdateOver at the end.
		if (value < 0) {
			gameObject.SetActive (false);
			return;
		} else if (value == 0) {
			gameObject.SetActive (true);
			UpdateOver ();
			return;
		} else {
			gameObject.SetActive (true);
			UpdateOnce ();
			timeDown.CountDown (value, UpdateOnce, UpdateOver);
		}
	}
	//每次更新
	public void UpdateOnce(){
		textBG.gameObject.SetActive (true);
		textBG.changeLabelBg = true;
		// Writes the timer's count back into the shared remaining time, so the red dot check below
		// uses the current value.
		OnlineRewardDataList.GetInstance ().residualTimeValue_s= timeDown.TimeNum;
		ReadTagTestShow (true);
	}
	//结束
	public void UpdateOver(){
		textBG.gameObject.SetActive (false);
	}
}
