/// <summary>
/// 伙伴预设的监听读取完毕
/// </summary>

public class LoadPetPrefabOverCallBack : LoadAssetBundleClass
{
    public override bool CheckAssets()
    {
      return false;
    }

    public override void Enter()
    {
        // Passes on to the LoadBigmapOverCallBack on the same GameObject; without that component,
        // lp is null and this throws.
        LoadBigmapOverCallBack lp = gameObject.GetComponent<LoadBigmapOverCallBack>();
        lp.ChoseAssetsBundle();
    }
}
