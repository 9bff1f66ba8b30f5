/*
 * Startup step: CheckAssets is false, so Enter runs at once and passes control to the
 * StartPetIconOverCallBack on this GameObject.
 */
using WelroTro;
using UnityEngine;

/// <summary>
/// 启动时候的回调
/// </summary>

public class StartBattleMapOverCallBack : LoadAssetBundleClass
{
  public override bool CheckAssets()
  {
    return false;
  }

  public override void Enter()
  {
    Debuger.Log("@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@ Enter StartBattleMapOverCallBack");

    StartPetIconOverCallBack lp = gameObject.GetComponent<StartPetIconOverCallBack>();

    lp.ChoseAssetsBundle();
  }
}
