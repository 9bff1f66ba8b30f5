/*
 * On awake, shows a copy level's title as a fixed prefix plus the level ID minus 1000, so ID 1003
 * shows 3. For other level types the object deactivates itself.
 */
using UnityEngine;

using UnityEngine.UI;

using WelroTro.Data.PlayerData;
using static WelroTro.Data.Level.LevelScoreAndDropsData;
using WelroTro.Data.Customs;

public class CopyLevelTitle : MonoBehaviour {


	public	Text	titleText;

	
	void Awake () {
		if(BlockManager.GetBlockManager().battleLogic.levelType != LevelType.Type_CopyLevel)
		{
			gameObject.SetActive(false);
			return;
		}


		titleText.text = "十步挑战"+ (CustomsDataList.GetInstance().levelData.levelManager.levelID-1000).ToString ();
	}
}
