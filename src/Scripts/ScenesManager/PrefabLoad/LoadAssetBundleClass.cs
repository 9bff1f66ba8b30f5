/*
 * Base component for loading steps. ChoseAssetsBundle registers this instance's finish and error
 * handlers on the shared WWWLoadAssets singleton. If CheckAssets reports assets to fetch, it shows
 * a loading dialog and starts the download, whose finish handler destroys the dialog and calls
 * Enter; otherwise it calls Enter at once. Subclasses override CheckAssets and Enter.
 */
using WelroTro.HttpCommand;
using UnityEngine;

public class LoadAssetBundleClass : MonoBehaviour
{
  public GameObject Loading;
  public GameObject aaa;
  public GameObject ErrorPop;

  public virtual void ChoseAssetsBundle(GameObject loadingDialog = null)
  {
    // Setting these replaces the handlers any earlier loader registered, so only the last caller
    // gets the callbacks.
    WWWLoadAssets.GetInstance().loadOverCallBack = new WWWLoadAssets.LoadOver(CallBackOver);

    WWWLoadAssets.GetInstance().loadErrorOver = new WWWLoadAssets.errorOver(ErrorBackOver);

    if (CheckAssets())
    {
      if (loadingDialog == null)
      {
        loadingDialog = Instantiate(Loading) as GameObject;

        WWWLoadAssets.GetInstance().ttt = loadingDialog.GetComponent<LoadPrefabs>().Text;
        loadingDialog.transform.parent = transform.parent;
        loadingDialog.transform.localPosition = new Vector3(0, 0, 0);
        loadingDialog.transform.localScale = new Vector3(1, 1, 1);
        // Kept so CallBackOver can destroy the dialog; a dialog passed in by the caller is not
        // stored in aaa.
        aaa = loadingDialog;
      }

      WWWLoadAssets.GetInstance().StartUpGameAssetsData();
    }
    else
    {
      Enter();
    }
  }

  public bool CheckHaveLoad()
  {
    return CheckAssets();
  }

  public void CallBackOver()
  {
    WWWLoadAssets.FileNumber = 1;

    Destroy(aaa);
    Enter();
  }

  public void ErrorBackOver()
  {
    var pop = Instantiate(ErrorPop) as GameObject;

    pop.transform.parent = transform.parent;
    pop.transform.localPosition = new Vector3(0, 0, 0);
    pop.transform.localScale = new Vector3(1, 1, 1);
  }

  public virtual void Enter()
  {
  }

  /// <summary>
  /// The default of false means nothing is downloaded and Enter runs straight away.
  /// </summary>
  public virtual bool CheckAssets()
  {
    return false;
  }
}
