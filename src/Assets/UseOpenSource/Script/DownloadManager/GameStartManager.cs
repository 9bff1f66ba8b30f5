/*
 * Decides what happens when the game starts. If an ad index is set and its bundle is downloaded,
 * it loads and shows that ad and defers the opening story check to the ad board's confirm
 * callback; otherwise it runs the check at once. The check sends a player who has only level 1
 * open and has not finished story 101 straight into level 1's attack preparation.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using WelroTro.Data.Level;
using UnityEngine;

public class GameStartManager : MonoBehaviour
{
	private void Start()
	{
		if (this.WillShowFirstAd())
		{
			return;
		}
		this.CheckStartStory();
	}

	public static void SetStartAdIndex(int index_)
	{
		GameStartManager.showStartAdIndex = index_;
	}

	public bool WillShowFirstAd()
	{
		// -1, the default, means no ad is shown.
		if (GameStartManager.showStartAdIndex == -1)
		{
			return false;
		}
		string text = "GameStartAD" + GameStartManager.showStartAdIndex.ToString();
		if (!AssetResources.instance.IsDownloaded("common/" + text))
		{
			return false;
		}
		base.StartCoroutine(this.LoadAdLayer("common/" + text, text));
		return true;
	}

	private IEnumerator LoadAdLayer(string assetName, string prefabName)
	{
		NetLoading.GetInstance().ShowLoading();
		AssetResources.instance.AddAssetName(assetName);
		AssetResources.instance.LoadAssetBundleByName(assetName);
		while (!AssetResources.instance.IsRequestDone(assetName))
		{
			yield return 0;
		}
		NetLoading.GetInstance().EndLoading();
		GameObject copy = AssetResources.instance.GetContentsByMainAssete<GameObject>(assetName, prefabName);
		if (copy == null)
		{
			// With no prefab, no board appears and CheckStartStory is not called from here.
			yield break;
		}
		GameObject adObj = UnityEngine.Object.Instantiate(copy) as GameObject;
		adObj.transform.parent = base.transform;
		adObj.transform.position = Vector3.zero;
		adObj.transform.localScale = Vector3.one;
		GameStartADBoard component = adObj.GetComponent<GameStartADBoard>();
		component.clickSureCallBack = new NewFunctionPanel.GuidePanelClickSure(this.CheckStartStory);
		yield break;
	}

	public void CheckStartStory()
	{
		int maxOpenLevel = LevelRecordDataList.GetInstance().GetMaxOpenLevel();
		if (!StoryLocalData.GetInstance().HasCompleteStory(101) && maxOpenLevel == 1)
		{
			MainMap_Change.changeInstance.AttackPrepare(1);
		}
	}

	private static int showStartAdIndex = -1;
}
