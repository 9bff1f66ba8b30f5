/*
 * Startup step reached from StartBattleMapOverCallBack; CheckAssets is false, so Enter at once
 * calls ChoseAssetsBundle on the StartPetPrefabOverCallBack of this GameObject.
 */
using WelroTro;

/// <summary>
/// 启动时候伙伴图片的监听读取完毕
/// </summary>

public class StartPetIconOverCallBack : LoadAssetBundleClass
{
    public override bool CheckAssets()
    {
      return false;
    }

    public override void Enter()
    {
        Debuger.Log("@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@ Enter StartPetIconOverCallBack");
        StartPetPrefabOverCallBack lp = gameObject.GetComponent<StartPetPrefabOverCallBack>();
        lp.ChoseAssetsBundle();
    }
}
