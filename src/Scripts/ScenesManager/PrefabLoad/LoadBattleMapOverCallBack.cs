/*
 * Starts a level battle. CheckAssets is false, so ChoseAssetsBundle calls Enter directly. With
 * enough energy, or infinite-energy time left, Enter deducts the level cost locally and on the
 * server. It then destroys this object, removes the main map, closes any copy-level or timed-level
 * view, and switches to battle. Otherwise it loads the EnergyBoard prefab from an asset bundle and
 * shows it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using WelroTro;
using WelroTro.Data.Customs;
using WelroTro.Data.PlayerData;
using WelroTro.HttpCommand;
using WelroTro.Data.Level;

 /// <summary>
/// 关卡战斗地图的监听读取完毕
/// </summary>

public class LoadBattleMapOverCallBack : LoadAssetBundleClass
{
  public GameObject EnergyBoard;

 public override bool CheckAssets()
  {
    return false;
  }

  public override void Enter()
  {
    LevelData levelData = CustomsDataList.GetInstance().levelData;
    LevelManagerData currentLevel = levelData.levelManager;
    //如果玩家的体力充足
    if (PlayerInfo.instance.playerData.infiniteEneryLeftTime > 0 || PlayerInfo.instance.playerData.playerRemainEnergy >= currentLevel.levelCostEnergy)
    {
      // The cost is passed even when only the infinite-energy timer allowed entry.
      PlayerInfo.instance.playerData.addPlayerRemainEnergy(-currentLevel.levelCostEnergy);
      PlayerInfo.instance.dataTime = System.DateTime.Now;

      LinesGameHttp.GetInstance().ReduceEnergy(null, PlayerInfo.instance.playerData.playerID, currentLevel.levelID, currentLevel.levelCostEnergy);

      Big_Map_Main.hasNewCheckpointDialog = false;

      // Unity destroys the object at the end of the frame, so the rest of Enter still runs.
      Destroy(this.gameObject);

      ChangeScene.RemoveNowMainMapStatic();

      if (currentLevel != null)
      {
        LevelScoreAndDropsData LSADData = LevelScoreAndDropsDataList.GetInstance().GetLevelScoreDataForLevelId(currentLevel.levelID);
        // Copy levels and timed levels each close their own screen before the battle opens.
        if (LSADData.levelType == LevelScoreAndDropsData.LevelType.Type_CopyLevel)
        {
          CopyBattleManager.GetInstance().ShowOrHideCopyLevel(false,false);
        }else if (LSADData.levelType == LevelScoreAndDropsData.LevelType.Type_TimeLevel)
        {
          TimedChallengeController.instance().Exit();
        }

      }
      MainMap_Change.changeInstance.GotoBattle();
      WelrotroLog.Debug("开始按钮！");
    }
    else
    {
      NetLoading.GetInstance().ShowLoading();
      StartCoroutine(LoadResutBoardAsset("common/EnergyBoard", "EnergyBoard"));
    }

  }

  private IEnumerator LoadResutBoardAsset(string assetName, string prefabName)
  {
    string EAssetName = assetName;
    AssetResources.instance.AddAssetName(EAssetName);
    AssetResources.instance.LoadAssetBundleByName(EAssetName);
    // Polls once per frame until the bundle request is done.
    while(!AssetResources.instance.IsRequestDone(EAssetName)) 
    {
      yield return 0;
    }
    GameObject go = AssetResources.instance.GetContentsByMainAssete<GameObject>(EAssetName, prefabName);
    GameObject obj = Instantiate(go) as GameObject;
    obj.transform.parent = transform.parent;
    obj.transform.localPosition = new Vector3(0, 0, -100);
    obj.transform.localScale = Vector3.one;
    WelrotroLog.Debug("体力不足！");
    NetLoading.GetInstance().EndLoading();

    // After the energy board appears, re-enables the start button on a NewCheckpointDialog, if one
    // is on this object.
    NewCheckpointDialog newcheck = gameObject.GetComponent<NewCheckpointDialog>();
    if (newcheck != null)
    {
      newcheck.isCanClickStart = true;
    }
  }
}
