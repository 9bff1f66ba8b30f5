using UnityEngine;
using WelroTro.Data.Level;

/// <summary>
/// Shows, on the RewardItem children of a result board, the items the level's table gives for this result.
/// </summary>
public class RewardItemMgr : MonoBehaviour {
	public RewardItem[] rewardItems;

	public void InitRewards(int levelID, LevelScoreAndDropsData.RewardType type, BattleLogic battleLogic){
		if (rewardItems == null || rewardItems.Length == 0) {
			rewardItems = GetComponentsInChildren<RewardItem>(true);
		}
		int shown = 0;
		LevelScoreAndDropsData levelData = LevelScoreAndDropsDataList.GetInstance().GetLevelScoreDataForLevelId(levelID);
		if (levelData != null) {
			if (type == LevelScoreAndDropsData.RewardType.Type_NormalWin) {
				shown = ShowRewards(levelData.normalWinEnum, levelData.normalWinEnumRewardsCount, shown);
				shown = ShowRewards(levelData.ExtrasWinEnum, levelData.ExtrasWinEnumRewardsCount, shown);
			} else if (type == LevelScoreAndDropsData.RewardType.Type_FristThreeStar) {
				shown = ShowRewards(levelData.normalWinEnum, levelData.normalWinEnumRewardsCount, shown);
				shown = ShowRewards(levelData.firstThreeStarEnum, levelData.firstThreeStarRewardsCount, shown);
			} else {
				shown = ShowRewards(levelData.failureEnum, levelData.failureRewardsCount, shown);
			}
		}
		for (int i = shown; i < rewardItems.Length; i++) {
			rewardItems[i].gameObject.SetActive(false);
		}
	}

	//"id|id" with "count|count"; ids of 0 or less mean no reward
	int ShowRewards(string ids, string counts, int shown){
		if (string.IsNullOrEmpty(ids) || string.IsNullOrEmpty(counts)) {
			return shown;
		}
		string[] idArr = ids.Split('|');
		string[] countArr = counts.Split('|');
		for (int i = 0; i < idArr.Length && i < countArr.Length && shown < rewardItems.Length; i++) {
			int propID;
			int num;
			if (!int.TryParse(idArr[i], out propID) || !int.TryParse(countArr[i], out num) || propID <= 0 || num <= 0) {
				continue;
			}
			RewardItem item = rewardItems[shown++];
			item.gameObject.SetActive(true);
			item.Init(propID, num);
		}
		return shown;
	}
}
