/// <summary>
/// 伙伴图片的监听读取完毕
/// </summary>

public class LoadPetIconOverCallBack : LoadAssetBundleClass
{
    /// <summary>
    /// Because this is false, the inherited ChoseAssetsBundle skips downloading and calls Enter.
    /// </summary>
    public override bool CheckAssets()
    {
      return false;
    }

    public override void Enter()
    {
        LoadPetPrefabOverCallBack lp = gameObject.GetComponent<LoadPetPrefabOverCallBack>();
    }
}
