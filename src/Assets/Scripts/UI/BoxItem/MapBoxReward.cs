/*
 * Shows one map reward box: a star progress label and bar, one of three claim buttons picked by
 * the box's status, and a grid of reward cells sized to fit them. InitWithID fetches the box's
 * player data from MapBoxRewardPlayerDataManager and draws it through ChangeShow, which ends in
 * InitRewards. boxPlayerData is the state every later call reads, and when it is null ChangeShow
 * and ClickReceive return at once. Claiming goes through the manager with ShowReward as its
 * callback, and only a successful reply plays the award animation, stores the new box state, syncs
 * the player and destroys the board.
 */
using UnityEngine;
using WelroTro.Data.PlayerData;
using System.Text;
using UnityEngine.UI;

public class MapBoxReward : MonoBehaviour {
	/// <summary>
	/// Separator placed between the current and the required star counts in the label.
	/// </summary>
	public static string percentSymbol="/";
	/// <summary>
	/// Local x of the star bar at zero progress; maxStarBarPosX is its x at full progress.
	/// </summary>
	public static float	minStarBarPosX=-522.5f;
	public static float	maxStarBarPosX=2.5f;
	public static Vector3 rootRewardPos=new Vector3(0,0,0);
	public GameObject				BoxItem;
	public Transform				itemPrent;
	public Text						pecentLabel;
	public RectTransform			starBar;
	public GameObject				buttonUnable;
	public GameObject				buttonEnable;
	public GameObject				buttonHasReceived;
	private MapBoxRewardPlayerData 	boxPlayerData;
	public void 			InitWithID(int id){
		boxPlayerData = MapBoxRewardPlayerDataManager.GetInstance ().GetData (id);
		ChangeShow();
	}
	public void				ChangeShow(){
		if (boxPlayerData == null) {
			return;
		}
		int needStar = boxPlayerData.boxRewardData.needStar;
		// Stars are capped at needStar, so the label never shows more than the requirement and the
		// bar stops at maxStarBarPosX.
		int nowStar = Mathf.Min (MapBoxRewardPlayerDataManager.GetInstance ().playerStarNumber, needStar);
		StringBuilder sb = new StringBuilder (nowStar.ToString ());
		sb.Append (percentSymbol).Append (needStar);
		pecentLabel.text = sb.ToString ();
		// Progress maps linearly onto x: with needStar 30 and 12 stars, -522.5 + 525 * 12 / 30
		// gives -312.5.
		starBar.localPosition = new Vector3 (minStarBarPosX + (maxStarBarPosX - minStarBarPosX) * nowStar / needStar, 0, 0);
		// All three buttons are hidden first, so one shows for each of the three listed statuses
		// and none for any other value.
		buttonUnable.SetActive (false);
		buttonEnable.SetActive (false);
		buttonHasReceived.SetActive (false);
		if (boxPlayerData.boxStatue == MapBoxRewardPlayerData.MapBoxRewardStatue.MapBoxRewardStatueUnable) {
			buttonUnable.SetActive (true);
		} else if (boxPlayerData.boxStatue == MapBoxRewardPlayerData.MapBoxRewardStatue.MapBoxRewardStatueEnable) {
			buttonEnable.SetActive (true);
		} else if (boxPlayerData.boxStatue == MapBoxRewardPlayerData.MapBoxRewardStatue.MapBoxRewardStatueReceived) {
			buttonHasReceived.SetActive (true);
		}
		InitRewards();
	}
	public void 			InitRewards(){
		for (int i=0; i<boxPlayerData.boxRewardData.awardList.Count; i++) {
			InitReward(i,boxPlayerData.boxRewardData.awardList[i]);
		}
		GridLayoutGroup group = itemPrent.GetComponent<GridLayoutGroup> ();
		float preX = itemPrent.GetComponent<RectTransform> ().sizeDelta.x;
		// Cells sit three to a row and a partial row still takes a full row, so 7 awards give 7 /
		// 3 + 1 = 3 rows.
		int otherCellNum = boxPlayerData.boxRewardData.awardList.Count % 3;
		int heightNum = otherCellNum == 0?boxPlayerData.boxRewardData.awardList.Count/3:boxPlayerData.boxRewardData.awardList.Count/3+1;
		// The height counts one spacing fewer than rows, because spacing only lies between rows.
		float preY=(group.cellSize.y + group.spacing.y) * heightNum-group.spacing.y;
		itemPrent.GetComponent<RectTransform> ().sizeDelta=new Vector2(preX,preY);
	}
	public void 			InitReward(int index,AwardData awardData){
		GameObject one = Instantiate (BoxItem) as GameObject;
		one.transform.SetParent (itemPrent);
		one.transform.localScale = Vector3.one;
		one.transform.localPosition = Vector3.zero;
		one.transform.localEulerAngles = Vector3.zero;
		one.GetComponent<MapBoxRewardCell> ().InitWithData (awardData);
	}
	public void 			ClickReceive(){
		if (boxPlayerData == null) {
			return;
		}
		// The manager receives ShowReward as the callback that reports whether the claim
		// succeeded.
		MapBoxRewardPlayerDataManager.GetInstance().ReceviedPlayerBoxReward(ShowReward,boxPlayerData.boxID);
	}
	public void 			ShowReward(bool success){
		if (success) {
			AwardManager.GetInstance().ShowAwardAnimation(this.boxPlayerData.boxRewardData.awardList,this.transform.parent);
			// The new box state is stored with the manager, then applied by SetBoxState before the
			// player data is synced.
			MapBoxRewardPlayerDataManager.GetInstance ().boxStateNum (this.boxPlayerData.boxID, 2);
			MapBoxRewardPlayerDataManager.GetInstance().SetBoxState();
			PlayerInfo.instance.Synchronous (null, false);
			Destroy (this.gameObject);
		}
	}
	public void 			OnClickClose(){
		Destroy (this.gameObject);
	}
	public void 			OnClickUnableButton(){
		
	}
	public void				OnClickHasReceivedButton(){
		
	}
	void OnDestroy(){
		AssetResources.instance.RemoveUseAsseteName ("common/MapBoxBoard");
	}
}
