/*
 * Lazily created singleton that opens the timed-level detail window: it reads the level data, then
 * loads the TimeBattleDetail asset bundle and shows its prefab while a loading indicator is up.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using WelroTro.Data.Customs;

public class TimeBattleManager {
	public TimeBattleManager()
    {

    }

    static TimeBattleManager _instace = null;
    public static TimeBattleManager GetInstance()
    {
        if (_instace == null)
        {
            _instace = new TimeBattleManager();
        }
        return _instace;
    }

	public void EnterTimeLevelDetail(int levelId)
    {
        NetLoading.GetInstance().ShowLoading();

		CustomsDataList.GetInstance().ReadLevelData(levelId);
		var tempLevelData = CustomsDataList.GetInstance().levelData;

        // This class is not a MonoBehaviour, so the coroutine runs on
        // MainMap_Change.changeInstance.
        MainMap_Change.changeInstance.StartCoroutine(LoadTimeLevelDetailAsset());
    }

    IEnumerator LoadTimeLevelDetailAsset()
    {
        string copyBattleAssetName = "timeBattle/TimeBattleDetail";
        AssetResources.instance.AddAssetName(copyBattleAssetName);
        AssetResources.instance.LoadAssetBundleByName(copyBattleAssetName);
        while (!AssetResources.instance.IsRequestDone(copyBattleAssetName))
        {
            yield return 0;
        }
        GameObject copy = AssetResources.instance.GetContentsByAssetBundle<GameObject>(copyBattleAssetName, "TimeBattleDetail");
        GameObject CopyLevel = null;
        // The window is only created when no NewCheckpointDialog instance exists, and is parented
        // to CanvasMainMap only if that object is found; EndLoading runs in either case, ending
        // the loading shown in EnterTimeLevelDetail.
        if (NewCheckpointDialog.Instance == null)
        {
            CopyLevel = UnityEngine.Object.Instantiate(copy) as GameObject;
            GameObject temp = GameObject.Find("CanvasMainMap");
            if (temp != null)
            {
                CopyLevel.transform.SetParent(temp.transform);
            }
            CopyLevel.transform.localScale = Vector3.one;
            CopyLevel.transform.localEulerAngles = Vector3.zero;
            CopyLevel.transform.localPosition = new Vector3(0, -454f);
        }

        NetLoading.GetInstance().EndLoading();
    }

}
