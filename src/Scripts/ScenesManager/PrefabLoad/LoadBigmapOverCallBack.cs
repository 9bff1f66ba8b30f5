/*
 * Goes back from battle or a UI window. Enter runs directly because CheckAssets is false; it
 * destroys the battle scene if there is one, otherwise the UI window.
 */
using WelroTro;

/// <summary>
/// 回退的监听读取完毕
/// </summary>

public class LoadBigmapOverCallBack : LoadAssetBundleClass
{
  public override bool CheckAssets()
  {
    return false;
  }

  public override void Enter()
  {
    if (MainMap_Change.battleScenePrefab != null)
    {
      MainMap_Change.changeInstance.SetThisScene(false);
      MainMap_Change.DestoryBattleScene();
    }
    else
    {
      MainMap_Change.DestoryUIWindow();
    }
  }

  public void GotoMapScene()
  {
  }
}
