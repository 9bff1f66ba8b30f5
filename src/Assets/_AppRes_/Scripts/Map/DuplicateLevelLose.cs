/*
 * Runs the loss screen for a copy level. Start registers Close as the escape handler, swaps the
 * music for the fail sound, hides the copy level view, reports the failure to TDGAMission with a
 * fixed reason, syncs player info with no callback, resets the game state, and adds to the stored
 * difficulty record. When the Spine clip completes it switches to a looping stop clip. Close and
 * Restart both destroy this object and release the prefab asset name, and OnDestroy pops the
 * escape handler pushed in Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class DuplicateLevelLose : MonoBehaviour {
	public Image WinRightTopBg;
	public Image WinLeftTopBg;
	public Image WinRigntDownBg;
	public Image WinLeftDownBg;
	public Image WinRightTop;
	public Image WinLeftTop;
	public Image WinRigntDown;
	public Image WinLeftDown;
	
	public Image wintittle;//标题图片
	public SkeletonAnimation spineanimation;//spine动画
	public BattleLogic battlelogic;
	// Use this for initialization
	void Start ()
	{		
		// This push is paired with the pop in OnDestroy, so the escape key reaches Close only
		// while this screen exists.
		KeyManager.GetInstance().PushEscapeDelegate(Close);
		WelroTro.WelrotroAudioSource.GetInstance().StopMusic();
		WelroTro.WelrotroAudioSource.GetInstance().PlaySoundOnName("Music_Mission_Fail");

		CopyBattleManager.GetInstance().ShowOrHideCopyLevel(false,false);
		spineanimation.state.Complete += CompleteDelegate;
		TDGAMission.OnFailed(WelroTro.Data.Customs.CustomsDataList.GetInstance().levelData.levelManager.levelID.ToString(), "步数用完");
		WelroTro.Data.PlayerData.PlayerInfo.instance.Synchronous(null, false);

		LinesDefine.GameState = 0;
		SetLostData();
	}

	/// <summary>
	/// Adds a loss penalty to the value stored under LinesDefine.LevelRecordKey.
	/// LinesDefine.lostCount is static and is reset to 0 by the win screen, so it counts
	/// consecutive losses. For example, with coefficient 2, base count 3 and lostCount becoming 5,
	/// countTemp is 2*(5-3)=4, and a stored 6 becomes 10.
	/// </summary>
	public void SetLostData(){
		WelroTro.Data.Level.LevelData curentLevelData = BlockManager.GetBlockManager().battleLogic.currentLevelData;  					//拿到进入关卡的关卡表的数据
		WelroTro.Data.Level.LevelScoreAndDropsData currentLevelData = WelroTro.Data.Level.LevelScoreAndDropsDataList.GetInstance().GetLevelScoreDataForLevelId(curentLevelData.levelManager.levelID);	//拿到打通关卡后的该关卡的等级，用于计算


		if(!PlayerPrefs.HasKey(LinesDefine.LevelRecordKey)){
			LinesDefine.lostCount ++;
			int count = LinesDefine.lostCount;
			// When count is below the base count the result is negative. For example, count 1
			// gives 2*(1-3)=-4, and then nothing is written here.
			int countTemp = (int)(currentLevelData.levelDifficulty_Lost_Coefficient * (count - currentLevelData.levelDifficulty_Try_BaseCount));
			if (countTemp > 0){
				PlayerPrefs.SetInt(LinesDefine.LevelRecordKey, countTemp);   
			}		
		}else{
			LinesDefine.lostCount ++;
			int count = LinesDefine.lostCount;
			int countTemp = (int)(currentLevelData.levelDifficulty_Lost_Coefficient * (count - currentLevelData.levelDifficulty_Try_BaseCount));
			int temp = PlayerPrefs.GetInt(LinesDefine.LevelRecordKey);
			int temp2 = countTemp +temp;
			
			// A negative countTemp can lower the stored value. With 6 stored, -4 gives 2. A sum of
			// zero or less leaves the old value in place instead of storing it.
			if(temp2 > 0){
				PlayerPrefs.SetInt(LinesDefine.LevelRecordKey, temp2);
			}
		} 
		
	}

	void Update(){
		
	}

	/// <summary>
	/// Destroy only takes effect at the end of the frame, so the scene teardown below still runs.
	/// The copy level view is shown again without the second flag that NextLevel on the win screen
	/// sets.
	/// </summary>
	public void Close()
	{
		NetLoading.GetInstance().ShowGameLoading(true);
		Destroy(gameObject);
		MainMap_Change.changeInstance.sakuraCamera.active = false;
		MainMap_Change.DestoryBattleScene();
		MainMap_Change.changeInstance.Map1();
		CopyBattleManager.GetInstance().ShowOrHideCopyLevel(true,false);
		AssetResources.instance.RemoveUseAsseteName("common/DuplicateLosePrefabs");
		battlelogic.RemoveUseAssetName();
	}

	 /// <summary>
	 /// Runs each time a clip on the Spine state completes, and replaces the intro clip with the
	 /// looping stop clip.
	 /// </summary>
	 public void CompleteDelegate(Spine.AnimationState state, int trackIndex, int loopCount)
	{
		spineanimation.loop = true;
		spineanimation.AnimationName = "FB_LOST_STOP";
	}

	/// <summary>
	/// Asks BattleLogic to restart the same copy level. Unlike Close, it leaves the battle scene
	/// and the battle asset names in place.
	/// </summary>
	public void Restart() {
		battlelogic.RestartCopyLevelBattle();
		Destroy(gameObject);	
		AssetResources.instance.RemoveUseAsseteName("common/DuplicateLosePrefabs");
	}
	void OnDestroy(){
		KeyManager.GetInstance().PopEscapeDelegate(Close);
	}
}
