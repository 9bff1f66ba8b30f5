using UnityEngine;

 /// <summary>
/// 加载进度条脚本
/// </summary>
using UnityEngine.UI;

/// <summary>
/// The loading dialog prefab carries this. LoadAssetBundleClass hands Text to WWWLoadAssets for
/// progress output.
/// </summary>
public class LoadPrefabs : MonoBehaviour {
  public Text Text;
}
