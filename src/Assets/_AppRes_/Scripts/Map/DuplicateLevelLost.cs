/*
 * Drives a loss screen whose Start hooks the Spine Complete event and updates the stored
 * difficulty record. Unlike the escape-driven loss screen, it registers no escape handler, changes
 * no audio, and skips reporting and sync. Close only destroys the object and releases the prefab
 * asset name. LoadSprite is a coroutine that waits for the share image bundle and then assigns its
 * sprites to the corner images.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class DuplicateLevelLost : MonoBehaviour {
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
	// Use this for initialization
	void Start ()
	{		
		spineanimation.state.Complete += CompleteDelegate;
		SetLostData();
	}



	/// <summary>
	/// Reads the entered level's data through BlockManager to look up its score and drop record,
	/// then adds a penalty to LinesDefine.LevelRecordKey. The factor here is (1 - base count) and
	/// does not depend on lostCount, so each call adds the same amount. For example, coefficient 2
	/// and base count 3 give 2*(1-3)=-4.
	/// </summary>
	public void SetLostData(){

		WelroTro.Data.Level.LevelData curentLevelData = BlockManager.GetBlockManager().battleLogic.currentLevelData;  					//拿到进入关卡的关卡表的数据
		WelroTro.Data.Level.LevelScoreAndDropsData currentLevelData = WelroTro.Data.Level.LevelScoreAndDropsDataList.GetInstance().GetLevelScoreDataForLevelId(curentLevelData.levelManager.levelID);	//拿到打通关卡后的该关卡的等级，用于计算


		// With no stored key, only a positive penalty is written. The -4 above writes nothing,
		// although lostCount is still incremented.
		if(!PlayerPrefs.HasKey(LinesDefine.LevelRecordKey)){
			LinesDefine.lostCount ++;
			int count = LinesDefine.lostCount;
			int countTemp = (int)(currentLevelData.levelDifficulty_Lost_Coefficient * (1 - currentLevelData.levelDifficulty_Try_BaseCount));
			if (countTemp > 0){
				PlayerPrefs.SetInt(LinesDefine.LevelRecordKey, countTemp);   
			}		
		}else{
			LinesDefine.lostCount ++;
			int count = LinesDefine.lostCount;
			int countTemp = (int)(currentLevelData.levelDifficulty_Lost_Coefficient * (1 - currentLevelData.levelDifficulty_Try_BaseCount));
			int temp = PlayerPrefs.GetInt(LinesDefine.LevelRecordKey);
			// The penalty is added to the stored value. For example, a stored 10 with -4 becomes
			// 6, while a sum of zero or less leaves the key unchanged.
			int temp2 = countTemp +temp;
			
			if(temp2 > 0){
				PlayerPrefs.SetInt(LinesDefine.LevelRecordKey, temp2);
			}
		} 

	}

	void Update(){
		
	}

	/// <summary>
	/// Registers and requests the bundle, then yields one frame at a time until AssetResources
	/// reports the request done. Only after that can GetContents read the sprites from it.
	/// </summary>
	IEnumerator LoadSprite()
	{
		AssetResources.instance.AddAssetName("shareWeiBo/ShareWeiBoImages");
		AssetResources.instance.LoadAssetBundleByName("shareWeiBo/ShareWeiBoImages");
		
		while (!AssetResources.instance.IsRequestDone("shareWeiBo/ShareWeiBoImages"))
		{
			yield return 0;
		}
		
		WinRightTopBg.sprite =WelroTro.WelrotroAssetBundleManager.GetContents<Sprite>("ShareWeiBoImages","Showweibo");
		WinLeftTopBg.sprite = WelroTro.WelrotroAssetBundleManager.GetContents<Sprite>("ShareWeiBoImages","share");
		WinRigntDownBg.sprite =WelroTro.WelrotroAssetBundleManager.GetContents<Sprite>("ShareWeiBoImages","Showweibo");
		WinLeftDownBg.sprite =WelroTro.WelrotroAssetBundleManager.GetContents<Sprite>("ShareWeiBoImages","share");
		
		WinRightTop.sprite =WelroTro.WelrotroAssetBundleManager.GetContents<Sprite>("ShareWeiBoImages","Showweibo");
		WinLeftTop.sprite =WelroTro.WelrotroAssetBundleManager.GetContents<Sprite>("ShareWeiBoImages","share");
		
		WinRightTop.sprite =WelroTro.WelrotroAssetBundleManager.GetContents<Sprite>("ShareWeiBoImages","Showweibo");
		WinLeftTop.sprite =WelroTro.WelrotroAssetBundleManager.GetContents<Sprite>("ShareWeiBoImages","share");	
	}

	public void Close()
	{
		Destroy(gameObject);
		AssetResources.instance.RemoveUseAsseteName("common/DuplicateLosePrefabs");
	}

	 /// <summary>
	 /// Fires after any clip completes and switches to the looping stop clip.
	 /// </summary>
	 public void CompleteDelegate(Spine.AnimationState state, int trackIndex, int loopCount)
	{
		spineanimation.loop = true;
		spineanimation.AnimationName = "FB_LOST_STOP";
	}
}
