using UnityEngine;
using WelroTro;

/// <summary>
/// 外部调用资源更新
/// </summary>
public class WaiBuDiaoYong : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// 开始下载资源
    /// </summary>
    public void DownLoadAssets()
    {
        //判断是否是第一次下载资源
        if (WWWLoadAssets.GetInstance().GetAssetsBundle("BigMap"))
        {
            // True means BigMap has no saved record or its saved number differs from the server
            // list, and the asset is queued for download.
            Debuger.Log("未下载！");
            WWWLoadAssets.GetOrCreat(gameObject).LoadGameAssets("BigMap", "http://203.0.113.10:8000/lines//");
        }

        else
        {
            Debuger.Log("已下载！");
        }


    }
}
